using System.Net;
using SOLNEVEL.Helpers;
using SOLNEVEL.Model;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Microsoft.Phone.Net.NetworkInformation;
using System;
using System.Linq;
using WP7Contrib.Collections;
using System.Windows.Controls;

namespace SOLNEVEL.ViewModel
{
    /// <summary>
    /// View model for the news page: shows the cached news feed and refreshes it from the web on
    /// request.
    /// </summary>
    public class pageNewsViewModel : ViewModelBase
    {
        #region "Constructor"

        /// <summary>
        /// The collection is created before the commands and loading so LoadNews can clear and fill
        /// it; in design mode it is replaced by sample data instead.
        /// </summary>
        public pageNewsViewModel()
        {
            _NewsItems = new ObservableCollection<FeedItem>();

            NewsItemSelectedCommand = new RelayCommand<SelectionChangedEventArgs>(HandleNewsItemSelectedCommand);
            NewsRefreshCommand = new RelayCommand(HandleNewsRefreshCommand);
            if (IsInDesignMode)
            {
                _NewsItems = NewsHelper.Test_GetNewsFeed();
            }
            else
            {
                // Runs at construction, so opening the page reads the cache or starts a download
                // straight away.
                LoadNews();
            }
        }
        #endregion

        #region "Public methods"

        public override void Cleanup()
        {
            // Clean own resources if needed

            base.Cleanup();
        }
        #endregion

        #region "Properties"
        /// <summary>
        /// Gets the NewsItems property
        /// </summary>
        private ObservableCollection<FeedItem> _NewsItems;

        public ObservableCollection<FeedItem> NewsItems
        {
            get
            {
                return _NewsItems;
            }
            set
            {
                // Assigning the same collection again raises no change notification.
                if (_NewsItems == value) return;

                _NewsItems = value;
                RaisePropertyChanged("NewsItems");
            }
        }

        /// <summary>
        /// Gets the SelectedNewsItem property
        /// </summary>
        private FeedItem _SelectedNewsItem = null;

        public FeedItem SelectedNewsItem
        {
            get
            {
                return _SelectedNewsItem;
            }
            set
            {
                // Set on every assignment, even an unchanged value, so bindings are always
                // notified.
                _SelectedNewsItem = value;

                RaisePropertyChanged("SelectedNewsItem");
            }
        }

        /// <summary>
        /// Gets the NewsLoading property
        /// </summary>
        private bool _NewsLoading = false;

        public bool NewsLoading
        {
            get
            {
                return _NewsLoading;
            }
            set
            {
                if (_NewsLoading == value)
                    return;

                _NewsLoading = value;

                // Update bindings, no broadcast
                RaisePropertyChanged("NewsLoading");
            }
        }

        /// <summary>
        /// Gets the NewsMessage property
        /// </summary>
        private string _NewsMessage;

        public string NewsMessage
        {
            get
            {
                return _NewsMessage;
            }
            set
            {
                if (_NewsMessage == value)
                    return;

                _NewsMessage = value;

                // Update bindings, no broadcast
                RaisePropertyChanged("NewsMessage");
            }
        }
        #endregion

        #region "Comands"

        public RelayCommand<SelectionChangedEventArgs> NewsItemSelectedCommand { get; private set; }

        private void HandleNewsItemSelectedCommand(SelectionChangedEventArgs e)
        {
            // Only acts when an item was added to the selection; clearing the selection raises the
            // event with nothing added and must not open the browser.
            if (e.AddedItems.Count > 0)
            {
                // Relies on SelectedNewsItem already holding the newly selected item when the
                // command runs.
                string url = SelectedNewsItem.Link;
                FunctionsHelper.CreateWebsiteTask(url);
            }
        }

        public RelayCommand NewsRefreshCommand { get; private set; }

        private void HandleNewsRefreshCommand()
        {
            // A refresh always goes to the network, skipping the cached copy.
            UpdateNews();
        } 
        #endregion

        #region "Methods"

        ///<Summary>
        /// loads the news from isolated storage
        ///</Summary>
        public void LoadNews()
        {
            //check if any news stored in isolatedstorage
            if (IsolatedStorageHelper.FileExists("NewsItems.xml"))
            {
                // The cached file is parsed in full before the visible list is cleared, so a parse
                // failure throws before any items are removed.
                ObservableCollection<FeedItem> results = NewsHelper.GetNewsFromIsolatedStorage();
                this.NewsItems.Clear();
                foreach (FeedItem item in results)
                {
                    this.NewsItems.Add(item);
                }
            }
            else
            {
                // With no cached file, the first load falls back to downloading the feed.
                UpdateNews(); //get the news
            }
        }


        ///<Summary>
        ///Get the news and store in isolated storage
        ///</Summary>
        public void UpdateNews()
        {
            //pull from the feed source
            WebClient newsFeed = new WebClient();
            // Checked once at call time; a connection lost afterwards shows up as an error in the
            // completion handler.
            bool isNetworkAvailable = (NetworkInterface.NetworkInterfaceType != NetworkInterfaceType.None);
            string source = @"http://feeds.feedburner.com/WindowsPhoneUG?format=xml";
            NewsLoading = true;
            if (isNetworkAvailable)
            {
                // The list is emptied when the download starts, so it stays empty until the download
                // completes; offline the shown news stays.
                this.NewsItems.Clear();
                // A new WebClient and handler are made per call, so each refresh gets exactly one
                // completion callback.
                newsFeed.DownloadStringCompleted += new DownloadStringCompletedEventHandler(newsFeed_DownloadStringCompleted);
                newsFeed.DownloadStringAsync(new Uri(source));
            }
            else
            {
                NewsMessage = "There is currently no network coverage, try again later";
                // Online the loading flag stays set until the completion handler clears it.
                NewsLoading = false;
            }

        }

        /// <summary>
        /// event handler for when download of the news feed has finished
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void newsFeed_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                string newsItems = e.Result;
                // The old cache file is removed first, then the new text is written and reloaded
                // through LoadNews, so the list always shows what is stored on the device.
                if (IsolatedStorageHelper.FileExists("NewsItems.xml"))
                {
                    IsolatedStorageHelper.DeleteFile("NewsItems.xml");
                }

                IsolatedStorageHelper.SaveFile("NewsItems.xml", newsItems);
                LoadNews();
                NewsMessage = string.Empty;
            }
            else
            {
                // On failure the cached file is left as it was and the list stays cleared by
                // UpdateNews.
                NewsMessage = "Opps! There was a problem while getting the news. Please try again later";
            }
            NewsLoading = false;
        }
        #endregion
    }
}

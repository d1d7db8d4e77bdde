/*
 * Shows a list of links cached in isolated storage as Links.xml and refreshes it from the web. The
 * constructor creates the Links collection and wires the refresh command. Outside design mode it
 * then calls LoadLinks, which reads the cached file or, when there is none, falls through to
 * UpdateLinks. UpdateLinks clears the list, sets LinksLoading and starts an asynchronous download;
 * its completion handler rewrites the cache file and calls LoadLinks again, which now finds the
 * file and refills the list. The Links collection is emptied and refilled in place throughout, so
 * views bound to it see each change without the property itself changing.
 */
using System.Net;
using SOLNEVEL.Helpers;
using SOLNEVEL.Model;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Microsoft.Phone.Net.NetworkInformation;
using System;
using WP7Contrib.Collections;

namespace SOLNEVEL.ViewModel
{
    /// <summary>
    /// View model for the links page: shows the cached links and refreshes them from the group's
    /// web host on request.
    /// </summary>
    public class pageLinksViewModel : ViewModelBase
    {
        #region "Constructor"

        public pageLinksViewModel()
        {
            // Created before LoadLinks runs, since LoadLinks and UpdateLinks call Clear on it and
            // would fail on null.
            _Links = new ObservableCollection<Link>();

            // Assigned before loading, so the command exists whichever branch below runs.
            LinkRefreshCommand = new RelayCommand(HandleLinkRefreshCommand);
            if (IsInDesignMode)
            {
                // In the designer the field is replaced directly with sample data, and nothing is
                // read from storage or downloaded.
                _Links = LinksHelper.Test_GetLinks();
            }
            else
            {
                LoadLinks();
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
        /// Gets the Links property
        /// </summary>
        private ObservableCollection<Link> _Links;

        public ObservableCollection<Link> Links
        {
            get
            {
                return _Links;
            }
            set
            {
                // Reference comparison: assigning the same collection again raises no change
                // notification.
                if (_Links == value) return;

                _Links = value;
                RaisePropertyChanged("Links");
            }
        }

        /// <summary>
        /// Gets the LinksLoading property
        /// </summary>
        private bool _LinksLoading = false;

        public bool LinksLoading
        {
            get
            {
                return _LinksLoading;
            }
            set
            {
                if (_LinksLoading == value)
                    return;

                _LinksLoading = value;
                RaisePropertyChanged("LinksLoading");
            }
        }

        /// <summary>
        /// Gets the LinksMessage property
        /// </summary>
        private string _LinksMessage;

        public string LinksMessage
        {
            get
            {
                return _LinksMessage;
            }
            set
            {
                if (_LinksMessage == value)
                    return;

                _LinksMessage = value;
                RaisePropertyChanged("LinksMessage");
            }
        }
        #endregion

        #region "Comands"

        /// <summary>
        /// Set once in the constructor; each execution starts a fresh download through UpdateLinks.
        /// </summary>
        public RelayCommand LinkRefreshCommand { get; private set; }

        private void HandleLinkRefreshCommand()
        {
            UpdateLinks();
        }
        #endregion

        #region "Methods"

        ///<Summary>
        /// loads the links from isolated storage
        ///</Summary>
        public void LoadLinks()
        {
            // With no cached file there is nothing to show, so the first run goes straight to a
            // download.
            if (IsolatedStorageHelper.FileExists("Links.xml"))
            {
                ObservableCollection<Link> results = LinksHelper.GetLinksFromIsolatedStorage();
                // Cleared and refilled rather than replaced, so existing bindings to Links keep
                // working and receive the reset and each add.
                this.Links.Clear();
                foreach (Link item in results)
                {
                    this.Links.Add(item);
                }
            }
            else
            {
                UpdateLinks();
            }
        }

        ///<Summary>
        ///Get the links and store in isolated storage
        ///</Summary>
        public void UpdateLinks()
        {
            // A new client per call, so the handler subscribed below is attached only once to each
            // download.
            WebClient linksFeed = new WebClient();
            bool isNetworkAvailable = (NetworkInterface.NetworkInterfaceType != NetworkInterfaceType.None);
            string source = @"http://usergroup.example/solnevel/data/Links.xml";
            if (isNetworkAvailable)
            {
                // Cleared only when a download will follow; offline, the current list is kept and
                // only the message changes.
                this.Links.Clear();
                // Stays set until the completion handler clears it.
                LinksLoading = true;
                linksFeed.DownloadStringCompleted += new DownloadStringCompletedEventHandler(linksFeed_DownloadStringCompleted);
                // Returns at once; the list is refilled later in
                // linksFeed_DownloadStringCompleted.
                linksFeed.DownloadStringAsync(new Uri(source));
            }
            else
            {
                // LinksLoading is not touched here, so it keeps whatever value it had.
                LinksMessage = "There is currently no network coverage, try again later";
            }
        }

        /// <summary>
        /// event handler for when download of the links has finished
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void linksFeed_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                string links = e.Result;
                // The old cache is deleted before the new text is saved under the same name.
                if (IsolatedStorageHelper.FileExists("Links.xml"))
                {
                    IsolatedStorageHelper.DeleteFile("Links.xml");
                }

                IsolatedStorageHelper.SaveFile("Links.xml", links);
                // The file now exists, so LoadLinks reads it instead of calling UpdateLinks again.
                LoadLinks();
                LinksMessage = string.Empty;
            }
            else
            {
                // The list cleared in UpdateLinks stays empty on this path.
                LinksMessage = "Opps! There was a problem while getting the links. Please try again later";
            }

            // Cleared on both paths and only after LoadLinks, so once it is false the list is
            // already filled.
            LinksLoading = false;
        }
        #endregion
    }
}

/*
 * Backs a page that shows featured group apps, upcoming meetings, a main menu and recent tweets,
 * with a loading flag and a status message for each feed, plus commands for selections and
 * refreshes. Outside design mode the constructor creates empty collections and then fills them.
 * Meetings and apps are read from isolated storage files when those exist; otherwise they are
 * downloaded, saved to the file and read back from it, so every display path parses the stored
 * copy. Tweets are fetched whenever a network is available. Navigation is requested by sending a
 * Uri through the MVVM Light messenger under the "NavigationRequest" token.
 */
using System;
using System.Linq;
using System.Net;
using WP7Contrib.Communications;
using SOLNEVEL.Helpers;
using SOLNEVEL.Model;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Phone.Net.NetworkInformation;
using Microsoft.Phone.Tasks;
using WP7Contrib.Collections;
using System.Windows.Controls;

namespace SOLNEVEL.ViewModel
{
    public class panMainViewModel : ViewModelBase
    {
        #region "Declarations"
        private ResourceClientFactory factory;
        #endregion

        #region "Properties"

        /// <summary>
        /// Holds only the apps picked by AppHelper.SelectFeaturedApps with a count of 3, not the
        /// whole stored list; LoadGroupApps refills this same instance in place.
        /// </summary>
        private ObservableCollection<UserApp> _apps;
        /// <summary>
        /// Featured Group apps
        /// </summary>
        public ObservableCollection<UserApp> Apps
        {
            get
            {
                return _apps;
            }
            // Raises the change notification on every assignment, even of the same collection,
            // unlike the selection and flag setters, which return early on an equal value.
            set
            {
                _apps = value;
                RaisePropertyChanged("Apps");
            }
        }

        /// <summary>
        /// LoadMeetings and UpdateMeetings clear and refill this instance rather than replacing it,
        /// so bindings keep observing one collection.
        /// </summary>
        private ObservableCollection<Meeting> _UpcomingMeetings;
        public ObservableCollection<Meeting> UpcomingMeetings
        {
            get
            {
                return _UpcomingMeetings;
            }
            set
            {
                _UpcomingMeetings = value;
                RaisePropertyChanged("UpcomingMeetings");
            }
        }

        private ObservableCollection<MenuItem> _MainMenuItems;

        public ObservableCollection<MenuItem> MainMenuItems
        {
            get
            {
                return _MainMenuItems;
            }
            // LoadMainMenuItems assigns through this setter and replaces the collection, so the
            // notification tells bindings to pick up the new list.
            set
            {
                _MainMenuItems = value;

                RaisePropertyChanged("MainMenuItems");
            }
        }


        /// <summary>
        /// HandleMeetingSelectionCommand reads the meeting ID from here, not from the event
        /// arguments, so this must already hold the new selection when that command runs.
        /// </summary>
        private Meeting _SelectedMeeting = null;
        public Meeting SelectedMeeting
        {
            get
            {
                return _SelectedMeeting;
            }
            set
            {
                // Compares references, so assigning the current meeting again raises no
                // notification.
                if (_SelectedMeeting == value)
                    return;

                _SelectedMeeting = value;
                RaisePropertyChanged("SelectedMeeting");
            }
        }

        /// <summary>
        /// HandleGroupAppSelectionCommand reads ApplicationID from here when a selection is added.
        /// </summary>
        private UserApp _SelectedApp = null;
        public UserApp SelectedApp
        {
            get
            {
                return _SelectedApp;
            }
            set
            {
                if (_SelectedApp == value)
                    return;

                _SelectedApp = value;
                RaisePropertyChanged("SelectedApp");
            }
        }

        /// <summary>
        /// The download handler clears this through the field and adds through the property; both
        /// reach the same instance.
        /// </summary>
        private ObservableCollection<Tweet> _Tweets;

        public ObservableCollection<Tweet> Tweets
        {
            get
            {
                return _Tweets;
            }
            set
            {
                _Tweets = value;
                RaisePropertyChanged("Tweets");
            }
        }

        /// <summary>
        /// Set true only when a tweet download starts, and cleared first thing in its completion
        /// handler; the offline path leaves it untouched.
        /// </summary>
        private bool _TwitterLoading = false;

        public bool TwitterLoading
        {
            get { return _TwitterLoading; }
            set
            {
                if (_TwitterLoading == value)
                    return;
                _TwitterLoading = value;


                RaisePropertyChanged("TwitterLoading");
            }
        }

        private string _TwitterMessage;

        public string TwitterMessage
        {
            get { return _TwitterMessage; }
            set
            {
                if (_TwitterMessage == value)
                    return;
                _TwitterMessage = value;
                RaisePropertyChanged("TwitterMessage");
            }
        }
        /// <summary>
        /// Stays true across an asynchronous apps download until appsFeed_DownloadStringCompleted
        /// clears it; the cached path sets and clears it within one synchronous call.
        /// </summary>
        private bool _GroupAppsLoading = false;

        public bool GroupAppsLoading
        {
            get { return _GroupAppsLoading; }
            set
            {
                if (_GroupAppsLoading == value)
                    return;
                _GroupAppsLoading = value;
                RaisePropertyChanged("GroupAppsLoading");
            }
        }
        private string _GroupAppsMessage;

        public string GroupAppsMessage
        {
            get { return _GroupAppsMessage; }
            set
            {
                if (_GroupAppsMessage == value)
                    return;
                _GroupAppsMessage = value;
                RaisePropertyChanged("GroupAppsMessage");
            }
        }

        /// <summary>
        /// UpdateMeetings sets this before checking the network, so both of its branches end by
        /// clearing it, the online one only when the download completes.
        /// </summary>
        private bool _GroupMeetingLoading = false;

        public bool GroupMeetingLoading
        {
            get { return _GroupMeetingLoading; }
            set
            {
                if (_GroupMeetingLoading == value)
                    return;
                _GroupMeetingLoading = value;
                RaisePropertyChanged("GroupMeetingLoading");
            }
        }
        private string _GroupMeetingMessage;

        public string GroupMeetingMessage
        {
            get { return _GroupMeetingMessage; }
            set
            {
                if (_GroupMeetingMessage == value)
                    return;
                _GroupMeetingMessage = value;
                RaisePropertyChanged("GroupMeetingMessage");
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public panMainViewModel()
        {
            // Design mode fills the fields straight from test helpers, with three apps and three
            // meetings, and starts no downloads.
            if (IsInDesignMode)
            {
                _apps = AppHelper.Test_GetFeaturedUserApps(3);
                _UpcomingMeetings = MeetingHelper.Test_GetUpcomingMeetings(3);
                _MainMenuItems = MenuItemHelper.GetMainMenuItems();
                _Tweets = TwitterHelper.Test_GetTweets();
            }
            else
            {
                // These must exist before the Load calls below, which call Clear and Add on them;
                // a null collection there would throw.
                _UpcomingMeetings = new ObservableCollection<Meeting>();
                _Tweets = new ObservableCollection<Tweet>();
                _apps = new ObservableCollection<UserApp>();
                _MainMenuItems = new ObservableCollection<MenuItem>();

                factory = new ResourceClientFactory();

                //Use cached data if available
                LoadGroupApps();
                // When no stored file exists, these start asynchronous downloads, so the lists may
                // still be empty when the constructor returns.
                LoadMeetings();
                LoadTweets();
                LoadMainMenuItems();

            }

            // Commands are created after both branches, so they exist in design mode too.
            MeetingSelectionCommand = new RelayCommand<SelectionChangedEventArgs>(HandleMeetingSelectionCommand);
            GroupAppSelectionCommand = new RelayCommand<SelectionChangedEventArgs>(HandleGroupAppSelectionCommand);
            MainMenuSelectionCommand = new RelayCommand<SelectionChangedEventArgs>(HandleMainMenuSelectionCommand);
            TwitterSearchCommand = new RelayCommand(HandleTwitterSearchCommand);
            GroupAppsSearchCommand = new RelayCommand(HandleGroupAppsSearchCommand);
            ShowAllGroupAppsCommand = new RelayCommand(HandleShowAllGroupAppsCommand);
            MeetingsSearchCommand = new RelayCommand(HandleMeetingsSearchCommand);

        }
        #endregion

        #region "Commands"

        //Select the meeting and navigate to it
        public RelayCommand<SelectionChangedEventArgs> MeetingSelectionCommand { get; private set; }

        private void HandleMeetingSelectionCommand(SelectionChangedEventArgs args)
        {
            // Zero added items means the event only removed a selection, so nothing is navigated
            // to. For a selected meeting with ID 7 the Uri becomes
            // /Views/pageMeeting.xaml?MeetingID=7.
            if (args.AddedItems.Count > 0)
            {
                SendNavigationRequestMessage(new Uri(string.Format("/Views/pageMeeting.xaml?MeetingID={0}", this.SelectedMeeting.ID), UriKind.Relative));
            }
        }


        public RelayCommand<SelectionChangedEventArgs> GroupAppSelectionCommand { get; private set; }

        private void HandleGroupAppSelectionCommand(SelectionChangedEventArgs args)
        {
            if (args.AddedItems.Count > 0)
            {
                //Open group app in the marketplace
                MarketplaceDetailTask mktPlaceDetails = new MarketplaceDetailTask();
                // Opens the marketplace detail for the app's ApplicationID as application content.
                mktPlaceDetails.ContentIdentifier = SelectedApp.ApplicationID;
                mktPlaceDetails.ContentType = MarketplaceContentType.Applications;
                mktPlaceDetails.Show();
            }
        }


        public RelayCommand<SelectionChangedEventArgs> MainMenuSelectionCommand { get; private set; }

        private void HandleMainMenuSelectionCommand(SelectionChangedEventArgs args)
        {
            if (args.AddedItems.Count > 0)
            {
                string pageToNavigateTo = string.Empty;

                // The menu list must hold MenuItem objects; any other type gives null here, and
                // reading Title then throws.
                MenuItem item = args.AddedItems[0] as MenuItem;

                // Titles match exactly and case-sensitively. For example, "news" leads to
                // /Views/pageNews.xaml, while "News" or an unknown title leaves the page empty, so
                // no message is sent.
                switch (item.Title)
                {
                    case "about":
                        pageToNavigateTo = "pageAbout.xaml";
                        break;
                    case "news":
                        pageToNavigateTo = "pageNews.xaml";
                        break;
                    case "links":
                        pageToNavigateTo = "pageLinks.xaml";
                        break;
                    case "settings":
                        pageToNavigateTo = "pageSettings.xaml";
                        break;
                    case "group apps":
                        pageToNavigateTo = "pageGroupApps.xaml";
                        break;

                }

                if (pageToNavigateTo != string.Empty)
                {
                    SendNavigationRequestMessage(new Uri(string.Format("/Views/{0}", pageToNavigateTo), UriKind.Relative));
                }
            }
        }
        public RelayCommand TwitterSearchCommand { get; private set; }

        /// <summary>
        /// Refreshing is the same as loading, since tweets are never stored.
        /// </summary>
        private void HandleTwitterSearchCommand()
        {
            this.LoadTweets();
        }

        public RelayCommand GroupAppsSearchCommand { get; private set; }

        /// <summary>
        /// Unlike LoadGroupApps, this skips the stored file and always tries a fresh download.
        /// </summary>
        private void HandleGroupAppsSearchCommand()
        {
            UpdateGroupApps();
        }

        public RelayCommand ShowAllGroupAppsCommand { get; private set; }

        private void HandleShowAllGroupAppsCommand()
        {
            SendNavigationRequestMessage(new Uri("/Views/pageGroupApps.xaml", UriKind.Relative));
        }
        public RelayCommand MeetingsSearchCommand { get; private set; }

        /// <summary>
        /// Skips any stored meetings file and downloads again.
        /// </summary>
        private void HandleMeetingsSearchCommand()
        {
            this.UpdateMeetings();
        }
        #endregion

        #region "Methods"
        protected void SendNavigationRequestMessage(Uri uri)
        {
            // Only messenger recipients registered for a Uri with the same "NavigationRequest"
            // token receive this.
            Messenger.Default.Send(uri, "NavigationRequest");
        }

        /// <summary>
        /// Loads list of recent tweets from twitter with the tag 'wpug'
        /// </summary>
        public void LoadTweets()
        {

            //check network availability
            bool isNetworkAvailable = (NetworkInterface.NetworkInterfaceType != NetworkInterfaceType.None);

            //twitter search term
            string subject = @"wpug";

            //twitter search feed url, limited to 10 results
            string source = @"http://search.twitter.com/search.atom?rpp=10&q={0}";

            //check we're connected 
            if (isNetworkAvailable)
            {
                //reset tweets
                this.Tweets.Clear();
                // The loading flag and message change only when online; offline, the flag keeps
                // its previous value.
                this.TwitterLoading = true;
                this.TwitterMessage = string.Empty;

                // A new client is made on each call, and the handler is attached before the
                // download starts so its completion reaches twitterFeed_DownloadStringCompleted.
                WebClient twitterFeed = new WebClient();
                twitterFeed.DownloadStringCompleted += new DownloadStringCompletedEventHandler(twitterFeed_DownloadStringCompleted);
                // The search term fills the {0} placeholder of the query template.
                twitterFeed.DownloadStringAsync(new Uri(string.Format(source, subject)));
            }
            else
            {
                // Offline, the shown tweets are removed too, so the list shows only this message.
                TwitterMessage = "There is currently no network coverage, try again later";
                this.Tweets.Clear();
            }

        }

        /// <summary>
        /// event handler for when twitter feed is downloaded finished
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void twitterFeed_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            // Cleared before any branch, so the flag goes off alike for success, empty results and
            // errors.
            TwitterLoading = false;
            // e.Result may only be read when Error is null; reading it after a failure throws.
            if (e.Error == null)
            {
                this.TwitterMessage = string.Empty;
                ObservableCollection<Tweet> results = TwitterHelper.ParseTweets(e.Result);
                // The list was already emptied when the download started; clearing again leaves
                // only this result's tweets in it.
                _Tweets.Clear();

                //check if  no results
                if (results.Count > 0)
                {
                    foreach (Tweet item in results)
                    {
                        this.Tweets.Add(item);
                    }
                }
                else
                {
                    // An empty parse leaves the list empty and shows this message instead.
                    TwitterMessage = "No tweets found";
                    return;
                }
            }
            else
            {
                // On failure the list stays empty, because it was cleared when the download began.
                TwitterMessage = "Opps! There was a problem while getting the tweets, please try again later";

            }

        }


        /// <summary>
        /// Gets the list of available meetings and loads into UpcomingMeetings list
        /// </summary>
        public void LoadMeetings()
        {
            //first check to see if we already have any meetings stored
            if (IsolatedStorageHelper.FileExists("Meetings.xml"))
            {
                // In this cached path the flag is raised and lowered within one synchronous call.
                GroupMeetingLoading = true;
                ObservableCollection<Meeting> results = MeetingHelper.GetMeetingsFromIsolatedStorage();
                // Cleared and refilled in place, which keeps the instance that bindings hold.
                this.UpcomingMeetings.Clear();
                foreach (Meeting item in results)
                {
                    this.UpcomingMeetings.Add(item);
                }
                GroupMeetingLoading = false;
            }
            else
            {
                // With no stored file this downloads instead. The completion handler saves the
                // file and calls LoadMeetings again, which then takes the branch above; a failed
                // download saves nothing.
                UpdateMeetings();
            }
        }
        public void UpdateMeetings()
        {

            ////pull from the meeting source
            WebClient meetingFeed = new WebClient();
            // Only checks that some network interface type is present, not that the server
            // answers; a failed request then shows up as e.Error in the handler.
            bool isNetworkAvailable = (NetworkInterface.NetworkInterfaceType != NetworkInterfaceType.None);
            // A new GUID as the query value gives every request a different URL, so a cached
            // response for an earlier URL is not reused.
            string source = string.Format(@"http://usergroup.example/solnevel/data/Meetings.xml?Random={0}", Guid.NewGuid());
            GroupMeetingLoading = true;
            if (isNetworkAvailable)
            {
                // The list stays empty from here until the download completes, and it stays empty
                // if the download fails.
                this.UpcomingMeetings.Clear();
                meetingFeed.DownloadStringCompleted += new DownloadStringCompletedEventHandler(meetingFeed_DownloadStringCompleted);
                meetingFeed.DownloadStringAsync(new Uri(source));
            }
            else
            {
                GroupMeetingMessage = "There is currently no network coverage, try again later";
                GroupMeetingLoading = false;
            }
        }

        /// <summary>
        /// event handler for when meeting xml document downloaded finished, calls LoadMeetings to load into observablecollection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void meetingFeed_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            // Result is only read when no error was reported.
            if (e.Error == null)
            {
                string meetings = e.Result;

                // The old copy is removed before the new text is written.
                if (IsolatedStorageHelper.FileExists("Meetings.xml"))
                {
                    IsolatedStorageHelper.DeleteFile("Meetings.xml");
                }

                IsolatedStorageHelper.SaveFile("Meetings.xml", meetings);
                // The downloaded text is parsed only here, by reading it back from the file.
                // Because it was saved first, text that fails to parse stays stored and is read
                // again by the next LoadMeetings.
                LoadMeetings();
                // The message is cleared only after the stored copy has loaded without throwing.
                GroupMeetingMessage = string.Empty;
            }
            else
            {
                GroupMeetingMessage = "Opps! There was a problem while getting the meetings, please try again later";
            }

            // Cleared here because the download finishes after UpdateMeetings has returned.
            GroupMeetingLoading = false;
        }


        /// <summary>
        /// takes list of apps from isolated storage and selects featured app only
        /// </summary>
        public void LoadGroupApps()
        {
            //first check to see if we already have any group apps stored
            if (IsolatedStorageHelper.FileExists("UserApps.xml"))
            {
                GroupAppsLoading = true;
                // The stored list is narrowed by AppHelper.SelectFeaturedApps with a count of 3
                // before display, so Apps shows that selection rather than every stored app.
                ObservableCollection<UserApp> results = AppHelper.GetAppsFromIsolatedStorage();

                //select featured apps
                results = AppHelper.SelectFeaturedApps(results.ToList(), 3);
                this.Apps.Clear();
                foreach (UserApp item in results)
                {
                    this.Apps.Add(item);
                }
                GroupAppsLoading = false;
            }
            else
            {
                // Same fallback as for meetings: download, save, and then LoadGroupApps reads the
                // file.
                UpdateGroupApps();
            }



        }

        /// <summary>
        /// Gets the list of group apps and stores in isolatedstorage
        /// </summary>
        public void UpdateGroupApps()
        {

            ////pull from the apps source
            WebClient appsFeed = new WebClient();
            bool isNetworkAvailable = (NetworkInterface.NetworkInterfaceType != NetworkInterfaceType.None);
            // As for meetings, a fresh GUID makes each request URL distinct.
            string source = string.Format(@"http://usergroup.example/solnevel/data/UserApps.xml?Random={0}", Guid.NewGuid());

            //connected to internet?
            if (isNetworkAvailable)
            {
                // Unlike UpdateMeetings, the flag is raised only once the network check passes.
                this.Apps.Clear();
                // As for meetings, the flag stays set until the completion handler clears it.
                GroupAppsLoading = true;
                appsFeed.DownloadStringCompleted += new DownloadStringCompletedEventHandler(appsFeed_DownloadStringCompleted);
                appsFeed.DownloadStringAsync(new Uri(source));
            }
            else
            {
                GroupAppsMessage = "There is currently no network coverage, try again later";
                GroupAppsLoading = false;
            }


        }

        /// <summary>
        /// event handler for when apps xml document downloaded finished, calls LoadGroupApps to load into observablecollection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void appsFeed_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            // Result is only read when no error was reported.
            if (e.Error == null)
            {
                string userApps = e.Result;

                //delete existing file if one already exists
                if (IsolatedStorageHelper.FileExists("UserApps.xml"))
                {
                    IsolatedStorageHelper.DeleteFile("UserApps.xml");
                }

                IsolatedStorageHelper.SaveFile("UserApps.xml", userApps);
                // Reading back through LoadGroupApps applies the featured selection to the new
                // data as well.
                LoadGroupApps();
                GroupAppsMessage = string.Empty;

            }
            else
            {
                GroupAppsMessage = "Opps! There was a problem while getting the apps, please try again later";
            }

            // Cleared on success and on error alike.
            GroupAppsLoading = false;
        }

        /// <summary>
        /// Sets up the list of main menu items
        /// </summary>
        public void LoadMainMenuItems()
        {
            // Replaces the collection through the setter instead of refilling it, unlike the other
            // lists.
            this.MainMenuItems = MenuItemHelper.GetMainMenuItems();
        }
        #endregion

        /// <summary>
        /// Only calls the base cleanup; nothing of its own is released here.
        /// </summary>
        public override void Cleanup()
        {
            // Clean own resources if needed
            base.Cleanup();
        }


    }
}

/*
 * Loads the user group's apps for the group apps page, preferring the cached UserApps.xml in
 * isolated storage and downloading it only when no cache exists. LoadGroupApps reads the cache
 * into Apps and rebuilds GroupedApps from it; UpdateGroupApps checks for a network connection and
 * starts the download. Its completion handler replaces the cached file and calls LoadGroupApps
 * again, which now finds the file. GroupAppsLoading and GroupAppsMessage tell the page whether
 * work is in progress and why loading failed.
 */
using System;
using System.Net;
using System.Windows;
using Microsoft.Phone.Net.NetworkInformation;
using GalaSoft.MvvmLight;
using WP7Contrib.Collections;

using SOLNEVEL.Objects;
using SOLNEVEL.Model;
using SOLNEVEL.Helpers;

namespace SOLNEVEL.ViewModel
{
    public class pageGroupAppsViewModel : ViewModelBase
    {
        #region Variables
        private ObservableCollection<UserApp> _apps;
        private ObservableCollection<GroupedObservableCollection<UserApp>> _GroupedApps;
        private bool _GroupAppsLoading;
        private string _GroupAppsMessage;
        #endregion

        public pageGroupAppsViewModel()
        {
            _apps = new ObservableCollection<UserApp>();
            _GroupedApps = new ObservableCollection<GroupedObservableCollection<UserApp>>();

            if (IsInDesignMode)
            {
                // Code runs in Blend --> create design time data.
                _apps = AppHelper.Test_GetFeaturedUserApps(0);
                // Grouping the test apps with the same helper lets the designer show the grouped
                // list as it will look at run time.
                _GroupedApps = AppHelper.GetGroupedUserApps(_apps);
            }
            else
            {
                // When no cache exists, this call starts an async download and returns at once;
                // the apps are grouped each time LoadGroupApps fills Apps.
                LoadGroupApps();
            }
        }

        public override void Cleanup()
        {
            // Clean up if needed

            base.Cleanup();
        }

        public ObservableCollection<UserApp> Apps
        {
            get
            {
                return _apps;
            }

            set
            {
                if (_apps != value)
                {
                    _apps = value;
                    RaisePropertyChanged("Apps");
                }
            }
        }

        public ObservableCollection<GroupedObservableCollection<UserApp>> GroupedApps
        {
            get
            {
                return _GroupedApps;
            }

            set
            {
                if (_GroupedApps != value)
                {
                    _GroupedApps = value;
                    RaisePropertyChanged("GroupedApps");
                }
            }
        }

        public bool GroupAppsLoading
        {
            get
            {
                return _GroupAppsLoading;
            }

            set
            {
                if (_GroupAppsLoading != value)
                {
                    _GroupAppsLoading = value;
                    RaisePropertyChanged("GroupAppsLoading");
                }
            }
        }

        public string GroupAppsMessage
        {
            get
            {
                return _GroupAppsMessage;
            }

            set
            {
                if (_GroupAppsMessage != value)
                {
                    _GroupAppsMessage = value;
                    RaisePropertyChanged("GroupAppsMessage");
                }
            }
        }

        public void LoadGroupApps()
        {
            if (IsolatedStorageHelper.FileExists("UserApps.xml"))
            {
                GroupAppsLoading = true;

                ObservableCollection<UserApp> oApps = AppHelper.GetAppsFromIsolatedStorage();
                // Clearing and refilling the existing collection keeps the same object, so
                // anything bound to Apps sees the change through collection notifications rather
                // than a property change.
                Apps.Clear();
                foreach (UserApp item in oApps)
                {
                    Apps.Add(item);
                }
                // A new grouped collection is assigned through the setter, which raises
                // GroupedApps so the page rebinds to it.
                GroupedApps = AppHelper.GetGroupedUserApps(Apps);
                GroupAppsLoading = false;
            }
            else
            {
                UpdateGroupApps();
            }
        }

        public void UpdateGroupApps()
        {
            WebClient appsFeed = new WebClient();

            #region Check network coverage
            // Any connection type other than None counts as coverage; this only shows that an
            // interface is up, not that the server can be reached.
            bool networkCoverage = (NetworkInterface.NetworkInterfaceType != NetworkInterfaceType.None);
            #endregion
            string sourceUrl = "http://usergroup.example/data/UserApps.xml";

            if (networkCoverage)
            {
                GroupAppsLoading = true;
                appsFeed.DownloadStringCompleted += appsFeed_DownloadStringCompleted;
                appsFeed.DownloadStringAsync(new Uri(sourceUrl));
            }
            else
            {
                // No download is started on this path, so a later call to UpdateGroupApps or
                // LoadGroupApps is needed to try again.
                GroupAppsMessage = "There is currently no network coverage, try again later";
                Apps.Clear();
                GroupAppsLoading = false;
            }
        }

        #region Events
        private void appsFeed_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            // A failed download leaves any cached file untouched and only sets the message.
            if (e.Error == null)
            {
                if (IsolatedStorageHelper.FileExists("UserApps.xml"))
                {
                    // Deleting first means SaveFile always writes to a file that doesn't exist
                    // yet.
                    IsolatedStorageHelper.DeleteFile("UserApps.xml");
                }
                IsolatedStorageHelper.SaveFile("UserApps.xml", e.Result);
                // Reloading goes through the cache path, so the downloaded text is parsed by the
                // same code as a cached copy.
                LoadGroupApps();
            }
            else
            {
                GroupAppsMessage = "Opps! There was a problem while getting the apps, please try again later";
            }
            // Cleared on both paths so the page's loading indicator stops even when the download
            // failed.
            GroupAppsLoading = false;
        }
        #endregion

    }

}

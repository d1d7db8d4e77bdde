/*
 * Connects the main page to its view model and to the default messenger. While the page is in
 * front, each Uri sent with the "NavigationRequest" token is navigated to, and leaving the page
 * drops that registration. Every arrival clears the selection of four lists, and three refresh
 * buttons run matching search commands on the panMainViewModel in DataContext.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Threading;
using SOLNEVEL.Helpers;
using SOLNEVEL.ViewModel;

namespace SOLNEVEL
{
    public partial class panMain : PhoneApplicationPage
    {
        #region Constructor

        public panMain()
        {
            InitializeComponent();
        }

        #endregion
        #region Event Handlers

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            // Any Uri sent with the "NavigationRequest" token navigates from this page, which lets
            // view models request navigation without a page reference. The page is unregistered
            // in OnNavigatedFrom, so it doesn't navigate while another page is in front.
            Messenger.Default.Register<Uri>(this, "NavigationRequest", (uri) =>
            {
                NavigationService.Navigate(uri);
            });
            // The chained assignment sets -1 on all four lists, so no item stays selected when the
            // user comes back, and tapping the same item again raises a new selection.
            listFeatured.SelectedIndex =
            lbMeetings.SelectedIndex =
            listTwitter.SelectedIndex =
            lbMain.SelectedIndex = -1;
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            // Removes every messenger registration held by this page, including the navigation
            // handler above.
            Messenger.Default.Unregister(this);
            base.OnNavigatedFrom(e);
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            LittleWatson.CheckForPreviousException();
        }

        private void btnTwitterRefresh_Click(object sender, RoutedEventArgs e)
        {
            // This is null when DataContext is unset or of another type, and the click then does
            // nothing, as in the two handlers below.
            panMainViewModel vm = this.DataContext as panMainViewModel;
            if (vm != null)
            {
                vm.TwitterSearchCommand.Execute(null);
            }
        }

        private void btnGroupAppsRefresh_Click(object sender, RoutedEventArgs e)
        {
            panMainViewModel vm = this.DataContext as panMainViewModel;
            if (vm != null)
            {
                vm.GroupAppsSearchCommand.Execute(null);
            }
        }

        private void btnMeetingRefresh_Click(object sender, RoutedEventArgs e)
        {
            panMainViewModel vm = this.DataContext as panMainViewModel;
            if (vm != null)
            {
                vm.MeetingsSearchCommand.Execute(null);
            }
        }

        #endregion

    }
}

/*
 * Code-behind for the meeting page: it loads the meeting named in the query string, listens for
 * navigation and message box requests while shown, and forwards the app bar buttons to the view
 * model's pin and share commands.
 */
using System;
using Microsoft.Phone.Controls;
using System.Windows.Navigation;
using System.Device.Location;
using System.Windows.Controls;
using System.Windows;

using SOLNEVEL.Model;
using SOLNEVEL.ViewModel;
using SOLNEVEL.Helpers;

namespace SOLNEVEL.Views
{
    public partial class pageMeeting : PhoneApplicationPage
    {
        public pageMeeting()
        {
            InitializeComponent();
        }

        #region Events
        private void chkReminder_Checked(object sender, RoutedEventArgs e)
        {
            // The checkbox label follows its state, showing on or off.
            chkReminder.Content = "on";
        }

        private void chkReminder_Unchecked(object sender, RoutedEventArgs e)
        {
            chkReminder.Content = "off";
        }

        private void btnPinToStart_Click(object sender, EventArgs e)
        {
            // The as-cast with a null check makes the button a no-op if the DataContext isn't a
            // meeting view model.
            pageMeetingViewModel _VM = DataContext as pageMeetingViewModel;
            if (_VM != null)
            {
                _VM.PinToStartCommand.Execute(null);
            }
        }

        /// <summary>
        /// Both registrations are keyed by token and tied to this page, so only messages sent with
        /// the same token reach it. They are made while the page is shown and released in
        /// OnNavigatedFrom, so pages on the back stack don't react too.
        /// </summary>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // Messages under this token carry a Uri, which this page's NavigationService navigates
            // to.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<Uri>(this, "NavigationRequest", uri => NavigationService.Navigate(uri));
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<string>(this, "MessageBoxRequest", message =>
            {
                MessageBox.Show(message);
            });
            // Deferred to the dispatcher so the load runs after navigation has finished; the query
            // must carry MeetingID as an integer, e.g. MeetingID=12 loads meeting 12.
            Dispatcher.BeginInvoke(() =>
            {
                string meetingID = NavigationContext.QueryString["MeetingID"];
                var vm = this.DataContext as pageMeetingViewModel;
                vm.LoadMeeting(Convert.ToInt32(meetingID));
            });
            // Clearing the location list's selection means an item chosen on an earlier visit
            // isn't still marked.
            listLocation.SelectedIndex = -1;
            base.OnNavigatedTo(e);
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister(this);
            // The view model's Cleanup is also deferred, so it runs after this navigation step
            // completes.
            Dispatcher.BeginInvoke(() =>
            {
                var vm = this.DataContext as pageMeetingViewModel;
                vm.Cleanup();
            });
            base.OnNavigatedFrom(e);
        }

        private void btnShare_Click(object sender, EventArgs e)
        {
            pageMeetingViewModel _VM = DataContext as pageMeetingViewModel;
            if (_VM != null)
            {
                _VM.ShareCommand.Execute(null);
            }
        }
        #endregion
    }
}

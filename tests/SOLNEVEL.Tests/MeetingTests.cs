/*
 * Exercises meetings from download to device features: the panorama's upcoming list and its cache,
 * a meeting's page, reminders, Start tiles, sharing and the venue actions. OpenMeeting writes the
 * meeting data straight into the Meetings.xml cache before loading a meeting. Page tests therefore
 * need no download and can alter the data first. Network loss is simulated through
 * NetworkInterface.NetworkInterfaceType, server errors through ServeOnly with no paths, and phone
 * output is read back through Phone.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Net.NetworkInformation;
using Microsoft.Phone.Shell;
using SOLNEVEL.Converters;
using SOLNEVEL.Helpers;
using SOLNEVEL.ViewModel;
using WP7Contrib.Services.Scheduling;
using Xunit;

namespace SOLNEVEL.Tests
{
    /// <summary>
    /// The upcoming meetings, a meeting's page, its reminder, tile, share and venue.
    /// </summary>
    public class MeetingTests : PhoneTest
    {
        private const string MeetingsPath = "usergroup.example/solnevel/data/Meetings.xml";

        /// <summary>
        /// Opens a meeting's page as the phone does when its tile, reminder or list entry is tapped.
        /// </summary>
        private static pageMeetingViewModel OpenMeeting(int id, string meetingsXml = null)
        {
            // Written first so that LoadMeeting reads this data from the cache; passing a changed
            // copy varies a meeting.
            IsolatedStorageHelper.SaveFile("Meetings.xml", meetingsXml ?? WebFile(MeetingsPath));
            pageMeetingViewModel vm = new ViewModelLocator().pageMeeting;
            vm.LoadMeeting(id);
            return vm;
        }

        [Fact]
        public void MeetingsAreDownloadedCachedAndReadFromTheCache_AndRefreshDownloadsAgainOrKeepsThemOffline()
        {
            // The first start downloads the meetings and writes the cache file.
            StartPanMain();
            Assert.True(IsolatedStorageHelper.FileExists("Meetings.xml"));

            ViewModelLocator.Cleanup();
            // Offline, both a fresh start and a refresh still show the four cached meetings.
            NetworkInterface.NetworkInterfaceType = NetworkInterfaceType.None;
            panMainViewModel panMain = StartPanMain();
            Assert.Equal(4, panMain.UpcomingMeetings.Count);
            panMain.MeetingsSearchCommand.Execute(null);
            Assert.Equal(4, panMain.UpcomingMeetings.Count);

            NetworkInterface.NetworkInterfaceType = NetworkInterfaceType.Wireless80211;
            // Changing one ID shows that the refresh replaced the cached data.
            ServeOnly(MeetingsPath, WebFile(MeetingsPath).Replace("<id>12</id>", "<id>13</id>"));
            panMain.MeetingsSearchCommand.Execute(null);
            WaitFor(() => panMain.UpcomingMeetings.Count == 4);
            Assert.Equal(13, panMain.UpcomingMeetings.Last().ID);
        }

        [Fact]
        public void NoNetworkAndServerErrorGiveTheirMessages()
        {
            NetworkInterface.NetworkInterfaceType = NetworkInterfaceType.None;
            // With no cache and no coverage, the message is set while the panorama starts.
            Assert.Equal("There is currently no network coverage, try again later", StartPanMain().GroupMeetingMessage);

            ViewModelLocator.Cleanup();
            NetworkInterface.NetworkInterfaceType = NetworkInterfaceType.Wireless80211;
            ServeOnly();
            // With nothing served the download fails, leaving the list empty.
            panMainViewModel panMain = StartPanMain();
            Assert.Equal("Opps! There was a problem while getting the meetings, please try again later", panMain.GroupMeetingMessage);
            Assert.Empty(panMain.UpcomingMeetings);
        }

        [Fact]
        public void TappedMeetingOpensItsPage_WhichLoadsTheMeeting()
        {
            panMainViewModel panMain = StartPanMain();
            // The fourth upcoming meeting, whose ID is 12.
            panMain.SelectedMeeting = panMain.UpcomingMeetings[3];
            panMain.MeetingSelectionCommand.Execute(Selected(panMain.SelectedMeeting));

            Uri uri = Navigations.Single();
            Assert.Equal("/Views/pageMeeting.xaml?MeetingID=12", uri.OriginalString);

            pageMeetingViewModel vm = new ViewModelLocator().pageMeeting;
            // Takes the text after '=' as the ID; the URI carries only that one parameter.
            vm.LoadMeeting(Convert.ToInt32(uri.OriginalString.Split('=')[1]));
            Assert.Equal("Year in Review", vm.Meeting.Title);
            Assert.Equal("18:00", vm.Meeting.Agenda.Single().Time);
            Assert.Equal("Lightning Talks", vm.Meeting.Agenda.Single().Title);
            Assert.Equal("Duke Studios", vm.Meeting.MeetingVenue.Title);
            // The venue's coordinates become the map location.
            Assert.Equal(53.7921, vm.MeetingLocation.Latitude);
            Assert.Equal(-1.5375, vm.MeetingLocation.Longitude);
        }

        [Fact]
        public void ReminderIsAddedAtTheMeetingTime_RemovedWhenOff_AndRefusedOnceItHasPassed()
        {
            pageMeetingViewModel vm = OpenMeeting(1);
            // The reminder is named by the meeting's date and title.
            string reminder = "2027-09-09 - Live Tiles and Background Agents";

            // Setting the property schedules the reminder, which reopens this meeting's page when
            // tapped.
            string added = Phone(() => vm.IsReminderSet = true);
            Assert.Contains("at 2027-09-09 19:00, opens /Views/pageMeeting.xaml?MeetingID=1", added);
            Assert.True(ReminderManager.HasReminder(reminder));
            // Reloading the meeting reads back that the reminder exists.
            vm.LoadMeeting(1);
            Assert.True(vm.IsReminderSet);

            vm.IsReminderSet = false;
            Assert.False(ReminderManager.HasReminder(reminder));

            // The same meeting moved into the past: setting the reminder is refused and the
            // property reads false again.
            vm = OpenMeeting(1, WebFile(MeetingsPath).Replace("2027-09-09", "2012-03-12"));
            vm.IsReminderSet = true;
            Assert.False(vm.IsReminderSet);
            Assert.False(ReminderManager.HasReminder("2012-03-12 - Live Tiles and Background Agents"));
        }

        [Fact]
        public void PinningMakesOneTileForEachMeeting_OnAPhoneWithACommaDecimalSeparator()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // This culture writes decimals with a comma, yet the tile's map URL below must still
            // carry the coordinates with dots.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            pageMeetingViewModel vm;
            string pinned;
            try
            {
                vm = OpenMeeting(12);
                pinned = Phone(() => vm.PinToStartCommand.Execute(null));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            Assert.Contains("Start tile /Views/pageMeeting.xaml?MeetingID=12: Leeds Meeting, http://dev.virtualearth.net/REST/v1/Imagery/Map/Road/53.7921,-1.5375/15?mapSize=190,190&&key=", pinned);
            Assert.Contains("Duke Studios, 2027-12-09", pinned);

            // Pinning the same meeting again produces no output and no second tile.
            Assert.Equal(string.Empty, Phone(() => vm.PinToStartCommand.Execute(null)));

            vm.LoadMeeting(1);
            vm.PinToStartCommand.Execute(null);
            // Each meeting keeps exactly one tile, found by its page URI.
            Assert.Equal(1, ShellTile.ActiveTiles.Count(t => t.NavigationUri.OriginalString == "/Views/pageMeeting.xaml?MeetingID=1"));
            Assert.Equal(1, ShellTile.ActiveTiles.Count(t => t.NavigationUri.OriginalString == "/Views/pageMeeting.xaml?MeetingID=12"));
        }

        [Fact]
        public void ShareOpensTheSharePageWithTheMessage_WhichEachTaskSends()
        {
            OpenMeeting(1).ShareCommand.Execute(null);

            // Share navigates to the share page with the message escaped into the query.
            string query = Navigations.Single().OriginalString;
            Assert.StartsWith("/Views/pageShare.xaml?Message=", query);
            pageShareViewModel share = new ViewModelLocator().PageShare;
            // The phone's NavigationContext.QueryString hands the value over unescaped.
            share.Message = Uri.UnescapeDataString(query.Substring(query.IndexOf('=') + 1));
            string message = "RENROVIK Meeting: 2027-09-09 19:00 at Tramshed Tech, CF11 6BH";
            Assert.Equal(message, share.Message);

            // Each of the three commands sends the same message through its own task.
            string sent = Phone(() =>
            {
                share.SMSMessageCommand.Execute(null);
                share.EmailMessageCommand.Execute(null);
                share.StatusMessageCommand.Execute(null);
            });
            Assert.Contains("SMS: " + message, sent);
            Assert.Contains("E-mail: : " + message, sent);
            Assert.Contains("Share status: " + message, sent);
        }

        [Fact]
        public void VenueItemsCallGetDirectionsAndOpenTheWebsite_AndNoTelephoneHidesTheCall()
        {
            pageMeetingViewModel vm = OpenMeeting(1);
            string opened = Phone(() =>
            {
                // The ListBoxItem's name selects which venue action runs; the three outputs come
                // back in this order.
                foreach (string name in new[] { "itemPhone", "itemDirections", "itemWebsite" })
                {
                    vm.LocationTaskCommand.Execute(Selected(new ListBoxItem { Name = name }));
                }
            });
            Assert.Equal(new[] { "Phone call: 029 2000 0001 (Tramshed Tech)", "Directions to: Cardiff,CF11 6BH (51.4726, -3.1881)", "Web browser: http://venues.example/tramshed" },
                opened.Trim().Split(Environment.NewLine));

            // Meeting 1's venue has a telephone number, so the call entry is shown; meeting 12's
            // has none, so it collapses.
            StringToVisibilityConverter visibility = new StringToVisibilityConverter();
            Assert.Equal(Visibility.Visible, visibility.Convert(vm.Meeting.MeetingVenue.Telephone, typeof(Visibility), null, CultureInfo.CurrentCulture));
            vm.LoadMeeting(12);
            Assert.Equal(Visibility.Collapsed, visibility.Convert(vm.Meeting.MeetingVenue.Telephone, typeof(Visibility), null, CultureInfo.CurrentCulture));
        }
    }
}

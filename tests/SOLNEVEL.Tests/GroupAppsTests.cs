/*
 * Covers the group apps: the featured ones on the panorama and their refresh, opening an app in
 * the Marketplace, and the jump list page. That page groups every downloaded app by its first
 * letter, and a brush converter colours the group headers.
 */
using System.Globalization;
using System.Linq;
using System.Windows.Media;
using Microsoft.Phone.Net.NetworkInformation;
using SOLNEVEL.Converters;
using SOLNEVEL.ViewModel;
using Xunit;

namespace SOLNEVEL.Tests
{
    /// <summary>
    /// The featured apps, the Marketplace and all group apps in the jump list.
    /// </summary>
    public class GroupAppsTests : PhoneTest
    {
        private const string AppsPath = "usergroup.example/solnevel/data/UserApps.xml";

        [Fact]
        public void PanoramaShowsThreeFeaturedApps_RefreshDownloadsAgain_NoNetworkGivesItsMessageAndKeepsThem()
        {
            panMainViewModel panMain = StartPanMain();
            Assert.Equal(new[] { "Bus Times", "Chess Clock", "Weather Now" }, panMain.Apps.Select(a => a.Title));

            // Turns every featured flag off and then one app's back on, so after the refresh
            // exactly one app is featured.
            ServeOnly(AppsPath, WebFile(AppsPath).Replace("<featured>true</featured>", "<featured>false</featured>").Replace("Tide Tables</title><featured>false", "Tide Tables</title><featured>true"));
            panMain.GroupAppsSearchCommand.Execute(null);
            // Waits for the refreshed list and for loading to end.
            WaitFor(() => panMain.Apps.Count == 1 && !panMain.GroupAppsLoading);
            Assert.Equal("Tide Tables", panMain.Apps.Single().Title);

            NetworkInterface.NetworkInterfaceType = NetworkInterfaceType.None;
            panMain.GroupAppsSearchCommand.Execute(null);
            Assert.Equal("Tide Tables", panMain.Apps.Single().Title);
            // Offline, the last downloaded app stays and only the message changes.
            Assert.Equal("There is currently no network coverage, try again later", panMain.GroupAppsMessage);
        }

        [Fact]
        public void TappedAppOpensItsMarketplacePage()
        {
            panMainViewModel panMain = StartPanMain();
            // The second featured app is chosen; the expected Marketplace entry is its identifier.
            panMain.SelectedApp = panMain.Apps[1];

            string opened = Phone(() => panMain.GroupAppSelectionCommand.Execute(Selected(panMain.SelectedApp)));

            Assert.Equal("Marketplace details: Applications 3a1f0c52-7d4e-4b8a-9c21-0e6f5d8b1a03", opened.Trim());
        }

        [Fact]
        public void GroupAppsPageGroupsTheDownloadedAppsByFirstLetter_AndColoursTheLettersWithApps()
        {
            pageGroupAppsViewModel vm = new ViewModelLocator().PageGroupApps;
            // Seven apps in all once the download has been grouped.
            WaitFor(() => vm.GroupedApps.Sum(g => g.Count) == 7);

            // One group for names that start with a non-letter, then one for each letter from a to
            // z, empty groups included.
            Assert.Equal("#abcdefghijklmnopqrstuvwxyz", string.Concat(vm.GroupedApps.Select(g => g.Title)));
            Assert.Equal(new[] { "4x4 Puzzle" }, vm.GroupedApps[0].Select(a => a.Title));
            Assert.Equal(new[] { "Beer Finder", "Bus Times" }, vm.GroupedApps[2].Select(a => a.Title));
            // Index 5 is the e group, which holds no app.
            Assert.Empty(vm.GroupedApps[5]);

            GroupToBrushValueConverter brushes = new GroupToBrushValueConverter();
            Color withApps = ((SolidColorBrush)brushes.Convert(vm.GroupedApps[2], null, null, CultureInfo.CurrentCulture)).Color;
            Color app = ((SolidColorBrush)brushes.Convert(vm.Apps[0], null, null, CultureInfo.CurrentCulture)).Color;
            Color empty = ((SolidColorBrush)brushes.Convert(vm.GroupedApps[5], null, null, CultureInfo.CurrentCulture)).Color;
            // The converter takes either a group or a single app; an app gets the same colour as a
            // group with apps, and an empty group gets a different one.
            Assert.Equal(withApps, app);
            Assert.NotEqual(withApps, empty);
        }
    }
}

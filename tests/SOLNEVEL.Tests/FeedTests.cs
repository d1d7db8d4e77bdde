/*
 * Checks the downloaded feeds end to end: the tweets on the panorama, the news and links pages
 * with their cache files, and RssHelper on its own. The tests change what each path serves with
 * ServeOnly and switch NetworkInterface.NetworkInterfaceType to simulate losing coverage. They use
 * WaitFor because each download completes asynchronously.
 */
using System;
using System.Linq;
using Microsoft.Phone.Net.NetworkInformation;
using SOLNEVEL.Helpers;
using SOLNEVEL.Model;
using SOLNEVEL.ViewModel;
using Xunit;

namespace SOLNEVEL.Tests
{
    /// <summary>
    /// The tweets, the news, the links and RssHelper.
    /// </summary>
    public class FeedTests : PhoneTest
    {
        /// <summary>
        /// Paths without the scheme, as passed to WebFile and ServeOnly.
        /// </summary>
        private const string FeedPath = "feeds.feedburner.com/WindowsPhoneUG";
        private const string LinksPath = "usergroup.example/solnevel/data/Links.xml";

        [Fact]
        public void TweetsAreTheTenNewestWpugTweets()
        {
            panMainViewModel panMain = StartPanMain();

            Tweet newest = panMain.Tweets.First();
            Assert.Equal("devjoe", newest.Username);
            Assert.Equal("Looking forward to the next #wpug meeting", newest.Message);
            Assert.Equal("http://images.example/devjoe.png", newest.ImageSource);
            // Compared in UTC so the result does not depend on the machine's time zone.
            Assert.Equal(new DateTime(2026, 12, 13, 19, 0, 0, DateTimeKind.Utc), newest.PublishedDate.ToUniversalTime());
            Assert.All(panMain.Tweets, t => Assert.Contains("#wpug", t.Message, StringComparison.OrdinalIgnoreCase));
            // An older matching tweet falls outside the ten that are kept.
            Assert.DoesNotContain(panMain.Tweets, t => t.Message == "First #wpug meeting, it was fun");
        }

        [Fact]
        public void NoTweetsAServerErrorAndNoNetworkGiveTheirMessages()
        {
            string store = WebFile("search.twitter.com/search.atom");
            // Renaming the tag in both spellings leaves no tweet that matches.
            ServeOnly("search.twitter.com/search.atom", store.Replace("#wpug", "#mango").Replace("#WPUG", "#mango"));
            panMainViewModel panMain = StartPanMain();
            Assert.Equal("No tweets found", panMain.TwitterMessage);

            // With nothing served, the next search fails and gives the server error message.
            ServeOnly();
            panMain.TwitterSearchCommand.Execute(null);
            // Waits for the completion handler, which both ends loading and sets the message.
            WaitFor(() => !panMain.TwitterLoading && panMain.TwitterMessage != string.Empty);
            Assert.Equal("Opps! There was a problem while getting the tweets, please try again later", panMain.TwitterMessage);

            // The offline branch answers at once, so no wait is needed.
            NetworkInterface.NetworkInterfaceType = NetworkInterfaceType.None;
            panMain.TwitterSearchCommand.Execute(null);
            Assert.Equal("There is currently no network coverage, try again later", panMain.TwitterMessage);
            Assert.Empty(panMain.Tweets);
        }

        [Fact]
        public void NewsIsDownloadedCachedAndShown_RefreshDownloadsAgainOrKeepsThemOffline_AndATapOpensTheLink()
        {
            pageNewsViewModel news = new ViewModelLocator().PageNews;
            // The constructor starts the download; three items arrive once it has been cached.
            WaitFor(() => news.NewsItems.Count == 3);
            Assert.True(IsolatedStorageHelper.FileExists("NewsItems.xml"));
            Assert.Equal(new DateTime(2026, 12, 7, 19, 0, 0, DateTimeKind.Utc), news.NewsItems[0].Published.ToUniversalTime());

            // Changing one title proves the refresh shows newly downloaded data rather than the
            // cache.
            ServeOnly(FeedPath, WebFile(FeedPath).Replace("Autumn meetings announced", "Winter meetings announced"));
            news.NewsRefreshCommand.Execute(null);
            WaitFor(() => news.NewsItems.Count == 3);
            Assert.Equal("Winter meetings announced", news.NewsItems[0].Title);

            NetworkInterface.NetworkInterfaceType = NetworkInterfaceType.None;
            news.NewsRefreshCommand.Execute(null);
            Assert.Equal("There is currently no network coverage, try again later", news.NewsMessage);
            // An offline refresh keeps the three items already shown.
            Assert.Equal(3, news.NewsItems.Count);

            news.SelectedNewsItem = news.NewsItems[1];
            // Tapping an item opens its link in the web browser.
            string opened = Phone(() => news.NewsItemSelectedCommand.Execute(Selected(news.SelectedNewsItem)));
            Assert.Equal("Web browser: http://usergroup.example/news/fifty-a-day", opened.Trim());
        }

        [Fact]
        public void LinksAreDownloadedCachedAndShown_RefreshDownloadsAgainOrKeepsThemOffline_AndAServerErrorGivesItsMessage()
        {
            pageLinksViewModel links = new ViewModelLocator().PageLinks;
            // Both conditions are needed because the completion handler refills the list before it
            // clears LinksLoading.
            WaitFor(() => links.Links.Count == 4 && !links.LinksLoading);
            Assert.True(IsolatedStorageHelper.FileExists("Links.xml"));
            Assert.Equal("App Hub", links.Links[0].Name);

            // Renames the first link so the refreshed list can be told apart from the cached one.
            ServeOnly(LinksPath, WebFile(LinksPath).Replace("App Hub", "Dev Center"));
            links.LinkRefreshCommand.Execute(null);
            WaitFor(() => links.Links.Count == 4 && !links.LinksLoading);
            Assert.Equal("Dev Center", links.Links[0].Name);

            NetworkInterface.NetworkInterfaceType = NetworkInterfaceType.None;
            links.LinkRefreshCommand.Execute(null);
            // UpdateLinks clears the list only when a download follows, so the four links stay.
            Assert.Equal(4, links.Links.Count);

            // Coverage is restored first; otherwise UpdateLinks takes the offline branch and never
            // downloads.
            NetworkInterface.NetworkInterfaceType = NetworkInterfaceType.Wireless80211;
            ServeOnly();
            links.LinkRefreshCommand.Execute(null);
            // The handler clears LinksLoading on the error path too, so this wait ends.
            WaitFor(() => !links.LinksLoading);
            Assert.Equal("Opps! There was a problem while getting the links. Please try again later", links.LinksMessage);
        }

        [Fact]
        public void RssHelperFillsFeedsWithTheItemsWithoutTheirTags()
        {
            RssHelper rss = new RssHelper("http://feeds.feedburner.com/WindowsPhoneUG?format=xml");
            rss.LoadFeeds();
            // LoadFeeds is asynchronous, so Feeds fills in later.
            WaitFor(() => rss.Feeds.Count == 3);

            Assert.Equal("Group apps pass fifty downloads a day", rss.Feeds[1].Title);
            // The description is expected with its markup removed.
            Assert.Equal("Thanks to everyone who rated the group apps.", rss.Feeds[1].Description);
            Assert.Equal(new DateTime(2026, 11, 19, 8, 30, 0, DateTimeKind.Utc), rss.Feeds[1].Published.ToUniversalTime());
        }
    }
}

using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using SOLNEVEL.Model;
using SOLNEVEL.ViewModel;
using Stubs;

namespace Example
{
    /// <summary>
    /// The start: does the phone's part and no more. It serves the outside servers from the web
    /// stand-in, opens the panorama as the phone would and prints what the panorama shows.
    /// </summary>
    public class Program
    {
        public static void Main()
        {
            using (WebServer web = new WebServer(Path.Combine(AppContext.BaseDirectory, "web")))
            {
                // Through this proxy every request that uses the default proxy sends its full URL
                // to the local server, so the real hosts are never contacted.
                WebRequest.DefaultWebProxy = new WebProxy(web.Url);

                // App.xaml holds the locator as the resource Locator; panMain.xaml reads PanMain.
                ViewModelLocator locator = new ViewModelLocator();
                panMainViewModel panMain = locator.PanMain;

                Stopwatch watch = Stopwatch.StartNew();
                // Polls every 50 ms. If ten seconds pass first, the sections are printed as they
                // stand, possibly with no items and no message.
                while (watch.Elapsed < TimeSpan.FromSeconds(10) && !Loaded(panMain))
                {
                    Thread.Sleep(50);
                }

                Console.WriteLine("menu");
                foreach (MenuItem item in panMain.MainMenuItems)
                {
                    Console.WriteLine("  {0}: {1}", item.Title, item.Description);
                }

                Console.WriteLine("meetings");
                // Each section prints its message, if it has one, before its items, so a failed or
                // empty load still shows why.
                PrintMessage(panMain.GroupMeetingMessage);
                foreach (Meeting meeting in panMain.UpcomingMeetings)
                {
                    Console.WriteLine("  {0} {1} {2}, {3}, {4}", meeting.ID, meeting.Date, meeting.Time, meeting.Title, meeting.MeetingVenue.Town);
                }

                Console.WriteLine("featured apps");
                PrintMessage(panMain.GroupAppsMessage);
                foreach (UserApp app in panMain.Apps)
                {
                    Console.WriteLine("  {0} ({1})", app.Title, app.ApplicationID);
                }

                Console.WriteLine("twitter");
                PrintMessage(panMain.TwitterMessage);
                foreach (Tweet tweet in panMain.Tweets)
                {
                    Console.WriteLine("  {0:yyyy-MM-dd HH:mm} {1}: {2}", tweet.PublishedDate, tweet.Username, tweet.Message);
                }

                // As App.xaml.cs does on closing.
                ViewModelLocator.Cleanup();
            }
        }

        /// <summary>
        /// Null and empty messages are skipped, so a section with nothing to report prints only its
        /// heading and items.
        /// </summary>
        private static void PrintMessage(string message)
        {
            if (!string.IsNullOrEmpty(message))
            {
                Console.WriteLine("  message: {0}", message);
            }
        }

        private static bool Loaded(panMainViewModel panMain)
        {
            // A section counts as done when it has at least one item or a non-empty message.
            // Tweets also need TwitterLoading to be false, so a message shown while loading is
            // still in progress does not end the wait.
            return (panMain.UpcomingMeetings.Count > 0 || !string.IsNullOrEmpty(panMain.GroupMeetingMessage))
                && (panMain.Apps.Count > 0 || !string.IsNullOrEmpty(panMain.GroupAppsMessage))
                && !panMain.TwitterLoading && (panMain.Tweets.Count > 0 || !string.IsNullOrEmpty(panMain.TwitterMessage));
        }
    }
}

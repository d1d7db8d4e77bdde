using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Phone.Net.NetworkInformation;
using SOLNEVEL.Helpers;
using SOLNEVEL.ViewModel;
using Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SOLNEVEL.Tests
{
    /// <summary>
    /// The phone's state is shared (caches, locator, messenger, network, proxy), so each test
    /// starts from a clean phone that is online and served by the web stand-in's own data.
    /// </summary>
    public abstract class PhoneTest : IDisposable
    {
        private static readonly string webRoot = Path.Combine(AppContext.BaseDirectory, "web");
        private static readonly WebServer web = new WebServer(webRoot);
        private readonly List<WebServer> otherWebs = new List<WebServer>();
        protected readonly List<Uri> Navigations = new List<Uri>();

        protected PhoneTest()
        {
            WebRequest.DefaultWebProxy = new WebProxy(web.Url);
            NetworkInterface.NetworkInterfaceType = NetworkInterfaceType.Wireless80211;
            foreach (string file in new[] { "Meetings.xml", "UserApps.xml", "Links.xml", "NewsItems.xml", "LittleWatson.txt" })
            {
                if (IsolatedStorageHelper.FileExists(file))
                {
                    IsolatedStorageHelper.DeleteFile(file);
                }
            }
            ViewModelLocator.Cleanup();
            ViewModelLocator.ClearPageShare();
            ViewModelLocator.ClearPageLinks();
            Messenger.Reset();
            Messenger.Default.Register<Uri>(this, "NavigationRequest", uri => Navigations.Add(uri));
        }

        public void Dispose()
        {
            otherWebs.ForEach(other => other.Dispose());
        }

        /// <summary>
        /// Text of a file of the web stand-in's own data, e.g. "usergroup.example/solnevel/data/Links.xml".
        /// </summary>
        protected static string WebFile(string path)
        {
            return File.ReadAllText(Path.Combine(webRoot, path));
        }

        /// <summary>
        /// Points the phone at a web stand-in that serves only the given files (path, text, ...);
        /// any other file answers 404.
        /// </summary>
        protected void ServeOnly(params string[] pathsAndTexts)
        {
            string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            for (int i = 0; i < pathsAndTexts.Length; i += 2)
            {
                string path = Path.Combine(root, pathsAndTexts[i]);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, pathsAndTexts[i + 1]);
            }
            WebServer other = new WebServer(root);
            otherWebs.Add(other);
            WebRequest.DefaultWebProxy = new WebProxy(other.Url);
        }

        protected static void WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.Elapsed < TimeSpan.FromSeconds(10))
            {
                Thread.Sleep(20);
            }
            Assert.True(condition(), "timed out");
        }

        /// <summary>
        /// Opens the panorama as the phone does and waits until its meetings, apps and tweets
        /// have each loaded or given a message.
        /// </summary>
        protected static panMainViewModel StartPanMain()
        {
            panMainViewModel vm = new ViewModelLocator().PanMain;
            WaitFor(() => (vm.UpcomingMeetings.Count > 0 || !string.IsNullOrEmpty(vm.GroupMeetingMessage))
                && (vm.Apps.Count > 0 || !string.IsNullOrEmpty(vm.GroupAppsMessage))
                && (vm.Tweets.Count == 10 || !string.IsNullOrEmpty(vm.TwitterMessage)));
            return vm;
        }

        /// <summary>
        /// What the phone's stand-ins wrote while the action ran; answer is what the user types.
        /// </summary>
        protected static string Phone(Action action, string answer = "")
        {
            TextWriter output = Console.Out;
            TextReader input = Console.In;
            StringWriter writer = new StringWriter();
            Console.SetOut(writer);
            Console.SetIn(new StringReader(answer));
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(output);
                Console.SetIn(input);
            }
            return writer.ToString();
        }

        protected static SelectionChangedEventArgs Selected(object item)
        {
            return new SelectionChangedEventArgs(new object[0], new[] { item });
        }
    }
}

/*
 * Drives the application shell: starting the panorama view model, navigating from its main menu,
 * and the crash report offered on the next start. Each test starts from StartPanMain or calls
 * LittleWatson directly, then checks the collections, navigations or text that follow.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using SOLNEVEL.Helpers;
using SOLNEVEL.ViewModel;
using Xunit;

namespace SOLNEVEL.Tests
{
    /// <summary>
    /// The start, the main menu, the about page and the crash report.
    /// </summary>
    public class AppShellTests : PhoneTest
    {
        [Fact]
        public void StartLoadsThePanorama_AndCleanupLetsTheNextStartMakeANewOne()
        {
            panMainViewModel panMain = StartPanMain();

            Assert.Equal(new[] { "about", "group apps", "links", "news" }, panMain.MainMenuItems.Select(m => m.Title));
            Assert.Equal(new[] { 1, 2, 3, 12 }, panMain.UpcomingMeetings.Select(m => m.ID));
            Assert.Equal(3, panMain.Apps.Count);
            Assert.Equal(10, panMain.Tweets.Count);

            // Cleanup drops the shared view models, so a new locator must build a fresh panorama
            // view model.
            ViewModelLocator.Cleanup();
            Assert.NotSame(panMain, new ViewModelLocator().PanMain);
        }

        [Fact]
        public void MainMenuOpensEachPage()
        {
            panMainViewModel panMain = StartPanMain();

            // An empty selection goes first; since exactly four navigations are expected below, it
            // must navigate nowhere.
            panMain.MainMenuSelectionCommand.Execute(new SelectionChangedEventArgs(new object[0], new object[0]));
            foreach (var item in panMain.MainMenuItems)
            {
                panMain.MainMenuSelectionCommand.Execute(Selected(item));
            }

            Assert.Equal(new[] { "/Views/pageAbout.xaml", "/Views/pageGroupApps.xaml", "/Views/pageLinks.xaml", "/Views/pageNews.xaml" },
                Navigations.Select(uri => uri.OriginalString));
        }

        [Fact]
        public void CrashReportIsOfferedOnceAndSentOnlyOnOk()
        {
            // Runs once per answer, each time raising and recording a fresh exception.
            foreach (string answer in new[] { "OK", "Cancel" })
            {
                try
                {
                    throw new InvalidOperationException("Lost the tiles");
                }
                catch (InvalidOperationException ex)
                {
                    LittleWatson.ReportException(ex, "Unhandled Exception");
                }

                // The recorded report is checked as on a later start, with the question answered
                // by the given answer.
                string asked = Phone(LittleWatson.CheckForPreviousException, answer);

                Assert.Contains("Problem Report", asked);
                if (answer == "OK")
                {
                    // Only the OK answer sends the mail, which carries the title, the exception
                    // message and the name of this test method.
                    Assert.Contains("E-mail: SOLNEVEL problem report: Unhandled Exception", asked);
                    Assert.Contains("Lost the tiles", asked);
                    Assert.Contains("CrashReportIsOfferedOnceAndSentOnlyOnOk", asked);
                }
                else
                {
                    Assert.DoesNotContain("E-mail", asked);
                }
                // A second check finds nothing, so the report is offered only once whichever
                // answer was given.
                Assert.Equal(string.Empty, Phone(LittleWatson.CheckForPreviousException, "OK"));
            }
        }
    }
}

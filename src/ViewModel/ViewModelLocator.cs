/*
 * Keeps one shared instance of each page's view model in static fields and hands it out on first
 * request. Each view model has a static property that creates it lazily through its Create method,
 * an instance property that returns the same object for bindings through a locator resource, and a
 * Clear method that calls the view model's Cleanup and drops it, so the next read builds a fresh
 * one. Cleanup clears the main, meeting, group apps and news view models together.
 */
using System.Windows;

namespace SOLNEVEL.ViewModel
{
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entrypoint for the bindings.
    /// </summary>
    public class ViewModelLocator
    {
        /// <summary>
        /// Each field is null until its first read or Create call, and null again after the
        /// matching Clear; the fields are shared by every locator instance.
        /// </summary>
        private static panMainViewModel _panMain;
        private static pageMeetingViewModel _pageMeeting;
        private static pageGroupAppsViewModel _pageGroupApps;
        private static pageNewsViewModel _pageNews;
        private static pageShareViewModel _PageShare;
        private static pageLinksViewModel _PageLinks;
        private static pageAboutViewModel _PageAbout;

        /// <summary>
        /// Holds no state of its own; any number of locators can be created, and all of them read
        /// the same static fields.
        /// </summary>
        public ViewModelLocator()
        {

        }

        #region PanMain

        /// <summary>
        /// Provides a static instance of the panMainViewModel class.
        /// </summary>
        public static panMainViewModel PanMainStatic
        {
            get
            {
                // Creating on first read means a view model, and any work its constructor starts,
                // is built only when a page or code first asks for it.
                if (_panMain == null)
                {
                    CreatePanMain();
                }

                return _panMain;
            }
        }

        /// <summary>
        /// Provides a static instance of the panMainViewModel class.
        /// </summary>
        public panMainViewModel PanMain
        {
            get
            {
                // Delegates to the static property, so bindings through a locator instance and
                // static code see one object.
                return PanMainStatic;
            }
        }

        public static void ClearPanMain()
        {
            // Calling Clear twice is harmless, because the null check makes the second call a
            // no-op.
            if (_panMain != null)
            {
                // Cleanup runs before the reference is dropped, so the view model can release what
                // it holds while it is still reachable from here.
                _panMain.Cleanup();
                _panMain = null;
            }
        }

        public static void CreatePanMain()
        {
            // Create does nothing when an instance already exists, so it can be called early to
            // build a view model without replacing one that bindings already hold.
            if (_panMain == null)
            {
                _panMain = new panMainViewModel();
            }
        }
        #endregion

        public static void Cleanup()
        {
            // Only these four view models are cleared here; the share, links and about view models
            // keep their instances until their own Clear methods run.
            ClearPanMain();
            ClearPageMeeting();
            ClearPageGroupApps();
            ClearPageNews();
        }

        #region PageMeeting

        /// <summary>
        /// Provides a static instance of the pageMeetingViewModel class.
        /// </summary>
        public static pageMeetingViewModel pageMeetingStatic
        {
            get
            {
                // Same lazy pattern as the main view model: the instance is built on first read
                // and reused until ClearPageMeeting.
                if (_pageMeeting == null)
                {
                    CreatePageMeeting();
                }
                return _pageMeeting;
            }
        }

        public pageMeetingViewModel pageMeeting
        {
            get
            {

                return pageMeetingStatic;
            }
        }

        public static void ClearPageMeeting()
        {
            if (_pageMeeting != null)
            {
                // After this, the next read of pageMeetingStatic builds a new meeting view model
                // with none of the old state.
                _pageMeeting.Cleanup();
                _pageMeeting = null;
            }
        }

        public static void CreatePageMeeting()
        {
            if (_pageMeeting == null)
            {
                _pageMeeting = new pageMeetingViewModel();
            }
        }
        #endregion

        #region pageGroupApps

        /// <summary>
        /// Provides a static instance of the pageGroupAppsViewModel class.
        /// </summary>
        public static pageGroupAppsViewModel PageGroupAppsStatic
        {
            get
            {
                if (_pageGroupApps == null)
                {
                    // Building this view model starts loading the group apps in its constructor,
                    // from the cached file or by download, so the first read of this property can
                    // start network traffic.
                    CreatePageGroupApps();
                }
                return _pageGroupApps;
            }
        }

        public pageGroupAppsViewModel PageGroupApps
        {
            get
            {
                return PageGroupAppsStatic;
            }
        }

        public static void ClearPageGroupApps()
        {
            if (_pageGroupApps != null)
            {
                _pageGroupApps.Cleanup();
                // A later read builds a new instance, which loads the apps again.
                _pageGroupApps = null;
            }
        }

        public static void CreatePageGroupApps()
        {
            if (_pageGroupApps == null)
            {
                _pageGroupApps = new pageGroupAppsViewModel();
            }
        }
        #endregion

        #region pageNews

        /// <summary>
        /// Provides a static instance of the pageNewsViewModel class.
        /// </summary>
        public static pageNewsViewModel PageNewsStatic
        {
            get
            {
                if (_pageNews == null)
                {
                    CreatePageNews();
                }
                return _pageNews;
            }
        }

        public pageNewsViewModel PageNews
        {
            get
            {
                return PageNewsStatic;
            }
        }

        public static void ClearPageNews()
        {
            if (_pageNews != null)
            {
                _pageNews.Cleanup();
                _pageNews = null;
            }
        }

        public static void CreatePageNews()
        {
            if (_pageNews == null)
            {
                _pageNews = new pageNewsViewModel();
            }
        }
        #endregion

        #region PageShare
        /// <summary>
        /// Provides a static instance of the pageShareViewModel class.
        /// </summary>
        public static pageShareViewModel PageShareStatic
        {
            get
            {
                if (_PageShare == null)
                {
                    // The share view model's constructor creates its SMS, email and status
                    // commands, so they exist as soon as this returns.
                    CreatePageShare();
                }
                return _PageShare;
            }
        }

        public pageShareViewModel PageShare
        {
            get
            {
                return PageShareStatic;
            }
        }

        public static void ClearPageShare()
        {
            if (_PageShare != null)
            {
                _PageShare.Cleanup();
                _PageShare = null;
            }
        }

        public static void CreatePageShare()
        {
            if (_PageShare == null)
            {
                _PageShare = new pageShareViewModel();
            }
        }
        #endregion

        #region PageLinks
        /// <summary>
        /// Provides a static instance of the pageLinksViewModel class.
        /// </summary>
        public static pageLinksViewModel PageLinksStatic
        {
            get
            {
                if (_PageLinks == null)
                {
                    CreatePageLinks();
                }
                return _PageLinks;
            }
        }

        public pageLinksViewModel PageLinks
        {
            get
            {
                return PageLinksStatic;
            }
        }

        public static void ClearPageLinks()
        {
            if (_PageLinks != null)
            {
                _PageLinks.Cleanup();
                _PageLinks = null;
            }
        }

        public static void CreatePageLinks()
        {
            if (_PageLinks == null)
            {
                _PageLinks = new pageLinksViewModel();
            }
        }
        #endregion

        #region PageAbout
        /// <summary>
        /// Provides a static instance of the pageAboutViewModel class.
        /// </summary>
        public static pageAboutViewModel PageAboutStatic
        {
            get
            {
                if (_PageAbout == null)
                {
                    // Built on first read and kept until ClearPageAbout is called.
                    CreatePageAbout();
                }
                return _PageAbout;
            }
        }

        public pageAboutViewModel PageAbout
        {
            get
            {
                return PageAboutStatic;
            }
        }

        public static void ClearPageAbout()
        {
            if (_PageAbout != null)
            {
                _PageAbout.Cleanup();
                _PageAbout = null;
            }
        }

        public static void CreatePageAbout()
        {
            if (_PageAbout == null)
            {
                _PageAbout = new pageAboutViewModel();
            }
        }
        #endregion
    }
}

namespace SOLNEVEL
{
	using System.Windows;
	using System.Windows.Navigation;
	using System.Windows.Resources;

	using Microsoft.Phone.Controls;
	using Microsoft.Phone.Shell;

	using SOLNEVEL.Helpers;
	using SOLNEVEL.ViewModel;

	public partial class App : Application
	{
		/// <summary>
		/// Used for the static map URL on Start tiles; the map control gets its key separately in
		/// pageMeetingViewModel.
		/// </summary>
		public static string BingApiKey = "YOUR_BING_MAPS_KEY";

		/// <summary>
		/// Provides easy access to the root frame of the Phone Application.
		/// </summary>
		/// <returns>The root frame of the Phone Application.</returns>
		public PhoneApplicationFrame RootFrame { get; private set; }

		/// <summary>
		/// Constructor for the Application object.
		/// </summary>
		public App()
		{
			// Global handler for uncaught exceptions. 
			UnhandledException += Application_UnhandledException;

			// Standard Silverlight initialization
			InitializeComponent();

			// Phone-specific initialization
			InitializePhoneApplication();

			// Show graphics profiling information while debugging.
			if (System.Diagnostics.Debugger.IsAttached)
			{
				// Display the current frame rate counters.
				Current.Host.Settings.EnableFrameRateCounter = true;

				// Disable the application idle detection by setting the UserIdleDetectionMode property of the
				// application's PhoneApplicationService object to Disabled.
				// Caution:- Use this under debug mode only. Application that disables user idle detection will continue to run
				// and consume battery power when the user is not using the phone.
				PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
			}

		}

		// Code to execute when the application is launching (eg, from Start)
		// This code will not execute when the application is reactivated
		private void Application_Launching(object sender, LaunchingEventArgs e)
		{
		}

		// Code to execute when the application is activated (brought to foreground)
		// This code will not execute when the application is first launched
		private void Application_Activated(object sender, ActivatedEventArgs e)
		{
		}

		// Code to execute when the application is deactivated (sent to background)
		// This code will not execute when the application is closing
		private void Application_Deactivated(object sender, DeactivatedEventArgs e)
		{
		}

		// Code to execute when the application is closing (eg, user hit Back)
		private void Application_Closing(object sender, ClosingEventArgs e)
		{
			// Ensure that required application state is persisted here.
			// make sure this is called.
			SOLNEVEL.ViewModel.ViewModelLocator.Cleanup();
		}

		// Code to execute if a navigation fails
		private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
		{
			// This breaks into the debugger but still reports the failure, so reporting also runs
			// during debugging.
			if (System.Diagnostics.Debugger.IsAttached)
			{
				// A navigation has failed; break into the debugger
				System.Diagnostics.Debugger.Break();
			}

			// This records the failure so it can be reported later; the navigation itself is not
			// retried.
			LittleWatson.ReportException(e.Exception, "Navigation Failure");
		}

		private void Application_UnhandledException(object sender,
			ApplicationUnhandledExceptionEventArgs e)
		{
			// The exception is not marked as handled, so the app still terminates after it is
			// reported.
			if (System.Diagnostics.Debugger.IsAttached)
			{
				// An unhandled exception has occurred; break into the debugger
				System.Diagnostics.Debugger.Break();
			}

			// Reported under a separate label so that crashes can be told apart from navigation
			// failures.
			LittleWatson.ReportException(e.ExceptionObject, "Unhandled Exception");
		}

		#region Phone application initialization

		// Avoid double-initialization
		private bool phoneApplicationInitialized;

		// Do not add any additional code to this method
		private void InitializePhoneApplication()
		{
			// Guards against running twice, since a second frame would replace the first and lose
			// its handlers.
			if (phoneApplicationInitialized)
			{
				return;
			}

			// Create the frame but don't set it as RootVisual yet; this allows the splash
			// screen to remain active until the application is ready to render.
			RootFrame = new PhoneApplicationFrame();
			// Hooked to the first navigation so the splash screen stays until there is content to
			// render.
			RootFrame.Navigated += CompleteInitializePhoneApplication;

			// Handle navigation failures
			RootFrame.NavigationFailed += RootFrame_NavigationFailed;

			// The flag is set only after the handlers are attached, so a failure above leaves it
			// false.
			phoneApplicationInitialized = true;
		}

		// Do not add any additional code to this method
		private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
		{

			// Set the root visual to allow the application to render
			if (RootVisual != RootFrame)
				RootVisual = RootFrame;

			// Remove this handler since it is no longer needed
			RootFrame.Navigated -= CompleteInitializePhoneApplication;
		}

		#endregion


	}
}

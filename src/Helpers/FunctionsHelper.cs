/*
 * Wraps three phone launchers: a call, a browser page and Bing Maps directions to a labelled end
 * point. Each launcher is built and shown at once.
 */
namespace SOLNEVEL.Helpers
{
	using System;
	using System.Device.Location;
	using System.Windows;

	using SOLNEVEL.ViewModel;

	using Microsoft.Phone.Controls.Maps;
	using Microsoft.Phone.Tasks;

	public class FunctionsHelper
	{
		public static void CreatePhoneCallTask(string number, string displayName)
		{
			var phoneCallTask = new PhoneCallTask { PhoneNumber = number, DisplayName = displayName };
			phoneCallTask.Show();
		}

		public static void CreateWebsiteTask(string url)
		{
			// The URL must be absolute; a relative or malformed one throws before the browser
			// opens.
			var webSiteTask = new WebBrowserTask { Uri = new Uri(url, UriKind.Absolute) };
			webSiteTask.Show();
		}

		public static void CreateDirectionsTask(GeoCoordinate geoCoordinate, string label)
		{
			var directionsTask = new BingMapsDirectionsTask();
			directionsTask.End = new LabeledMapLocation(label, geoCoordinate);
			directionsTask.Show();
		}

	}
}

// Stand-in for the phone's launchers and choosers (Microsoft.Phone.Tasks): there is no phone here,
// so Show() writes one line saying what the phone would open, with the values it was given.
using System;
using System.Device.Location;

namespace Microsoft.Phone.Tasks
{
    public class PhoneCallTask
    {
        public string PhoneNumber { get; set; }
        public string DisplayName { get; set; }

        public void Show()
        {
            Console.WriteLine("Phone call: {0} ({1})", PhoneNumber, DisplayName);
        }
    }

    public class WebBrowserTask
    {
        public Uri Uri { get; set; }

        public void Show()
        {
            Console.WriteLine("Web browser: {0}", Uri);
        }
    }

    public class LabeledMapLocation
    {
        public LabeledMapLocation(string label, GeoCoordinate location)
        {
            Label = label;
            Location = location;
        }

        public string Label { get; set; }
        public GeoCoordinate Location { get; set; }
    }

    public class BingMapsDirectionsTask
    {
        public LabeledMapLocation End { get; set; }

        public void Show()
        {
            Console.WriteLine("Directions to: {0} ({1}, {2})", End.Label, End.Location.Latitude, End.Location.Longitude);
        }
    }

    /// <summary>
    /// Only Applications is defined here, while the phone's MarketplaceContentType also has Music.
    /// </summary>
    public enum MarketplaceContentType
    {
        Applications
    }

    public class MarketplaceDetailTask
    {
        public string ContentIdentifier { get; set; }
        public MarketplaceContentType ContentType { get; set; }

        public void Show()
        {
            Console.WriteLine("Marketplace details: {0} {1}", ContentType, ContentIdentifier);
        }
    }

    public class SmsComposeTask
    {
        public string Body { get; set; }

        public void Show()
        {
            Console.WriteLine("SMS: {0}", Body);
        }
    }

    public class EmailComposeTask
    {
        public string Subject { get; set; }
        public string Body { get; set; }

        public void Show()
        {
            Console.WriteLine("E-mail: {0}: {1}", Subject, Body);
        }
    }

    public class ShareStatusTask
    {
        public string Status { get; set; }

        public void Show()
        {
            Console.WriteLine("Share status: {0}", Status);
        }
    }
}

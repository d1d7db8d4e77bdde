// Stand-in for App.xaml.cs's App, which only the Windows Phone SDK builds: the static Bing Maps key
// that MeetingHelper puts in the Start tile's map URL.
namespace SOLNEVEL
{
    public class App
    {
        public static string BingApiKey = "YOUR_BING_MAPS_KEY";
    }
}

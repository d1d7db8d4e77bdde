// Stand-ins for the phone's network state, scheduler and map credentials. The network is
// connected unless a test sets NetworkInterfaceType to None.
namespace Microsoft.Phone.Net.NetworkInformation
{
    public enum NetworkInterfaceType
    {
        None,
        Wireless80211
    }

    public static class NetworkInterface
    {
        public static NetworkInterfaceType NetworkInterfaceType { get; set; } = NetworkInterfaceType.Wireless80211;
    }
}

namespace Microsoft.Phone.Scheduler
{
    public enum RecurrenceInterval
    {
        None
    }
}

namespace Microsoft.Phone.Controls.Maps
{
    public abstract class CredentialsProvider
    {
    }

    public class ApplicationIdCredentialsProvider : CredentialsProvider
    {
        public ApplicationIdCredentialsProvider(string applicationId)
        {
        }
    }
}

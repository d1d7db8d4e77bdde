namespace SOLNEVEL.Model
{
    /// <summary>
    /// An app made by the group, from UserApps.xml; ApplicationID opens it in the Marketplace.
    /// </summary>
    public class UserApp
    {
        public string ApplicationID { get; set; }
        public string Title { get; set; }
        public bool IsFeatured { get; set; }
        public string imagePath { get; set; }
        public string launchUri { get; set; }
    }
}

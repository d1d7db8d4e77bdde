namespace SOLNEVEL.Model
{
    /// <summary>
    /// One useful link from the group's Links.xml.
    /// </summary>
    public class Link
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Url { get; set; }
    }
}

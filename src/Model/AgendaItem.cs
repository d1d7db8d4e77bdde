namespace SOLNEVEL.Model
{
    /// <summary>
    /// One entry of a meeting's agenda; Time is kept as the text of the meetings XML.
    /// </summary>
    public class AgendaItem
    {
        public string Time { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
    }
}

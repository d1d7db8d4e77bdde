/*
 * Models an RSS document as a feed with a version and one channel, whose Item is an RssItems list
 * of item entries. Every item field stays an unparsed string, PubDate included.
 */
using System.Collections.Generic;
namespace SOLNEVEL.Model
{
    public class RssFeed
    {
        public string Version { get; set; }
        public RssChannel Channel { get; set; }
    }

    public class RssChannel
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string Link { get; set; }
        public RssItems Item { get; set; }

    }
    
    public class RssItems:List<item>
    {

    }

    public class item{
        public string Title { get; set; }
        public string Description { get; set; }
        public string Link { get; set; }
        public string Author { get; set; }
        public string Comments { get; set; }
        public string PubDate { get; set; }
    }
}

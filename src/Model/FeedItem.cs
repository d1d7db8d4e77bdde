/*
 * Holds one news entry built by NewsHelper.ParseFeed, with Published already parsed into a
 * DateTime.
 */
using System;

namespace SOLNEVEL.Model
{
    public class FeedItem
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string Link { get; set; }
        public string Guid { get; set; }
        public DateTime Published { get; set; }
        public string Author { get; set; }
    }
}

/*
 * Turns RSS 2.0 style XML into FeedItem collections, taken either from the app's isolated storage
 * file or from a resource packaged with the app. Both loaders read the whole text first and pass
 * it to ParseFeed, so both sources share one parsing path.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using WP7Contrib.Collections;
using SOLNEVEL.Model;

namespace SOLNEVEL.Helpers
{
    public class NewsHelper
    {
        #region Methods
        /// <summary>
        /// takes an xml document and parse into a list of news items
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static ObservableCollection<FeedItem> ParseFeed(string xml)
        {
            //assume rss v2.0 format
            XDocument xdoc = XDocument.Parse(xml);
            // Descendants matches every element named item at any depth, with no namespace. Each
            // must have title, description, link, author, pubDate and guid children, or Element
            // returns null and reading Value throws.
            var query = from item in xdoc.Descendants("item")
                        select new FeedItem()
                        {
                            Title = item.Element("title").Value,
                            Description = item.Element("description").Value,
                            Link = item.Element("link").Value,
                            Author = item.Element("author").Value,
                            Published = DateTime.Parse(item.Element("pubDate").Value),
                            Guid = item.Element("guid").Value
                        };

            // The query is deferred, so the element lookups and DateTime.Parse run here as the
            // collection is built. A missing child or an unparsable pubDate throws at this point.
            return new ObservableCollection<FeedItem>(query);
        }
        /// <summary>
        /// Gets news from isolatedstorage
        /// </summary>
        /// <returns></returns>
        public static ObservableCollection<FeedItem> GetNewsFromIsolatedStorage()
        {
            // LoadFile opens with FileMode.Open, so the caller checks FileExists first.
            string xml = IsolatedStorageHelper.LoadFile("NewsItems.xml");
            ObservableCollection<FeedItem> results = NewsHelper.ParseFeed(xml);

            return results;
        }

        /// <summary>
        /// Test data - loads from xml file
        /// </summary>
        /// <returns></returns>
        /// 
        public static ObservableCollection<FeedItem> Test_GetNewsFeed()
        {
            // Reads the packaged copy and sends it through the same ParseFeed path as the stored
            // data.
            var resourceStreamInfo = System.Windows.Application.GetResourceStream(new System.Uri("Data/NewsItems.xml", System.UriKind.Relative));
            System.IO.StreamReader sr = new System.IO.StreamReader(resourceStreamInfo.Stream);
            string resourceString = sr.ReadToEnd();
            sr.Close();
            ObservableCollection<FeedItem> results = ParseFeed(resourceString);
            return results;
        }


        #endregion

    }
}

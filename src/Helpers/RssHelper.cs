/*
 * Downloads an RSS feed from the address given to the constructor and turns each channel item into
 * a FeedItem in Feeds. LoadFeeds only starts the download; the completion handler parses the text
 * and appends the items, so Feeds stays empty until then and grows again on every further call.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Text.RegularExpressions;
using System.Windows.Resources;
using System.Xml.Linq;
using SOLNEVEL.Model;

namespace SOLNEVEL.Helpers
{
    public class RssHelper
    {
        #region Variables
        private string _path;
        public List<FeedItem> Feeds { get { return _Feeds; } }
        private List<FeedItem> _Feeds = new List<FeedItem>();
        #endregion

        public RssHelper(string url)
        {
            _path = url;
        }

        public void LoadFeeds()
        {
            WebClient client = new WebClient();
            client.DownloadStringCompleted += new DownloadStringCompletedEventHandler(client_DownloadStringCompleted);
            client.DownloadStringAsync(new Uri(_path));
        }

        void client_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            try
            {
                if (!e.Cancelled)
                {
                    // If the download failed, reading e.Result throws and the catch below leaves
                    // Feeds as it was.
                    XElement xmlFeed = XElement.Parse(e.Result);
                    var items = xmlFeed.Elements("channel").Elements("item");

                    foreach (var item in items)
                    {
                        // Tags are stripped from the description with a lazy match, so "<p>Hi</p>"
                        // becomes "Hi"; a missing element throws, which ends the loop with the
                        // earlier items kept.
                        FeedItem newFeed = new FeedItem
                        {
                            Title = item.Element("title").Value
                            , Description = Regex.Replace(item.Element("description").Value, "<(.|\n)*?>", string.Empty)
                            , Link = item.Element("link").Value
                            , Guid = item.Element("guid").Value
                            , Published = DateTime.Parse(item.Element("pubDate").Value)
                        };
                        _Feeds.Add(newFeed);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}

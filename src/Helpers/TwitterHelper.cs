/*
 * Turns an Atom feed of tweets into an observable collection of Tweet objects for binding, and
 * supplies five fixed sample tweets for the designer.
 */
namespace SOLNEVEL.Helpers
{
	using System;
	using System.Linq;
	using System.Windows;
	using System.Windows.Resources;
	using System.Xml.Linq;

	using SOLNEVEL.Model;

	using WP7Contrib.Collections;


	public class TwitterHelper
	{
		/// <summary>
		/// Parses .Atom files
		/// </summary>
		/// <param name="xml"></param>
		/// <returns></returns>
		public static ObservableCollection<Tweet> ParseTweets(string xml)
		{
         XNamespace xNamespace = "http://www.w3.org/2005/Atom";

         XElement feed = XElement.Parse(xml);

         // Only entry elements that are direct children of the feed root are read. Username keeps
         // the author name up to its first space, so "alice (Alice Smith)" gives "alice". Every
         // link needs a type attribute, and one whose type contains "image" must exist or the
         // parse throws; that link's href becomes the avatar.
         var query = feed.Elements(xNamespace + "entry").Select(tweet => new Tweet
            {
               Message = tweet.Element(xNamespace + "title").Value.Trim(),
               Username = tweet.Element(xNamespace + "author").Element(xNamespace + "name").Value.Split(' ')[0],
               ImageSource = tweet.Elements(xNamespace + "link").Where(link => link.Attribute("type").Value.Contains("image")).Select(link => link.Attribute("href").Value).First(),
               PublishedDate = Convert.ToDateTime(tweet.Element(xNamespace + "published").Value.Trim())
            });

         // PublishedDate is parsed in the current culture; ToList runs the lazy query, so any
         // parse failure surfaces here.
         var tweets = query.ToList();
         return new ObservableCollection<Tweet>(tweets);
		}

		/// <summary>
		/// Used for testing purposes, as designer doesn't like to load a list view using the ObseravableCollection
		/// that is used in the apps design.
		/// </summary>
		/// <returns></returns>
		internal static ObservableCollection<Tweet> Test_GetTweets()
		{
			var tweets = new ObservableCollection<Tweet>();
			tweets.Add(new Tweet() { Message = "Test1", Username = "SampleUser", ImageSource = "" });
			tweets.Add(new Tweet() { Message = "Test2", Username = "SampleUser", ImageSource = "" });
			tweets.Add(new Tweet() { Message = "Test3", Username = "SampleUser", ImageSource = "" });
			tweets.Add(new Tweet() { Message = "Test4", Username = "SampleUser", ImageSource = "" });
			tweets.Add(new Tweet() { Message = "Test5", Username = "SampleUser", ImageSource = "" });
			return tweets;

		}
	}
}

using System.Linq;
using System.Xml.Linq;
using WP7Contrib.Collections;
using SOLNEVEL.Model;

namespace SOLNEVEL.Helpers
{
    /// <summary>
    /// helper class for dealing with links
    /// </summary>
    public class LinksHelper
    {
        /// <summary>
        /// method to parse links from xml string and return list of Link object
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static ObservableCollection<Link> ParseXML(string xml)
        {
            // Every link element at any depth must have name, description and url children,
            // otherwise reading Value throws.
            XElement parsedXML = XElement.Parse(xml);
            var query = from item in parsedXML.Descendants("link")
                        select new Link
                        {
                            Name = item.Element("name").Value,
                            Description = item.Element("description").Value,
                            Url = item.Element("url").Value,
                        };

            return new ObservableCollection<Link>(query);
        }

        /// <summary>
        /// Gets links from Isolated Storage
        /// </summary>
        /// <returns></returns>
        public static ObservableCollection<Link> GetLinksFromIsolatedStorage()
        {
            // The cached file must have been written by IsolatedStorageHelper.SaveFile so LoadFile
            // can read it back.
            string itemXml = IsolatedStorageHelper.LoadFile("Links.xml");
            ObservableCollection<Link> results = LinksHelper.ParseXML(itemXml);

            return results;
        }

        /// <summary>
        ///  test data - gets from xml file
        /// </summary>
        /// <returns></returns>
        internal static ObservableCollection<Link> Test_GetLinks()
        {
            // Design-time sample data, read from a bundled resource file and parsed with the same
            // rules as downloaded links.
            var resourceStreamInfo = System.Windows.Application.GetResourceStream(new System.Uri("Data/Links.xml", System.UriKind.Relative));
            System.IO.StreamReader sr = new System.IO.StreamReader(resourceStreamInfo.Stream);
            string resourceString = sr.ReadToEnd();
            sr.Close();
            ObservableCollection<Link> results = ParseXML(resourceString);
            return results;
        }
    }
}

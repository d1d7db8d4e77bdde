using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using WP7Contrib.Collections;
using SOLNEVEL.Model;
using SOLNEVEL.Objects;

namespace SOLNEVEL.Helpers
{
    /// <summary>
    /// Turns the group's UserApps.xml into UserApp objects, picks the featured ones and groups
    /// them by first letter for the jump list.
    /// </summary>
    public class AppHelper
    {
        #region Methods
        /// <summary>
        /// takes the apps xml and parses it into a list of apps
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static ObservableCollection<UserApp> ParseApps(string xml)
        {
            XElement parsedXML = XElement.Parse(xml);
            var query = from item in parsedXML.Descendants("app")
                        select new UserApp
                        {
                            ApplicationID = item.Element("applicationID").Value,
                            Title = item.Element("title").Value,
                            IsFeatured = (bool)item.Element("featured"),
                            imagePath = item.Element("imagePath").Value,
                            launchUri = item.Element("launchUri").Value
                        };

            return new ObservableCollection<UserApp>(query);
        }

        /// <summary>
        /// Gets the apps from isolated storage
        /// </summary>
        /// <returns></returns>
        public static ObservableCollection<UserApp> GetAppsFromIsolatedStorage()
        {
            string xml = IsolatedStorageHelper.LoadFile("UserApps.xml");
            ObservableCollection<UserApp> results = AppHelper.ParseApps(xml);

            return results;
        }

        /// <summary>
        /// selects the featured apps, at most count of them
        /// </summary>
        public static ObservableCollection<UserApp> SelectFeaturedApps(List<UserApp> apps, int count)
        {
            return new ObservableCollection<UserApp>(apps.Where(a => a.IsFeatured).Take(count));
        }

        /// <summary>
        /// Test data - featured apps from xml file
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public static ObservableCollection<UserApp> Test_GetFeaturedUserApps(int count)
        {
            var resourceStreamInfo = System.Windows.Application.GetResourceStream(new System.Uri("Data/UserApps.xml", System.UriKind.Relative));
            System.IO.StreamReader sr = new System.IO.StreamReader(resourceStreamInfo.Stream);
            string resourceString = sr.ReadToEnd();
            sr.Close();
            return SelectFeaturedApps(ParseApps(resourceString).ToList(), count);
        }

        /// <summary>
        /// Groups the apps by the first letter of their title for the jump list. Every letter keeps
        /// its group, empty or not; a title that doesn't start with a letter goes under "#".
        /// </summary>
        public static ObservableCollection<GroupedObservableCollection<UserApp>> GetGroupedUserApps(ObservableCollection<UserApp> apps)
        {
            string groups = "#abcdefghijklmnopqrstuvwxyz";
            var groupedApps = new ObservableCollection<GroupedObservableCollection<UserApp>>();
            foreach (char c in groups)
            {
                groupedApps.Add(new GroupedObservableCollection<UserApp> { Title = c.ToString() });
            }

            foreach (UserApp app in apps.OrderBy(a => a.Title))
            {
                int index = groups.IndexOf(char.ToLower(app.Title[0]));
                groupedApps[index > 0 ? index : 0].Add(app);
            }

            return groupedApps;
        }
        #endregion
    }
}

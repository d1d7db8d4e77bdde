using System.Linq;
using System.Xml.Linq;
using WP7Contrib.Collections;
using SOLNEVEL.Model;
using System;
using System.Collections.Generic;

namespace SOLNEVEL.Helpers
{
    /// <summary>
    /// Parses and caches the meetings XML and supplies sample meetings for design mode.
    /// </summary>
    public class MeetingHelper
    {
        #region Methods
        /// <summary>
        /// Convert a xml string in the format returned from the api to a List of Meeting objects
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static ObservableCollection<Meeting> ParseMeetings(string xml)
        {
            // Parsing requires every meeting to have all the listed elements; any missing one
            // throws on Value, and ID, latitude and longitude throw if they are not numbers.
            XElement parsedXML = XElement.Parse(xml);

            IEnumerable<Meeting> query = from item in parsedXML.Descendants("meeting")
                                         select new Meeting
                                         {
                                             // int.Parse and double.Parse use the current culture,
                                             // so the decimal separator in latitude and longitude
                                             // depends on the phone's regional settings.
                                             ID = int.Parse(item.Element("ID").Value),
                                             Type = item.Element("type").Value,
                                             Date = item.Element("date").Value,
                                             Time = item.Element("time").Value,
                                             Title = item.Element("title").Value,
                                             Description = item.Element("description").Value,
                                             MeetingVenue = new Address
                                             {
                                                 Title = item.Element("venue").Element("address").Element("title").Value,
                                                 Address1 = item.Element("venue").Element("address").Element("address1").Value,
                                                 Address2 = item.Element("venue").Element("address").Element("address2").Value,
                                                 Town = item.Element("venue").Element("address").Element("town").Value,
                                                 County = item.Element("venue").Element("address").Element("county").Value,
                                                 PostCode = item.Element("venue").Element("address").Element("postcode").Value,
                                                 Latitude = double.Parse(item.Element("venue").Element("address").Element("latitude").Value),
                                                 Longitude = double.Parse(item.Element("venue").Element("address").Element("longitude").Value),
                                                 Telephone = item.Element("venue").Element("address").Element("telephone").Value
                                             },
                                             Agenda = (from d in item.Element("agenda").Descendants()
                                                       select new AgendaItem
                                                       {
                                                           // Descendants of agenda includes nested elements, so
                                                           // the time, duration and description elements
                                                           // themselves are also read as agenda entries; each
                                                           // one must have those three children.
                                                           Time = d.Element("time").Value,
                                                           Duration = d.Element("duration").Value,
                                                           Description = d.Element("description").Value
                                                       }).ToList()
                                         };

            // The query is lazy, so all parse errors are raised here while the collection is
            // built.
            return new ObservableCollection<Meeting>(query);
        }

        /// <summary>
        /// Gets a cached list of upcoming meetings
        /// </summary>
        /// <returns></returns>
        public static ObservableCollection<Meeting> GetMeetingsFromIsolatedStorage()
        {
            // Reads the copy saved by the meetings download handler.
            string meetingsXml = IsolatedStorageHelper.LoadFile("Meetings.xml");
            ObservableCollection<Meeting> results = MeetingHelper.ParseMeetings(meetingsXml);
            return results;
        }

        /// <summary>
        /// Test Data
        /// </summary>
        /// <param name="iItemsToTake"></param>
        /// <returns></returns>
        public static ObservableCollection<Meeting> Test_GetUpcomingMeetings(int iItemsToTake)
        {
            // Sample meetings read from a bundled resource file, then cut to the first
            // iItemsToTake, e.g. 3 in design mode.
            var resourceStreamInfo = System.Windows.Application.GetResourceStream(new System.Uri("Data/Meetings.xml", System.UriKind.Relative));
            System.IO.StreamReader sr = new System.IO.StreamReader(resourceStreamInfo.Stream);
            string resourceString = sr.ReadToEnd();
            sr.Close();
            ObservableCollection<Meeting> results = ParseMeetings(resourceString);
            return new ObservableCollection<Meeting>(results.Take(iItemsToTake));
        }



        /// <summary>
        /// Searches the first 20 meetings from the bundled sample file, not the cached download,
        /// and returns null when no meeting has that ID.
        /// </summary>
        public static Meeting GetMeetingByID(int ID)
        {
            ObservableCollection<Meeting> results = Test_GetUpcomingMeetings(20);
            return (from m in results
                    where m.ID == ID
                    select m).FirstOrDefault();
        }
        #endregion
    }
}

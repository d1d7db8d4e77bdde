/*
 * Reads meetings from XML and acts on them. XML text from an embedded resource or from a file in
 * isolated storage goes through ParseMeetings, which turns each meeting element, with its agenda
 * and venue, into a Meeting. GetMeetingInfo reloads and reparses the whole stored file and picks
 * one meeting by ID. Other methods pin a Start tile showing a Bing static map of the venue and
 * build a one-line share message.
 */
namespace SOLNEVEL.Helpers
{
	using System;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Windows;
	using System.Windows.Resources;
	using System.Xml.Linq;

	using SOLNEVEL.Model;

	using Microsoft.Phone.Controls.Maps;
	using Microsoft.Phone.Shell;

	using WP7Contrib.Collections;
	using System.Device.Location;


	public partial class MeetingHelper
	{
		public static Meeting GetMeeting(string xml)
		{
			XElement xmlMeeting = XElement.Parse(xml);

			// Unlike ParseMeetings, this reads no id or venue, so ID keeps its default and
			// MeetingVenue is not set; only the first meeting element is returned, and First
			// throws if there is none.
			var query = xmlMeeting.Descendants("meeting").Select(item => new Meeting
			{
				Title = item.Element("title").Value,
				Description = item.Element("description").Value,
				Date = item.Element("date").Value,
				Time = item.Element("time").Value,
				Type = item.Element("type").Value,

				Agenda = item.Descendants("agenda").Select(a => new AgendaItem
				{
					Time = a.Element("time").Value,
					Title = a.Element("title").Value,
					Description = a.Element("description").Value,
				}).ToList()
			});

			var meeting = query.First();


			return meeting;
		}

		public static Meeting GetMeetingInfo(int id)
		{
         var meetings = GetMeetingsFromIsolatedStorage();
        
         // First throws when no stored meeting has this id; if an id appears twice, the earliest
         // one in file order wins.
         var meeting = meetings.Where(a => a.ID == id).First();

			return meeting;

		}

		public static ObservableCollection<Meeting> Test_GetUpcomingMeetings(int count)
		{
			// Reads the meetings bundled in the app package rather than the file in isolated
			// storage.
			var resourceStream = Application.GetResourceStream(new Uri("Data/Meetings.xml", UriKind.Relative));

			var reader = new StreamReader(resourceStream.Stream);
			string xml = reader.ReadToEnd();
			reader.Close();

			var meetings = ParseMeetings(xml);

			// Take keeps file order, so with five meetings a count of 3 returns the first three
			// and a count of 10 returns all five.
			return new ObservableCollection<Meeting>(meetings.Take(count));
		}


		public static void CreateSecondaryTile(Meeting meeting)
		{
			// build a bing map image for the appropriate size.
			
			var latitude = meeting.MeetingVenue.Latitude;
			var longitude = meeting.MeetingVenue.Longitude;
			// InvariantCulture keeps a decimal point in the coordinates, so a venue at 53.8, -1.55
			// gives .../Map/Road/53.8,-1.55/15 whatever the phone's region; the URL asks for a 190
			// by 190 image at zoom level 15.
			var mapStaticUrl = string.Format(CultureInfo.InvariantCulture, "http://dev.virtualearth.net/REST/v1/Imagery/Map/Road/{0},{1}/15?mapSize=190,190&&key={2}", latitude, longitude, App.BingApiKey);

			// The whole URI is matched, so a pinned MeetingID=12 does not stop MeetingID=1 from
			// getting its own tile.
			var tileToFind = ShellTile.ActiveTiles.FirstOrDefault(x => x.NavigationUri.ToString() == "/Views/pageMeeting.xaml?MeetingID=" + meeting.ID);

			// If a tile for this meeting is already pinned, nothing changes; the existing tile
			// keeps its old image and text.
			if (tileToFind == null)
			{
				var tileData = new StandardTileData
				{
					BackgroundImage = new Uri(mapStaticUrl, UriKind.Absolute),
					Title = string.Format("{0} Meeting", meeting.MeetingVenue.Town),
					Count = 0,
					BackBackgroundImage = new Uri(string.Empty, UriKind.Relative),
					BackTitle = meeting.MeetingVenue.Title,
					BackContent = meeting.Date
				};

				//create the tile and pin it to Start
				ShellTile.Create(new System.Uri("/Views/pageMeeting.xaml?MeetingID=" + meeting.ID, UriKind.Relative), tileData);
			}

		}



		public static ObservableCollection<Meeting> GetMeetingsFromIsolatedStorage() 
		{
         // The whole file is read and parsed again on every call; nothing is cached here.
         var meetings = IsolatedStorageHelper.LoadFile("Meetings.xml");

			var list = ParseMeetings(meetings);
			
			return list;
		}


		/// <summary>
		/// Every meeting needs an id, the core text fields and a venue with all its listed
		/// children; a missing one throws. Latitude and longitude are parsed in the invariant culture,
		/// as the XML writes them, and id in the current culture.
		/// </summary>
		public static ObservableCollection<Meeting> ParseMeetings(string xml)
		{
         XElement xmlMeetings = XElement.Parse(xml);

         // Descendants finds meeting elements at any depth, and each agenda element inside a
         // meeting becomes one AgendaItem in document order. Only the first venue element is used,
         // and it is looked up again for each field.
         var query = xmlMeetings.Descendants("meeting").Select(item => new Meeting
         {
            ID = Convert.ToInt32(item.Element("id").Value),
            Title = item.Element("title").Value,
            Description = item.Element("description").Value,
            Date = item.Element("date").Value,
            Time = item.Element("time").Value,
            Type = item.Element("type").Value,
            Agenda = item.Descendants("agenda").Select(a => new AgendaItem
            {
               Time = a.Element("time").Value,
               Title = a.Element("title").Value,
               Description = a.Element("description").Value,
            }).ToList(),
            MeetingVenue = new Address
            {
               Title = item.Descendants("venue").First().Element("name").Value,
               PostCode = item.Descendants("venue").First().Element("postcode").Value,
               Town = item.Descendants("venue").First().Element("town").Value,
               Address1 = item.Descendants("venue").First().Element("address1").Value,
               Address2 = item.Descendants("venue").First().Element("address2").Value,
               County = item.Descendants("venue").First().Element("county").Value,
               Latitude = Convert.ToDouble(item.Descendants("venue").First().Element("latitude").Value, CultureInfo.InvariantCulture),
               Longitude = Convert.ToDouble(item.Descendants("venue").First().Element("longitude").Value, CultureInfo.InvariantCulture),
               Telephone = item.Descendants("venue").First().Element("telephone").Value,
               Website = item.Descendants("venue").First().Element("website").Value
            }
         });

         // The query is lazy; ToList runs it here, so a missing element or a bad number throws
         // from this method rather than later, when the collection is read.
         var meetings = query.ToList();

			return new ObservableCollection<Meeting>(meetings);
		}

		public static string GetMeetingMessage(Meeting meeting)
		{
			// Gives text such as "RENROVIK Meeting: 12/03/2012 19:00 at Town Hall, LS1 4AP".
			return string.Format("RENROVIK Meeting: {0} {1} at {2}, {3}", meeting.Date, meeting.Time, meeting.MeetingVenue.Title, meeting.MeetingVenue.PostCode);
		}

	}


}

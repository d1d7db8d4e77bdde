/*
 * Holds one meeting's ID, type, date and time as text, title, description, agenda and venue, and
 * derives a colour string from the venue's town.
 */
using System;
using System.Collections.Generic;
using System.Device.Location;
using System.Reflection;
using System.Windows.Media;

namespace SOLNEVEL.Model
{
    public class Meeting
    {
        /// <summary>
        /// Matched by GetMeetingByID and sent as the MeetingID query value when a meeting is
        /// selected.
        /// </summary>
        public int ID
        {
            get; set;
        }

        public string Type { get; set; }
        public string Date { get; set; }
        public string Time { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public List<AgendaItem> Agenda { get; set; }

        public Address MeetingVenue { get; set; }

        /// <summary>
        /// Matches MeetingVenue.Town exactly and case-sensitively: "Cardiff" gives a hex colour
        /// string, "London" gives Red, "Manchester" gives Orange, and any other town gives Blue,
        /// including "cardiff" or a null Town. A null MeetingVenue makes the getter throw.
        /// </summary>
        public string Colour
        {
            get
            {
                switch (MeetingVenue.Town)
                {
                    case "Cardiff":
                        return "#FF45B217";
                    case "London":
                        return "Red";
                    case "Manchester":
                        return "Orange";
                    default:
                        return "Blue";
                }
            }
        }

        private Color GetThisColour(string colorString)
        {

            Color colour;
            Type targetType = typeof(Color);
            if (targetType.GetProperty(colorString) != null)
            {
                object colorValue = targetType.InvokeMember(colorString, BindingFlags.GetProperty, null, null, null);

                if (colorValue != null)
                {
                    colour = (Color)colorValue;
                }
                else
                {
                    colour = System.Windows.Media.Colors.Blue;
                }
            }
            else
            {
                colour = System.Windows.Media.Colors.Blue;
            }

            return colour;
        }
    }
}

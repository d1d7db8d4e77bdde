/*
 * Finds a meeting by ID among those returned by Test_GetUpcomingMeetings(20) and returns the first
 * match, or null when none matches.
 */
using System.Linq;
using System.Xml.Linq;
using WP7Contrib.Collections;
using SOLNEVEL.Model;
using System;
using System.Collections.Generic;

namespace SOLNEVEL.Helpers
{
    public partial class MeetingHelper
    {
        #region Methods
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

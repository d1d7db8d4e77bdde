/*
 * Backs the meeting page. LoadMeeting fetches the stored meeting by id, derives the reminder name
 * from its date and title, reads whether that reminder exists and exposes the venue location for
 * the map. LoadMeeting must run before the commands or the reminder toggle are used, since they
 * all read Meeting and reminderName. Setting IsReminderSet adds or removes the reminder through
 * ReminderManager. The commands pin a Start tile, request navigation to the share page through the
 * MVVM Light messenger, and launch call, directions or browser tasks from a list selection.
 */
#region Using Directives

using System;
using System.Windows;
using System.Windows.Controls;

using SOLNEVEL.Helpers;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using Microsoft.Phone.Controls;
using Microsoft.Phone.Controls.Maps;
using Microsoft.Phone.Tasks;

using SOLNEVEL.Model;

using WP7Contrib.Services.Scheduling;
using System.Device.Location;

#endregion

namespace SOLNEVEL.ViewModel
{
	public class pageMeetingViewModel : ViewModelBase
	{
		/// <summary>
		/// Set only in LoadMeeting, as "{Date} - {Title}", for example "12/03/2012 - Annual
		/// meeting"; two meetings with the same date and title share one reminder.
		/// </summary>
		string reminderName;

		private Meeting _meeting;

		/// <summary>
		/// The <see cref="Meeting" /> property's name.
		/// </summary>
		public const string MeetingPropertyName = "Meeting";


		/// <summary>
		/// Sets and gets the Meeting property.
		/// Changes to that property's value raise the PropertyChanged event. 
		/// </summary>
		public Meeting Meeting
		{
			get
			{
				return _meeting;
			}

			set
			{
				_meeting = value;
				RaisePropertyChanged(MeetingPropertyName);
			}
		}

		private bool _IsReminderSet;

		/// <summary>
		/// The <see cref="IsReminderSet" /> property's name.
		/// </summary>
		public const string IsReminderSetPropertyName = "IsReminderSet";


		/// <summary>
		/// Sets and gets the IsReminderSet property.
		/// Changes to that property's value raise the PropertyChanged event. 
		/// </summary>
		public bool IsReminderSet
		{
			get
			{
				return _IsReminderSet;
			}

			set
			{
				// There is no equality check, so every assignment acts: LoadMeeting assigning true
				// runs CreateReminder again for an existing reminder, and assigning false calls
				// RemoveReminder.
				_IsReminderSet = value;
				RaisePropertyChanged(IsReminderSetPropertyName);

				if (_IsReminderSet)
					CreateReminder();
				else
					ReminderManager.RemoveReminder(reminderName);
			}
		}

		
		private string _MeetingID = default(string);

		/// <summary>
		/// The <see cref="MeetingID" /> property's name.
		/// </summary>
		public const string MeetingIDPropertyName = "MeetingID";


		public string MeetingID
		{
			get
			{
				return _MeetingID;
			}

			set
			{
				// Assigning the same id again raises no notification.
				if (_MeetingID == value)
					return;

				_MeetingID = value;
				RaisePropertyChanged(MeetingIDPropertyName);
			}
		}

		private GeoCoordinate _MeetingLocation =  default( GeoCoordinate);

		/// <summary>
		/// The <see cref="MeetingLocation" /> property's name.
		/// </summary>
		public const string MeetingLocationPropertyName = "MeetingLocation";

		/// <summary>
		/// Change to that property's value raise the PropertyChanged event. 
		/// </summary>
		public GeoCoordinate MeetingLocation
		{
			get
			{
				return _MeetingLocation;
			}

			set
			{
				_MeetingLocation = value;
				RaisePropertyChanged(MeetingLocationPropertyName);
			}
		} 
 
		private CredentialsProvider _CredentialsProvider = default (CredentialsProvider);
 
		/// <summary>
		/// The <see cref="CredentialsProvider" /> property's name.
		/// </summary>
		public const string CredentialsProviderPropertyName = "CredentialsProvider";

		public CredentialsProvider CredentialssProvider
		{
			get
			{
				return _CredentialsProvider;
			}

			set
			{
				if (_CredentialsProvider == value)
				  return;
				  
				_CredentialsProvider = value;
				RaisePropertyChanged(CredentialsProviderPropertyName);
			}
		}
 
		public RelayCommand PinToStartCommand { get; set; }

		private void HandlePinToStartCommand()
		{
			// Uses the field directly, so LoadMeeting must have run first or the helper receives a
			// null meeting.
			MeetingHelper.CreateSecondaryTile(_meeting);
		}

		public RelayCommand ShareCommand { get; set; }
		private void HandleShareCommand()
		{
			// The message text is escaped for the query string; the share page reads it back unescaped.
			string uri = string.Format("/Views/pageShare.xaml?Message={0}", Uri.EscapeDataString(MeetingHelper.GetMeetingMessage(Meeting)));
			SendNavigationRequestMessage(new Uri(uri, UriKind.Relative));
		}

		public RelayCommand<SelectionChangedEventArgs> LocationTaskCommand { get; set; }



		private void HandleLocationTaskCommand(SelectionChangedEventArgs args)
		{
			// Clearing the selection leaves AddedItems empty and does nothing; only the first
			// newly selected item counts.
			if (args.AddedItems.Count > 0)
			{
				// The cast needs the list to hold ListBoxItem elements directly; the item's Name
				// picks the task, and an unknown name does nothing.
				var item = (ListBoxItem) args.AddedItems[0];

				switch (item.Name)
				{
					case "itemPhone":
						FunctionsHelper.CreatePhoneCallTask(Meeting.MeetingVenue.Telephone, Meeting.MeetingVenue.Title);
						break;

					case "itemDirections":
						FunctionsHelper.CreateDirectionsTask(Meeting.MeetingVenue.Location, string.Format("{0},{1}", Meeting.MeetingVenue.Town, Meeting.MeetingVenue.PostCode));
						break;

					case "itemWebsite":
						FunctionsHelper.CreateWebsiteTask(Meeting.MeetingVenue.Website);
						break;
				}
			}
		}



		private void CreateReminder()
		{
			try
			{
				string title = "RENROVIK Meeting";
				string content = string.Format("Reminder for the {0} meeting", Meeting.MeetingVenue.Town);
				// Date and time are joined and parsed in the current culture: "12/03/2012" and
				// "19:00" give "12/03/2012 19:00", which is read day-first or month-first
				// depending on the phone's region.
				var dateTime = Convert.ToDateTime(Meeting.Date + " " + Meeting.Time);
				var uri = new System.Uri(string.Format("/Views/pageMeeting.xaml?MeetingID={0}", Meeting.ID), UriKind.Relative);

				ReminderManager.AddReminder(reminderName, title, content, dateTime, uri, Microsoft.Phone.Scheduler.RecurrenceInterval.None);
			}
			catch (Exception)
			{
				// Any failure, such as an unparsable date, resets the flag; that goes back through
				// the setter, which removes the reminder by name and notifies the bound toggle.
				IsReminderSet = false;
			}

		}


		#region Default

		public pageMeetingViewModel()
		{
			if (IsInDesignMode)
			{
				// In design mode the field is filled from stored meeting 1 without raising
				// PropertyChanged.
				_meeting = MeetingHelper.GetMeetingInfo(1);

			}

			CredentialssProvider = new ApplicationIdCredentialsProvider("YOUR_BING_MAPS_KEY");

			PinToStartCommand = new RelayCommand(HandlePinToStartCommand);
			ShareCommand = new RelayCommand(HandleShareCommand);
			LocationTaskCommand = new RelayCommand<SelectionChangedEventArgs>(HandleLocationTaskCommand);
		}



		protected void SendNavigationRequestMessage(Uri uri)
		{
			// Only recipients registered for a Uri message with the "NavigationRequest" token
			// receive it.
			Messenger.Default.Send(uri, "NavigationRequest");
		}

		protected void SendMessageBoxRequest(string message)
		{
			Messenger.Default.Send(message, "MessageBoxRequest");
		}


		#endregion

		public void LoadMeeting(int ID)
		{
			Meeting = MeetingHelper.GetMeetingInfo(ID);           
         reminderName = string.Format("{0} - {1}", Meeting.Date, Meeting.Title);
			// reminderName is set first because assigning IsReminderSet uses it straight away.
			IsReminderSet = ReminderManager.HasReminder(reminderName);

			MeetingLocation = Meeting.MeetingVenue.Location;
		}
	}
}

/*
 * Holds the text to share and exposes three commands that hand it to the phone's SMS compose,
 * email compose and status sharing tasks. The commands are created in the constructor in both
 * design and run mode, and each handler reads Message at the moment it runs.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Microsoft.Phone.Tasks;

namespace SOLNEVEL.ViewModel
{
    public class pageShareViewModel : ViewModelBase
    {
        string _Message;

        /// <summary>
        /// Initializes a new instance of the pageShareViewModel class.
        /// </summary>
        public pageShareViewModel()
        {
            if (IsInDesignMode)
            {
                // Code runs in Blend --> create design time data.
            }
            else
            {

            }

            SMSMessageCommand = new RelayCommand(HandleSMSMessageCommand);
            EmailMessageCommand = new RelayCommand(HandleEmailMessageCommand);
            StatusMessageCommand = new RelayCommand(HandleStatusMessageCommand);
        }

        public override void Cleanup()
        {
            // Clean up if needed

            base.Cleanup();
        }

        public string Message
        {
            get
            {
                return _Message;
            }
            set
            {
                // There is no equality check, so every assignment raises Message, even with the
                // same text.
                _Message = value;
                RaisePropertyChanged("Message");
            }
        }

        #region Commands

        //SMS
        public RelayCommand SMSMessageCommand { get; set; }
        private void HandleSMSMessageCommand()
        {
            // Each handler builds a new task object per call; Show opens the system compose screen
            // with Message as the prefilled body.
            SmsComposeTask _smsMessage = new SmsComposeTask
            {
                Body = Message
            };

            _smsMessage.Show();
        }

        //Email
        public RelayCommand EmailMessageCommand { get; set; }
        private void HandleEmailMessageCommand()
        {
            EmailComposeTask _emailMessage = new EmailComposeTask
            {
                Body = Message
            };

            _emailMessage.Show();
        }

        //Status
        public RelayCommand StatusMessageCommand { get; set; }
        private void HandleStatusMessageCommand()
        {
            // The status task takes the text as its status rather than as a body.
            ShareStatusTask _shareStatusTask = new ShareStatusTask
            {
                Status = Message
            };

            _shareStatusTask.Show();
        }
        #endregion
    }
}

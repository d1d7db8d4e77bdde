using System;
using System.Windows;
using Microsoft.Phone.Tasks;

namespace SOLNEVEL.Helpers
{
    /// <summary>
    /// Keeps the report of a crash or failed navigation in isolated storage and offers to e-mail
    /// it on the next start.
    /// </summary>
    public class LittleWatson
    {
        private const string FileName = "LittleWatson.txt";

        #region Methods
        /// <summary>
        /// saves the title, message and stack trace of the exception
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="title"></param>
        public static void ReportException(Exception ex, string title)
        {
            string report = string.Format("{0}{1}{2}{1}{3}", title, Environment.NewLine, ex.Message, ex.StackTrace);
            IsolatedStorageHelper.SaveFile(FileName, report);
        }

        /// <summary>
        /// Offers a saved report once: it is removed before the user is asked, and sent by e-mail
        /// on OK.
        /// </summary>
        public static void CheckForPreviousException()
        {
            if (IsolatedStorageHelper.FileExists(FileName))
            {
                string report = IsolatedStorageHelper.LoadFile(FileName);
                IsolatedStorageHelper.DeleteFile(FileName);

                if (MessageBox.Show("A problem occurred the last time you ran this application. Would you like to send an email to report it?", "Problem Report", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    EmailComposeTask email = new EmailComposeTask
                    {
                        Subject = "SOLNEVEL problem report",
                        Body = report
                    };
                    email.Show();
                }
            }
        }
        #endregion
    }
}

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using GalaSoft.MvvmLight.Messaging;

namespace SOLNEVEL.Views
{
    public partial class pageAbout : PhoneApplicationPage
    {
        public pageAbout()
        {
            InitializeComponent();
            Messenger.Default.Register<Uri>(this, "NavigationRequest", (uri) =>
            {
                NavigationService.Navigate(uri);
            });
            // Strings sent with the "MessageBoxRequest" token are shown as a message box, so view
            // models can show messages without touching UI types.
            Messenger.Default.Register<string>(this, "MessageBoxRequest", (message) =>
            {
                MessageBox.Show(message);
            });
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            // Clears the selection on return so the same entry can be picked again.
            listStarters.SelectedIndex = -1;
        }
    }
}

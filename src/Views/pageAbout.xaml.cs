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
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            // Registered while the page is shown and released in OnNavigatedFrom, so a page that
            // is not in front doesn't react to a request.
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
            // Clears the selection on return so the same entry can be picked again.
            listStarters.SelectedIndex = -1;
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            Messenger.Default.Unregister(this);
            base.OnNavigatedFrom(e);
        }
    }
}

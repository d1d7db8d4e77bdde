/*
 * Code-behind for the group apps page; its handlers for the list's group view and the pin button
 * are wired from the page's XAML.
 */
using System;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

using SOLNEVEL.ViewModel;
using SOLNEVEL.Objects;
using SOLNEVEL.Model;

namespace SOLNEVEL.Views
{
    public partial class pageGroupApps : PhoneApplicationPage
    {
        // Constructor
        public pageGroupApps()
        {
            // Must run first, since it builds the XAML controls and hooks these handlers.
            InitializeComponent();
        }

        private void listApps_GroupViewOpened(object sender, GroupViewOpenedEventArgs e)
        {
        }

        private void listApps_GroupViewClosing(object sender, GroupViewClosingEventArgs e)
        {
        }

        private void btnPinToStart_Click(object sender, EventArgs e)
        {
        }
    }
}

/*
 * Code-behind for the links page, whose refresh button hands off to the view model's refresh
 * command.
 */
using System;
using Microsoft.Phone.Controls;

using SOLNEVEL.ViewModel;

namespace SOLNEVEL.Views
{
    public partial class pageLinks : PhoneApplicationPage
    {
        // Constructor
        public pageLinks()
        {
            InitializeComponent();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            pageLinksViewModel _VM = DataContext as pageLinksViewModel;
            // If the DataContext is not a pageLinksViewModel, the click does nothing.
            if (_VM != null)
            {
                _VM.LinkRefreshCommand.Execute(null);
            }
        }
    }
}

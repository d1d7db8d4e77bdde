/*
 * Forwards refresh button clicks to the bound view model's news refresh command.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using SOLNEVEL.ViewModel;

namespace SOLNEVEL.Views
{
    public partial class pageNews : PhoneApplicationPage
    {
        public pageNews()
        {
            InitializeComponent();
        }
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            pageNewsViewModel vm = this.DataContext as pageNewsViewModel;
            // The as-cast yields null when no pageNewsViewModel is bound, so the click then does
            // nothing.
            if (vm != null)
            {
                vm.NewsRefreshCommand.Execute(null);
            }
        }
    }
}

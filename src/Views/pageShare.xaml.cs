using System.Windows.Navigation;
using Microsoft.Phone.Controls;

using SOLNEVEL.ViewModel;

namespace SOLNEVEL.Views
{
    public partial class pageShare : PhoneApplicationPage
    {
        // Constructor
        public pageShare()
        {
            // DataContext is set in the XAML, so there is nothing else to do here.
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            // The meeting page sends the text to share as the query's Message.
            pageShareViewModel vm = this.DataContext as pageShareViewModel;
            vm.Message = NavigationContext.QueryString["Message"];
        }
    }
}

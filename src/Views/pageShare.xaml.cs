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
    }
}

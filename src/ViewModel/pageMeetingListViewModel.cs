using GalaSoft.MvvmLight;

namespace SOLNEVEL.ViewModel
{
    /// <summary>
    /// Placeholder view model with no state. It exists so that the page can bind to a view model
    /// like the others.
    /// </summary>
    public class pageMeetingListViewModel : ViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the pageMeetingListViewModel class.
        /// </summary>
        public pageMeetingListViewModel()
        {
            if (IsInDesignMode)
            {
                // Code runs in Blend --> create design time data.
            }
            else
            {
                // Code runs "for real"
            }
        }

        public override void Cleanup()
        {
            // Clean up if needed

            base.Cleanup();
        }
    }
}

using GalaSoft.MvvmLight;

namespace SOLNEVEL.ViewModel
{
    /// <summary>
    /// View model for the about page. It has no state; it exists so that the page can bind to a
    /// view model like the others.
    /// </summary>
    public class pageAboutViewModel : ViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the pageAboutViewModel class.
        /// </summary>
        public pageAboutViewModel()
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

using Xamarin.Forms;

namespace Thermometer
{
    /// <summary>
    /// Main base content page.
    /// </summary>
    public class MainBaseContentPage : ContentPage {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:Thermometer.MainBaseContentPage"/> class.
        /// </summary>
        public MainBaseContentPage()
        {
        }
    }
}

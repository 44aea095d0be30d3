using Xamarin.Forms;

namespace Thermometer
{
    /// <summary>
    /// The application, created by the phone when the app opens.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:Thermometer.App"/> class.
        /// </summary>
        public App()
        {
            InitializeComponent();

            MainPage = new MainPage();
        }
    }
}

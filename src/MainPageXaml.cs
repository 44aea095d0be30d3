/*
 * Page bound to MainPageViewModel through BaseContentPage; its constructor adds nothing, and
 * XamlCompilationOptions.Skip leaves its XAML to be parsed at runtime rather than compiled at
 * build time.
 */
using Microcharts;
using Microcharts.Forms;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using SkiaSharp;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Thermometer
{
    [XamlCompilation(XamlCompilationOptions.Skip)]
    public class MainPageXaml : BaseContentPage<MainPageViewModel>
    {
        public MainPageXaml()
        {
        }
    }
}

/*
 * Finds the weather observation nearest the device. LoadCommand runs ExecuteLoadCommand, which
 * checks connectivity and location permission, reads the position, and queries the service at
 * METAR_URL (or the default address) for stations within two degrees. Proximo then keeps the
 * closest returned feature. Progress and errors go to Status as text, and the chosen observation
 * goes to Metar. IsBusy is set at the start and cleared before each return, which also blocks
 * overlapping runs.
 */
using Plugin.Connectivity;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using System;
using System.Linq;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Newtonsoft.Json;

namespace Thermometer
{
    public class MainPageViewModel : BaseViewModel
    {
        #region "Variáveis

        private Metar _metar;
        private string _status;

        #endregion

        #region "Propriedades"

        public Metar Metar
        {
            get => _metar;
            set => SetPropertyChanged(ref _metar, value);
        }
        public string Status
        {
            get => _status;
            set => SetPropertyChanged(ref _status, value);
        }

        #endregion

        #region "Comandos"

        public Command LoadCommand { get; set; }

        #endregion

        #region "Construtores"

        public MainPageViewModel()
        {
            // The lambda awaits ExecuteLoadCommand, so running the command starts the whole load
            // sequence.
            LoadCommand = new Command(async () => await ExecuteLoadCommand());
        }

        #endregion

        #region "Métodos"

        /// <summary>
        /// Keeps whichever of two features lies nearer the position, and the second wins on equal
        /// distance. Example: at longitude 10, latitude 20, a first feature at [11, 20] scores 1
        /// and a second at [10, 22] scores 2, so the first is returned.
        /// </summary>
        public Feature<Metar> Proximo(Position position, Feature<Metar> primeiro, Feature<Metar> segundo)
        {
            // Distance is the sum of the absolute longitude and latitude differences, with
            // coordinates read as [longitude, latitude].
            double distance1 = Math.Abs(position.Longitude - primeiro.Geometry.Coordinates.First()) + Math.Abs(position.Latitude - primeiro.Geometry.Coordinates.Last());
            double distance2 = Math.Abs(position.Longitude - segundo.Geometry.Coordinates.First()) + Math.Abs(position.Latitude - segundo.Geometry.Coordinates.Last());

            if (distance1 < 0)
            {
                distance1 *= -1;
            }
            if (distance2 < 0)
            {
                distance2 *= -1;
            }

            return (distance1 < distance2 ? primeiro : segundo);
        }
        public async Task ExecuteLoadCommand()
        {
            // Returns at once while a previous load is running, so repeated executions don't start
            // parallel requests.
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;
            Status = AppResources.GettingYourPosition.ToLower();

            // Without a connection the sequence stops before any permission prompt or HTTP
            // request.
            if (!CrossConnectivity.Current.IsConnected)
            {
                Status = AppResources.WithoutConnection.ToLower();
                IsBusy = false;
                return;
            }

            try
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Location);

                if (status != PermissionStatus.Granted)
                {
                    // When the platform says a rationale should be shown, the method stops and
                    // asks for location through Status instead of prompting again.
                    if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Location))
                    {
                        Status = AppResources.NeedLocation.ToLower();
                        IsBusy = false;
                        return;
                    }

                    var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Location);

                    // If the request result lacks a location entry, the earlier status is kept and
                    // checked below.
                    if (results.ContainsKey(Permission.Location))
                    {
                        status = results[Permission.Location];
                    }
                }

                // Unknown is let through along with Granted, so the position lookup is still
                // attempted when the status can't be determined.
                if (status != PermissionStatus.Granted && status != PermissionStatus.Unknown)
                {
                    Status = AppResources.LocationDeniedTryAgain.ToLower();
                    IsBusy = false;
                    return;
                }
            }
            catch (Exception e)
            {
                // Any failure in the permission calls ends the load, with the exception message as
                // the status.
                Status = e.Message;
                IsBusy = false;
                return;
            }

            try
            {
                // Waits at most ten seconds for a fix, and a null position ends the load with a
                // retry message.
                Position position = await CrossGeolocator.Current.GetPositionAsync(TimeSpan.FromSeconds(10));

                if (position == null)
                {
                    Status = AppResources.PositionDeniedTryAgain;
                    IsBusy = false;
                    return;
                }

                // en-US formatting keeps a dot as the decimal separator in the query. For example,
                // longitude -46.5 gives x1 "-48.500" and x2 "-44.500", a box two degrees to each
                // side of the device.
                CultureInfo culture = new CultureInfo("en-US");

                String x1 = (position.Longitude - 2).ToString("0.000", culture);
                String y1 = (position.Latitude - 2).ToString("0.000", culture);
                String x2 = (position.Longitude + 2).ToString("0.000", culture);
                String y2 = (position.Latitude + 2).ToString("0.000", culture);

                // METAR_URL overrides the service address, and the built-in endpoint is used when
                // it is unset.
                String url = Environment.GetEnvironmentVariable("METAR_URL") ?? "https://www.aviationweather.gov/gis/scripts/MetarJSON.php";
                String bbox = $"bbox={x1},{y1},{x2},{y2}";
                String priority = $"priority=7";

                url = string.Format($"{url}?{bbox}&{priority}", string.Empty);

                using HttpClient client = new HttpClient();
                Uri uri = new Uri(string.Format(url, string.Empty));

                using HttpResponseMessage response = await client.GetAsync(uri);

                if (response.IsSuccessStatusCode)
                {
                    String _json = await response.Content.ReadAsStringAsync();
                    FeatureCollection<Metar> _featureCollection = JsonConvert.DeserializeObject<FeatureCollection<Metar>>(_json);

                    // An empty collection reports the coordinates that were searched, formatted
                    // with the current culture rather than en-US.
                    if (_featureCollection.Features.Count == 0)
                    {
                        Status = AppResources.UnavailableData.ToLower() + " " + position.Longitude.ToString("0.000") + " " + position.Latitude.ToString("0.000");
                        IsBusy = false;
                        return;
                    }

                    Feature<Metar> _feature = null;

                    // Folds the features pairwise through Proximo, so _feature ends as the nearest
                    // one, and the first item only seeds it.
                    foreach (Feature<Metar> item in _featureCollection.Features)
                    {
                        if (_feature == null)
                        {
                            _feature = item;
                            continue;
                        }

                        _feature = Proximo(position, _feature, item);
                    }

                    // The nearest feature's properties become Metar, and the status then shows the
                    // position that was used.
                    Metar = _feature.Properties;

                    Status = AppResources.Longitude.ToLower() + " " + position.Longitude.ToString("0.000") + " " + AppResources.Latitude.ToLower() + " " + position.Latitude.ToString("0.000");
                    // This return still passes through finally, which clears IsBusy.
                    return;
                }

                // A non-success status code is reported along with the response's reason phrase.
                Status = AppResources.UnavailableServer.ToLower() + " " + response.ReasonPhrase;
                IsBusy = false;
                return;
            }
            catch (Exception e)
            {
                // Errors from the position lookup, the HTTP call or deserialization surface as the
                // exception message.
                Status = e.Message;
            }
            finally
            {
                IsBusy = false;
            }
        }

        #endregion
    }
}

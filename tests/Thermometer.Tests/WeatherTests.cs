using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Microcharts.Forms;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Xamarin.Forms;
using Xunit;

namespace Thermometer.Tests
{
    /// <summary>
    /// The weather load, against the stand-in weather service on each test's own data, from a
    /// phone at longitude -46.63, latitude -23.55.
    /// </summary>
    public class WeatherTests : IDisposable
    {
        /// <summary>
        /// GetTempFileName creates the file empty, and the server reads it on each request, so
        /// whatever Write put there last is what the next load sees.
        /// </summary>
        readonly string dataFile = Path.GetTempFileName();
        readonly HttpListener server;
        readonly MainPage page;

        public WeatherTests()
        {
            // Port 0 lets the system pick a free port; the probe is stopped so the HttpListener
            // can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string prefix = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            server = MetarServer.Server.Start(prefix, dataFile);
            Environment.SetEnvironmentVariable("METAR_URL", prefix + "gis/scripts/MetarJSON.php");

            CrossConnectivity.Current.IsConnected = true;
            CrossPermissions.Current.Status = PermissionStatus.Granted;
            CrossPermissions.Current.ShowRationale = false;
            CrossPermissions.Current.Answer = PermissionStatus.Granted;
            CrossGeolocator.Current.Position = new Position { Latitude = -23.55, Longitude = -46.63 };
            page = PageTests.Open();
        }

        public void Dispose()
        {
            // Closing the listener makes its pending GetContextAsync throw, which ends the
            // server's loop.
            server.Close();
            File.Delete(dataFile);
        }

        /// <summary>
        /// Coordinates are longitude then latitude, as the server's bbox filter reads them; prior 1
        /// passes any priority of 1 or more, and a null temp or dewp is written as JSON null.
        /// </summary>
        static object Station(string id, double longitude, double latitude, double? temp, double? dewp) => new
        {
            properties = new { id, site = id, obsTime = "2026-12-14T12:00:00Z", temp, dewp, prior = 1 },
            geometry = new { coordinates = new[] { longitude, latitude } }
        };

        void Write(params object[] stations) => File.WriteAllText(dataFile, JsonConvert.SerializeObject(new { features = stations }));

        // Runs the action and waits until MainPage.Update has set the last gauge.
        async Task Update(Action action)
        {
            var updated = new TaskCompletionSource<bool>();
            PropertyChangedEventHandler handler = (sender, e) =>
            {
                if (e.PropertyName == nameof(ChartView.Chart))
                    updated.TrySetResult(true);
            };
            var chart = page.FindByName<ChartView>("relativeHumidityChart");
            chart.PropertyChanged += handler;
            action();
            // A load that never sets the chart fails with TimeoutException after 30 seconds rather
            // than hanging the run.
            await updated.Task.WaitAsync(TimeSpan.FromSeconds(30));
            chart.PropertyChanged -= handler;
        }

        List<string> Labels() => PageTests.Elements(page).OfType<Label>().Select(l => l.Text).ToList();

        float Gauge(string name) => page.FindByName<ChartView>(name).Chart.Entries.Last().Value;

        [Fact]
        public async Task AppearingShowsNearestStation()
        {
            // SKEW's offsets (+1, -1) are of opposite sign; NEAR's (+0.5, +0.5) are smaller.
            Write(Station("NEAR", -46.13, -23.05, 21.5, 14), Station("SKEW", -45.63, -24.55, 30, 20), Station("FAR", -40, -20, 10, 5));

            await Update(page.SendAppearing);

            // The station's 21.5 °C is 70.7 °F, shown as 71; the last label is the phone's own
            // position, longitude first with three decimals, not the station's.
            Assert.Equal(new[] { " 21.5°C", "Temperature", " 71°F", " 62%", "Humidity", "longitude -46.630 latitude -23.550" }, Labels());
            Assert.Equal(21.5f, Gauge("temperatureChart"));
            Assert.Equal(62f, Gauge("relativeHumidityChart"));
        }

        [Fact]
        public async Task SyncShowsNewReadingAndIgnoresTapWhileBusy()
        {
            var button = PageTests.Elements(page).OfType<Button>().Single();
            Write(Station("NEAR", -46.13, -23.05, 21.5, 14));
            await Update(page.SendAppearing);

            Write(Station("NEAR", -46.13, -23.05, 25, 14));
            await Update(button.SendClicked);
            Assert.Equal(" 25°C", Labels()[0]);

            Write(Station("NEAR", -46.13, -23.05, 30, 14));
            // While IsBusy is set, the tap must leave the 25 reading, the status and the busy flag
            // as they were, even though the file now says 30.
            page.ViewModel.IsBusy = true;
            await Update(button.SendClicked);
            Assert.Equal(" 25°C", Labels()[0]);
            Assert.Equal("longitude -46.630 latitude -23.550", page.ViewModel.Status);
            Assert.True(page.ViewModel.IsBusy);
        }

        [Fact]
        public async Task EachLoadFailureShowsInStatus()
        {
            Write(Station("NEAR", -46.13, -23.05, 21.5, 14));
            var viewModel = page.ViewModel;
            async Task<string> Load()
            {
                await viewModel.ExecuteLoadCommand();
                Assert.False(viewModel.IsBusy);
                return viewModel.Status;
            }

            CrossConnectivity.Current.IsConnected = false;
            Assert.Equal("without connection", await Load());
            CrossConnectivity.Current.IsConnected = true;

            CrossPermissions.Current.Status = PermissionStatus.Denied;
            CrossPermissions.Current.ShowRationale = true;
            Assert.Equal("we need your location to get your current position.", await Load());
            CrossPermissions.Current.ShowRationale = false;
            CrossPermissions.Current.Answer = PermissionStatus.Denied;
            Assert.Equal("error: unable to determine current position. please try again.", await Load());
            CrossPermissions.Current.Answer = PermissionStatus.Granted;

            CrossGeolocator.Current.Position = null;
            Assert.Equal(AppResources.PositionDeniedTryAgain, await Load());

            CrossGeolocator.Current.Position = new Position { Latitude = 10, Longitude = 20 };
            // The expected text is the no-data message followed by the position, longitude first.
            Assert.Equal("unavailable data. 20.000 10.000", await Load());

            // Without the file the server's read throws and it answers 500, whose reason phrase
            // ends the expected status.
            File.Delete(dataFile);
            Assert.Equal("unavailable server or data. please check your internet connection and try again. Internal Server Error", await Load());

            server.Close();
            // After Close nothing listens on the port, so the request fails at connect.
            Assert.Contains("Connection refused", await Load());
        }

        [Fact]
        public void ProximoTakesOffsetsAbsolutely()
        {
            var origin = new Position { Latitude = 0, Longitude = 0 };
            var near = new Feature<Metar> { Geometry = new Geometry { Coordinates = new List<double> { 0.5, 0.5 } } };
            var skew = new Feature<Metar> { Geometry = new Geometry { Coordinates = new List<double> { 1, -1 } } };

            // Assert.Same checks for the very instance, so the method must return one of its
            // arguments, not a copy.
            Assert.Same(near, page.ViewModel.Proximo(origin, near, skew));
        }

        [Fact]
        public async Task HumidityNeedsTemperatureAndDewPoint()
        {
            Assert.Null(new Metar { DewPoint = 10 }.RelativeHumidity);
            Write(Station("NEAR", -46.13, -23.05, 21.5, null));

            await Update(page.SendAppearing);

            Assert.Null(page.ViewModel.Metar.RelativeHumidity);
            // With the dew point missing, the humidity gauge shows 0.
            Assert.Equal(0f, Gauge("relativeHumidityChart"));
        }
    }
}

/*
 * Loads the current weather observation through the view model and shows its temperature and
 * relative humidity as two radial gauge charts. Update is the single path for both: it awaits the
 * load first, then builds a new chart for each gauge from the fresh values. It runs each time the
 * page appears and whenever UpdateClicked fires. Resizing the page flips the main stack between
 * side-by-side and stacked layouts.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Microcharts;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using SkiaSharp;

using Entry = Microcharts.Entry;

namespace Thermometer
{
    public partial class MainPage : MainPageXaml
    {
        public MainPage()
        {
            InitializeComponent();

            SizeChanged += MainPageSizeChanged;
        }

        void MainPageSizeChanged(object sender, EventArgs e)
        {
            // Only a page strictly wider than tall goes horizontal; a square page stacks
            // vertically.
            if (Width > Height)
                mainStackLayout.Orientation = StackOrientation.Horizontal;
            else
                mainStackLayout.Orientation = StackOrientation.Vertical;
        }

        async Task Update()
        {
            await ViewModel.ExecuteLoadCommand();

            List<Entry> entries = new List<Entry>();

            // With no observation or no temperature, the gauge shows 0.
            float temperature = 0;
            if (ViewModel.Metar != null)
                if (ViewModel.Metar.Temperature.HasValue)
                    temperature = (float)ViewModel.Metar.Temperature.Value;

            entries.Add(new Entry(0)
            {
                Color = SKColors.Transparent
            });

            entries.Add(new Entry(temperature)
            {
                Color = SKColors.White
            });

            // The gauge's full scale is 45, so a reading of 22.5 fills half of it.
            temperatureChart.Chart = new RadialGaugeChart() {Entries = entries, MaxValue = 45, BackgroundColor = SKColors.Transparent};

            entries = new List<Entry>();

            float relativeHumidity = 0;
            // RelativeHumidity is read only when both temperature and dew point exist; otherwise
            // the gauge shows 0.
            if (ViewModel.Metar != null)
                if (ViewModel.Metar.Temperature.HasValue)
                    if (ViewModel.Metar.DewPoint.HasValue)
                        relativeHumidity = (float)ViewModel.Metar.RelativeHumidity.Value;

            entries.Add(new Entry(0)
            {
                Color = SKColors.Transparent
            });

            entries.Add(new Entry(relativeHumidity)
            {
                Color = SKColors.White
            });

            relativeHumidityChart.Chart = new RadialGaugeChart() {Entries = entries, MaxValue = 100, BackgroundColor = SKColors.Transparent};
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // The data is refreshed every time the page appears, not just the first time.
            await Update();
        }

        async void UpdateClicked(object sender, EventArgs e)
        {
            await Update();
        }
    }
}

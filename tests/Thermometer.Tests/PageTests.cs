using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xunit;

// The phone's stand-ins are static, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Thermometer.Tests
{
    public class PageTests
    {
        internal static MainPage Open()
        {
            // Init puts a new platform into Device.PlatformServices, and App's constructor builds
            // MainPage, so Init has to run first.
            Phone.Platform.Init();
            return (MainPage)new App().MainPage;
        }

        /// <summary>
        /// Depth-first, each parent before its children in child order, so labels come out in the
        /// order they read on the page.
        /// </summary>
        internal static IEnumerable<Element> Elements(Element element) =>
            new[] { element }.Concat(element.LogicalChildren.SelectMany(Elements));

        [Fact]
        public void StartShowsTranslatedCaptions()
        {
            var page = Open();

            var texts = Elements(page).OfType<Label>().Select(l => l.Text).ToList();
            // Pins the resource strings themselves, so the checks below test the English captions
            // and not just matching lookups.
            Assert.Equal(new[] { "Temperature", "Humidity", "Sync" }, new[] { AppResources.Temperature, AppResources.Humidity, AppResources.Sync });
            Assert.Contains(AppResources.Temperature, texts);
            Assert.Contains(AppResources.Humidity, texts);
            // Single fails if the page has more or fewer than one button.
            Assert.Equal(AppResources.Sync, Elements(page).OfType<Button>().Single().Text);
        }

        [Fact]
        public void BusyShowsIndicatorAndHidesGauges()
        {
            var page = Open();
            var indicator = Elements(page).OfType<ActivityIndicator>().Single();
            var gauges = page.FindByName<StackLayout>("mainStackLayout");
            int changes = 0;
            page.ViewModel.IsBusyChanged += (sender, e) => changes++;

            page.ViewModel.IsBusy = true;
            // The repeated true must not raise IsBusyChanged again, so changes stays at 1; only
            // real changes count.
            page.ViewModel.IsBusy = true;
            Assert.True(indicator.IsVisible);
            Assert.False(gauges.IsVisible);
            Assert.Equal(1, changes);

            page.ViewModel.IsBusy = false;
            Assert.False(indicator.IsVisible);
            Assert.True(gauges.IsVisible);
            Assert.Equal(2, changes);
        }

        /// <summary>
        /// Only a width greater than the height gives horizontal gauges; the square 360 by 360
        /// stays vertical.
        /// </summary>
        [Theory]
        [InlineData(640, 360, StackOrientation.Horizontal)]
        [InlineData(360, 360, StackOrientation.Vertical)]
        [InlineData(360, 640, StackOrientation.Vertical)]
        public void RotationLaysOutGauges(double width, double height, StackOrientation orientation)
        {
            var page = Open();

            page.Layout(new Rectangle(0, 0, width, height));

            Assert.Equal(orientation, page.FindByName<StackLayout>("mainStackLayout").Orientation);
        }

        [Fact]
        public void TranslateFallsBackToKeyOrEmpty()
        {
            // With no service provider, an unknown key comes back as itself and a missing Text
            // comes back as an empty string.
            Assert.Equal("NoSuchKey", new Translate { Text = "NoSuchKey" }.ProvideValue(null));
            Assert.Equal(string.Empty, new Translate().ProvideValue(null));
        }
    }
}

// The phone's part: opens the app on the stand-in phone at the position given as LATITUDE
// LONGITUDE, then shows its screen as text after the load and after each action read from
// standard input: "sync" presses the Sync button, "rotate" turns the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Microcharts;
using Microcharts.Forms;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Thermometer;
using Xamarin.Forms;

if (args.Length != 2)
{
    Console.Error.WriteLine("usage: example LATITUDE LONGITUDE");
    return 2;
}

Phone.Platform.Init();
CrossGeolocator.Current.Position = new Position
{
    Latitude = double.Parse(args[0], CultureInfo.InvariantCulture),
    Longitude = double.Parse(args[1], CultureInfo.InvariantCulture)
};

var app = new App();
var page = (MainPage)app.MainPage;
var updated = new SemaphoreSlim(0);
page.FindByName<ChartView>("relativeHumidityChart").PropertyChanged += (sender, e) =>
{
    if (e.PropertyName == nameof(ChartView.Chart))
        updated.Release();
};

var size = new Size(360, 640);
page.Layout(new Rectangle(Point.Zero, size));
page.SendAppearing();
updated.Wait();
Show();

string action;
while ((action = Console.ReadLine()) != null)
{
    if (action == "sync")
    {
        Elements(page).OfType<Button>().First().SendClicked();
        updated.Wait();
    }
    else if (action == "rotate")
    {
        size = new Size(size.Height, size.Width);
        page.Layout(new Rectangle(Point.Zero, size));
    }
    else
    {
        Console.WriteLine("actions: sync, rotate");
        continue;
    }
    Show();
}
return 0;

// The page's elements in page order.
IEnumerable<Element> Elements(Element element) =>
    new[] { element }.Concat(element.LogicalChildren.SelectMany(Elements));

void Show()
{
    Console.WriteLine($"--- screen {size.Width} x {size.Height}, gauges {page.FindByName<StackLayout>("mainStackLayout").Orientation}");
    foreach (var label in Elements(page).OfType<Label>())
        Console.WriteLine(label.Text);
    foreach (var name in new[] { "temperatureChart", "relativeHumidityChart" })
    {
        var chart = (RadialGaugeChart)page.FindByName<ChartView>(name).Chart;
        Console.WriteLine($"{name}: {chart.Entries.Last().Value} of {chart.MaxValue}");
    }
    Console.WriteLine($"[{Elements(page).OfType<Button>().First().Text}]");
}

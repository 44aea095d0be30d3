// Stand-in for Microcharts.Forms' ChartView: it holds its chart; no renderer draws it.
using Xamarin.Forms;

namespace Microcharts.Forms
{
    /// <summary>
    /// Chart view.
    /// </summary>
    public class ChartView : View
    {
        /// <summary>
        /// The chart property.
        /// </summary>
        public static readonly BindableProperty ChartProperty = BindableProperty.Create(nameof(Chart), typeof(Chart), typeof(ChartView));

        /// <summary>
        /// Gets or sets the chart.
        /// </summary>
        /// <value>The chart.</value>
        public Chart Chart
        {
            get => (Chart)GetValue(ChartProperty);
            set => SetValue(ChartProperty, value);
        }
    }
}

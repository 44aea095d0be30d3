// Stand-in for the Microcharts chart library: the charts hold their entries and draw nothing.
using System.Collections.Generic;
using SkiaSharp;

namespace Microcharts
{
    /// <summary>
    /// One value of a chart.
    /// </summary>
    public class Entry
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:Microcharts.Entry"/> class.
        /// </summary>
        /// <param name="value">Value.</param>
        public Entry(float value)
        {
            Value = value;
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>The value.</value>
        public float Value { get; }

        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        /// <value>The color.</value>
        public SKColor Color { get; set; }
    }

    /// <summary>
    /// Chart.
    /// </summary>
    public abstract class Chart
    {
        /// <summary>
        /// Gets or sets the entries.
        /// </summary>
        /// <value>The entries.</value>
        public IEnumerable<Entry> Entries { get; set; }

        /// <summary>
        /// Gets or sets the background color.
        /// </summary>
        /// <value>The background color.</value>
        public SKColor BackgroundColor { get; set; }
    }

    /// <summary>
    /// Radial gauge chart.
    /// </summary>
    public class RadialGaugeChart : Chart
    {
        /// <summary>
        /// Gets or sets the value that fills the gauge.
        /// </summary>
        /// <value>The maximum value.</value>
        public float MaxValue { get; set; }
    }
}

using System.Collections.Generic;
using Newtonsoft.Json;

namespace Thermometer
{
    /// <summary>
    /// Geometry.
    /// </summary>
    public class Geometry
    {
        /// <summary>
        /// Gets or sets the coordinates.
        /// </summary>
        /// <value>The coordinates.</value>
        [JsonProperty(PropertyName = "coordinates")]
        public List<double> Coordinates{ get; set; }
    }
}

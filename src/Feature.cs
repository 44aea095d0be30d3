using Newtonsoft.Json;

namespace Thermometer
{
    /// <summary>
    /// Feature.
    /// </summary>
    public class Feature<T>
    {
        /// <summary>
        /// Gets or sets the properties.
        /// </summary>
        /// <value>The properties.</value>
        [JsonProperty(PropertyName = "properties")]
        public T Properties{ get; set; }

        /// <summary>
        /// Gets or sets the geometry.
        /// </summary>
        /// <value>The geometry.</value>
        [JsonProperty(PropertyName = "geometry")]
        public Geometry Geometry{ get; set; }
    }
}

using System.Collections.Generic;

namespace Thermometer
{
    /// <summary>
    /// Feature collection.
    /// </summary>
    public class FeatureCollection<T>
    {
        /// <summary>
        /// Gets or sets the features.
        /// </summary>
        /// <value>The features.</value>
        public List<Feature<T>> Features{ get; set; }
    }
}

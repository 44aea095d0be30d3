using System;
using System.ComponentModel;
using Newtonsoft.Json;

namespace Thermometer
{
    /// <summary>
    /// Metar.
    /// </summary>
    public class Metar : BaseModel
    {
        private string _id;
        private string _site;
        private DateTime _observationTime;
        private Double? _temperature;
        private Double? _dewpoint;

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        [DisplayName("Id")]
        [JsonProperty("id")]
        public string Id {
            get {
                return _id;
            }
            set {
                SetPropertyChanged(ref _id, value);
            }
        }

        /// <summary>
        /// Gets or sets the site identifier.
        /// </summary>
        /// <value>The site identifier.</value>
        [DisplayName("Site")]
        [JsonProperty("site")]
        public string Site {
            get {
                return _site;
            }
            set {
                SetPropertyChanged(ref _site, value);
            }
        }

        /// <summary>
        /// Gets or sets the observation time.
        /// </summary>
        /// <value>The observation time.</value>
        [DisplayName("Observation Time")]
        [JsonProperty("obsTime")]
        public DateTime ObservationTime {
            get {
                return _observationTime;
            }
            set {
                SetPropertyChanged(ref _observationTime, value);
            }
        }

        /// <summary>
        /// Gets or sets the temperature.
        /// </summary>
        /// <value>The temperature.</value>
        [DisplayName("Temperature")]
        [JsonProperty("temp")]
        public Double? Temperature {
            get {
                return _temperature;
            }
            set {
                SetPropertyChanged(ref _temperature, value);
                // Fahrenheit and RelativeHumidity are computed from Temperature, so bound views
                // must be told they changed too.
                SetPropertyChanged("Fahrenheit");
                SetPropertyChanged("RelativeHumidity");
            }
        }

        /// <summary>
        /// Gets the temperature converted to Fahrenheit.
        /// </summary>
        /// <value>The temperature in Fahrenheit, or <c>null</c> if no temperature is set.</value>
        [DisplayName("Fahrenheit")]
        [JsonIgnore]
        public Double? Fahrenheit {
            get {
                // Celsius to Fahrenheit, rounded to a whole degree with halves away from zero.
                // Example: 21.5 becomes 70.7, shown as 71.
                return Temperature.HasValue ? Math.Round((1.8 * Temperature.Value) + 32, 0, MidpointRounding.AwayFromZero) : (Double?)null;
            }
        }

        /// <summary>
        /// Gets or sets the dew point.
        /// </summary>
        /// <value>The dew point.</value>
        [DisplayName("Dew Point")]
        [JsonProperty("dewp")]
        public Double? DewPoint {
            get {
                return _dewpoint;
            }
            set {
                SetPropertyChanged(ref _dewpoint, value);
                // RelativeHumidity depends on the dew point as well as the temperature, so it is
                // re-announced here.
                SetPropertyChanged("RelativeHumidity");
            }
        }

        /// <summary>
        /// Gets the relative humidity.
        /// </summary>
        /// <value>The relative humidity.</value>
        [DisplayName("Relative Humidity")]
        [JsonIgnore]
        public Decimal? RelativeHumidity {
            get {
                // Both readings are needed; a station report missing either value yields no
                // humidity rather than a guess.
                if (!Temperature.HasValue || !DewPoint.HasValue) {
                    return null;
                }
                var dewPoint = DewPoint.Value;
                var temperature = Temperature.Value;
                // Ratio of saturation vapour pressures at dew point and air temperature, as a
                // rounded percent. Example: temperature 20 and dew point 10 give about 53.
                return Convert.ToDecimal(Math.Round(100 * (Math.Exp(17.625 * dewPoint / (243.04 + dewPoint)) / Math.Exp(17.625 * temperature / (243.04 + temperature))), 0, MidpointRounding.AwayFromZero));
            }
        }
    }
}

// Stand-in for the phone's geolocator plug-in: it answers the position that the host set.
using System;
using System.Threading.Tasks;
using Plugin.Geolocator.Abstractions;

namespace Plugin.Geolocator.Abstractions
{
    /// <summary>
    /// Position.
    /// </summary>
    public class Position
    {
        /// <summary>
        /// Gets or sets the latitude.
        /// </summary>
        public double Latitude { get; set; }

        /// <summary>
        /// Gets or sets the longitude.
        /// </summary>
        public double Longitude { get; set; }
    }
}

namespace Plugin.Geolocator
{
    /// <summary>
    /// The phone's geolocator.
    /// </summary>
    public class Geolocator
    {
        /// <summary>
        /// Gets or sets the phone's position; <c>null</c> while it has no fix.
        /// </summary>
        public Position Position { get; set; }

        /// <summary>
        /// Gets the position.
        /// </summary>
        /// <returns>The position, or <c>null</c> without a fix.</returns>
        /// <param name="timeout">Timeout.</param>
        public Task<Position> GetPositionAsync(TimeSpan timeout) => Task.FromResult(Position);
    }

    /// <summary>
    /// Cross geolocator.
    /// </summary>
    public static class CrossGeolocator
    {
        /// <summary>
        /// Gets the phone's geolocator.
        /// </summary>
        public static Geolocator Current { get; } = new Geolocator();
    }
}

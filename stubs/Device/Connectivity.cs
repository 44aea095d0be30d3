// Stand-in for the phone's connectivity plug-in: the host says whether the phone is connected.
namespace Plugin.Connectivity
{
    /// <summary>
    /// The phone's connectivity.
    /// </summary>
    public class Connectivity
    {
        /// <summary>
        /// Gets or sets a value indicating whether the phone is connected.
        /// </summary>
        /// <value><c>true</c> if connected, <c>false</c> otherwise.</value>
        public bool IsConnected { get; set; } = true;
    }

    /// <summary>
    /// Cross connectivity.
    /// </summary>
    public static class CrossConnectivity
    {
        /// <summary>
        /// Gets the phone's connectivity.
        /// </summary>
        public static Connectivity Current { get; } = new Connectivity();
    }
}

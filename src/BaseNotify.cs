using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Thermometer
{
    /// <summary>
    /// Base notify.
    /// </summary>
    public class BaseNotify : INotifyPropertyChanged
    {
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Sets the field and raises the change of the calling property.
        /// </summary>
        /// <returns><c>true</c>, if the value changed, <c>false</c> otherwise.</returns>
        /// <param name="currentValue">Current value.</param>
        /// <param name="newValue">New value.</param>
        /// <param name="propertyName">Property name.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        protected bool SetPropertyChanged<T>(ref T currentValue, T newValue, [CallerMemberName] string propertyName = "")
        {
            return PropertyChanged.SetProperty(this, ref currentValue, newValue, propertyName);
        }

        /// <summary>
        /// Raises the change of a property.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        protected void SetPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

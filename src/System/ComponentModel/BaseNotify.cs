using System.ComponentModel;

namespace System.ComponentModel 
{
    /// <summary>
    /// Base notify.
    /// </summary>
    public static class BaseNotify
    {
        /// <summary>
        /// Sets the property.
        /// </summary>
        /// <returns><c>true</c>, if property was set, <c>false</c> otherwise.</returns>
        /// <param name="handler">Handler.</param>
        /// <param name="sender">Sender.</param>
        /// <param name="currentValue">Current value.</param>
        /// <param name="newValue">New value.</param>
        /// <param name="propertyName">Property name.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        public static bool SetProperty<T>(this PropertyChangedEventHandler handler, object sender, ref T currentValue, T newValue, [Runtime.CompilerServices.CallerMemberName]string propertyName = "")
        {
            // Equal values return false before assignment, so setting the same value twice raises
            // no change event.
            if (Collections.Generic.EqualityComparer<T>.Default.Equals(currentValue, newValue))
            {
                return false;
            }

            // The field is assigned even when nobody listens; a missing handler only skips the
            // event, and the call still reports true.
            currentValue = newValue;

            if (handler == null)
            {
                return true;
            }

            // The name defaults to the calling member, so a property setter needs no string
            // argument.
            handler(sender, new PropertyChangedEventArgs(propertyName));

            return true;
        }
    }
}

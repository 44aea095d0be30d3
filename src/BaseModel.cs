using System.Runtime.CompilerServices;

namespace Thermometer
{
    /// <summary>
    /// Base model.
    /// </summary>
    public class BaseModel : BaseNotify
    {
        /// <summary>
        /// Notifies the properties changed.
        /// </summary>
        /// <param name="caller">Caller.</param>
        public virtual void NotifyPropertiesChanged([CallerMemberName] string caller = "")
        {

        }
    }
}

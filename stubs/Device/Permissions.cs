// Stand-in for the phone's permissions plug-in: the host sets the status, whether a rationale
// is due and the answer the user gives when asked.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions.Abstractions
{
    /// <summary>
    /// Permission.
    /// </summary>
    public enum Permission
    {
        Location
    }

    /// <summary>
    /// Permission status.
    /// </summary>
    public enum PermissionStatus
    {
        Denied,
        Disabled,
        Granted,
        Restricted,
        Unknown
    }
}

namespace Plugin.Permissions
{
    /// <summary>
    /// The phone's permissions.
    /// </summary>
    public class Permissions
    {
        /// <summary>
        /// Gets or sets the status of every permission.
        /// </summary>
        public PermissionStatus Status { get; set; } = PermissionStatus.Granted;

        /// <summary>
        /// Gets or sets a value indicating whether a rationale is due before asking.
        /// </summary>
        public bool ShowRationale { get; set; }

        /// <summary>
        /// Gets or sets the answer the user gives when asked.
        /// </summary>
        public PermissionStatus Answer { get; set; } = PermissionStatus.Granted;

        /// <summary>
        /// Checks the permission status.
        /// </summary>
        /// <returns>The status.</returns>
        /// <param name="permission">Permission.</param>
        public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission) => Task.FromResult(Status);

        /// <summary>
        /// Tells whether a rationale should be shown before asking.
        /// </summary>
        /// <returns><c>true</c> if a rationale is due.</returns>
        /// <param name="permission">Permission.</param>
        public Task<bool> ShouldShowRequestPermissionRationaleAsync(Permission permission) => Task.FromResult(ShowRationale);

        /// <summary>
        /// Asks the user; the answer becomes the status.
        /// </summary>
        /// <returns>The answer for each permission.</returns>
        /// <param name="permissions">Permissions.</param>
        public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
        {
            Status = Answer;
            return Task.FromResult(permissions.ToDictionary(p => p, p => Answer));
        }
    }

    /// <summary>
    /// Cross permissions.
    /// </summary>
    public static class CrossPermissions
    {
        /// <summary>
        /// Gets the phone's permissions.
        /// </summary>
        public static Permissions Current { get; } = new Permissions();
    }
}

// Stand-in for the Plugin.Permissions package, which the registry does not serve: only the
// members that src/ calls. A permission is Unknown until it is requested, and a request grants it,
// as a user tapping Allow would.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions.Abstractions
{
    public enum PermissionStatus
    {
        Unknown,
        Granted,
    }

    public interface IPermissions
    {
        Task<PermissionStatus> CheckPermissionStatusAsync<T>() where T : BasePermission, new();
        Task<PermissionStatus> RequestPermissionAsync<T>() where T : BasePermission, new();
    }
}

namespace Plugin.Permissions
{
    public abstract class BasePermission
    {
    }

    public class CameraPermission : BasePermission
    {
    }

    public class StoragePermission : BasePermission
    {
    }

    public static class CrossPermissions
    {
        public static IPermissions Current { get; } = new UserPermissions();

        class UserPermissions : IPermissions
        {
            readonly HashSet<Type> granted = new HashSet<Type>();

            public Task<PermissionStatus> CheckPermissionStatusAsync<T>() where T : BasePermission, new()
            {
                lock (granted)
                    return Task.FromResult(granted.Contains(typeof(T)) ? PermissionStatus.Granted : PermissionStatus.Unknown);
            }

            public Task<PermissionStatus> RequestPermissionAsync<T>() where T : BasePermission, new()
            {
                lock (granted)
                    granted.Add(typeof(T));
                return CheckPermissionStatusAsync<T>();
            }
        }
    }
}

/*
 * Two helpers that make sure camera or storage permission is held before use. Each one checks the
 * current status and prompts the user only when the permission is not already granted. It then
 * checks the status again and returns true only if it is now granted.
 */
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using System;
using System.Threading.Tasks;

namespace AnimalTrace.Helpers
{
    public class PermissionMethods
    {
        /// <summary>
        /// 카메라 권한 요청
        ///     성공시, true 반환
        ///     실패시, false 반환
        /// </summary>
        /// <returns></returns>
        public static async Task<bool> AskForRequiredCameraPermission()
        {
            try
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync<CameraPermission>();
                // The request is skipped when permission is already granted, so the user is never
                // prompted needlessly.
                if (status != PermissionStatus.Granted)
                {
                    await CrossPermissions.Current.RequestPermissionAsync<CameraPermission>();
                }

                // The status is checked again instead of using the request's result, so the answer
                // reflects the final state.
                if (await CrossPermissions.Current.CheckPermissionStatusAsync<CameraPermission>() == PermissionStatus.Granted)
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }

            // Reached when permission is still missing or any call threw, so callers see both
            // cases as false.
            return false;
        }

        /// <summary>
        /// 저장소 권한 요청
        ///     성공시, true 반환
        ///     실패시, false 반환
        /// </summary>
        /// <returns></returns>
        public static async Task<bool> AskForRequiredStoragePermission()
        {
            try
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync<StoragePermission>();
                if (status != PermissionStatus.Granted)
                {
                    await CrossPermissions.Current.RequestPermissionAsync<StoragePermission>();
                }

                if (await CrossPermissions.Current.CheckPermissionStatusAsync<StoragePermission>() == PermissionStatus.Granted)
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

    }
}

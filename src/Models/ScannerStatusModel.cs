/*
 * Holds a scanner status text and whether the camera view is hidden.
 */
using AnimalTrace.Helpers;
using Xamarin.Forms;

namespace AnimalTrace.Models
{
    public class ScannerStatusModel
    {
        public string Status { get; set; }
        public bool IsCameraViewHide { get; set; }
    }
}

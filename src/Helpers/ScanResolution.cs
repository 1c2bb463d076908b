/*
 * Scan resolution levels; Settings stores one as an int, defaulting to 0.
 */
namespace AnimalTrace.Helpers
{
    public enum ScanResolution
    {
        Default = 0,
        SD = 1,
        HD = 2,
        FHD = 3,
    }
}

/*
 * Barcode formats, each a distinct power of two from 1 to 8192.
 */
namespace AnimalTrace.Helpers
{
    public enum BarcodeFormat
    {
        Code128 = 1,
        Code39 = 2,
        Code93 = 4,
        Codabar = 8,
        DataMatrix = 16,
        Ean13 = 32,
        Ean8 = 64,
        Itf = 128,
        QrCode = 256,
        UpcA = 512,
        UpcE = 1024,
        Pdf417 = 2048,
        AztecCode = 4096,
        Itf14 = 8192,
    }
}

using System.Collections.Generic;
using ZXing;

namespace Infrastructure.BS
{
    public static class CameraBarcodeScannerUtils
    {
        /// <summary>
        /// The symbologies the camera scanner looks for: the retail item codes and the Code 128 (GS1-128)
        /// and Code 39 codes.
        /// </summary>
        public static List<BarcodeFormat> GetSupportedBarcodeFormats()
        {
            return new List<BarcodeFormat>
            {
                BarcodeFormat.EAN_13,
                BarcodeFormat.EAN_8,
                BarcodeFormat.UPC_A,
                BarcodeFormat.UPC_E,
                BarcodeFormat.CODE_128,
                BarcodeFormat.CODE_39
            };
        }
    }
}

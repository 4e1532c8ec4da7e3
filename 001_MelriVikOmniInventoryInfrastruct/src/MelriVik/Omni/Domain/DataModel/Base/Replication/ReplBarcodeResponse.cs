using System.Collections.Generic;

namespace MelriVik.Omni.Domain.DataModel.Base.Replication
{
    /// <summary>
    /// One page of ReplBarcode records.
    /// </summary>
    public class ReplBarcodeResponse : ReplResponse
    {
        public List<ReplBarcode> Barcodes { get; set; }
    }
}

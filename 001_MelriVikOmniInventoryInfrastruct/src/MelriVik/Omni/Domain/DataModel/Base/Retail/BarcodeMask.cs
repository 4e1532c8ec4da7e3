using System.Collections.Generic;

namespace MelriVik.Omni.Domain.DataModel.Base.Retail
{
    /// <summary>
    /// A barcode mask: barcodes starting with Prefix are read segment by segment as Mask
    /// describes (e.g. item number, then weight or price).
    /// </summary>
    public class BarcodeMask
    {
        public BarcodeMask(string prefix, string mask)
        {
            Prefix = prefix;
            Mask = mask;
            Segments = new List<Segment>();
        }

        public string Id { get; set; }
        public string Prefix { get; set; }
        public string Mask { get; set; }
        public List<Segment> Segments { get; set; }
    }
}

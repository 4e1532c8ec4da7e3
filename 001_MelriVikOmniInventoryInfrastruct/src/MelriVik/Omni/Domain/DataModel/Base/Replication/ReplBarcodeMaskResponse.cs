using System.Collections.Generic;

namespace MelriVik.Omni.Domain.DataModel.Base.Replication
{
    /// <summary>
    /// One page of ReplBarcodeMask records.
    /// </summary>
    public class ReplBarcodeMaskResponse : ReplResponse
    {
        public List<ReplBarcodeMask> BarcodeMasks { get; set; }
    }
}

using System.Collections.Generic;

namespace MelriVik.Omni.Domain.DataModel.Base.Replication
{
    /// <summary>
    /// One page of ReplBarcodeMaskSegment records.
    /// </summary>
    public class ReplBarcodeMaskSegmentResponse : ReplResponse
    {
        public List<ReplBarcodeMaskSegment> BarcodeMaskSegments { get; set; }
    }
}

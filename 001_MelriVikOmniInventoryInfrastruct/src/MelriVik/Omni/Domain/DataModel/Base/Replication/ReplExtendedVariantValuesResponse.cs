using System.Collections.Generic;

namespace MelriVik.Omni.Domain.DataModel.Base.Replication
{
    /// <summary>
    /// One page of ReplExtendedVariantValue records.
    /// </summary>
    public class ReplExtendedVariantValuesResponse : ReplResponse
    {
        public List<ReplExtendedVariantValue> ExtendedVariantValue { get; set; }
    }
}

using System.Collections.Generic;

namespace MelriVik.Omni.Domain.DataModel.Base.Replication
{
    /// <summary>
    /// One page of ReplItemUnitOfMeasure records.
    /// </summary>
    public class ReplItemUnitOfMeasureResponse : ReplResponse
    {
        public List<ReplItemUnitOfMeasure> ItemUnitOfMeasures { get; set; }
    }
}

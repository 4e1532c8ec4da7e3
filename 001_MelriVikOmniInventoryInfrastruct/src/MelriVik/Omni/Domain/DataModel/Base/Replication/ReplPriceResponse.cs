using System.Collections.Generic;

namespace MelriVik.Omni.Domain.DataModel.Base.Replication
{
    /// <summary>
    /// One page of ReplPrice records.
    /// </summary>
    public class ReplPriceResponse : ReplResponse
    {
        public List<ReplPrice> Prices { get; set; }
    }
}

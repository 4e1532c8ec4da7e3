using System.Collections.Generic;

namespace MelriVik.Omni.Domain.DataModel.Base.Replication
{
    /// <summary>
    /// One page of ReplStaff records.
    /// </summary>
    public class ReplStaffResponse : ReplResponse
    {
        public List<ReplStaff> Staff { get; set; }
    }
}

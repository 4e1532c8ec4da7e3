using System.Collections.Generic;

namespace MelriVik.Omni.Domain.DataModel.Base.Replication
{
    /// <summary>
    /// One page of ReplItemVariantRegistration records.
    /// </summary>
    public class ReplItemVariantRegistrationResponse : ReplResponse
    {
        public List<ReplItemVariantRegistration> ItemVariantRegistrations { get; set; }
    }
}

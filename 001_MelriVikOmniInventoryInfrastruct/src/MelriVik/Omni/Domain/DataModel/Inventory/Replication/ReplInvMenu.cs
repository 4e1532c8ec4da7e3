using System.Collections.Generic;

namespace MelriVik.Omni.Domain.DataModel.Inventory.Replication
{
    /// <summary>
    /// A menu as the service replicates it: Code is its id and Text its title.
    /// </summary>
    public class ReplInvMenu
    {
        public string Code { get; set; }
        public string Text { get; set; }
        public string Bitmap { get; set; }
        public List<ReplInvMenuLine> Lines { get; set; }
    }
}

using MelriVik.Omni.Domain.DataModel.Base.Base;

namespace MelriVik.Omni.Domain.DataModel.Base.Setup
{
    /// <summary>
    /// A staff member who logs in on the terminal; InventoryMainMenuId names the menu shown after
    /// login.
    /// </summary>
    public class Staff : Entity
    {
        public Staff(string id)
            : base(id)
        {
        }

        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Password { get; set; }
        public bool InventoryActive { get; set; }
        public string InventoryMainMenuId { get; set; }
        public Store Store { get; set; }
    }
}

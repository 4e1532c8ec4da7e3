using MelriVik.Omni.Domain.DataModel.Base.Base;

namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus
{
    /// <summary>
    /// The header of a menu: its title and bitmap.
    /// </summary>
    public class MenuHeader : Entity
    {
        public MenuHeader(string id)
            : base(id)
        {
        }

        public string Title { get; set; }
        public string Bitmap { get; set; }
    }
}

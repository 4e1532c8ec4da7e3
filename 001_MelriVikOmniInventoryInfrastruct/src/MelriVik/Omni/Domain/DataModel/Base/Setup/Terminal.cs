using MelriVik.Omni.Domain.DataModel.Base.Base;

namespace MelriVik.Omni.Domain.DataModel.Base.Setup
{
    /// <summary>
    /// The handheld terminal, with the store it works in and the staff member logged in on it.
    /// </summary>
    public class Terminal : Entity
    {
        public Terminal(string id)
            : base(id)
        {
        }

        public string Description { get; set; }
        public bool ShowNumPad { get; set; }
        public string LicenseKey { get; set; }
        public Store Store { get; set; }
        public Staff Staff { get; set; }
    }
}

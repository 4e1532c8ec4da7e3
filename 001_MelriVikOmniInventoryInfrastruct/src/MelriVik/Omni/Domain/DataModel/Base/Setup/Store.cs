using MelriVik.Omni.Domain.DataModel.Base.Base;

namespace MelriVik.Omni.Domain.DataModel.Base.Setup
{
    /// <summary>
    /// A store; Description holds its name.
    /// </summary>
    public class Store : Entity
    {
        public Store()
        {
        }

        public Store(string id)
            : base(id)
        {
        }

        public string Description { get; set; }
    }
}

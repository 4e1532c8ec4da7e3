namespace MelriVik.Omni.Domain.DataModel.Base.Setup.SpecialCase
{
    /// <summary>
    /// Stands for a store that was not found.
    /// </summary>
    public class UnknownStore : Store
    {
        public UnknownStore(string id)
            : base(id)
        {
        }
    }
}

namespace MelriVik.Omni.Domain.DataModel.Base.Setup.SpecialCase
{
    /// <summary>
    /// Stands for a staff that was not found.
    /// </summary>
    public class UnknownStaff : Staff
    {
        public UnknownStaff(string id)
            : base(id)
        {
        }
    }
}

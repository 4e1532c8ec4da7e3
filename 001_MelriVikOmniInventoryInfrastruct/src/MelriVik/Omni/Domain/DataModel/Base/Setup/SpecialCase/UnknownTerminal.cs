namespace MelriVik.Omni.Domain.DataModel.Base.Setup.SpecialCase
{
    /// <summary>
    /// Stands for a terminal that was not found.
    /// </summary>
    public class UnknownTerminal : Terminal
    {
        public UnknownTerminal(string id)
            : base(id)
        {
        }
    }
}

namespace MelriVik.Omni.Domain.DataModel.Base.Retail.SpecialCase
{
    /// <summary>
    /// Stands for a unit of measure that was not found: no code and a quantity of one.
    /// </summary>
    public class UnknownUnitOfMeasure : UnitOfMeasure
    {
        public UnknownUnitOfMeasure()
            : base(string.Empty, 1)
        {
        }
    }
}

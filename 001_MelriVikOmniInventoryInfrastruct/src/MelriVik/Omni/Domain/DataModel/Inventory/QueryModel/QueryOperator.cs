namespace MelriVik.Omni.Domain.DataModel.Inventory.QueryModel
{
    /// <summary>
    /// How the criteria of a query are joined; the name is the SQL keyword.
    /// </summary>
    public enum QueryOperator
    {
        And,
        Or
    }
}

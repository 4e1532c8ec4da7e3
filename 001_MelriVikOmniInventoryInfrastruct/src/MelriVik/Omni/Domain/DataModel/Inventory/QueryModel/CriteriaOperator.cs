namespace MelriVik.Omni.Domain.DataModel.Inventory.QueryModel
{
    /// <summary>
    /// How a criterion compares a property with its value. ToString gives the SQL operator, which
    /// the repositories place between column and value.
    /// </summary>
    public sealed class CriteriaOperator
    {
        public static readonly CriteriaOperator Equal = new CriteriaOperator("=");
        public static readonly CriteriaOperator Contains = new CriteriaOperator("LIKE");

        private readonly string sql;

        private CriteriaOperator(string sql)
        {
            this.sql = sql;
        }

        public override string ToString()
        {
            return sql;
        }
    }
}

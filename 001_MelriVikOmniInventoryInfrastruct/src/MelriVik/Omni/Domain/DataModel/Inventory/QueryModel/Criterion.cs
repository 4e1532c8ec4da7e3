namespace MelriVik.Omni.Domain.DataModel.Inventory.QueryModel
{
    /// <summary>
    /// One condition of a query: the property PropertyName compared by Operator with Value.
    /// </summary>
    public class Criterion
    {
        public Criterion(string propertyName, CriteriaOperator criteriaOperator, object value)
        {
            PropertyName = propertyName;
            Operator = criteriaOperator;
            Value = value;
        }

        public string PropertyName { get; set; }
        public CriteriaOperator Operator { get; set; }
        public object Value { get; set; }

        /// <summary>
        /// The SQL text of Operator.
        /// </summary>
        public string OperatorSql
        {
            get { return Operator.ToString(); }
        }
    }
}

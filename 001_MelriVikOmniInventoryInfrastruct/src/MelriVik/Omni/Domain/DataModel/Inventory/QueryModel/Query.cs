/*
 * Holds the conditions of a search and how they are joined; ItemService, CustomerService and the
 * vendor search each build one with a single criterion.
 */
using System.Collections.Generic;

namespace MelriVik.Omni.Domain.DataModel.Inventory.QueryModel
{
    /// <summary>
    /// A search: Criteria joined by Operator.
    /// </summary>
    public class Query
    {
        public Query()
        {
            Criteria = new List<Criterion>();
            // A new query joins its criteria with And, so a one-criterion query needs no operator
            // set.
            Operator = QueryOperator.And;
        }

        public List<Criterion> Criteria { get; private set; }
        public QueryOperator Operator { get; set; }
    }
}

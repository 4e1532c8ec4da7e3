/*
 * Seeds customers and inventory locations through the import repositories, then reads them back
 * through the query repositories. Each query is built from Query and Criterion objects, and the
 * tests check both a partial match (Contains) and an exact match (Equal). Every test starts on the
 * fresh database that SqliteTest creates, so the row counts asserted are exactly the rows imported
 * here. The customer test also expects a property name that is not a customer column to be refused
 * with an InventoryException.
 */
using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Base.Replication;
using MelriVik.Omni.Domain.DataModel.Inventory;
using MelriVik.Omni.Domain.DataModel.Inventory.QueryModel;
using MelriVik.Omni.Domain.DataModel.Inventory.Replication;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Customers;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Locations;
using Xunit;

namespace Tests.Sqlite
{
    public class CustomerLocationTests : SqliteTest
    {
        /// <summary>
        /// Builds a one-criterion Query asking for rows whose given property contains the value;
        /// both tests use it for their partial matches.
        /// </summary>
        private static Query Contains(string property, string value)
        {
            var query = new Query();
            query.Criteria.Add(new Criterion(property, CriteriaOperator.Contains, value));
            return query;
        }

        [Fact]
        public void CustomersGetByCriteria_FindsByPartOfAColumnOrAnExactValue_AndRejectsUnknownColumns()
        {
            new CustomerImportRepository().Save(new List<ReplCustomer>
            {
                new ReplCustomer { Id = "C1", Name = "Fjord Cafe", City = "Bergen" },
                new ReplCustomer { Id = "C2", Name = "Harbour Deli", City = "Oslo" }
            });
            var repository = new CustomerRepository();

            Assert.Equal(2, repository.CustomersGetAll().Count);
            // "osl" is lower case yet is expected to match the city of C2, so Contains ignores
            // case. Assert.Single also proves C1's city is not matched.
            Assert.Equal("C2", Assert.Single(repository.CustomersGetByCriteria(Contains("City", "osl"))).Id);
            var exact = new Query();
            exact.Criteria.Add(new Criterion("Id", CriteriaOperator.Equal, "C1"));
            Assert.Equal("C1", Assert.Single(repository.CustomersGetByCriteria(exact)).Id);
            // The property string is not a column of the customer table. The repository is
            // expected to throw InventoryException for it rather than return any rows.
            Assert.Throws<InventoryException>(() => repository.CustomersGetByCriteria(Contains("Name; drop table CustomerTable", "x")));
        }

        [Fact]
        public void LocationsGetByCriteria_FindsByPartOfTheNameOrByTheExactCode()
        {
            new InventoryLocationsImportRepository().Save(new List<ReplInvLocation>
            {
                new ReplInvLocation { Code = "W1", Name = "Back room" },
                new ReplInvLocation { Code = "W2", Name = "Shop floor" }
            });
            var repository = new LocationRepository();

            Assert.Equal(2, repository.LocationsGetAll().Count);
            // Location criteria use the column-style names LOCATIONNAME and LOCATIONCODE, while
            // the returned Id holds the code. That is why a name search for "floor" is checked
            // against "W2".
            Assert.Equal("W2", Assert.Single(repository.LocationsGetByCriteria(Contains("LOCATIONNAME", "floor"))).Id);
            var exact = new Query();
            exact.Criteria.Add(new Criterion("LOCATIONCODE", CriteriaOperator.Equal, "W1"));
            Assert.Equal("W1", Assert.Single(repository.LocationsGetByCriteria(exact)).Id);
        }
    }
}

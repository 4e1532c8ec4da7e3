/*
 * Turns the current row of a data reader into a Customer by reading five columns by name.
 * FieldNames holds those names, which must match the CustomerTable columns that DB creates and
 * CustomerImportRepository fills.
 */
using System.Data;
using MelriVik.Omni.Domain.DataModel.Inventory.Customers;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Customers
{
    /// <summary>
    /// Maps one CustomerTable row into a Customer; the columns carry the property names.
    /// </summary>
    internal class CustomerFactory
    {
        /// <summary>
        /// Each constant must equal a CustomerTable column name, or the reader lookup by that name
        /// fails.
        /// </summary>
        internal static class FieldNames
        {
            public const string Id = "Id";
            public const string Name = "Name";
            public const string Address = "Address";
            public const string City = "City";
            public const string PhoneNumber = "PhoneNumber";
        }

        public Customer BuildEntity(IDataReader reader)
        {
            // The reader must already be positioned on a row. A NULL column yields an empty string
            // here, because DBNull.ToString returns empty.
            Customer customer = new Customer(reader[FieldNames.Id].ToString());
            customer.Name = reader[FieldNames.Name].ToString();
            customer.Address = reader[FieldNames.Address].ToString();
            customer.City = reader[FieldNames.City].ToString();
            customer.PhoneNumber = reader[FieldNames.PhoneNumber].ToString();
            return customer;
        }
    }
}

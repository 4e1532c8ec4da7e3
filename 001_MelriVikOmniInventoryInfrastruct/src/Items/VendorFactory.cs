/*
 * Builds a Vendor from a reader row, taking its id from the VendorId column and its name from the
 * Name column.
 */
using MelriVik.Omni.Domain.DataModel.Inventory.Items;
using System.Data;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Items
{
    class VendorFactory
    {
        internal static class FieldNames
        {
            public const string Id = "VendorId";
            public const string Name = "Name";
        }

        /// <summary>
        /// A NULL name becomes an empty string.
        /// </summary>
        public Vendor BuildEntity(IDataReader reader)
        {
            return new Vendor(reader[FieldNames.Id].ToString())
            {
                Name = reader[FieldNames.Name].ToString(),
            };
        }
    }
}

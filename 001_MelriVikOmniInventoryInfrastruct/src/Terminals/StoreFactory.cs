/*
 * Turns the current reader row into a Store, using the StoreId column as its id and the Name
 * column as its Description; TerminalRepository uses it for single-store and all-store reads.
 */
using System.Data;
using MelriVik.Omni.Domain.DataModel.Base.Setup;
using SQLHelper = Mobile.Utilities.SqlMobileHelper;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Terminals
{
    internal class StoreFactory
    {
        internal static class FieldNames
        {
            public const string Id = "StoreId";
            public const string Name = "Name";
        }

        public Store BuildEntity(IDataReader reader)
        {
            Store store = new Store(reader[FieldNames.Id].ToString());
            store.Description = reader[FieldNames.Name].ToString();

            return store;
        }
    }
}

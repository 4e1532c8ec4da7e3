/*
 * Builds a Staff from the current reader row, always reading the id and first name and reading the
 * other columns only when loadDetail is true. The detailed path also fetches the staff member's
 * Store through a new TerminalRepository, which runs its own query.
 */
using System.Data;
using MelriVik.Omni.Domain.DataModel.Base.Setup;
using SQLHelper = Mobile.Utilities.SqlMobileHelper;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Terminals
{
    internal class StaffFactory
    {
        internal static class FieldNames
        {
            public const string Id = "StaffId";
            public const string Password = "Password";
            public const string FirstName = "FirstName";
            public const string LastName = "LastName";
            public const string InventoryActive = "InventoryActive"; //bool
            public const string InventoryMainMenuId = "InventoryMainMenuId";
            public const string StoreId = "StoreId";
        }

        public Staff BuildEntity(IDataReader reader, bool loadDetail)
        {
            Staff staff = new Staff(reader[FieldNames.Id].ToString());
            staff.FirstName = reader[FieldNames.FirstName].ToString();

            // StaffGetById passes true; GetStaffNames passes false, which leaves password, last
            // name, flags, menu id and store unset.
            if (loadDetail)
            {
                staff.Password = reader[FieldNames.Password].ToString();
                staff.LastName = reader[FieldNames.LastName].ToString();
                // The raw column object is converted with SQLHelper.ToBool, unlike
                // TerminalFactory, which converts the column's string form.
                staff.InventoryActive = SQLHelper.ToBool(reader[FieldNames.InventoryActive]);
                staff.InventoryMainMenuId = reader[FieldNames.InventoryMainMenuId].ToString();
                // Runs a separate query on its own connection while the caller's reader is still
                // open; a StoreId with no matching row gives an UnknownStore, not null.
                staff.Store = new TerminalRepository().StoreGetById(reader[FieldNames.StoreId].ToString());
            }

            return staff;
        }
    }
}

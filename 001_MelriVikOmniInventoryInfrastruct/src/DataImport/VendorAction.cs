/*
 * Defines two vendor actions with fixed numeric values: Delete is 0 and InsertUpdate is 1.
 */
using Mono.Data.Sqlite;
using MelriVik.Omni.Domain.DataModel.Inventory;
using MelriVik.Omni.Domain.DataModel.Inventory.Customers;
using MelriVik.Mobile.POS.Core.Infrastructure.Data.SQLite.DB;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport
{
    public enum VendorAction
    {
        Delete = 0,
        InsertUpdate = 1
    }
}

/*
 * Looks up an item price by opening a Connection and handing the request to PriceProvider. Any
 * failure, including one while opening the connection, is rethrown as an InventoryException
 * carrying the item-price error code.
 */
using System;
using MelriVik.Omni.Domain.DataModel.Inventory;
using MelriVik.Omni.Domain.Services.Inventory.Prices;
using SQLHelper = Mobile.Utilities.SqlMobileHelper;
using Mono.Data.Sqlite;
using MelriVik.Mobile.POS.Core.Infrastructure.Data.SQLite.DB;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Price
{
    public class PriceRepository : IPriceRepository
    {

        public decimal GetItemPrice(string storeId, string itemId, string variantId, string uomId)
        {
            // Null variantId and uomId become empty strings before they reach the provider.
            if (variantId == null)
                variantId = string.Empty;

            if (uomId == null)
                uomId = string.Empty;

            try
            {
                using (var conn = new Connection())
                {
                    var priceProvider = new global::Infrastructure.Data.SQLite.Items.PriceProvider();
                    // The two trailing arguments are passed as empty strings; the connection is
                    // disposed once the price is returned.
                    return priceProvider.GetItemPrice(conn, storeId, itemId, variantId,uomId, "", "");
                }
            }
            catch (Exception ex)
            {
                throw new InventoryException(InventoryErrorCode.ErrorGettingItemPrice, ex);
            }
        }
    }
}

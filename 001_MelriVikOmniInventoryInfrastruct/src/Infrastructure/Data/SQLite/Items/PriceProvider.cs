using System;
using System.Data;
using Mono.Data.Sqlite;
using MelriVik.Mobile.POS.Core.Infrastructure.Data.SQLite.DB;

namespace Infrastructure.Data.SQLite.Items
{
    /// <summary>
    /// Looks up an item's unit price in PriceTable for a store.
    /// </summary>
    public class PriceProvider
    {
        /// <summary>
        /// A price for the exact variant and unit of measure wins over one stored for all variants
        /// or all units (empty code). No price gives 0. The last two arguments narrow nothing here.
        /// </summary>
        private static readonly string getItemPriceCommandText =
            "Select UnitPrice From PriceTable Where StoreId=@StoreId and ItemId=@ItemId" +
            " and (VariantId=@VariantId or VariantId='') and (UnitOfMeasureCode=@UnitOfMeasureCode or UnitOfMeasureCode='')" +
            " order by VariantId desc, UnitOfMeasureCode desc limit 1";

        public decimal GetItemPrice(Connection conn, string storeId, string itemId, string variantId, string uomId, string customerId, string currencyCode)
        {
            using (SqliteCommand cmd = conn.CreateCommand(getItemPriceCommandText))
            {
                cmd.Parameters.Add("@StoreId", DbType.String).Value = storeId;
                cmd.Parameters.Add("@ItemId", DbType.String).Value = itemId;
                cmd.Parameters.Add("@VariantId", DbType.String).Value = variantId;
                cmd.Parameters.Add("@UnitOfMeasureCode", DbType.String).Value = uomId;
                object price = cmd.ExecuteScalar();
                return price == null || price == DBNull.Value ? 0m : Convert.ToDecimal(price);
            }
        }
    }
}

/*
 * Reads the counting areas of one mask from the local SQLite database, together with the number of
 * journal lines in each area and the sum of their quantities. Both public methods open a fresh
 * connection, run one query, turn each row into a CountingArea through CountingAreaFactory and
 * return the list. The search variant adds a filter on area id or name. Any failure, including a
 * value that fails conversion inside the factory, reaches the caller as an InventoryException
 * carrying that method's error code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MelriVik.Omni.Domain.DataModel.Inventory;
using MelriVik.Omni.Domain.DataModel.Inventory.Masks;
using MelriVik.Omni.Domain.Services.Inventory.Masks;
using Mono.Data.Sqlite;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Masks
{
    internal class CountingAreaFactory
    {
        /// <summary>
        /// These are the column names BuildEntity reads. The first four come from CountingAreaTable
        /// through c.*. numItems and qtyItems are the aliases the repository's queries give to the
        /// per-area count and quantity sum, so any change to the queries must keep these aliases.
        /// </summary>
        internal static class FieldNames
        {
            public const string MaskId = "MASKID";
            public const string AreaId = "AREAID";
            public const string AreaName = "AREANAME";
            public const string CountedBy = "COUNTEDBY";
            public const string NumItems = "numItems";
            public const string QtyItems = "qtyItems";
        }

        public CountingArea BuildEntity(IDataReader reader)
        {
			CountingArea countingArea = new CountingArea(reader[FieldNames.AreaId].ToString());
            countingArea.MaskId = reader[FieldNames.MaskId].ToString();
            countingArea.AreaName = reader[FieldNames.AreaName].ToString();
            countingArea.CountedBy = reader[FieldNames.CountedBy].ToString();
            // ItemCount keeps the raw text of the count; only the quantity is reformatted below.
            countingArea.ItemCount = reader[FieldNames.NumItems].ToString();
            countingArea.ItemQty = reader[FieldNames.QtyItems].ToString();
            // An area with no journal lines finds no match in the left joins, so numItems and
            // qtyItems are DBNull, and ToString turns DBNull into an empty string. This check
            // keeps such areas away from Convert.ToDecimal, so their quantity stays empty.
            if (!string.IsNullOrEmpty(countingArea.ItemQty))
            {
                // N0 drops the decimals and adds group separators for the current culture, so
                // under an English culture a sum of 1234.4 is shown as "1,234".
                countingArea.ItemQty = Convert.ToDecimal(countingArea.ItemQty).ToString("N0");
            }
			return countingArea;
        }

    }



    public class CountingAreaRepository : ICountingAreaRepository
    {
	
		/// <summary>
		/// The subquery groups by mask and area, so each area totals only its own mask's lines.
		/// DISTINCT collapses the duplicate rows produced by the per-line join.
		/// </summary>
		private static readonly string getCountingAreaCommandText =
                @"Select distinct c.*, S.numItems , S.qtyItems
        From CountingAreaTable c left outer join JOURNALLINESTABLE jl on jl.maskid = c.maskid and jl.areaid = c.areaid  
        LEFT JOIN ( select maskid,areaid,count(*) as numItems,sum(QTY) as qtyItems  from JOURNALLINESTABLE group by maskid,areaid ) as S 
on jl.maskid=S.maskid and jl.areaid=S.areaid where c.MaskId=@MaskId";

        /// <summary>
        /// @AreaId is the search term as typed, matched exactly against AREAID and, wrapped in
        /// percent signs, as a substring of AREANAME.
        /// </summary>
        private static readonly string getCountingAreaSearchCommandText =
                @"Select distinct c.*, S.numItems , S.qtyItems
        From CountingAreaTable c left outer join JOURNALLINESTABLE jl on jl.maskid = c.maskid and jl.areaid = c.areaid   
        LEFT JOIN ( select maskid,areaid,count(*) as numItems,sum(QTY) as qtyItems  from JOURNALLINESTABLE group by maskid,areaid ) as S 
on jl.maskid=S.maskid and jl.areaid=S.areaid where c.MaskId=@MaskId and (c.AREAID = @AreaId OR c.AREANAME like '%' || @AreaId || '%' )";


        /// <summary>
        /// Returns every area of the mask, or an empty list when the mask has none. A connection is
        /// opened and disposed on each call.
        /// </summary>
        public List<CountingArea> CountingAreasGetByMaskId(string maskId)
        {
			var factory = new CountingAreaFactory();
			List<CountingArea> list = new List<CountingArea>();
			try
			{
				using (SqliteConnection conn = new SqliteConnection(SqlMobileHelper.ConnectionString))
				{
					conn.Open();

					using (SqliteCommand cmd = new SqliteCommand(getCountingAreaCommandText, conn))
					{
						cmd.Parameters.Add("@MaskId", System.Data.DbType.String).Value = maskId;

						using (SqliteDataReader reader = cmd.ExecuteReader())
						{
							while (reader.Read())
							{
								CountingArea countingArea = factory.BuildEntity(reader);
								list.Add(countingArea);
							}
							reader.Close();
						}
					}
					conn.Close();
				}
			}
			catch (Exception e)
			{
				// The original error, for example a quantity text that Convert.ToDecimal cannot
				// parse, travels as the inner exception.
				throw new InventoryException(InventoryErrorCode.CountingAreasGetByMaskId, e);
			}
			return list;
        }

        /// <summary>
        /// Uses the same joins and row mapping as CountingAreasGetByMaskId, plus the id-or-name
        /// filter. One term can return several areas when it appears in several area names.
        /// </summary>
        public List<CountingArea> CountingAreasSearch(string maskId, string searchFor)
        {
			var factory = new CountingAreaFactory();
			List<CountingArea> list = new List<CountingArea>();
			try
			{
				using (SqliteConnection conn = new SqliteConnection(SqlMobileHelper.ConnectionString))
				{
					conn.Open();

					using (SqliteCommand cmd = new SqliteCommand(getCountingAreaSearchCommandText, conn))
					{
						cmd.Parameters.Add("@MaskId", System.Data.DbType.String).Value = maskId;
						// The SQL wraps the term for the name's substring match. An empty or null
						// term matches every area of the mask. Any % or _ the user types act as
						// wildcards there.
						cmd.Parameters.Add("@AreaId", System.Data.DbType.String).Value = searchFor ?? string.Empty;
						using (SqliteDataReader reader = cmd.ExecuteReader())
						{
							while (reader.Read())
							{
								CountingArea countingArea = factory.BuildEntity(reader);
								list.Add(countingArea);
							}
							reader.Close();
						}
					}
					conn.Close();
				}
			}
			catch (Exception e)
			{
				throw new InventoryException(InventoryErrorCode.CountingAreasSearch, e);
			}
			return list;
        }
    }


}

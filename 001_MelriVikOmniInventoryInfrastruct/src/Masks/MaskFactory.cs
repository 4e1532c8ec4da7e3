/*
 * Maps one MaskTable row onto a Mask. Enum columns are read as integers and cast to their enum
 * types, vendor and group become objects that carry only their ids, and the quantity method
 * combines two columns. The factory then asks JournalFactory for the mask's journal, passing the
 * mask id, the mask type and whether to load journal lines, which MaskRepository decides for each
 * query.
 */
using System;
using System.Data;
using MelriVik.Omni.Domain.DataModel.Inventory.Masks;
using MelriVik.Omni.Domain.DataModel.Inventory.Items;
using MelriVik.Omni.Domain.DataModel.Inventory.Masks.Journals;
using MelriVik.Omni.Domain.DataModel.Inventory.Masks.SpecialCase;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Masks
{
    internal class MaskFactory
    {
        internal static class FieldNames
        {
            public const string Id = "MaskId";
            public const string Description = "Description";
            public const string StoreId = "StoreId";
            public const string Type = "Type";
            public const string Unit = "Unit";
            public const string VendorId = "VendorId";
            public const string GroupId = "GroupId";
            public const string UseArea = "UseArea";
            public const string EntryType = "EntryType";
            public const string QuantityMethod = "QuantityMethod";
            public const string QuickScanQuantity = "QuickScanQuantity";
            public const string SearchForItemBy = "SearchForItemBy";
            public const string ProductGroupFilter = "ProductGroupFilter";
        }

        public Mask BuildEntity(IDataReader reader, bool loadJournalLines)
        {
            Mask entity = new Mask(reader[FieldNames.Id].ToString());
            entity.Description = reader[FieldNames.Description].ToString();
            // The enum casts do not check the range, so an integer with no named member still
            // yields a value of that enum type; for example, 99 becomes (MaskType)99.
            entity.Type = (MaskType)Convert.ToInt32(reader[FieldNames.Type].ToString());
            entity.Unit = (MaskUnit)Convert.ToInt32(reader[FieldNames.Unit].ToString());
            // Vendor and group hold only their ids here; no other vendor or group details are read
            // from this row.
            entity.Vendor = new Vendor(reader[FieldNames.VendorId].ToString());
            entity.Group = new MaskGroup(reader[FieldNames.GroupId].ToString());
            entity.UseArea = SqlMobileHelper.ToBool(reader[FieldNames.UseArea].ToString());
            entity.EntryType = (MaskEntryType)Convert.ToInt32(reader[FieldNames.EntryType].ToString());
            // The quantity method pairs the method column with the quick-scan quantity. For
            // example, the values 1 and 5 give a QuantityMethod built from (MaskQuantityMethod)1
            // and 5.
            entity.QuantityMethod = new QuantityMethod((MaskQuantityMethod) Convert.ToInt32(reader[FieldNames.QuantityMethod].ToString()), Convert.ToDecimal(reader[FieldNames.QuickScanQuantity].ToString()));
            entity.SearchForItemBy = (MaskSearchForItemBy) Convert.ToInt32(reader[FieldNames.SearchForItemBy].ToString());
            entity.ProductGroupFilter = reader[FieldNames.ProductGroupFilter].ToString();

            JournalFactory journalfactory = new JournalFactory();
            // The journal is built last because it needs the Id and Type set above.
            // loadJournalLines is passed through unchanged.
            entity.Journal = journalfactory.BuildEntity(entity.Id.ToString(), entity.Type, loadJournalLines);

            return entity;
        }
    }
}

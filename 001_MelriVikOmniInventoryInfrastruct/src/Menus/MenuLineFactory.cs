/*
 * Maps one row of a menu-line query onto a MenuLine, copying each of the sixteen named columns
 * into a string property. The caller owns the reader and must already have moved it onto a row
 * with Read before calling BuildEntity. The factory neither advances nor closes the reader, so one
 * instance can be reused for every row of a loop.
 */
using System.Data;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Menus
{
    internal class MenuLineFactory
    {
        /// <summary>
        /// Column names the query result must contain; the MenuId column name is the same one
        /// MenuHeaderFactory reads.
        /// </summary>
        internal static class FieldNames
        {
            public const string Id = "MenuId"; 
            public const string LineId = "LineId"; 
            public const string Text = "Text";
            public const string CodeType = "CodeType"; 
            public const string Code = "Code";
            public const string Bitmap = "Bitmap";
            public const string Status = "Status"; 
            public const string OriginalCodeType = "OriginalCodeType"; 
            public const string MaskType = "MaskType"; 
            public const string MaskGroupId = "MaskGroupId"; 
            public const string MaskId = "MaskId";
            public const string VendorId = "VendorId";
            public const string CustomerId = "CustomerId";
            public const string LocationCode = "LocationCode";
            public const string CardView = "CardView";
            /// <summary>
            /// Read from the ItemId column but stored in the MenuLine property ItemNo, so a rename
            /// on either side must keep this pairing.
            /// </summary>
            public const string ItemId = "ItemId";
        }

        public MenuLine BuildEntity(IDataReader reader)
        {
            // Every value goes through ToString, so numeric columns arrive as text and a DBNull
            // becomes an empty string rather than null.
            MenuLine line = new MenuLine()
            {
                MenuId = reader[FieldNames.Id].ToString(),
                LineId = reader[FieldNames.LineId].ToString(),
                Text = reader[FieldNames.Text].ToString(),
                CodeType = reader[FieldNames.CodeType].ToString(),
                Code = reader[FieldNames.Code].ToString(),
                Bitmap = reader[FieldNames.Bitmap].ToString(),
                Status = reader[FieldNames.Status].ToString(),
                OriginalCodeType = reader[FieldNames.OriginalCodeType].ToString(),
                MaskType = reader[FieldNames.MaskType].ToString(),
                MaskGroupId = reader[FieldNames.MaskGroupId].ToString(),
                MaskId = reader[FieldNames.MaskId].ToString(),
                VendorId = reader[FieldNames.VendorId].ToString(),
                CustomerId = reader[FieldNames.CustomerId].ToString(),
                LocationCode = reader[FieldNames.LocationCode].ToString(),
                CardView = reader[FieldNames.CardView].ToString(),
                ItemNo = reader[FieldNames.ItemId].ToString()
            };

            return line;
        }
    }
}

/*
 * Turns the current row of a data reader into a MenuHeader, reading the id, title and bitmap
 * columns by the FieldNames constants; a DBNull column comes back as an empty string through
 * ToString.
 */
using System.Data;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Menus
{
    internal class MenuHeaderFactory
    {
        internal static class FieldNames
        {
            public const string Id = "MenuId"; 
            public const string Title = "Title"; 
            public const string Bitmap = "Bitmap"; 
        }

        public MenuHeader BuildEntity(IDataReader reader)
        {
            var hdr = new MenuHeader(reader[FieldNames.Id].ToString());
            hdr.Title = reader[FieldNames.Title].ToString();
            hdr.Bitmap = reader[FieldNames.Bitmap].ToString();
            return hdr;
        }
    }
}

/*
 * Maps one row of a location query onto a Location, using the code column as its identifier and
 * the name column as its name, both turned into text with ToString.
 */
using System.Data;
using MelriVik.Omni.Domain.DataModel.Inventory.Locations;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Locations
{
    internal class LocationFactory
    {
        internal static class FieldNames
        {
            public const string Id = "LOCATIONCODE";
            public const string Name = "LOCATIONNAME";
        }

        public Location BuildEntity(IDataReader reader)
        {
            Location entity = new Location(reader[FieldNames.Id].ToString());
            entity.Name = reader[FieldNames.Name].ToString();

            return entity;
        }
    }
}

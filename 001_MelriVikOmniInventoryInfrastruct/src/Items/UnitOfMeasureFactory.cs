/*
 * Turns a unit-of-measure row into a UnitOfMeasure for ItemRepository, reading the code as text
 * and the quantity per unit through its string form into a decimal.
 */
namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Items
{
    using System;
    using System.Data;
    using MelriVik.Omni.Domain.DataModel.Base.Retail;


    internal class UnitOfMeasureFactory 
    {

        #region IEntityFactory<UnitOfMeasure> Members

        /// <summary>
        /// A NULL quantity becomes an empty string through ToString, which Convert.ToDecimal
        /// rejects with a FormatException.
        /// </summary>
        public UnitOfMeasure BuildEntity(IDataReader reader)
        {
           return new UnitOfMeasure(
                reader[FieldNames.UnitOfMeasureCode].ToString(),
                Convert.ToDecimal(reader[FieldNames.QtyPerUnitOfMeasure].ToString())
                );
 
        }

        #endregion

        #region Nested type: FieldNames

        internal static class FieldNames
        {
            public const string ItemId = "ItemId";
            public const string UnitOfMeasureCode = "UnitOfMeasureCode";
            public const string QtyPerUnitOfMeasure = "QtyPerUnitOfMeasure";
        }

        #endregion
    }
}

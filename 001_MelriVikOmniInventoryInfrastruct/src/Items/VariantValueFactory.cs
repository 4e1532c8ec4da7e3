/*
 * Builds ExtendedVariant objects from the rows read by ItemRepository.VariantGetValues. It keeps
 * item id, code and value as text and parses dimension and logical order as integers.
 */
using System;
using System.Data;
using MelriVik.Omni.Domain.DataModel.Base.Retail;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Items
{
    internal class VariantValueFactory
    {

        #region IEntityFactory<ExtendedVariant> Members

        /// <summary>
        /// Dimension and LogicalOrder go through ToString and then Convert.ToInt32, so a stored 3
        /// becomes the int 3. A NULL becomes an empty string and throws a FormatException.
        /// </summary>
        public ExtendedVariant BuildEntity(IDataReader reader)
        {
            return new ExtendedVariant()
            {
                ItemId = reader[FieldNames.ItemId].ToString(),
                Dimension = Convert.ToInt32(reader[FieldNames.Dimension].ToString()),
                Code = reader[FieldNames.Code].ToString(),
                Value = reader[FieldNames.Value].ToString(),
                LogicalOrder = Convert.ToInt32(reader[FieldNames.LogicalOrder].ToString())
            };
        }

        #endregion

        #region Nested type: FieldNames

        internal static class FieldNames
        {
            public const string ItemId = "ItemId";
            public const string Dimension = "Dimension";
            public const string Code = "Code";
            public const string Value = "Value";
            public const string LogicalOrder = "LogicalOrder";
        }

        #endregion
    }
}

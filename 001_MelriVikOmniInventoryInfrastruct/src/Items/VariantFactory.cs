/*
 * Maps a variant registration row, as read by ItemRepository's variant queries, to a
 * VariantRegistration. It takes the id, the code and six dimension values, all as text.
 */
namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Items
{
    using System.Data;
    using MelriVik.Omni.Domain.DataModel.Base.Retail;
  

    public class VariantFactory
    {

        #region IEntityFactory<Variant> Members

        /// <summary>
        /// Each column passes through ToString, so a NULL dimension becomes an empty string rather
        /// than null.
        /// </summary>
        public VariantRegistration BuildEntity(IDataReader reader)
        {
           return new VariantRegistration(
                reader[FieldNames.Id].ToString())
                    {
                        FrameworkCode = reader[FieldNames.FrameworkCode].ToString(),
                        Dimension1 = reader[FieldNames.VariantDimension1].ToString(),
                        Dimension2 = reader[FieldNames.VariantDimension2].ToString(),
                        Dimension3 = reader[FieldNames.VariantDimension3].ToString(),
                        Dimension4 = reader[FieldNames.VariantDimension4].ToString(),
                        Dimension5 = reader[FieldNames.VariantDimension5].ToString(),
                        Dimension6 = reader[FieldNames.VariantDimension6].ToString(),
                     };
        }

        #endregion

        #region Nested type: FieldNames

        /// <summary>
        /// Two names differ from their properties: the registration id comes from the Variant
        /// column, and FrameworkCode comes from the Code column.
        /// </summary>
        public static class FieldNames
        {
            public const string Id = "Variant";
            public const string FrameworkCode = "Code";
            public const string VariantDimension1 = "VariantDimension1";
            public const string VariantDimension2 = "VariantDimension2";
            public const string VariantDimension3 = "VariantDimension3";
            public const string VariantDimension4 = "VariantDimension4";
            public const string VariantDimension5 = "VariantDimension5";
            public const string VariantDimension6 = "VariantDimension6";
        }

        #endregion
    }
}

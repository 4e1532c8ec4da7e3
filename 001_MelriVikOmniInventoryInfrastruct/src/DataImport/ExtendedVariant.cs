namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport
{
    /// <summary>
    /// An extended variant value as the replication hands it to
    /// ExtendedVariantValuesImportRepository: the domain's ExtendedVariant under the name the
    /// replication's namespaces see.
    /// </summary>
    public class ExtendedVariant : MelriVik.Omni.Domain.DataModel.Base.Retail.ExtendedVariant
    {
    }
}

namespace MelriVik.Omni.Domain.DataModel.Inventory.DataSyncs
{
    /// <summary>
    /// Names a replication step; stored by name in the data sync table. Finished marks a
    /// completed replication and UnknownError a sync state that could not be read.
    /// </summary>
    public enum DataSyncCode
    {
        UnknownError,
        Stores,
        Finished,
        ReplInvStores,
        POSTerminal,
        ReplInvStaff,
        ReplInvLocations,
        ReplInvMenus,
        MaskRepl,
        Customer,
        MasterDataVendor,
        BarCode,
        BarcodeMask,
        BarcodeMaskSegment,
        ItemRepl,
        ItemVariantRegistrationRepl,
        ItemUOMRepl,
        ExtendedVariantValuesRepl,
        ReplPrices
    }
}

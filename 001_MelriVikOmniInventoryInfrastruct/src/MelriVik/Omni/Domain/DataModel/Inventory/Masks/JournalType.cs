namespace MelriVik.Omni.Domain.DataModel.Inventory.Masks
{
    /// <summary>
    /// The kind of journal a mask's lines are sent as.
    /// </summary>
    public enum JournalType
    {
        PurchaseOrder = 0,
        CountingMask = 1,
        CountingWorksheet = 2,
        PickPutAwayEntry = 3,
        PutAwayToBinEntry = 4,
        ReceiveTransferOrder = 5,
        ItemJournalNegAdj = 6,
        ItemJournalPosAdj = 7,
        TransferOrder = 8,
        MovementWorksheet = 9,
        SalesOrder = 10,
        MyWorksheets = 11,
        PickFromWarehouseEntry = 12,
        UnknownJournalType = 13
    }
}

namespace MelriVik.Omni.Domain.DataModel.Inventory.Masks
{
    /// <summary>
    /// The kind of work a mask is for; stored as the back-office's number.
    /// </summary>
    public enum MaskType
    {
        Receive = 0,
        CountingMask = 1,
        CountingWorksheet = 2,
        PicktoWarehouse = 3,
        Putaway = 4,
        Receivefrom = 5,
        Otherissue = 6,
        Otherreceive = 7,
        Pickto = 8,
        Transferwarehouse = 9,
        Pickfrom = 10,
        Myworksheets = 11,
        PickfromWarehouse = 12,
        UnknownMaskType = 13
    }
}

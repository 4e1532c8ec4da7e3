namespace MelriVik.Omni.Domain.DataModel.Inventory.Documents
{
    /// <summary>
    /// How a document's lines are entered; stored as its number with the saved document.
    /// </summary>
    public enum DocumentInputType
    {
        Item = 0,
        Blind = 1,
        Create = 2,
        Manual = 3,
        BlindRecount = 4,
        Count = 5,
        WriteOff = 6,
        Receiving = 7
    }
}

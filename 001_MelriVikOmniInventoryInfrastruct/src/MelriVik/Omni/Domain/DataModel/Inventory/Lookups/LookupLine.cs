namespace MelriVik.Omni.Domain.DataModel.Inventory.Lookups
{
    /// <summary>
    /// One line of a card: a caption and its value.
    /// </summary>
    public class LookupLine
    {
        public string Caption { get; set; }
        public string Value { get; set; }
    }
}

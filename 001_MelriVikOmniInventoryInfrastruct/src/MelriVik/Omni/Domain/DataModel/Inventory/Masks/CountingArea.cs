namespace MelriVik.Omni.Domain.DataModel.Inventory.Masks
{
    /// <summary>
    /// An area of a mask that is counted on its own, with its number of lines and their summed
    /// quantity as display text.
    /// </summary>
    public class CountingArea
    {
        public CountingArea(string areaId)
        {
            AreaId = areaId;
        }

        public string AreaId { get; private set; }
        public string MaskId { get; set; }
        public string AreaName { get; set; }
        public string CountedBy { get; set; }
        public string ItemCount { get; set; }
        public string ItemQty { get; set; }
    }
}

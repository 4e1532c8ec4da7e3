namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport
{
    /// <summary>
    /// One replicated unit of measure of an item, as saved into ItemUnitOfMeasureTable.
    /// </summary>
    public class UnitOfMeasureDTO
    {
        public string ItemId { get; set; }
        public string UnitOfMeasureCode { get; set; }
        public string QtyPerUnitOfMeasure { get; set; }
    }
}

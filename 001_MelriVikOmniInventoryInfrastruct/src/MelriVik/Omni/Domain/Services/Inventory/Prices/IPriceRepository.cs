namespace MelriVik.Omni.Domain.Services.Inventory.Prices
{
    /// <summary>
    /// The item prices kept on the device.
    /// </summary>
    public interface IPriceRepository
    {
        decimal GetItemPrice(string storeId, string itemId, string variantId, string uomId);
    }
}

namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.Setup
{
    /// <summary>
    /// Keeps this namespace in the domain assembly: 002's Main.cs imports it, but uses none of its types.
    /// </summary>
    internal static class NamespaceHolder
    {
    }
}

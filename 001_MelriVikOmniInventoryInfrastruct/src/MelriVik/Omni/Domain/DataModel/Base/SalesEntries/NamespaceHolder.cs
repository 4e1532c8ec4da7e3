namespace MelriVik.Omni.Domain.DataModel.Base.SalesEntries
{
    /// <summary>
    /// Keeps this namespace in the domain assembly: 002's MenuHeadersReplication.cs imports it, but uses none of its types.
    /// </summary>
    internal static class NamespaceHolder
    {
    }
}

namespace MelriVik.Omni.Infrastructure.Data.Omniservice.Terminals
{
    /// <summary>
    /// The back-office terminal calls.
    /// </summary>
    public class TerminalRepository
    {
        public enum AppType { InventoryV2 }

        /// <summary>
        /// Registers the device (its unique id) as the given app on the terminal; an unknown
        /// terminal fails with LSOmniException.
        /// </summary>
        public void Registration(string terminalId, string uniqueId, AppType appType)
        {
            Utils.Utils.Post<object>("Registration", new { terminalId, uniqueId, appType = appType.ToString() });
        }
    }
}

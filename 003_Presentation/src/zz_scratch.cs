namespace MelriVik.Omni.Infrastructure.Data.Omniservice.Terminals { public class TerminalRepository { public enum AppType { InventoryV2 } public void Registration(string a, string b, AppType t){} } }

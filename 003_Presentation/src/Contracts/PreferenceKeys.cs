namespace Presentation.Contracts
{
    /// <summary>
    /// The preference keys the settings screen writes and the login screen reads: Timeout and
    /// BatchSize as ints, the others as strings.
    /// </summary>
    public static class PreferenceKeys
    {
        public const string Url = "Url";
        public const string Timeout = "Timeout";
        public const string StoreId = "StoreId";
        public const string TerminalId = "TerminalId";
        public const string BatchSize = "BatchSize";
    }
}

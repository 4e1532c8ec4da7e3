// Stand-in for the licence service (MelriVik.Omni.Licence): it always refuses, no licence is ever activated and no trial is valid.
namespace MelriVik.Omni.Licence
{
    /// <summary>The licence server's answer for a device: here never activated.</summary>
    public static class ServerLicence
    {
        public enum LicenceStatus
        {
            NotActivated,
            Activated,
            Deactivated,
            OverSubscription
        }

        /// <summary>Always NotActivated: the stand-in grants no licence to any device.</summary>
        public static LicenceStatus IsValidLicense(string uniqueId)
        {
            return LicenceStatus.NotActivated;
        }
    }

    /// <summary>The trial period: here never valid.</summary>
    public static class TrialLicence
    {
        public static bool IsValidTrialLicense()
        {
            return false;
        }

        public static int TrialPeriodDaysLeft()
        {
            return 0;
        }
    }
}

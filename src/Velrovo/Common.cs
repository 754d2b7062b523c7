namespace Velrovo
{
    /// <summary>
    /// Shared values of the consent gate and the support-reward check.
    /// </summary>
    public static class Common
    {
        // Filled from PlatformToolsManager.GetGDPRCountryCode before the consent gate starts.
        public static string gdprCountryCode = "none";
        public static bool isGDPRCountry = false;

        // The support-reward server and this game's id there; the server runs on this machine.
        public static string velrovoDoor_URL = "http://localhost:33365/VelrovoDoor/SupportReward.aspx";
        public static string velrovoGameID = "escape_room";
    }
}

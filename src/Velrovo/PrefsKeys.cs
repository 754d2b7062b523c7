/*
 * Key names for saved values; each constant's string equals its own name.
 */
namespace Velrovo
{
    public static class PrefsKeys
    {
        public const string is_GDPR_EU_Country = "is_GDPR_EU_Country";
        public const string isAgreeGDPR = "isAgreeGDPR";
        public const string userSuppotUUID = "userSuppotUUID";
    }
}

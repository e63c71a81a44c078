/*
 * Keeps account values in process-wide static properties that start as empty strings. Reset
 * returns all five to empty, and LoadFromSettings fills only the two token properties from saved
 * settings.
 */
using QGRIP.Services;

namespace QGRIP.Core
{
    public static class Account
    {
        public static string PlayerName { get; set; } = string.Empty;

        public static string OriginPCToken { get; set; } = string.Empty;

        public static string AccessToken { get; set; } = string.Empty;

        public static string PersonaId { get; set; } = string.Empty;

        public static string UserId { get; set; } = string.Empty;

        public static void Reset()
        {
            PlayerName = string.Empty;
            OriginPCToken = string.Empty;
            AccessToken = string.Empty;
            PersonaId = string.Empty;
            UserId = string.Empty;
        }

        public static void LoadFromSettings(AppSettings settings)
        {
            if (settings == null)
                return;

            // Both properties receive the same stored Token, with null turned into empty. A null
            // settings object changes nothing.
            OriginPCToken = settings.Token ?? string.Empty;
            AccessToken = settings.Token ?? string.Empty;
        }
    }
}

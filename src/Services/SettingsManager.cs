/*
 * Stores AppSettings as indented JSON in settings.json, inside a folder under the user's local
 * application data. Save creates the folder if it is absent and replaces the file's contents. Load
 * never throws and falls back to a default AppSettings on any failure.
 */
using System;
using System.IO;
using System.Text.Json;

namespace QGRIP.Services
{
    public class AppSettings
    {
        public string Token { get; set; }
        public string AvatarUrl { get; set; }
        public DateTime LastLogin { get; set; }
    }

    public static class SettingsManager
    {
        private static readonly string AppDataPath =
            Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "TeldatiaApp"
            );

        private static readonly string SettingsFile =
            Path.Combine(AppDataPath, "settings.json");

        public static void Save(AppSettings settings)
        {
            if (!Directory.Exists(AppDataPath))
            {
                Directory.CreateDirectory(AppDataPath);
            }

            string json = JsonSerializer.Serialize(
                settings,
                new JsonSerializerOptions
                {
                    WriteIndented = true
                }
            );

            // A failure to write reaches the caller, unlike in Load, which catches every
            // exception.
            File.WriteAllText(SettingsFile, json);
        }

        public static AppSettings Load()
        {
            try
            {
                if (!File.Exists(SettingsFile))
                {
                    return new AppSettings();
                }

                string json = File.ReadAllText(SettingsFile);

                // A file holding only the JSON literal null deserializes to null, so the fallback
                // also covers that case.
                return JsonSerializer.Deserialize<AppSettings>(json)
                       ?? new AppSettings();
            }
            catch
            {
                return new AppSettings();
            }
        }
    }
}

/*
 * Tests the settings store and the static account state. A module initializer points XDG_DATA_HOME
 * at a temp folder before any test runs. On Unix, LocalApplicationData follows that variable, so
 * the settings file lands under it. The settings tests cover replacing the file, reading it back,
 * and falling back when the file is missing or bad. The account tests cover how LoadFromSettings
 * copies the token and how Reset clears every field.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using QGRIP.Core;
using QGRIP.Services;
using Xunit;

// Account is static and SettingsManager shares one file, so no test runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QGRIP.Tests
{
    public static class TestData
    {
        public static readonly string Folder = Directory.CreateTempSubdirectory().FullName;

        // Runs before any test: SettingsManager reads its folder once, so point it at a fresh one
        // (it must exist, or the folder lookup gives an empty path).
        [ModuleInitializer]
        internal static void Init() => Environment.SetEnvironmentVariable("XDG_DATA_HOME", Folder);

        /// <summary>
        /// Rebuilds the folder the tests read settings.json from, so it must match where
        /// SettingsManager writes.
        /// </summary>
        public static string SettingsFolder => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TeldatiaApp");
    }

    public class SettingsManagerTests
    {
        [Fact]
        public void SaveMakesTheFolderReplacesTheFileAndLoadReadsItBack()
        {
            // Checks that the redirect took effect, so the delete below can only touch the temp
            // folder.
            Assert.StartsWith(TestData.Folder, TestData.SettingsFolder);
            if (Directory.Exists(TestData.SettingsFolder))
                Directory.Delete(TestData.SettingsFolder, true);
            var when = new DateTime(2026, 1, 2, 3, 4, 5);

            // The 500-character avatar makes this file longer than the next one. If Save did not
            // fully replace the file, the leftover tail would break the JSON.
            SettingsManager.Save(new AppSettings { Token = "old", AvatarUrl = new string('x', 500) });
            SettingsManager.Save(new AppSettings { Token = "abc", AvatarUrl = "https://img.example/a.png", LastLogin = when });

            string json = File.ReadAllText(Path.Combine(TestData.SettingsFolder, "settings.json"));
            // The newline and two-space indent check for indented output, not compact JSON.
            Assert.Contains("\n  \"Token\": \"abc\"", json);
            AppSettings loaded = SettingsManager.Load();
            Assert.Equal("abc", loaded.Token);
            Assert.Equal("https://img.example/a.png", loaded.AvatarUrl);
            Assert.Equal(when, loaded.LastLogin);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("{ not json")]
        [InlineData("null")]
        public void LoadFallsBackToFreshSettings(string content)
        {
            // Saves first so the folder and file exist before each case deletes or overwrites the
            // file.
            SettingsManager.Save(new AppSettings { Token = "abc" });
            string file = Path.Combine(TestData.SettingsFolder, "settings.json");
            if (content == null)
                File.Delete(file);
            else
                File.WriteAllText(file, content);

            AppSettings loaded = SettingsManager.Load();

            Assert.NotNull(loaded);
            Assert.Null(loaded.Token);
            // A default LastLogin shows Load returned a fresh object rather than a partly read
            // one.
            Assert.Equal(default, loaded.LastLogin);
        }
    }

    public class AccountTests
    {
        [Fact]
        public void LoadFromSettingsSetsBothTokensAndLeavesTheRest()
        {
            // Account is static, so this clears values left by the other test.
            Account.Reset();
            Account.PlayerName = "player";
            Account.UserId = "7";

            Account.LoadFromSettings(new AppSettings { Token = "abc" });

            Assert.Equal("abc", Account.OriginPCToken);
            Assert.Equal("abc", Account.AccessToken);
            Assert.Equal("player", Account.PlayerName);
            Assert.Equal("7", Account.UserId);

            // Null settings leave the tokens as they were.
            Account.LoadFromSettings(null);
            Assert.Equal("abc", Account.AccessToken);

            // A null Token becomes an empty string in both token fields.
            Account.LoadFromSettings(new AppSettings());
            Assert.Equal(string.Empty, Account.OriginPCToken);
            Assert.Equal(string.Empty, Account.AccessToken);
        }

        [Fact]
        public void ResetEmptiesEveryField()
        {
            Account.PlayerName = Account.OriginPCToken = Account.AccessToken = Account.PersonaId = Account.UserId = "x";

            Account.Reset();

            Assert.All(new[] { Account.PlayerName, Account.OriginPCToken, Account.AccessToken, Account.PersonaId, Account.UserId },
                value => Assert.Equal(string.Empty, value));
        }
    }
}

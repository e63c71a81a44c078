using System;
using QGRIP.Core;
using QGRIP.Services;

// Usage: example [TOKEN [AVATAR_URL]]. With a token, saves it first; then loads and prints.
if (args.Length > 0)
{
    SettingsManager.Save(new AppSettings
    {
        Token = args[0],
        AvatarUrl = args.Length > 1 ? args[1] : null,
        LastLogin = DateTime.Now
    });
}

AppSettings settings = SettingsManager.Load();
Account.LoadFromSettings(settings);

Console.WriteLine($"AccessToken: {Account.AccessToken}");
Console.WriteLine($"OriginPCToken: {Account.OriginPCToken}");
Console.WriteLine($"AvatarUrl: {settings.AvatarUrl}");
Console.WriteLine($"LastLogin: {settings.LastLogin}");

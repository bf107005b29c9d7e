/*
 * Builds the MAUI app with App as its root, registering the Community Toolkit and the MTAdmob
 * plugin before Build.
 */
using CommunityToolkit.Maui;
using Plugin.MauiMTAdmob;

namespace League_edition;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        var builder = MauiApp.CreateBuilder();
        builder.UseMauiApp<App>()
            .UseMauiCommunityToolkit()
            .UseMauiMTAdmob();
        return builder.Build();
    }
}

// Stand-in for CommunityToolkit.Maui's UseMauiCommunityToolkit (not served here). The package
// registers its handlers there; the stand-in's StatusBarBehavior needs none, so it hands the builder on.
using Microsoft.Maui.Hosting;

namespace CommunityToolkit.Maui
{
    public static class AppBuilderExtensions
    {
        public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder) => builder;
    }
}

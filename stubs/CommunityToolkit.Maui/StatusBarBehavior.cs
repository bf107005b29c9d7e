// Stand-in for CommunityToolkit.Maui's StatusBarBehavior (not served here). It keeps the colour and
// style that a page asks for; there is no phone status bar to paint on this machine.
using CommunityToolkit.Maui.Core;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace CommunityToolkit.Maui.Core
{
    public enum StatusBarStyle
    {
        Default,
        LightContent,
        DarkContent
    }
}

namespace CommunityToolkit.Maui.Behaviors
{
    public class StatusBarBehavior : Behavior<Page>
    {
        public Color StatusBarColor { get; set; } = Colors.Black;
        public StatusBarStyle StatusBarStyle { get; set; }
    }
}

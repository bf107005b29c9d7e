// The phone host's start: Android's part. It installs the platform services, creates
// MainApplication as Android does and starts it.
using League_edition;

namespace Phone;

public static class Program
{
    public static void Main(string[] args)
    {
        Platform.Install();
        var application = new MainApplication(IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer);
        application.OnCreate();
    }
}

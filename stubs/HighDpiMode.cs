// Stand-in for Application.SetHighDpiMode and HighDpiMode, .NET 6+ API that net48 under Mono lacks.
// Mono has no DPI-awareness switch: SetHighDpiMode sets nothing and returns false to say so.
namespace System.Windows.Forms
{
    internal enum HighDpiMode
    {
        SystemAware
    }

    internal static class HighDpiApplication
    {
        extension(Application)
        {
            public static bool SetHighDpiMode(HighDpiMode highDpiMode)
            {
                return false;
            }
        }
    }
}

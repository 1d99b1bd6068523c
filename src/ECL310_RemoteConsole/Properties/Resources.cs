/*
 * Reads the embedded icon PNG again on every access, so each read returns a new Image.
 */
using System.Drawing;

namespace ECL310_RemoteConsole.Properties
{
    internal static class Resources
    {
        internal static Image PluginIcon =>
            Image.FromStream(typeof(Resources).Assembly.GetManifestResourceStream("ECL310_RemoteConsole.Properties.PluginIcon.png"));
    }
}

/*
 * Builds the ribbon images as bitmaps from PNGs embedded under CalveZa.Properties, decoding a new
 * Bitmap every time a property is read.
 */
using System.Drawing;

namespace CalveZa.Properties
{
    //リボン画像（埋め込みPNG）
    internal static class Resources
    {
        internal static Bitmap RALLERIX { get { return Load("RALLERIX"); } }
        internal static Bitmap AddinHelp { get { return Load("AddinHelp"); } }

        private static Bitmap Load(string name)
        {
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("CalveZa.Properties." + name + ".png"));
        }
    }
}

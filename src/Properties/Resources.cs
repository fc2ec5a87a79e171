/*
 * Loads named bitmaps from the assembly's embedded Resources set through one shared
 * ResourceManager and casts each to Bitmap.
 */
using System.Drawing;
using System.Resources;
namespace XGDExtract.Properties
{
    /// <summary>
    /// Imagenes de Resources.resx
    /// </summary>
    internal static class Resources
    {
        static ResourceManager resourceMan = new ResourceManager("XGDExtract.Properties.Resources", typeof(Resources).Assembly);

        /// <summary>
        /// A name absent from the set gives null, which the cast passes through.
        /// </summary>
        internal static Bitmap copy_start { get { return (Bitmap)resourceMan.GetObject("copy_start"); } }
        internal static Bitmap copy_pause { get { return (Bitmap)resourceMan.GetObject("copy_pause"); } }
    }
}

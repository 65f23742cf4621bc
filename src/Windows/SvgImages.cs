/*
 * Gives the Windows UI shared access to named SVG images, rendered at a requested size from one
 * lazily built collection.
 */
using DevExpress.Utils;
using System.Drawing;

namespace Fennedor.Windows
{
    /// <summary>
    /// Lazy singleton that loads the SVG images from the "Fennedor.Windows.Images" embedded
    /// resources on first access.
    /// </summary>
    public class SvgImages
    {
        private static SvgImages _instance;
        private SvgImageCollection _imageCollection;

        public static SvgImages Instance
        {
            get
            {
                // The collection is assigned right after the instance is created, so both happen
                // on the first call to Instance or GetImage.
                if (_instance == null)
                {
                    _instance = new SvgImages();
                    _instance._imageCollection = SvgImageCollection.FromResources("Fennedor.Windows.Images", typeof(SvgImages).Assembly);
                }

                return _instance;
            }
        }

        public static System.Drawing.Image GetImage(string name, Size size)
        {
            return Instance._imageCollection.GetImage(name, size);
        }
    }
}

using System.Drawing;

namespace FenmeNo.BBT.API.Contract.Entity
{
    /// <summary>
    /// Holds a preview image (an empty one holds none).
    /// </summary>
    public class ImageType
    {
        private Image image;

        public ImageType()
        {
        }

        public ImageType(Image image)
        {
            this.image = image;
        }

        public Image GetImage()
        {
            return image;
        }
    }
}

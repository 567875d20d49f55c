// FenmeNo.BBT.API.Contract.Entity.ImageType: holds a preview image (an empty one holds none).
using System.Drawing;

namespace FenmeNo.BBT.API.Contract.Entity
{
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

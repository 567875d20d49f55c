// Build tool (run by Mono before the compile of FloatTools and OfficeTools): writes a .resources file with the
// designers' image lists filled with blank placeholder images (an empty grey frame each), and the icons they read.
// Usage: MakeImageLists.exe <out.resources> <name>:<count> ... [<name>=<file.ico> ...]
using System;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

class MakeImageLists
{
    static void Main(string[] args)
    {
        ResourceWriter writer = new ResourceWriter(args[0]);
        for (int i = 1; i < args.Length; i++)
        {
            string[] icon = args[i].Split('=');
            if (icon.Length == 2)
            {
                writer.AddResource(icon[0], new Icon(icon[1]));
                continue;
            }
            string[] part = args[i].Split(':');
            Image[] images = new Image[int.Parse(part[1])];
            for (int j = 0; j < images.Length; j++)
            {
                images[j] = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(images[j]))
                    g.DrawRectangle(Pens.Gray, 0, 0, 15, 15);   // a frame, so that the button can be seen
            }
            ImageList list = new ImageList();
            list.ImageSize = new Size(16, 16);
            list.Images.AddRange(images);
            ImageListStreamer stream = list.ImageStream;
            // Mono's streamer taken from a list does not keep the images and their size for serializing.
            BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            FieldInfo field = stream.GetType().GetField("images", flags);
            if (field != null)
            {
                field.SetValue(stream, images);
                stream.GetType().GetField("image_size", flags).SetValue(stream, list.ImageSize);
            }
            writer.AddResource(part[0], stream);
        }
        writer.Generate();
        writer.Close();
    }
}

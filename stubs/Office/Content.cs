// Stand-in for Microsoft Office: what the code inserts into a document, and how SaveAs writes it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Microsoft.Office.StandIn
{
    // A picture read when it is inserted (callers delete the file right after), with its place in points.
    internal class Picture
    {
        public byte[] Data;
        public string Mime;
        public float Left, Top, Width, Height, OriginalWidth, OriginalHeight;

        public static Picture Load(string fileName)
        {
            string path = Files.Local(fileName);
            if (!File.Exists(path))
                throw new COMException("The file \"" + fileName + "\" could not be found.", unchecked((int)0x800A13E9));
            Picture picture = new Picture();
            picture.Data = File.ReadAllBytes(path);
            try
            {
                using (Image image = picture.ToImage())
                {
                    picture.Mime = MimeOf(image.RawFormat);
                    picture.Width = image.Width * 72f / (image.HorizontalResolution > 0 ? image.HorizontalResolution : 96f);
                    picture.Height = image.Height * 72f / (image.VerticalResolution > 0 ? image.VerticalResolution : 96f);
                    picture.OriginalWidth = picture.Width;
                    picture.OriginalHeight = picture.Height;
                }
            }
            catch (ArgumentException)
            {
                throw new COMException("The picture \"" + fileName + "\" can't be read.", unchecked((int)0x80004005));
            }
            return picture;
        }

        // Shapes.AddPicture: placed at Left/Top; a Width or Height of 0 or less keeps the picture's own.
        public static Picture Load(string fileName, float left, float top, float width, float height)
        {
            Picture picture = Load(fileName);
            picture.Left = left;
            picture.Top = top;
            if (width > 0)
                picture.Width = width;
            if (height > 0)
                picture.Height = height;
            return picture;
        }

        public Image ToImage()
        {
            return Image.FromStream(new MemoryStream(Data));
        }

        private static string MimeOf(ImageFormat format)
        {
            if (format.Equals(ImageFormat.Jpeg)) return "image/jpeg";
            if (format.Equals(ImageFormat.Png)) return "image/png";
            if (format.Equals(ImageFormat.Gif)) return "image/gif";
            if (format.Equals(ImageFormat.Bmp)) return "image/bmp";
            if (format.Equals(ImageFormat.Emf)) return "image/x-emf";
            if (format.Equals(ImageFormat.Wmf)) return "image/x-wmf";
            return "application/octet-stream";
        }

        // Shape.ScaleWidth/ScaleHeight: relative to the picture's own size or to the current one, from the top left.
        public void Scale(float factor, Microsoft.Office.Core.MsoTriState relativeToOriginalSize, bool width)
        {
            bool original = relativeToOriginalSize != Microsoft.Office.Core.MsoTriState.msoFalse;
            if (width)
                Width = (original ? OriginalWidth : Width) * factor;
            else
                Height = (original ? OriginalHeight : Height) * factor;
        }
    }

    // Pages (slides, sheets) of pictures with their places in points; a picture with no place flows down the page.
    internal class Pages
    {
        public readonly List<List<Picture>> List = new List<List<Picture>>();
        public float PageWidth, PageHeight, Margin;

        public Pages(float pageWidth, float pageHeight, float margin)
        {
            PageWidth = pageWidth;
            PageHeight = pageHeight;
            Margin = margin;
        }

        // Writes the pages as a single-file web page (MHTML): one HTML part and one part per picture; the title is the
        // file's name.
        public void SaveAs(string fileName)
        {
            string title = Path.GetFileNameWithoutExtension(Files.Local(fileName));
            string boundary = "----=_NextPart_" + Guid.NewGuid().ToString("N");
            StringBuilder html = new StringBuilder();
            html.Append("<html><head><meta charset=\"utf-8\"><title>").Append(System.Security.SecurityElement.Escape(title)).Append("</title></head><body>\r\n");
            List<Picture> parts = new List<Picture>();
            foreach (List<Picture> page in List)
            {
                html.AppendFormat(System.Globalization.CultureInfo.InvariantCulture,
                    "<div style=\"position:relative;width:{0}pt;min-height:{1}pt;page-break-after:always\">\r\n", PageWidth, PageHeight);
                foreach (Picture picture in page)
                {
                    parts.Add(picture);
                    html.AppendFormat(System.Globalization.CultureInfo.InvariantCulture,
                        "<img src=\"image{0:000}\" style=\"{1}width:{2}pt;height:{3}pt\"><br>\r\n", parts.Count,
                        float.IsNaN(picture.Left) ? "" : string.Format(System.Globalization.CultureInfo.InvariantCulture,
                            "position:absolute;left:{0}pt;top:{1}pt;", picture.Left, picture.Top),
                        picture.Width, picture.Height);
                }
                html.Append("</div>\r\n");
            }
            html.Append("</body></html>\r\n");

            using (StreamWriter writer = new StreamWriter(Files.Local(fileName), false, new UTF8Encoding(false)))
            {
                writer.NewLine = "\r\n";
                writer.WriteLine("MIME-Version: 1.0");
                writer.WriteLine("Content-Type: multipart/related; boundary=\"" + boundary + "\"; type=\"text/html\"");
                writer.WriteLine();
                writer.WriteLine("--" + boundary);
                writer.WriteLine("Content-Type: text/html; charset=\"utf-8\"");
                writer.WriteLine("Content-Transfer-Encoding: base64");
                writer.WriteLine("Content-Location: index.htm");
                writer.WriteLine();
                WriteBase64(writer, Encoding.UTF8.GetBytes(html.ToString()));
                for (int i = 0; i < parts.Count; i++)
                {
                    writer.WriteLine("--" + boundary);
                    writer.WriteLine("Content-Type: " + parts[i].Mime);
                    writer.WriteLine("Content-Transfer-Encoding: base64");
                    writer.WriteLine("Content-Location: image" + (i + 1).ToString("000"));
                    writer.WriteLine();
                    WriteBase64(writer, parts[i].Data);
                }
                writer.WriteLine("--" + boundary + "--");
            }
        }

        private static void WriteBase64(StreamWriter writer, byte[] data)
        {
            string text = Convert.ToBase64String(data);
            for (int i = 0; i < text.Length; i += 76)
                writer.WriteLine(text.Substring(i, Math.Min(76, text.Length - i)));
        }

        // Starts a new flow page when the next flowing picture doesn't fit on the last one.
        public void Flow(Picture picture)
        {
            if (List.Count == 0)
                List.Add(new List<Picture>());
            float used = Margin;
            foreach (Picture p in List[List.Count - 1])
                if (float.IsNaN(p.Left))
                    used += p.Height * Math.Min(1f, (PageWidth - 2 * Margin) / p.Width);
            float need = picture.Height * Math.Min(1f, (PageWidth - 2 * Margin) / picture.Width);
            if (used > Margin && used + need > PageHeight - Margin)
                List.Add(new List<Picture>());
            picture.Left = picture.Top = float.NaN;
            List[List.Count - 1].Add(picture);
        }
    }

    // A picture as a shape of the document: its place and size in points, and scaling from the top left.
    internal class PictureShape
    {
        protected readonly Picture picture;

        public PictureShape(Picture picture)
        {
            this.picture = picture;
        }

        public float Left
        {
            get { return picture.Left; }
            set { picture.Left = value; }
        }

        public float Top
        {
            get { return picture.Top; }
            set { picture.Top = value; }
        }

        public float Width
        {
            get { return picture.Width; }
            set { picture.Width = value; }
        }

        public float Height
        {
            get { return picture.Height; }
            set { picture.Height = value; }
        }

        /// <summary>
        /// The Scale argument is ignored, and Left and Top never change. As a result,
        /// msoScaleFromMiddle and msoScaleFromBottomRight grow or shrink the shape from its top
        /// left here. Office instead keeps the middle or the bottom right corner in place.
        /// </summary>
        public void ScaleWidth(float Factor, Microsoft.Office.Core.MsoTriState RelativeToOriginalSize, Microsoft.Office.Core.MsoScaleFrom Scale)
        {
            picture.Scale(Factor, RelativeToOriginalSize, true);
        }

        /// <summary>
        /// As in ScaleWidth, the Scale argument is ignored, so the top edge stays put whichever
        /// MsoScaleFrom is passed, unlike Office.
        /// </summary>
        public void ScaleHeight(float Factor, Microsoft.Office.Core.MsoTriState RelativeToOriginalSize, Microsoft.Office.Core.MsoScaleFrom Scale)
        {
            picture.Scale(Factor, RelativeToOriginalSize, false);
        }
    }

    internal static class Files
    {
        // The callers build Windows paths; on this machine the separator is '/'.
        public static string Local(string fileName)
        {
            return Path.DirectorySeparatorChar == '\\' ? fileName : fileName.Replace('\\', Path.DirectorySeparatorChar);
        }

        public static object Value(object arg)
        {
            return arg is System.Reflection.Missing ? null : arg;
        }

        public static string Text(object arg, string otherwise)
        {
            object value = Value(arg);
            return value == null || value.ToString() == "" ? otherwise : value.ToString();
        }
    }
}

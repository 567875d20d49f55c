/*
 * The explorer's icons; the art did not come with the project, so each is a blank 16x16 placeholder
 * (never null).
 */
using System.Drawing;

namespace FenmeNo.BBT.Client.UI.Properties
{
    internal static class Resources
    {
        private static Bitmap blank()
        {
            return new Bitmap(16, 16);
        }

        internal static Bitmap Audio { get { return blank(); } }
        internal static Bitmap AVI { get { return blank(); } }
        internal static Bitmap Bitmap { get { return blank(); } }
        internal static Bitmap Dat { get { return blank(); } }
        internal static Bitmap Document { get { return blank(); } }
        internal static Bitmap error { get { return blank(); } }
        internal static Bitmap Excel { get { return blank(); } }
        internal static Bitmap Gif { get { return blank(); } }
        internal static Bitmap Html { get { return blank(); } }
        internal static Bitmap Image { get { return blank(); } }
        internal static Bitmap Jepg { get { return blank(); } }
        internal static Bitmap LocalDriver { get { return blank(); } }
        internal static Bitmap LocalFolder { get { return blank(); } }
        internal static Bitmap LocalFolder_open { get { return blank(); } }
        internal static Bitmap Mid { get { return blank(); } }
        internal static Bitmap Mp3 { get { return blank(); } }
        internal static Bitmap Mp4 { get { return blank(); } }
        internal static Bitmap Mpg { get { return blank(); } }
        internal static Bitmap MyFav { get { return blank(); } }
        internal static Bitmap MyFav_error { get { return blank(); } }
        internal static Bitmap MyFav_open { get { return blank(); } }
        internal static Bitmap OfficeDocument { get { return blank(); } }
        internal static Bitmap PDF { get { return blank(); } }
        internal static Bitmap Png { get { return blank(); } }
        internal static Bitmap PowerPoint { get { return blank(); } }
        internal static Bitmap RichText { get { return blank(); } }
        internal static Bitmap RomDriver { get { return blank(); } }
        internal static Bitmap Text { get { return blank(); } }
        internal static Bitmap TRACEBook { get { return blank(); } }
        internal static Bitmap Unknown { get { return blank(); } }
        internal static Bitmap USBDriver { get { return blank(); } }
        internal static Bitmap Video { get { return blank(); } }
        internal static Bitmap Wav { get { return blank(); } }
        internal static Bitmap WebFolder { get { return blank(); } }
        internal static Bitmap WebFolder_error { get { return blank(); } }
        internal static Bitmap WebFolder_open { get { return blank(); } }
        internal static Bitmap WMV { get { return blank(); } }
        internal static Bitmap Word { get { return blank(); } }
        internal static Bitmap LocalResource { get { return blank(); } }
        internal static Bitmap WebResource { get { return blank(); } }
        internal static Bitmap PrivateResource { get { return blank(); } }
        internal static Bitmap refresh { get { return blank(); } }
        internal static Bitmap load { get { return blank(); } }
    }
}

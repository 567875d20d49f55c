/*
 * Groups file types in numbered bands (10–31, 50–55, 80–87, 100–123, 150–151) with gaps between
 * them. Visio/OfficeDocument (103), PDF/Document (123) and SilverLight/RichWebApplication (151)
 * each share one value, so converting such a value to a name may return either member.
 */
namespace FenmeNo.BBT.Contract.Enum
{
    /// <summary>
    /// 资源文件类型
    /// </summary>
    public enum ResourceType : int
    {
        Unknown = 0,
        Bitmap = 10,
        Jepg = 11,
        Png = 12,
        Gif = 13,
        OtherBitmap = 20,
        GifBasedAutomation = 30,
        Image = 31,
        Wav = 50,
        WMV = 51,
        Mp3 = 52,
        Mid = 53,
        Audio = 55,
        AVI = 80,
        Dat = 81,
        Mpg = 82,
        ASF = 83,
        Mp4 = 84,
        Video = 87,
        Word = 100,
        Excel = 101,
        PowerPoint = 102,
        Visio = 103,
        OfficeDocument = 103,
        Text = 120,
        Html = 121,
        RichText = 122,
        PDF = 123,
        Document = 123,
        Flash = 150,
        SilverLight = 151,
        RichWebApplication = 151,
        TRACEBook = 250
    }
}

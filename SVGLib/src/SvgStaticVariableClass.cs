/*
 * Holds three process-wide integer settings as static fields, all starting at zero.
 */
namespace SVGLib
{
    public static class SvgStaticVariableClass
    {
       public static int  SvgSpecialPenType;
       public static int tbDownCompasses_new_drawType = 0;
       public static int tbDownProtractor_new_drawType = 0;
    }
}

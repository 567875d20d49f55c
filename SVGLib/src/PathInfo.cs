/*
 * Records an SVG polyline's size fields and points so they can be restored later: the constructor
 * copies them out of an SvgPolyline, and SetData writes them back onto one before passing the
 * element to the base PathInfo.SetData.
 */
namespace SVGLib
{
    using System.Drawing;

    /*======================================================================================================================
     * 配線への変換元となるSVG図形を記録しておくためのクラス class PathInfo。
     *  + class PathInfo ... TRACE内部での管理用性質キー型名の PATH. の下位型SVG要素型名ごとに下記に示すクラスを作る
     * @注意 class PathInfoXxx は基本型 class SvgXxx の継承クラスではない
     *      フィールド宣言構文又は コンストラクタ で継承元にあるフィールドは宣言しない
     *      クラスの型は継承させる必然性が無いのでPathInfoXxxの継承にはしない
     */
    public class PathInfoPolyline : PathInfo
    {
        public PathInfoPolyline(SvgElement s) : base(s) 
        {
            // The cast throws InvalidCastException if s is not an SvgPolyline.
            SvgPolyline sPolyline = (SvgPolyline)s;
            this.nWidth = sPolyline.nWidth;
            this.nHeight = sPolyline.nHeight;
            this.nWidth0 = sPolyline.nWidth0;
            this.nHeight0 = sPolyline.nHeight0;
            // A fresh array filled element by element, and PointF is a struct, so later changes to
            // the source polyline's points do not reach this record.
            this.pointArray = new PointF[sPolyline.pointArray.Length];
            for (int i = 0; i < sPolyline.pointArray.Length; i++)
            {
                this.pointArray[i] = sPolyline.pointArray[i];
            }
        }

        /* override */
        public override SvgElement SetData(SvgElement s)
        {
            SvgPolyline sPolyline = (SvgPolyline)s;
            sPolyline.nWidth = this.nWidth;
            sPolyline.nHeight = this.nHeight;
            sPolyline.nWidth0 = this.nWidth0;
            sPolyline.nHeight0 = this.nHeight0;
            // This assigns the array reference rather than a copy, so the polyline and this record
            // then share one point array.
            sPolyline.pointArray = this.pointArray;
            return base.SetData(s);
        }

        /// <see cref="SvgPolyline.nWidth"/>
        public float nWidth;
        /// <see cref="SvgPolyline.nHeight"/>
        public float nHeight;
        /// <see cref="SvgPolyline.nWidth0"/>
        public float nWidth0;
        /// <see cref="SvgPolyline.nHeight0"/>
        public float nHeight0;
        /// <see cref="SvgPolyline.pointArray"/>
        public PointF[] pointArray;
    }
}

/*
 * Saves the position, center, translation, scale, rotation and bounding-box fields of an
 * SvgElement when the snapshot is built, and later writes those saved values onto an element.
 * SetData copies each stored value onto the target and returns that target. PathInfoRYBPPolyline
 * adds the width, height and point list of an SvgRedYellowBluePolyline, writing those first and
 * then running the base copy.
 */
using System.Drawing;

namespace SVGLib
{
    public class PathInfo
    {
        /// <summary>
        /// Reference to the element the values were read from; SetData never uses it, so values go
        /// to whatever element is passed in.
        /// </summary>
        public SvgElement Obj;      // 操作对象
        /// <summary>
        /// Always starts false here and is never read from or written to the element by this class.
        /// </summary>
        public bool m_bSelfDraw;     // 是否绘制自身
        public float m_nInitXPos;  // 初始横坐标位置
        public float m_nInitYPos;  // 初始纵坐标位置
        public float m_nXCenter;   // 中心横坐标
        public float m_nYCenter;   // 中心纵坐标
        public float m_nXCenter0;   // 中心横坐标(备份)
        public float m_nYCenter0;   // 中心纵坐标(备份)
        public float m_nXTranslateDist;           // 平移距离
        public float m_nYTranslateDist;           // 平移距离
        public float m_nXTranslateDist0;           // 平移距离备份
        public float m_nYTranslateDist0;           // 平移距离备份
        public float m_nXScaleVal; // 在横坐标上缩放比例
        public float m_nYScaleVal; // 在纵坐标上缩放比例
        // 下部的弹性矩形框数据
        public float m_nLinkRectangleLen; // 矩形框的宽度（或高度）
        // 上部的枢纽点数据
        public float m_nRotateCircleHeight;
        public float m_nRotateCircleRadius;
        // 矩形正中央旋转的枢纽点数据
        public float m_nXRealCenter;
        public float m_nYRealCenter;
        // 矩形边界数据
        public RectangleF m_rectBounding;
        public RectangleF m_rectMidtop;
        public RectangleF m_rectRightbottom;
        public float m_nRotateAngle;       // 每个图元旋转的角度值
        public float m_nRotateAngle0;      // 每个图元旋转的角度初始值
        public float m_nXRotateCenter;
        public float m_nYRotateCenter;
        public float m_nXRotateCenter0;
        public float m_nYRotateCenter0;
        

        /// <summary>
        /// Reads each field directly from o, so a null o throws NullReferenceException; the
        /// RectangleF fields are structs, so later edits to the element's rectangles do not change
        /// this copy.
        /// </summary>
        public PathInfo(SvgElement o)
        {
            Obj = o;
            m_bSelfDraw = false;
            m_nRotateAngle = Obj.m_nRotateAngle;
            m_nRotateAngle0 = Obj.m_nRotateAngle0;
            m_nXRotateCenter = Obj.m_nXRotateCenter;
            m_nYRotateCenter = Obj.m_nYRotateCenter;
            m_nXRotateCenter0 = Obj.m_nXRotateCenter0;
            m_nYRotateCenter0 = Obj.m_nYRotateCenter0;
            m_nInitXPos = Obj.m_nInitXPos;
            m_nInitYPos = Obj.m_nInitYPos;
            m_nXCenter = Obj.m_nXCenter;
            m_nYCenter = Obj.m_nYCenter;
            m_nXCenter0 = Obj.m_nXCenter0;
            m_nYCenter0 = Obj.m_nYCenter0;
            m_nXTranslateDist = Obj.m_nXTranslateDist;
            m_nYTranslateDist = Obj.m_nYTranslateDist;
            m_nXTranslateDist0 = Obj.m_nXTranslateDist0;
            m_nYTranslateDist0 = Obj.m_nYTranslateDist0;
            m_nLinkRectangleLen = Obj.m_nLinkRectangleLen;
            m_nXScaleVal = Obj.m_nXScaleVal;
            m_nYScaleVal = Obj.m_nYScaleVal;
            m_rectMidtop = Obj.m_rectMidtop;
            m_rectRightbottom = Obj.m_rectRightbottom;
            m_nRotateCircleHeight = Obj.m_nRotateCircleHeight;
            m_nRotateCircleRadius = Obj.m_nRotateCircleRadius;
            m_nXRealCenter = Obj.m_nXRealCenter;
            m_nYRealCenter = Obj.m_nYRealCenter;
            m_rectBounding = Obj.m_rectBounding;
        }

        /// <summary>
        /// Copies the saved values onto s, not onto Obj, and returns s itself; m_bSelfDraw and Obj
        /// are not written. A null s throws at the first assignment.
        /// </summary>
        public virtual SvgElement SetData(SvgElement s)
        {
            s.m_nInitXPos = m_nInitXPos;
            s.m_nInitYPos = m_nInitYPos;
            s.m_nXCenter = m_nXCenter;
            s.m_nYCenter = m_nYCenter;
            s.m_rectBounding = m_rectBounding;
            s.m_nXCenter0 = m_nXCenter0;            // 中心横坐标(备份)
            s.m_nYCenter0 = m_nYCenter0;            // 中心纵坐标(备份)
            s.m_nXTranslateDist = m_nXTranslateDist;  // 平移距离
            s.m_nYTranslateDist = m_nYTranslateDist;  // 平移距离
            s.m_nXTranslateDist0 = m_nXTranslateDist0;  // 平移距离备份
            s.m_nYTranslateDist0 = m_nYTranslateDist0;  // 平移距离备份
            s.m_nLinkRectangleLen = m_nLinkRectangleLen;
            s.m_nXScaleVal = m_nXScaleVal;
            s.m_nYScaleVal = m_nYScaleVal;
            s.m_rectMidtop = m_rectMidtop;
            s.m_rectRightbottom = m_rectRightbottom;
            // 上部的枢纽点数据
            s.m_nRotateCircleHeight = m_nRotateCircleHeight;
            s.m_nRotateCircleRadius = m_nRotateCircleRadius;
            // 矩形正中央旋转的枢纽点数据
            s.m_nXRealCenter = m_nXRealCenter;
            s.m_nYRealCenter = m_nYRealCenter;
            s.m_nRotateAngle = m_nRotateAngle;
            s.m_nRotateAngle0 = m_nRotateAngle0;
            s.m_nXRotateCenter = m_nXRotateCenter;
            s.m_nYRotateCenter = m_nYRotateCenter;
            s.m_nXRotateCenter0 = m_nXRotateCenter0;
            s.m_nYRotateCenter0 = m_nYRotateCenter0;
            return s;
        }
    }

    /// <summary>
    /// Snapshot for SvgRedYellowBluePolyline that also keeps its size values and its vertices.
    /// </summary>
    public class PathInfoRYBPPolyline:PathInfo
    {
        public float nWidth;
        public float nHeight;
        public float nWidth0;
        public float nHeight0;
        public PointF[] pointArray;
        public PathInfoRYBPPolyline(SvgElement s):base(s)
        {
            // The cast throws InvalidCastException if s is any other element type.
            SvgRedYellowBluePolyline p = (SvgRedYellowBluePolyline)s;

            nWidth = p.nWidth;
            nHeight = p.nHeight;
            nWidth0 = p.nWidth0;
            nHeight0 = p.nHeight0;
            // Allocates a new array and copies each PointF struct into it, so moving the
            // polyline's points later leaves this snapshot unchanged; a 3-point polyline, for
            // example, gives a separate 3-element array.
            pointArray = new PointF[p.pointArray.Length];
            for (int i = 0; i < p.pointArray.Length; i++)
            {
                pointArray[i] = p.pointArray[i];
            }

        }
        public override SvgElement SetData(SvgElement s)
        {
            // As in the constructor, a target of another element type makes this cast throw
            // InvalidCastException.
            SvgRedYellowBluePolyline p = (SvgRedYellowBluePolyline)s;
            p.nWidth = nWidth;
            p.nHeight = nHeight;
            p.nWidth0 = nWidth0;
            p.nHeight0 = nHeight0;
            // Assigns the stored array itself rather than a copy, so after this call the element
            // and this snapshot share one array instance.
            p.pointArray = pointArray;
            // The subclass fields are written first and the base then copies the shared fields;
            // the returned value is the same s.
            return base.SetData(s);
        }
    }
}

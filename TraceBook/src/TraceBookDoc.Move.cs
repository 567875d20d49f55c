/*
 * Moves a chosen SVG element one vertex at a time along a polyline. SetPathObject and
 * SetMoveObject pick the path and the moving element by id. ResetMove sizes the walk from the
 * path's point count. Each MoveObject call then places the element on the next vertex, in the
 * direction set by PosMoveObject or NegMoveObject. MoveCleanup clears the shared path, element and
 * step state.
 */
using System;
using System.Drawing;
using SVGLib;

namespace TraceBook
{
    // 图素沿路径移动：pathObject为作为路径的折线，moveObject为沿路径移动的图素，
    // nStep为当前所在的路径点，fDirection为前进(true)或后退(false)
    public partial class TraceBookDoc
    {
        public bool SetPathObject(int nSvgId)
        {
            SvgElement ele = m_svg.GetSvgElement(nSvgId);
            if (ele is SvgPolyline)
            {
                pathObject = (SvgPolyline)ele;
                return true;
            }
            return false;
        }

        public bool SetMoveObject(int nSvgId)
        {
            SvgElement ele = m_svg.GetSvgElement(nSvgId);
            // The path polyline itself is rejected, so an element cannot be set to move along its
            // own points.
            if (ele != null && ele != pathObject)
            {
                moveObject = ele;
                originRotateAngle = ele.m_nRotateAngle;
                return true;
            }
            return false;
        }

        public void ResetMove()
        {
            nStep = 0;
            // Call this after SetPathObject. A null path or a null point array gives zero steps,
            // and MoveObject then returns false at once.
            nSteps = (pathObject == null || pathObject.pointArray == null) ? 0 : pathObject.pointArray.Length;
            bFirst = true;
            fDirection = true;
        }

        // 移动一步；到达路径端点时返回false
        public bool MoveObject()
        {
            if (pathObject == null || moveObject == null || nSteps <= 0)
            {
                return false;
            }
            // The first call after ResetMove places the element on the current point without
            // advancing, so point 0 is visited too.
            if (bFirst)
            {
                bFirst = false;
            }
            else
            {
                nStep += fDirection ? 1 : -1;
            }
            // Clamps to the end that was passed. For example, with 5 points a forward step from 4
            // gives 5, which is reset to 4, and false is returned; after NegMoveObject the walk
            // resumes from that end.
            if (nStep < 0 || nStep >= nSteps)
            {
                nStep = nStep < 0 ? 0 : nSteps - 1;
                return false;
            }
            PointF pt = pathObject.pointArray[nStep];
            // The path's center is added to the stored point before the absolute pan.
            moveObject.SvgPanABS(pt.X + pathObject.m_nXCenter, pt.Y + pathObject.m_nYCenter);
            return true;
        }

        public void PosMoveObject()
        {
            fDirection = true;
        }

        public void NegMoveObject()
        {
            fDirection = false;
        }

        public void SuspendMove()
        {
            if (moveObject != null)
            {
                moveObject.SvgEnd();
            }
        }

        public void MoveToEnd()
        {
            if (moveObject != null)
            {
                moveObject.SvgEnd();
                m_bIsDirty = true;
            }
        }

        public void MoveCleanup()
        {
            pathObject = null;
            moveObject = null;
            nStep = 0;
            nSteps = 0;
            bFirst = true;
        }
    }
}

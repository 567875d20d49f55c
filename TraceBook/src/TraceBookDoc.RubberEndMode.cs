/*
 * Splits each polyline whose bRubber flag is set into new elements of the same kind, one for each
 * run of points between (0,0) separator points, and then deletes the original.
 * ProcessRubberEndMode works in four ordered phases. It first scans m_svg.m_elements to collect
 * the flagged elements, together with the ids and XML needed to undo the change. It then rebuilds
 * each nested parent group as a fresh group under m_parentSvgEle, splits and deletes each flagged
 * polyline, and finally removes rebuilt groups that were left without children. The fields m_svg,
 * m_parentSvgEle and m_nSvgIndex are shared with the rest of TraceBookDoc, and the outcome is
 * handed to AddCancelStruct as a _SvgEleRubber record.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using FenmeNo.BBT.Client.UI;
using FenmeNo.BBT;
using FenmeNo.BBT.Client;
using FenmeNo.BBT.Client.TBTAgent;

using System.Collections.Generic;
using FenmeNo.BBT.Client.Process;

namespace TraceBook
{
	public partial class TraceBookDoc
	{
        /// <summary>
        /// Returns false without changing the document when no element with bRubber set is found.
        /// Returns true after the flagged elements have been split and deleted and a cancel record
        /// has been added. An element whose parent is m_parentSvgEle is handled on its own; any
        /// other parent is a nested group that gets rebuilt, so m_parentSvgEle decides which
        /// elements are recorded individually and which through their group.
        /// </summary>
        public bool ProcessRubberEndMode()
        {
            // arrAllSvgEles and arrRedoXmlString are always filled together, one entry each, so
            // index k of one matches index k of the other. That pair is the internal id and the
            // XML, taken before any change, of either a top-level flagged element or a nested
            // parent group. arrRedoSvgEleInternalId collects the ids of what replaces them: new
            // top-level pieces and rebuilt groups that keep children.
            ArrayList arrAllSvgEles = new ArrayList();
            ArrayList arrRedoXmlString = new ArrayList();
            ArrayList arrRedoSvgEleInternalId = new ArrayList();

            if (arrAllSvgEles == null || arrRedoXmlString == null || arrRedoSvgEleInternalId == null)
            {
                MessageBox.Show("Out Of Memory!");
                return false;
            }

            // arrGroupInternalId lists each nested parent group once, first by its old id and,
            // after the rebuild, by the id of its replacement group. arrElements holds every
            // flagged element itself, whatever its parent, and drives the split phase.
            ArrayList arrGroupInternalId = new ArrayList();
            ArrayList arrElements = new ArrayList();
            if (arrGroupInternalId == null || arrElements == null)
            {
                MessageBox.Show("Out Of Memory!");
                return false;
            }

            // Collect topmost group, rubber element
            System.Collections.IDictionaryEnumerator enumerator = m_svg.m_elements.GetEnumerator();
            if (enumerator == null)
            {
                return false;
            }
            // The whole scan finishes before any element is added or deleted, so the element set
            // being enumerated does not change underneath the enumerator. The later phases work
            // only from the lists built here.
            bool bOK = enumerator.MoveNext();
            SVGLib.SvgElement svgEle = null;
            SVGLib.SvgElement svgParentEle = null;
            while (bOK)
            {
                // Every value in m_elements is cast to SvgElement, so an entry of any other type
                // would throw an InvalidCastException here.
                svgEle = (SVGLib.SvgElement)enumerator.Value;

                // Elements without a parent are passed over, so they are never split even if
                // flagged. Every element kept from here on therefore has a parent in the later
                // phases.
                svgParentEle = svgEle.getParent();
                if (svgParentEle == null)
                {
                    bOK = enumerator.MoveNext();
                    continue;
                }

                // Each of the six polyline kinds is checked the same way, and only the cast used
                // to read bRubber differs. Elements of any other type are ignored.
                if (svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typeModePolyline)
                {
                    // The cast matches the type test just above, so it cannot fail in this branch;
                    // bRubber marks the element for this operation.
                    if (((SVGLib.SvgModePolyline)svgEle).bRubber)
                    {
                        // The element is queued for splitting in every case; only what goes into
                        // the undo lists depends on its parent.
                        arrElements.Add(svgEle);
                        // An element inside a nested group is recorded through its immediate
                        // parent, because that whole group is rebuilt later. The cancel record
                        // must then restore the group as one unit from its earlier XML.
                        if (svgParentEle != m_parentSvgEle)
                        {
                            // Determine parent is added.
                            bool bAdd = true;

                            // A linear search keeps a parent from being recorded twice. For
                            // example, if group G holds flagged elements A and B, A records G in
                            // all three lists, and B then finds G already in arrAllSvgEles. G
                            // therefore appears once, while arrElements holds both A and B. The
                            // search runs over arrAllSvgEles, which also holds ids of top-level
                            // elements.
                            for (int nIdx = 0; nIdx < arrAllSvgEles.Count; nIdx++)
                            {
                                if ((int)arrAllSvgEles[nIdx] == svgParentEle.getInternalId())
                                {
                                    bAdd = false;
                                    break;
                                }
                            }
                            if (bAdd)
                            {
                                arrAllSvgEles.Add(svgParentEle.getInternalId());
                                // GetXML is called now, before the group is rebuilt and its
                                // children split, so the cancel record keeps the state from before
                                // this operation.
                                arrRedoXmlString.Add(svgParentEle.GetXML());

                                // Only parents go into arrGroupInternalId, so only these groups
                                // are rebuilt in the next phase.
                                arrGroupInternalId.Add(svgParentEle.getInternalId());
                            }
                        }
                        else
                        {
                            // A top-level flagged element is recorded by its own id and XML; the
                            // pieces that replace it are listed individually in
                            // arrRedoSvgEleInternalId during the split.
                            arrAllSvgEles.Add(svgEle.getInternalId());
                            arrRedoXmlString.Add(svgEle.GetXML());
                        }
                    }
                }
                else if (svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typePolygline)
                {
                    // Plain polylines follow exactly the collection rule used for mode polylines
                    // above, as do the three kinds after them.
                    if (((SVGLib.SvgPolyline)svgEle).bRubber)
                    {
                        arrElements.Add(svgEle);
                        if (svgParentEle != m_parentSvgEle)
                        {
                            // Determine parent is added.
                            bool bAdd = true;

                            for (int nIdx = 0; nIdx < arrAllSvgEles.Count; nIdx++)
                            {
                                if ((int)arrAllSvgEles[nIdx] == svgParentEle.getInternalId())
                                {
                                    bAdd = false;
                                    break;
                                }
                            }
                            if (bAdd)
                            {
                                arrAllSvgEles.Add(svgParentEle.getInternalId());
                                arrRedoXmlString.Add(svgParentEle.GetXML());

                                arrGroupInternalId.Add(svgParentEle.getInternalId());
                            }
                        }
                        else
                        {
                            arrAllSvgEles.Add(svgEle.getInternalId());
                            arrRedoXmlString.Add(svgEle.GetXML());
                        }
                    }
                }
                else if (svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typeSolidPolyline)
                {
                    if (((SVGLib.SvgSolidPolyline)svgEle).bRubber)
                    {
                        arrElements.Add(svgEle);
                        if (svgParentEle != m_parentSvgEle)
                        {
                            // Determine parent is added.
                            bool bAdd = true;

                            for (int nIdx = 0; nIdx < arrAllSvgEles.Count; nIdx++)
                            {
                                if ((int)arrAllSvgEles[nIdx] == svgParentEle.getInternalId())
                                {
                                    bAdd = false;
                                    break;
                                }
                            }
                            if (bAdd)
                            {
                                arrAllSvgEles.Add(svgParentEle.getInternalId());
                                arrRedoXmlString.Add(svgParentEle.GetXML());

                                arrGroupInternalId.Add(svgParentEle.getInternalId());
                            }
                        }
                        else
                        {
                            arrAllSvgEles.Add(svgEle.getInternalId());
                            arrRedoXmlString.Add(svgEle.GetXML());
                        }
                    }
                }
                else if (svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typeLinearGradientPolyline)
                {
                    if (((SVGLib.SvgLinearGradientPolyline)svgEle).bRubber)
                    {
                        arrElements.Add(svgEle);
                        if (svgParentEle != m_parentSvgEle)
                        {
                            // Determine parent is added.
                            bool bAdd = true;

                            for (int nIdx = 0; nIdx < arrAllSvgEles.Count; nIdx++)
                            {
                                if ((int)arrAllSvgEles[nIdx] == svgParentEle.getInternalId())
                                {
                                    bAdd = false;
                                    break;
                                }
                            }
                            if (bAdd)
                            {
                                arrAllSvgEles.Add(svgParentEle.getInternalId());
                                arrRedoXmlString.Add(svgParentEle.GetXML());

                                arrGroupInternalId.Add(svgParentEle.getInternalId());
                            }
                        }
                        else
                        {
                            arrAllSvgEles.Add(svgEle.getInternalId());
                            arrRedoXmlString.Add(svgEle.GetXML());
                        }
                    }
                }
                else if (svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typeTextureColorPolyline)
                {
                    if (((SVGLib.SvgTextureColorPolyline)svgEle).bRubber)
                    {
                        arrElements.Add(svgEle);
                        if (svgParentEle != m_parentSvgEle)
                        {
                            // Determine parent is added.
                            bool bAdd = true;

                            for (int nIdx = 0; nIdx < arrAllSvgEles.Count; nIdx++)
                            {
                                if ((int)arrAllSvgEles[nIdx] == svgParentEle.getInternalId())
                                {
                                    bAdd = false;
                                    break;
                                }
                            }
                            if (bAdd)
                            {
                                arrAllSvgEles.Add(svgParentEle.getInternalId());
                                arrRedoXmlString.Add(svgParentEle.GetXML());

                                arrGroupInternalId.Add(svgParentEle.getInternalId());
                            }
                        }
                        else
                        {
                            arrAllSvgEles.Add(svgEle.getInternalId());
                            arrRedoXmlString.Add(svgEle.GetXML());
                        }
                    }
                }
                else if (svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typeRedYellowBluePolyline)
                {
                    if (((SVGLib.SvgRedYellowBluePolyline)svgEle).bRubber)
                    {
                        arrElements.Add(svgEle);
                        if (svgParentEle != m_parentSvgEle)
                        {
                            // Determine parent is added.
                            bool bAdd = true;

                            for (int nIdx = 0; nIdx < arrAllSvgEles.Count; nIdx++)
                            {
                                if ((int)arrAllSvgEles[nIdx] == svgParentEle.getInternalId())
                                {
                                    bAdd = false;
                                    break;
                                }
                            }
                            if (bAdd)
                            {
                                arrAllSvgEles.Add(svgParentEle.getInternalId());
                                arrRedoXmlString.Add(svgParentEle.GetXML());

                                arrGroupInternalId.Add(svgParentEle.getInternalId());
                            }
                        }
                        else
                        {
                            arrAllSvgEles.Add(svgEle.getInternalId());
                            arrRedoXmlString.Add(svgEle.GetXML());
                        }
                    }
                }

                // The enumerator advances at the end of the body, and the parentless case advances
                // on its own before continue, so each element is visited once.
                bOK = enumerator.MoveNext();
            }

            // nCount counts flagged elements, not undo entries: two flagged children of one group
            // give nCount 2 but only a single group entry.
            int nCount = arrElements.Count;
            // With nothing flagged, the method returns before touching the document or adding a
            // cancel record.
            if (nCount <= 0)
            {
                return false;
            }
            
            // Break down group
            for (int i = 0; i < arrGroupInternalId.Count; i++)
            {
                // Each recorded parent is replaced by a new group that takes over all of its
                // children, flagged or not. If the lookup by id returns null, that entry is
                // skipped and keeps its old id.
                SVGLib.SvgElement eleGroup = m_svg.GetSvgElement((int)arrGroupInternalId[i]);
                if (eleGroup != null)
                {
                    // The first child is read before the new group is created; the loop below
                    // moves it and every child after it.
                    SVGLib.SvgElement svgChildEle = eleGroup.getChild();
                    // The new group is created under m_parentSvgEle, then unlinked from where
                    // AddGroup put it and linked to the old group with setNext. Its position
                    // therefore follows from the old group's position rather than from AddGroup.
                    SVGLib.SvgElement svgNewGroup = m_svg.AddGroup(m_parentSvgEle);
                    svgNewGroup.unlinkElement();
                    svgNewGroup.setNext(eleGroup);
                    bool bFirstLink = true;
                    SVGLib.SvgElement svgPreEle = null;
                    // The loop always takes the old group's current first child, so it relies on
                    // unlinkElement detaching that child. Otherwise getChild would keep returning
                    // the same element and the loop would not end.
                    while (svgChildEle != null)
                    {
                        svgChildEle.unlinkElement();

                        // The first moved child becomes the new group's child, and each later one
                        // is linked after the previously moved child with setPrevious, so the
                        // children keep their original order.
                        if (bFirstLink)
                        {
                            svgNewGroup.setChild(svgChildEle);
                            svgPreEle = svgChildEle;
                            bFirstLink = false;
                        }
                        else
                        {
                            svgChildEle.setPrevious(svgPreEle);
                            svgPreEle = svgChildEle;
                        }
                        svgChildEle = eleGroup.getChild();
                    }
                    // The child link is cleared explicitly before the old group is deleted, so the
                    // deletion deals with an empty group and not with children that now belong to
                    // the new group.
                    eleGroup.setChild(null);
                    m_svg.DeleteElement((int)arrGroupInternalId[i]);
                    // The list entry now names the replacement group, which the last phase checks
                    // for children. The old group's id and XML stay in arrAllSvgEles and
                    // arrRedoXmlString for the cancel record.
                    arrGroupInternalId[i] = svgNewGroup.getInternalId();
                }
            }

            // Break polyline to be rubbed into the polylines that remain.
            for (int i = 0; i < nCount; i++)
            {
                // Reset for each element so that a parent from the previous iteration is never
                // reused.
                svgParentEle = null;
                svgEle = (SVGLib.SvgElement)arrElements[i];
                if (svgEle != null)
                {
                    SVGLib.SvgElement svgRubbedEle = svgEle;
                    // Only the six polyline kinds are split. This repeats the collection test, so
                    // every entry in arrElements passes it.
                    if (svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typePolygline
                        || svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typeModePolyline
                        || svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typeSolidPolyline
                        || svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typeLinearGradientPolyline
                        || svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typeTextureColorPolyline
                        || svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typeRedYellowBluePolyline)
                    {
                        // For a child of a nested group this is now the replacement group, because
                        // the children were moved there above. New pieces are therefore added to
                        // that group.
                        svgParentEle = svgRubbedEle.getParent();
                        if (svgParentEle != null)
                        {
                            float fXCenter;
                            float fYCenter;
                            float fXRotateCenter;
                            float fYRotateCenter;
                            int nCnt;

                            // Geometry is read through the cast matching the type. The final else
                            // serves mode polylines, the only kind left after the five tests.
                            // Stored points are treated as offsets around the element's center and
                            // are turned into document coordinates below.
                            if (svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typePolygline)
                            {
                                fXCenter = ((SVGLib.SvgPolyline)svgRubbedEle).m_nXCenter;
                                fYCenter = ((SVGLib.SvgPolyline)svgRubbedEle).m_nYCenter;
                                fXRotateCenter = ((SVGLib.SvgPolyline)svgRubbedEle).m_nXRotateCenter;
                                fYRotateCenter = ((SVGLib.SvgPolyline)svgRubbedEle).m_nYRotateCenter;
                                // nCnt is the full length of the point array, so the loop below
                                // sees every stored point, including separators and points above
                                // NodeMark.
                                nCnt = ((SVGLib.SvgPolyline)svgRubbedEle).pointArray.Length;
                            }
                            else if (svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typeSolidPolyline)
                            {
                                fXCenter = ((SVGLib.SvgSolidPolyline)svgRubbedEle).m_nXCenter;
                                fYCenter = ((SVGLib.SvgSolidPolyline)svgRubbedEle).m_nYCenter;
                                fXRotateCenter = ((SVGLib.SvgSolidPolyline)svgRubbedEle).m_nXRotateCenter;
                                fYRotateCenter = ((SVGLib.SvgSolidPolyline)svgRubbedEle).m_nYRotateCenter;
                                nCnt = ((SVGLib.SvgSolidPolyline)svgRubbedEle).pointArray.Length;
                            }
                            else if (svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typeLinearGradientPolyline)
                            {
                                fXCenter = ((SVGLib.SvgLinearGradientPolyline)svgRubbedEle).m_nXCenter;
                                fYCenter = ((SVGLib.SvgLinearGradientPolyline)svgRubbedEle).m_nYCenter;
                                fXRotateCenter = ((SVGLib.SvgLinearGradientPolyline)svgRubbedEle).m_nXRotateCenter;
                                fYRotateCenter = ((SVGLib.SvgLinearGradientPolyline)svgRubbedEle).m_nYRotateCenter;
                                nCnt = ((SVGLib.SvgLinearGradientPolyline)svgRubbedEle).pointArray.Length;
                            }
                            else if (svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typeTextureColorPolyline)
                            {
                                fXCenter = ((SVGLib.SvgTextureColorPolyline)svgRubbedEle).m_nXCenter;
                                fYCenter = ((SVGLib.SvgTextureColorPolyline)svgRubbedEle).m_nYCenter;
                                fXRotateCenter = ((SVGLib.SvgTextureColorPolyline)svgRubbedEle).m_nXRotateCenter;
                                fYRotateCenter = ((SVGLib.SvgTextureColorPolyline)svgRubbedEle).m_nYRotateCenter;
                                nCnt = ((SVGLib.SvgTextureColorPolyline)svgRubbedEle).pointArray.Length;
                            }
                            else if (svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typeRedYellowBluePolyline)
                            {
                                fXCenter = ((SVGLib.SvgRedYellowBluePolyline)svgRubbedEle).m_nXCenter;
                                fYCenter = ((SVGLib.SvgRedYellowBluePolyline)svgRubbedEle).m_nYCenter;
                                fXRotateCenter = ((SVGLib.SvgRedYellowBluePolyline)svgRubbedEle).m_nXRotateCenter;
                                fYRotateCenter = ((SVGLib.SvgRedYellowBluePolyline)svgRubbedEle).m_nYRotateCenter;
                                nCnt = ((SVGLib.SvgRedYellowBluePolyline)svgRubbedEle).pointArray.Length;
                            }
                            else
                            {
                                fXCenter = ((SVGLib.SvgModePolyline)svgRubbedEle).m_nXCenter;
                                fYCenter = ((SVGLib.SvgModePolyline)svgRubbedEle).m_nYCenter;
                                fXRotateCenter = ((SVGLib.SvgModePolyline)svgRubbedEle).m_nXRotateCenter;
                                fYRotateCenter = ((SVGLib.SvgModePolyline)svgRubbedEle).m_nYRotateCenter;
                                nCnt = ((SVGLib.SvgModePolyline)svgRubbedEle).pointArray.Length;
                            }

                            // The angle is in degrees; it is converted to radians where the points
                            // are rotated.
                            float fRotateAngle = svgRubbedEle.m_nRotateAngle;

                            PointF ptf = PointF.Empty;
                            PointF oldptf = PointF.Empty;
                            string strPoints;
                            int nValid, nNew;
                            SVGLib.SvgElement newSvgEle;

                            // strPoints collects the current run as "x,y " pairs and nNew counts
                            // them. newSvgEle remembers the first piece created from this element
                            // and is set only once.
                            strPoints = "";
                            nValid = 0;
                            nNew = 0;
                            newSvgEle = null;
                            // Walks the points once. A point at (0,0) closes the current run, and
                            // a run of at least two points becomes a new element. Whatever run is
                            // still open when the array ends is flushed after the loop.
                            for (int j = 0; j < nCnt; j++)
                            {
                                // Each point is read through the same type dispatch used for the
                                // geometry above.
                                if (svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typePolygline)
                                {
                                    oldptf = ((SVGLib.SvgPolyline)svgRubbedEle).pointArray[j];
                                }
                                else if (svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typeSolidPolyline)
                                {
                                    oldptf = ((SVGLib.SvgSolidPolyline)svgRubbedEle).pointArray[j];
                                }
                                else if (svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typeLinearGradientPolyline)
                                {
                                    oldptf = ((SVGLib.SvgLinearGradientPolyline)svgRubbedEle).pointArray[j];
                                }
                                else if (svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typeTextureColorPolyline)
                                {
                                    oldptf = ((SVGLib.SvgTextureColorPolyline)svgRubbedEle).pointArray[j];
                                }
                                else if (svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typeRedYellowBluePolyline)
                                {
                                    oldptf = ((SVGLib.SvgRedYellowBluePolyline)svgRubbedEle).pointArray[j];
                                }
                                else
                                {
                                    oldptf = ((SVGLib.SvgModePolyline)svgRubbedEle).pointArray[j];
                                    // For a mode polyline, a point whose X is above NodeMark at
                                    // the start of a run is skipped together with the point after
                                    // it: j++ here plus the loop's own j++ moves j on by two. Such
                                    // a point later in a run is kept and appended without being
                                    // transformed.
                                    if (oldptf.X > SVGLib.SvgModePolyline.NodeMark && nNew == 0)
                                    {
                                        j++;
                                        continue;
                                    }
                                }

                                // ptf is a working copy that the transform below changes, while
                                // oldptf keeps the stored value.
                                ptf.X = oldptf.X;
                                ptf.Y = oldptf.Y;
                                // PointF.IsEmpty is true only when both X and Y are 0, so an exact
                                // (0,0) point acts as the run separator and is itself never
                                // written out.
                                if (ptf.IsEmpty)
                                {
                                    // Runs of fewer than two points are dropped, so a single point
                                    // left between two separators produces no element.
                                    if (nNew >= 2)
                                    {
                                        if (svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typeModePolyline)
                                        {
                                            // When the point two places before the separator is
                                            // below NodeMark, the piece is closed with two extra
                                            // points. The scan below finds the first point, from
                                            // the separator on, whose X is not below NodeMark, and
                                            // appends that point followed by the point at j - 2,
                                            // both as stored and with two decimals. For example,
                                            // with the separator at index 5 and the first such
                                            // point at index 8, the run ends with point 8 and then
                                            // point 3. nNew >= 2 ensures j - 2 is not negative.
                                            if (((SVGLib.SvgModePolyline)svgRubbedEle).pointArray[j - 2].X < SVGLib.SvgModePolyline.NodeMark)
                                            {
                                                int m = j;
                                                try
                                                {
                                                    // The loop has an empty body and only advances m; it
                                                    // stops at the first point not below NodeMark or at
                                                    // nCnt.
                                                    for (m = j; (m < nCnt && ((SVGLib.SvgModePolyline)svgRubbedEle).pointArray[m].X < SVGLib.SvgModePolyline.NodeMark); m++)
                                                    {
                                                    }

                                                    // If the scan reaches nCnt without finding such a
                                                    // point, nothing is appended and the run stays as
                                                    // built.
                                                    if (m < nCnt)
                                                    {
                                                        string strTemp;
                                                        strTemp = strPoints + ((SVGLib.SvgModePolyline)svgRubbedEle).pointArray[m].X.ToString("f2", MainForm.localFormatProvider) +
                                                            "," + ((SVGLib.SvgModePolyline)svgRubbedEle).pointArray[m].Y.ToString("f2", MainForm.localFormatProvider) + " ";
                                                        strTemp += ((SVGLib.SvgModePolyline)svgRubbedEle).pointArray[j - 2].X.ToString("f2", MainForm.localFormatProvider) +
                                                           "," + ((SVGLib.SvgModePolyline)svgRubbedEle).pointArray[j - 2].Y.ToString("f2", MainForm.localFormatProvider) + " ";
                                                        strPoints = strTemp;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    // Any exception while scanning or formatting is
                                                    // shown in a message box with m, j and the point
                                                    // count. Because strPoints is assigned only after
                                                    // strTemp is complete, the piece is then built from
                                                    // the run as it stood.
                                                    MessageBox.Show("rubber m=" + m + " i=" + j + " " + ((SVGLib.SvgModePolyline)svgRubbedEle).pointArray.Length);
                                                }
                                            }

                                            // If points is empty, don't create a new svgEle to prevent crash on save data to dataserver.
                                            strPoints = strPoints.Trim();
                                            // A piece is created only from a non-empty point
                                            // string, after the trailing space has been trimmed.
                                            if (strPoints.Length > 0)
                                            {
                                                SVGLib.SvgModePolyline svgNewEle;
                                                // The first piece of this element is created with
                                                // the flagged element as the second argument. Every
                                                // later piece passes that first piece instead, since
                                                // newSvgEle is never updated after it is set.
                                                if (newSvgEle == null)
                                                {
                                                    svgNewEle = m_svg.AddModePolyline(svgParentEle, svgRubbedEle);
                                                    newSvgEle = svgNewEle;
                                                }
                                                else
                                                {
                                                    svgNewEle = m_svg.AddModePolyline(svgParentEle, newSvgEle);
                                                }
                                                // A null result from the factory is skipped: no
                                                // points are set and nothing is recorded, but the
                                                // run is still reset below.
                                                if (svgNewEle != null)
                                                {
                                                    // Points are assigned first, the style is copied
                                                    // next, and FinishEleAttr is called last, after all
                                                    // attributes are set.
                                                    svgNewEle.Points = strPoints;

                                                    // Stroke opacity is copied through both the
                                                    // StrokeOpacity property and the m_nStrokeOpacity
                                                    // field, followed by stroke, width and fill, so each
                                                    // piece takes its look from the element it came
                                                    // from.
                                                    svgNewEle.StrokeOpacity = ((SVGLib.SvgModePolyline)svgRubbedEle).StrokeOpacity;
                                                    svgNewEle.m_nStrokeOpacity = ((SVGLib.SvgModePolyline)svgRubbedEle).m_nStrokeOpacity;

                                                    svgNewEle.Stroke = ((SVGLib.SvgModePolyline)svgRubbedEle).Stroke;
                                                    svgNewEle.StrokeWidth = ((SVGLib.SvgModePolyline)svgRubbedEle).StrokeWidth;
                                                    svgNewEle.Fill = ((SVGLib.SvgModePolyline)svgRubbedEle).Fill;

                                                    svgNewEle.FinishEleAttr();

                                                    // Only pieces placed directly under m_parentSvgEle
                                                    // are listed for the cancel record. Pieces inside a
                                                    // rebuilt group are covered by that group's id,
                                                    // which is added in the last phase.
                                                    if (svgParentEle == m_parentSvgEle)
                                                    {
                                                        arrRedoSvgEleInternalId.Add(svgNewEle.getInternalId());
                                                    }

                                                    nValid++;
                                                }
                                            }
                                        }
                                        else if (svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typeSolidPolyline)
                                        {
                                            // If points is empty, don't create a new svgEle to prevent crash on save data to dataserver.
                                            strPoints = strPoints.Trim();
                                            // Solid polylines, and the SvgLinearGradientPolyline,
                                            // SvgTextureColorPolyline and SvgRedYellowBluePolyline
                                            // branches below, build their pieces the same way the
                                            // mode branch does. They never add the two extra
                                            // closing points, which only mode polylines get.
                                            if (strPoints.Length > 0)
                                            {
                                                SVGLib.SvgSolidPolyline svgNewEle;
                                                if (newSvgEle == null)
                                                {
                                                    svgNewEle = m_svg.AddSolidPolyline(svgParentEle, svgRubbedEle);
                                                    newSvgEle = svgNewEle;
                                                }
                                                else
                                                {
                                                    svgNewEle = m_svg.AddSolidPolyline(svgParentEle, newSvgEle);
                                                }
                                                if (svgNewEle != null)
                                                {
                                                    svgNewEle.Points = strPoints;

                                                    svgNewEle.StrokeOpacity = ((SVGLib.SvgSolidPolyline)svgRubbedEle).StrokeOpacity;
                                                    svgNewEle.m_nStrokeOpacity = ((SVGLib.SvgSolidPolyline)svgRubbedEle).m_nStrokeOpacity;

                                                    svgNewEle.Stroke = ((SVGLib.SvgSolidPolyline)svgRubbedEle).Stroke;
                                                    svgNewEle.StrokeWidth = ((SVGLib.SvgSolidPolyline)svgRubbedEle).StrokeWidth;
                                                    svgNewEle.Fill = ((SVGLib.SvgSolidPolyline)svgRubbedEle).Fill;

                                                    svgNewEle.FinishEleAttr();

                                                    if (svgParentEle == m_parentSvgEle)
                                                    {
                                                        arrRedoSvgEleInternalId.Add(svgNewEle.getInternalId());
                                                    }

                                                    nValid++;
                                                }
                                            }
                                        }
                                        else if (svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typeLinearGradientPolyline)
                                        {
                                            // If points is empty, don't create a new svgEle to prevent crash on save data to dataserver.
                                            strPoints = strPoints.Trim();
                                            if (strPoints.Length > 0)
                                            {
                                                SVGLib.SvgLinearGradientPolyline svgNewEle;
                                                if (newSvgEle == null)
                                                {
                                                    svgNewEle = m_svg.AddLinearGradientPolyline(svgParentEle, svgRubbedEle);
                                                    newSvgEle = svgNewEle;
                                                }
                                                else
                                                {
                                                    svgNewEle = m_svg.AddLinearGradientPolyline(svgParentEle, newSvgEle);
                                                }
                                                if (svgNewEle != null)
                                                {
                                                    svgNewEle.Points = strPoints;

                                                    svgNewEle.StrokeOpacity = ((SVGLib.SvgLinearGradientPolyline)svgRubbedEle).StrokeOpacity;
                                                    svgNewEle.m_nStrokeOpacity = ((SVGLib.SvgLinearGradientPolyline)svgRubbedEle).m_nStrokeOpacity;

                                                    svgNewEle.Stroke = ((SVGLib.SvgLinearGradientPolyline)svgRubbedEle).Stroke;
                                                    svgNewEle.StrokeWidth = ((SVGLib.SvgLinearGradientPolyline)svgRubbedEle).StrokeWidth;
                                                    svgNewEle.Fill = ((SVGLib.SvgLinearGradientPolyline)svgRubbedEle).Fill;

                                                    svgNewEle.FinishEleAttr();

                                                    if (svgParentEle == m_parentSvgEle)
                                                    {
                                                        arrRedoSvgEleInternalId.Add(svgNewEle.getInternalId());
                                                    }

                                                    nValid++;
                                                }
                                            }
                                        }
                                        else if (svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typeTextureColorPolyline)
                                        {
                                            // If points is empty, don't create a new svgEle to prevent crash on save data to dataserver.
                                            strPoints = strPoints.Trim();
                                            if (strPoints.Length > 0)
                                            {
                                                SVGLib.SvgTextureColorPolyline svgNewEle;
                                                if (newSvgEle == null)
                                                {
                                                    svgNewEle = m_svg.AddTextureColorPolyline(svgParentEle, svgRubbedEle);
                                                    newSvgEle = svgNewEle;
                                                }
                                                else
                                                {
                                                    svgNewEle = m_svg.AddTextureColorPolyline(svgParentEle, newSvgEle);
                                                }
                                                if (svgNewEle != null)
                                                {
                                                    svgNewEle.Points = strPoints;

                                                    svgNewEle.StrokeOpacity = ((SVGLib.SvgTextureColorPolyline)svgRubbedEle).StrokeOpacity;
                                                    svgNewEle.m_nStrokeOpacity = ((SVGLib.SvgTextureColorPolyline)svgRubbedEle).m_nStrokeOpacity;

                                                    svgNewEle.Stroke = ((SVGLib.SvgTextureColorPolyline)svgRubbedEle).Stroke;
                                                    svgNewEle.StrokeWidth = ((SVGLib.SvgTextureColorPolyline)svgRubbedEle).StrokeWidth;
                                                    svgNewEle.Fill = ((SVGLib.SvgTextureColorPolyline)svgRubbedEle).Fill;

                                                    svgNewEle.FinishEleAttr();

                                                    if (svgParentEle == m_parentSvgEle)
                                                    {
                                                        arrRedoSvgEleInternalId.Add(svgNewEle.getInternalId());
                                                    }

                                                    nValid++;
                                                }
                                            }
                                        }
                                        else if (svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typeRedYellowBluePolyline)
                                        {
                                            // If points is empty, don't create a new svgEle to prevent crash on save data to dataserver.
                                            strPoints = strPoints.Trim();
                                            if (strPoints.Length > 0)
                                            {
                                                SVGLib.SvgRedYellowBluePolyline svgNewEle;
                                                if (newSvgEle == null)
                                                {
                                                    svgNewEle = m_svg.AddRedYellowBluePolyline(svgParentEle, svgRubbedEle);
                                                    newSvgEle = svgNewEle;
                                                }
                                                else
                                                {
                                                    svgNewEle = m_svg.AddRedYellowBluePolyline(svgParentEle, newSvgEle);
                                                }
                                                if (svgNewEle != null)
                                                {
                                                    svgNewEle.Points = strPoints;

                                                    svgNewEle.StrokeOpacity = ((SVGLib.SvgRedYellowBluePolyline)svgRubbedEle).StrokeOpacity;
                                                    svgNewEle.m_nStrokeOpacity = ((SVGLib.SvgRedYellowBluePolyline)svgRubbedEle).m_nStrokeOpacity;

                                                    svgNewEle.Stroke = ((SVGLib.SvgRedYellowBluePolyline)svgRubbedEle).Stroke;
                                                    svgNewEle.StrokeWidth = ((SVGLib.SvgRedYellowBluePolyline)svgRubbedEle).StrokeWidth;
                                                    svgNewEle.Fill = ((SVGLib.SvgRedYellowBluePolyline)svgRubbedEle).Fill;

                                                    svgNewEle.FinishEleAttr();

                                                    if (svgParentEle == m_parentSvgEle)
                                                    {
                                                        arrRedoSvgEleInternalId.Add(svgNewEle.getInternalId());
                                                    }

                                                    nValid++;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // If points is empty, don't create a new svgEle to prevent crash on save data to dataserver.
                                            strPoints = strPoints.Trim();
                                            // Plain polylines reach this final else, since mode
                                            // polylines and the other four kinds have their own
                                            // branches.
                                            if (strPoints.Length > 0)
                                            {
                                                SVGLib.SvgPolyline svgNewEle;
                                                if (newSvgEle == null)
                                                {
                                                    svgNewEle = m_svg.AddPolyline(svgParentEle, svgRubbedEle);
                                                    newSvgEle = svgNewEle;
                                                }
                                                else
                                                {
                                                    svgNewEle = m_svg.AddPolyline(svgParentEle, newSvgEle);
                                                }
                                                if (svgNewEle != null)
                                                {
                                                    svgNewEle.Points = strPoints;

                                                    svgNewEle.StrokeOpacity = ((SVGLib.SvgPolyline)svgRubbedEle).StrokeOpacity;
                                                    svgNewEle.m_nStrokeOpacity = ((SVGLib.SvgPolyline)svgRubbedEle).m_nStrokeOpacity;

                                                    svgNewEle.Stroke = ((SVGLib.SvgPolyline)svgRubbedEle).Stroke;
                                                    svgNewEle.StrokeWidth = ((SVGLib.SvgPolyline)svgRubbedEle).StrokeWidth;
                                                    svgNewEle.Fill = ((SVGLib.SvgPolyline)svgRubbedEle).Fill;

                                                    svgNewEle.FinishEleAttr();

                                                    if (svgParentEle == m_parentSvgEle)
                                                    {
                                                        arrRedoSvgEleInternalId.Add(svgNewEle.getInternalId());
                                                    }

                                                    nValid++;
                                                }
                                            }
                                        }
                                    }

                                    // The run is reset whether or not a piece was made, and
                                    // continue keeps the (0,0) point out of the next run.
                                    strPoints = "";
                                    nNew = 0;

                                    continue;
                                }

                                // Ordinary points are mapped to document coordinates: shifted by
                                // the center minus the rotation center, rotated by the angle about
                                // the origin, then moved by the rotation center. For example, with
                                // center (50,40), rotation center (50,40) and angle 90, the stored
                                // point (10,0) becomes (0,10) after rotation and (50,50) in the
                                // end. With angle 0 any point simply moves by the center, so
                                // (10,0) becomes (60,40). Points not below NodeMark skip this step
                                // and are written unchanged.
                                if (ptf.X < SVGLib.SvgModePolyline.NodeMark)
                                {
                                    ptf.X += fXCenter - fXRotateCenter;
                                    ptf.Y += fYCenter - fYRotateCenter;

                                    double tx = ptf.X * Math.Cos(fRotateAngle * System.Math.PI / 180) - ptf.Y * System.Math.Sin(fRotateAngle * System.Math.PI / 180);
                                    double ty = ptf.Y * Math.Cos(fRotateAngle * System.Math.PI / 180) + ptf.X * System.Math.Sin(fRotateAngle * System.Math.PI / 180);

                                    ptf.X = (float)tx + fXRotateCenter;
                                    ptf.Y = (float)ty + fYRotateCenter;
                                }

                                // These coordinates use the default float format under
                                // MainForm.localFormatProvider, while the two points appended at a
                                // separator use two decimals.
                                strPoints += ptf.X.ToString(MainForm.localFormatProvider) + "," + ptf.Y.ToString(MainForm.localFormatProvider) + " ";
                                nNew++;

                            }

                            // Flushes the run still open after the last point, using the same
                            // piece construction as at a separator.
                            if (nNew >= 2)
                            {
                                // At the end a mode polyline needs at least four points. With only
                                // two or three, none of the following branches matches a mode
                                // polyline, so that last run is dropped. The other kinds need only
                                // two.
                                if (svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typeModePolyline && nNew >= 4)
                                {
                                    // If points is empty, don't create a new svgEle to prevent crash on save data to dataserver.
                                    strPoints = strPoints.Trim();
                                    if (strPoints.Length > 0)
                                    {
                                        SVGLib.SvgModePolyline svgNewEle;
                                        if (newSvgEle == null)
                                        {
                                            svgNewEle = m_svg.AddModePolyline(svgParentEle, svgRubbedEle);
                                            newSvgEle = svgNewEle;
                                        }
                                        else
                                        {
                                            svgNewEle = m_svg.AddModePolyline(svgParentEle, newSvgEle);
                                        }
                                        if (svgNewEle != null)
                                        {
                                            // The trimmed run goes in as built; for example, four
                                            // points give "x1,y1 x2,y2 x3,y3 x4,y4".
                                            svgNewEle.Points = strPoints;

                                            svgNewEle.StrokeOpacity = ((SVGLib.SvgModePolyline)svgRubbedEle).StrokeOpacity;
                                            svgNewEle.m_nStrokeOpacity = ((SVGLib.SvgModePolyline)svgRubbedEle).m_nStrokeOpacity;

                                            svgNewEle.Stroke = ((SVGLib.SvgModePolyline)svgRubbedEle).Stroke;
                                            svgNewEle.StrokeWidth = ((SVGLib.SvgModePolyline)svgRubbedEle).StrokeWidth;
                                            svgNewEle.Fill = ((SVGLib.SvgModePolyline)svgRubbedEle).Fill;

                                            svgNewEle.FinishEleAttr();

                                            if (svgParentEle == m_parentSvgEle)
                                            {
                                                arrRedoSvgEleInternalId.Add(svgNewEle.getInternalId());
                                            }

                                            nValid++;
                                        }
                                    }
                                }
                                else if (svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typePolygline)
                                {
                                    // If points is empty, don't create a new svgEle to prevent crash on save data to dataserver.
                                    strPoints = strPoints.Trim();
                                    // Plain polylines come second in this chain, unlike at a
                                    // separator where they fall to the final else. The
                                    // construction is the same either way.
                                    if (strPoints.Length > 0)
                                    {
                                        SVGLib.SvgPolyline svgNewEle;
                                        if (newSvgEle == null)
                                        {
                                            svgNewEle = m_svg.AddPolyline(svgParentEle, svgRubbedEle);
                                            newSvgEle = svgNewEle;
                                        }
                                        else
                                        {
                                            svgNewEle = m_svg.AddPolyline(svgParentEle, newSvgEle);
                                        }
                                        if (svgNewEle != null)
                                        {
                                            svgNewEle.Points = strPoints;

                                            svgNewEle.StrokeOpacity = ((SVGLib.SvgPolyline)svgRubbedEle).StrokeOpacity;
                                            svgNewEle.m_nStrokeOpacity = ((SVGLib.SvgPolyline)svgRubbedEle).m_nStrokeOpacity;

                                            svgNewEle.Stroke = ((SVGLib.SvgPolyline)svgRubbedEle).Stroke;
                                            svgNewEle.StrokeWidth = ((SVGLib.SvgPolyline)svgRubbedEle).StrokeWidth;
                                            svgNewEle.Fill = ((SVGLib.SvgPolyline)svgRubbedEle).Fill;

                                            svgNewEle.FinishEleAttr();

                                            if (svgParentEle == m_parentSvgEle)
                                            {
                                                arrRedoSvgEleInternalId.Add(svgNewEle.getInternalId());
                                            }

                                            nValid++;
                                        }
                                    }
                                }
                                else if (svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typeSolidPolyline)
                                {
                                    // If points is empty, don't create a new svgEle to prevent crash on save data to dataserver.
                                    strPoints = strPoints.Trim();
                                    if (strPoints.Length > 0)
                                    {
                                        SVGLib.SvgSolidPolyline svgNewEle;
                                        if (newSvgEle == null)
                                        {
                                            svgNewEle = m_svg.AddSolidPolyline(svgParentEle, svgRubbedEle);
                                            newSvgEle = svgNewEle;
                                        }
                                        else
                                        {
                                            svgNewEle = m_svg.AddSolidPolyline(svgParentEle, newSvgEle);
                                        }
                                        if (svgNewEle != null)
                                        {
                                            svgNewEle.Points = strPoints;

                                            svgNewEle.StrokeOpacity = ((SVGLib.SvgSolidPolyline)svgRubbedEle).StrokeOpacity;
                                            svgNewEle.m_nStrokeOpacity = ((SVGLib.SvgSolidPolyline)svgRubbedEle).m_nStrokeOpacity;

                                            svgNewEle.Stroke = ((SVGLib.SvgSolidPolyline)svgRubbedEle).Stroke;
                                            svgNewEle.StrokeWidth = ((SVGLib.SvgSolidPolyline)svgRubbedEle).StrokeWidth;
                                            svgNewEle.Fill = ((SVGLib.SvgSolidPolyline)svgRubbedEle).Fill;

                                            svgNewEle.FinishEleAttr();

                                            if (svgParentEle == m_parentSvgEle)
                                            {
                                                arrRedoSvgEleInternalId.Add(svgNewEle.getInternalId());
                                            }

                                            nValid++;
                                        }
                                    }
                                }
                                else if (svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typeLinearGradientPolyline)
                                {
                                    // If points is empty, don't create a new svgEle to prevent crash on save data to dataserver.
                                    strPoints = strPoints.Trim();
                                    if (strPoints.Length > 0)
                                    {
                                        SVGLib.SvgLinearGradientPolyline svgNewEle;
                                        if (newSvgEle == null)
                                        {
                                            svgNewEle = m_svg.AddLinearGradientPolyline(svgParentEle, svgRubbedEle);
                                            newSvgEle = svgNewEle;
                                        }
                                        else
                                        {
                                            svgNewEle = m_svg.AddLinearGradientPolyline(svgParentEle, newSvgEle);
                                        }
                                        if (svgNewEle != null)
                                        {
                                            svgNewEle.Points = strPoints;

                                            svgNewEle.StrokeOpacity = ((SVGLib.SvgLinearGradientPolyline)svgRubbedEle).StrokeOpacity;
                                            svgNewEle.m_nStrokeOpacity = ((SVGLib.SvgLinearGradientPolyline)svgRubbedEle).m_nStrokeOpacity;

                                            svgNewEle.Stroke = ((SVGLib.SvgLinearGradientPolyline)svgRubbedEle).Stroke;
                                            svgNewEle.StrokeWidth = ((SVGLib.SvgLinearGradientPolyline)svgRubbedEle).StrokeWidth;
                                            svgNewEle.Fill = ((SVGLib.SvgLinearGradientPolyline)svgRubbedEle).Fill;

                                            svgNewEle.FinishEleAttr();

                                            if (svgParentEle == m_parentSvgEle)
                                            {
                                                arrRedoSvgEleInternalId.Add(svgNewEle.getInternalId());
                                            }

                                            nValid++;
                                        }
                                    }
                                }
                                else if (svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typeTextureColorPolyline)
                                {
                                    // If points is empty, don't create a new svgEle to prevent crash on save data to dataserver.
                                    strPoints = strPoints.Trim();
                                    if (strPoints.Length > 0)
                                    {
                                        SVGLib.SvgTextureColorPolyline svgNewEle;
                                        if (newSvgEle == null)
                                        {
                                            svgNewEle = m_svg.AddTextureColorPolyline(svgParentEle, svgRubbedEle);
                                            newSvgEle = svgNewEle;
                                        }
                                        else
                                        {
                                            svgNewEle = m_svg.AddTextureColorPolyline(svgParentEle, newSvgEle);
                                        }
                                        if (svgNewEle != null)
                                        {
                                            svgNewEle.Points = strPoints;

                                            svgNewEle.StrokeOpacity = ((SVGLib.SvgTextureColorPolyline)svgRubbedEle).StrokeOpacity;
                                            svgNewEle.m_nStrokeOpacity = ((SVGLib.SvgTextureColorPolyline)svgRubbedEle).m_nStrokeOpacity;

                                            svgNewEle.Stroke = ((SVGLib.SvgTextureColorPolyline)svgRubbedEle).Stroke;
                                            svgNewEle.StrokeWidth = ((SVGLib.SvgTextureColorPolyline)svgRubbedEle).StrokeWidth;
                                            svgNewEle.Fill = ((SVGLib.SvgTextureColorPolyline)svgRubbedEle).Fill;

                                            svgNewEle.FinishEleAttr();

                                            if (svgParentEle == m_parentSvgEle)
                                            {
                                                arrRedoSvgEleInternalId.Add(svgNewEle.getInternalId());
                                            }

                                            nValid++;
                                        }
                                    }
                                }
                                else if (svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typeRedYellowBluePolyline)
                                {
                                    // If points is empty, don't create a new svgEle to prevent crash on save data to dataserver.
                                    strPoints = strPoints.Trim();
                                    if (strPoints.Length > 0)
                                    {
                                        SVGLib.SvgRedYellowBluePolyline svgNewEle;
                                        if (newSvgEle == null)
                                        {
                                            svgNewEle = m_svg.AddRedYellowBluePolyline(svgParentEle, svgRubbedEle);
                                            newSvgEle = svgNewEle;
                                        }
                                        else
                                        {
                                            svgNewEle = m_svg.AddRedYellowBluePolyline(svgParentEle, newSvgEle);
                                        }
                                        if (svgNewEle != null)
                                        {
                                            svgNewEle.Points = strPoints;

                                            svgNewEle.StrokeOpacity = ((SVGLib.SvgRedYellowBluePolyline)svgRubbedEle).StrokeOpacity;
                                            svgNewEle.m_nStrokeOpacity = ((SVGLib.SvgRedYellowBluePolyline)svgRubbedEle).m_nStrokeOpacity;

                                            svgNewEle.Stroke = ((SVGLib.SvgRedYellowBluePolyline)svgRubbedEle).Stroke;
                                            svgNewEle.StrokeWidth = ((SVGLib.SvgRedYellowBluePolyline)svgRubbedEle).StrokeWidth;
                                            svgNewEle.Fill = ((SVGLib.SvgRedYellowBluePolyline)svgRubbedEle).Fill;

                                            svgNewEle.FinishEleAttr();

                                            if (svgParentEle == m_parentSvgEle)
                                            {
                                                arrRedoSvgEleInternalId.Add(svgNewEle.getInternalId());
                                            }

                                            nValid++;
                                        }
                                    }
                                }
                                // Reset after the flush; the next element sets these values again
                                // before its own loop.
                                strPoints = "";
                                nNew = 0;
                            }

                            // The original is deleted only after all of its pieces exist, since
                            // the first piece was created with it as the second argument. It is
                            // deleted even when no piece was made, so a polyline with no run of
                            // two points simply disappears.
                            m_svg.DeleteElement(svgRubbedEle);
                        }
                    }
                }
            }

            // Delete new group with no children, prepare svgEle to redo rubber element.
            for (int i = 0; i < arrGroupInternalId.Count; i++)
            {
                // Rebuilt groups are looked up by their new ids. A group whose children were all
                // flagged and left no pieces now has no child and is removed.
                SVGLib.SvgElement newGroup = m_svg.GetSvgElement((int)arrGroupInternalId[i]);
                if (newGroup != null)
                {
                    if (newGroup.getChild() == null)
                    {
                        // Deleting the empty group here keeps it out of the cancel record, which
                        // lists only groups that still have children.
                        m_svg.DeleteElement(newGroup);
                    }
                    else
                    {
                        // A group that keeps children is cast to SvgGroup, which assumes AddGroup
                        // returned that type. GetBoundingRect is called on it with its result
                        // unused, and its id is added to the list of new elements.
                        SVGLib.SvgGroup eleGroup = (SVGLib.SvgGroup)newGroup;
                        eleGroup.GetBoundingRect();
                        arrRedoSvgEleInternalId.Add(newGroup.getInternalId());                        
                    }
                }
            }

            // Update to Erase Cancel List.
            AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleRubber, m_nSvgIndex, arrRedoSvgEleInternalId, arrAllSvgEles, arrRedoXmlString);

            // The cancel record added just before this, of type _SvgEleRubber for m_nSvgIndex,
            // pairs the ids and XML from before the edit with the ids of the new top-level pieces
            // and the surviving groups.
            return true;
        }
    }
}

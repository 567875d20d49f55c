/*
 * Erases, stretches, rotates, draws, hit-tests, selects, groups and ungroups the elements of the
 * current page m_svg. Each page has a bottom group and a top group; the drawing, search and
 * selection methods walk only their direct children in sibling order, and the last child is drawn
 * last, so it is treated as topmost. Erasing takes two steps: ProcessRubber runs for each rubber
 * position, blanking points and setting bRubber on the lines it touches, and ProcessRubberEnd then
 * splits every marked line into its surviving pieces and records one undo entry. Selection lives
 * both in each element's m_bSelected flag and in the tracePanel's four per-pen id lists
 * m_lstSelSvgID, and several methods update both.
 */
using System;
using System.Collections;
using System.Drawing;
using SVGLib;

namespace TraceBook
{
	public partial class TraceBookDoc
	{
		/// <summary>
		/// Splits every erased polyline into new polylines and records the change for undo
		/// </summary>
		public bool ProcessRubberEnd()
		{
			// Old ids and old XML are filled in step, one entry per touched group or per touched
			// top-level line. New ids collect the pieces and rebuilt groups that replace them, for
			// the undo record.
			ArrayList lstOldIds = new ArrayList();
			ArrayList lstOldXml = new ArrayList();
			ArrayList lstNewIds = new ArrayList();
			// Ids of the groups that hold erased lines; later these ids are swapped for the ids of
			// the rebuilt groups.
			ArrayList lstGroupIds = new ArrayList();
			ArrayList lstRubbedLines = new ArrayList();

			// The scan walks the whole element table, not only the top group, so lines nested
			// inside groups are found too.
			IDictionaryEnumerator enumerator = m_svg.m_elements.GetEnumerator();
			if (enumerator == null)
			{
				return false;
			}

			while (enumerator.MoveNext())
			{
				SvgElement ele = (SvgElement)enumerator.Value;
				SvgElement parent = ele.getParent();
				// An element with no parent cannot be split in place, because each new piece must
				// be added to a parent.
				if (parent == null)
				{
					continue;
				}
				if (ele.getElementType() == SvgElement.SvgElementType.typePolygline && ((SvgPolyline)ele).bRubber)
				{
					lstRubbedLines.Add(ele);
					// A line inside a group is undone through its whole group, so the group's XML
					// is saved once, however many of its lines were erased.
					if (parent != m_parentSvgEle)
					{
						bool bNewGroup = true;
						for (int i = 0; i < lstOldIds.Count; i++)
						{
							if ((int)lstOldIds[i] == parent.getInternalId())
							{
								bNewGroup = false;
								break;
							}
						}
						if (bNewGroup)
						{
							lstOldIds.Add(parent.getInternalId());
							lstOldXml.Add(parent.GetXML());
							lstGroupIds.Add(parent.getInternalId());
						}
					}
					else
					{
						// A top-level line is saved on its own.
						lstOldIds.Add(ele.getInternalId());
						lstOldXml.Add(ele.GetXML());
					}
				}
			}

			int nLineCount = lstRubbedLines.Count;
			// With no marked line there is nothing to record, and no undo entry is added.
			if (nLineCount <= 0)
			{
				return false;
			}

			// move the children of every touched group into a new group
			for (int i = 0; i < lstGroupIds.Count; i++)
			{
				// Each touched group is rebuilt as a new group holding the same children. The undo
				// record can then list the old group under the old ids and the new group under the
				// new ids.
				SvgElement oldGroup = m_svg.GetSvgElement((int)lstGroupIds[i]);
				if (oldGroup == null)
				{
					continue;
				}
				SvgElement child = oldGroup.getChild();
				SvgElement newGroup = m_svg.AddGroup(m_parentSvgEle);
				// The new group is unlinked from where AddGroup put it and relinked by setNext to
				// the old group, so its place follows the old group instead.
				newGroup.unlinkElement();
				newGroup.setNext(oldGroup);
				bool bFirst = true;
				SvgElement prevChild = null;
				while (child != null)
				{
					// Unlinking takes the child out of the old group, which is why the loop
					// fetches oldGroup.getChild() again each time instead of following getNext.
					child.unlinkElement();
					if (bFirst)
					{
						newGroup.setChild(child);
						prevChild = child;
						bFirst = false;
					}
					else
					{
						// The first child becomes the new group's child; each later one is linked
						// after the previous one, so the order is kept.
						child.setPrevious(prevChild);
						prevChild = child;
					}
					child = oldGroup.getChild();
				}
				// The old group's child link is cleared before the group is deleted, so the
				// deleted group keeps no link to the moved children.
				oldGroup.setChild(null);
				m_svg.DeleteElement((int)lstGroupIds[i]);
				// Stores the new id in place of the old one so the final pass over lstGroupIds
				// finds the rebuilt group.
				lstGroupIds[i] = newGroup.getInternalId();
			}

			for (int i = 0; i < nLineCount; i++)
			{
				SvgElement ele = (SvgElement)lstRubbedLines[i];
				// The line objects collected above are reused; their parent is read again here
				// because lines in touched groups now sit in the rebuilt group.
				if (ele == null || ele.getElementType() != SvgElement.SvgElementType.typePolygline)
				{
					continue;
				}
				SvgElement parent = ele.getParent();
				if (parent == null)
				{
					continue;
				}

				SvgPolyline line = (SvgPolyline)ele;
				SvgBasicShape srcShape = line;
				// pointArray holds points relative to the element's centre; adding the centre
				// turns each point back into document coordinates for the Points string.
				float fXCenter = ele.m_nXCenter;
				float fYCenter = ele.m_nYCenter;
				PointF ptCur = PointF.Empty;
				string sPoints = "";
				int nPointNum = 0;
				int nPointCount = line.pointArray.Length;
				SvgElement firstNewLine = null;

				for (int k = 0; k < nPointCount; k++)
				{
					PointF ptSrc = line.pointArray[k];
					ptCur.X = ptSrc.X;
					ptCur.Y = ptSrc.Y;
					// An empty point is one ProcessRubber blanked. Example: points A, B, empty, C,
					// D, E, empty, F give the pieces "A B" and "C D E"; F alone is dropped, since
					// a piece needs at least two points.
					if (ptCur.IsEmpty)
					{
						// an erased point ends the current piece
						if (nPointNum >= 2)
						{
							sPoints = sPoints.Trim();
							if (sPoints.Length > 0)
							{
								SvgPolyline newLine;
								if (firstNewLine == null)
								{
									// The first piece is added with the original line as its
									// reference and each later piece with the first piece, so all
									// pieces are placed where the original line stood.
									newLine = m_svg.AddPolyline(parent, ele);
									firstNewLine = newLine;
								}
								else
								{
									newLine = m_svg.AddPolyline(parent, firstNewLine);
								}
								if (newLine != null)
								{
									SvgBasicShape newShape = newLine;
									// Each piece takes the source line's stroke, opacity, width
									// and fill, so the erased line keeps its look.
									newLine.Points = sPoints;
									newShape.StrokeOpacity = srcShape.StrokeOpacity;
									newShape.m_nStrokeOpacity = srcShape.m_nStrokeOpacity;
									newShape.Stroke = srcShape.Stroke;
									newShape.StrokeWidth = srcShape.StrokeWidth;
									newShape.Fill = srcShape.Fill;
									((SvgElement)newLine).FinishEleAttr();
									// Only pieces directly under the page's parent element get
									// their own undo id; pieces inside a group are covered by that
									// group's id, added in the final pass.
									if (parent == m_parentSvgEle)
									{
										lstNewIds.Add(((SvgElement)newLine).getInternalId());
									}
								}
							}
						}
						sPoints = "";
						nPointNum = 0;
					}
					else
					{
						ptCur.X += fXCenter;
						ptCur.Y += fYCenter;
						// Each point is written as "x,y " with MainForm.localFormatProvider; the
						// trailing space is trimmed before the string is used.
						sPoints = sPoints + ptCur.X.ToString(MainForm.localFormatProvider) + "," + ptCur.Y.ToString(MainForm.localFormatProvider) + " ";
						nPointNum++;
					}
				}

				// Emits the last piece, the one after the final erased point, under the same
				// two-point rule.
				if (nPointNum >= 2)
				{
					sPoints = sPoints.Trim();
					if (sPoints.Length > 0)
					{
						SvgPolyline newLine;
						if (firstNewLine == null)
						{
							newLine = m_svg.AddPolyline(parent, ele);
							firstNewLine = newLine;
						}
						else
						{
							newLine = m_svg.AddPolyline(parent, firstNewLine);
						}
						if (newLine != null)
						{
							SvgBasicShape newShape = newLine;
							newLine.Points = sPoints;
							newShape.StrokeOpacity = srcShape.StrokeOpacity;
							newShape.m_nStrokeOpacity = srcShape.m_nStrokeOpacity;
							newShape.Stroke = srcShape.Stroke;
							newShape.StrokeWidth = srcShape.StrokeWidth;
							newShape.Fill = srcShape.Fill;
							((SvgElement)newLine).FinishEleAttr();
							if (parent == m_parentSvgEle)
							{
								lstNewIds.Add(((SvgElement)newLine).getInternalId());
							}
						}
					}
					sPoints = "";
					nPointNum = 0;
				}
				// The original line is deleted only after its pieces exist, because they were
				// placed relative to it.
				m_svg.DeleteElement(ele);
			}

			for (int i = 0; i < lstGroupIds.Count; i++)
			{
				SvgElement group = m_svg.GetSvgElement((int)lstGroupIds[i]);
				if (group == null)
				{
					continue;
				}
				// A rebuilt group whose lines were all erased is removed; any other gets its
				// bounding rectangle recomputed and counts as a new element.
				if (group.getChild() == null)
				{
					m_svg.DeleteElement(group);
				}
				else
				{
					((SvgGroup)group).GetBoundingRect();
					lstNewIds.Add(group.getInternalId());
				}
			}

			// One undo entry for the whole erase on page m_nSvgIndex: new ids to remove, old ids
			// and their XML to restore.
			AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleRubber, m_nSvgIndex, lstNewIds, lstOldIds, lstOldXml);
			return true;
		}

		/// <summary>
		/// Erases the parts of the lines that lie under the rubber at the given point
		/// </summary>
		public bool ProcessRubber(Point pt)
		{
			// Called for each rubber position during a drag. It only blanks points and sets
			// bRubber; ProcessRubberEnd later splits and records. It always returns true.
			Point ptLocal = Point.Empty;
			for (SvgElement ele = m_parentSvgEle.getChild(); ele != null; ele = ele.getNext())
			{
				SvgElement.SvgElementType type = ele.getElementType();
				if (type == SvgElement.SvgElementType.typePolygline
					|| type == SvgElement.SvgElementType.typePenLine
					|| type == SvgElement.SvgElementType.typeBrushLine)
				{
					ptLocal = pt;
					// Moves the rubber point into the element's local coordinates, truncating the
					// centre to int, because pointArray and m_rectBounding are local.
					ptLocal.Offset(-(int)ele.m_nXCenter, -(int)ele.m_nYCenter);
					// A rubber point inside the bounds leaves the point-by-point erase to
					// ProcessRubberOper with the rubber width.
					if (ele.m_rectBounding.Contains(ptLocal))
					{
						((SvgPolyline)ele).ProcessRubberOper(ptLocal, m_bRubberWidth);
						continue;
					}
					// A point outside the bounds erases the whole line only if a square of side 2
					// * m_bRubberWidth around it holds all of the bounds. Example: width 5 at
					// (20,20) covers 15..25, so a line whose bounds lie within that square is
					// blanked.
					RectangleF rectRubber = new RectangleF(ptLocal.X - m_bRubberWidth, ptLocal.Y - m_bRubberWidth, 2 * m_bRubberWidth, 2 * m_bRubberWidth);
					if (!rectRubber.Contains(ele.m_rectBounding))
					{
						continue;
					}
					SvgPolyline line = (SvgPolyline)ele;
					for (int i = 0; i < line.pointArray.Length; i++)
					{
						line.pointArray[i] = PointF.Empty;
						line.bRubber = true;
					}
				}
				else if (type == SvgElement.SvgElementType.typeGroup)
				{
					// Inside a group, only direct polyline children are checked; pen and brush
					// lines and nested groups are not.
					SvgElement child = ele.getChild();
					while (child != null)
					{
						if (child.getElementType() == SvgElement.SvgElementType.typePolygline)
						{
							ptLocal = pt;
							ptLocal.Offset(-(int)child.m_nXCenter, -(int)child.m_nYCenter);
							if (child.m_rectBounding.Contains(ptLocal))
							{
								((SvgPolyline)child).ProcessRubberOper(ptLocal, m_bRubberWidth);
							}
							else
							{
								RectangleF rectRubber = new RectangleF(ptLocal.X - m_bRubberWidth, ptLocal.Y - m_bRubberWidth, 2 * m_bRubberWidth, 2 * m_bRubberWidth);
								if (rectRubber.Contains(child.m_rectBounding))
								{
									SvgPolyline line = (SvgPolyline)child;
									for (int i = 0; i < line.pointArray.Length; i++)
									{
										line.pointArray[i] = PointF.Empty;
										line.bRubber = true;
									}
								}
							}
						}
						child = child.getNext();
					}
				}
			}
			return true;
		}

		public bool ProcessSvgStretchInit(int nSvgId, Point point)
		{
			if (m_svg == null)
			{
				return false;
			}
			SvgElement ele = m_svg.GetSvgElement(nSvgId);
			if (ele == null)
			{
				return false;
			}
			// The modify-attribute operation is taken before SvgStretchInit changes the element,
			// so it holds the state from before the stretch.
			m_lstOperations.Add(ele.GetOperation(SvgOperation.OperationType.OperationType_ModifyAttribute));
			ele.SvgStretchInit(point);
			ele.raiseCreateEvent();
			ele.raiseEvent();
			return true;
		}

		public bool ProcessSvgStretch(int nSvgId, Point point)
		{
			if (m_svg == null)
			{
				return false;
			}
			SvgElement ele = m_svg.GetSvgElement(nSvgId);
			if (ele == null)
			{
				return false;
			}
			ele.SvgStretch(point);
			// A stretched element carrying the media player moves the video rectangle with it.
			// Left edge = translation + centre - width / 2; with translation 10, centre 100 and
			// width 40 it is 90, truncated to int.
			if (m_mainForm.tracePanel.m_MultiMediaPlayer.GetAttachedElement() == ele)
			{
				m_mainForm.tracePanel.m_MultiMediaPlayer.UpdateVideoPlayRect(
					(int)(ele.m_nXTranslateDist0 + ele.m_nXCenter - ele.m_rectBounding.Width / 2f),
					(int)(ele.m_nYTranslateDist0 + ele.m_nYCenter - ele.m_rectBounding.Height / 2f),
					(int)ele.m_rectBounding.Width,
					(int)ele.m_rectBounding.Height);
			}
			ele.raiseStretchEvent();
			ele.raiseEvent();
			return true;
		}

		public bool ProcessSvgPointRotate(int nSvgId, Point ptPrev, Point ptCur)
		{
			if (m_svg == null)
			{
				return false;
			}
			SvgElement ele = m_svg.GetSvgElement(nSvgId);
			if (ele == null)
			{
				return false;
			}
			ele.SvgPointRotate(ptPrev, ptCur);
			ele.raiseRotateEvent();
			ele.raiseEvent();
			return true;
		}

		public bool ProcessSvgAngleRotate(int nSvgId, float nDiffAngle)
		{
			if (m_svg == null)
			{
				return false;
			}
			SvgElement ele = m_svg.GetSvgElement(nSvgId);
			if (ele == null)
			{
				return false;
			}
			// Rotation by angle is refused for the element the media player is attached to.
			// Rotation by points in ProcessSvgPointRotate has no such check.
			if (m_mainForm.tracePanel.m_MultiMediaPlayer.GetAttachedElement() == ele)
			{
				return false;
			}
			ele.SvgAngleRotate(nDiffAngle);
			ele.raiseRotateEvent();
			ele.raiseEvent();
			return true;
		}

		public float GetSvgRotateAngle(int nSvgId, Point ptPrev, Point ptCur)
		{
			if (m_svg == null)
			{
				// Both rotate queries return 0 when the page or the element is missing, which the
				// caller cannot tell apart from a real zero.
				return 0f;
			}
			SvgElement ele = m_svg.GetSvgElement(nSvgId);
			if (ele == null)
			{
				return 0f;
			}
			return ele.GetSvgRotateAngle(ptPrev, ptCur);
		}

		public float GetSvgRotateDist(int nSvgId, Point ptPrev, Point ptCur)
		{
			if (m_svg == null)
			{
				return 0f;
			}
			SvgElement ele = m_svg.GetSvgElement(nSvgId);
			if (ele == null)
			{
				return 0f;
			}
			return ele.GetSvgRotateDist(ptPrev, ptCur);
		}

		public bool ProcessSvgEnd(int nSvgId, bool fSave)
		{
			if (m_svg == null)
			{
				return false;
			}
			SvgElement ele = m_svg.GetSvgElement(nSvgId);
			if (ele == null)
			{
				return false;
			}
			// The page is marked dirty whether the change is kept (SvgEnd) or cancelled
			// (SvgCancelEnd); the element's own result is returned.
			m_bIsDirty = true;
			if (fSave)
			{
				return ele.SvgEnd();
			}
			return ele.SvgCancelEnd();
		}

		public void XunHuanSvgDraw(Graphics g, bool fDrawSelectedMark, Rectangle rectClip)
		{
			int indexPen = 0;
			SvgGroup bottomGroup = m_svg.GetSvgBottomGroup();
			if (bottomGroup != null)
			{
				// m_bSelected is cleared around DrawShape so each shape is drawn as if unselected,
				// then restored. Selection marks come in a second pass, so they lie over every
				// shape of the same group.
				bool bWasSelected = false;
				for (SvgElement ele = bottomGroup.getChild(); ele != null; ele = ele.getNext())
				{
					if (ele.m_bSelected)
					{
						ele.m_bSelected = false;
						bWasSelected = true;
					}
					if (ele.m_bVisible)
					{
						ele.DrawShape(g);
					}
					if (bWasSelected)
					{
						ele.m_bSelected = true;
						bWasSelected = false;
					}
				}
				if (fDrawSelectedMark)
				{
					for (SvgElement ele = bottomGroup.getChild(); ele != null; ele = ele.getNext())
					{
						// Marks are not drawn while m_mainForm.m_bRamble is set or for hidden
						// elements.
						if (ele.m_bSelected && !m_mainForm.m_bRamble && ele.m_bVisible)
						{
							ele.DrawSelectedMark(g, true);
						}
					}
				}
			}

			SvgGroup topGroup = m_svg.GetSvgTopGroup();
			if (topGroup != null)
			{
				SvgElement ele = topGroup.getChild();
				bool bWasSelected = false;
				while (ele != null)
				{
					// in full screen mode elements are shown one after another
					if (m_mainForm.m_bFulLScreenMode)
					{
						// In full screen mode, an element whose m_nOrderOfShow is past the current
						// order is not drawn. If it was selected, it is deselected and removed
						// from pen 0's list, since indexPen is always 0.
						int nCurrentOrder = m_mainForm.tracePanel.m_nCurrentOrderOfShow;
						if (ele.m_nOrderOfShow > nCurrentOrder)
						{
							if (ele.m_bSelected)
							{
								ele.m_bSelected = false;
								m_mainForm.tracePanel.m_lstSelSvgID[indexPen].Remove(ele.getInternalId());
							}
							ele = ele.getNext();
							continue;
						}
					}
					if (ele.m_bSelected)
					{
						ele.m_bSelected = false;
						bWasSelected = true;
					}
					if (ele.m_bVisible)
					{
						ele.DrawShape(g);
					}
					if (bWasSelected)
					{
						ele.m_bSelected = true;
						bWasSelected = false;
					}
					ele = ele.getNext();
				}
				// The early return only skips the mark pass; the shapes are already drawn.
				if (!fDrawSelectedMark)
				{
					return;
				}
				for (ele = topGroup.getChild(); ele != null; ele = ele.getNext())
				{
					if (ele.m_bSelected && !m_mainForm.m_bRamble && ele.m_bVisible)
					{
						ele.DrawSelectedMark(g, true);
					}
				}
			}
		}

		public void XunHuanSvgDraw(Graphics g, bool fDrawSelectedMark)
		{
			// Same two-pass drawing as above, without the full-screen show order.
			SvgGroup bottomGroup = m_svg.GetSvgBottomGroup();
			if (bottomGroup != null)
			{
				bool bWasSelected = false;
				for (SvgElement ele = bottomGroup.getChild(); ele != null; ele = ele.getNext())
				{
					if (ele.m_bSelected)
					{
						ele.m_bSelected = false;
						bWasSelected = true;
					}
					if (ele.m_bVisible)
					{
						ele.DrawShape(g);
					}
					if (bWasSelected)
					{
						ele.m_bSelected = true;
						bWasSelected = false;
					}
				}
				if (fDrawSelectedMark)
				{
					for (SvgElement ele = bottomGroup.getChild(); ele != null; ele = ele.getNext())
					{
						if (ele.m_bSelected && !m_mainForm.m_bRamble && ele.m_bVisible)
						{
							ele.DrawSelectedMark(g, true);
						}
					}
				}
			}

			SvgGroup topGroup = m_svg.GetSvgTopGroup();
			if (topGroup != null)
			{
				bool bWasSelected = false;
				for (SvgElement ele = topGroup.getChild(); ele != null; ele = ele.getNext())
				{
					if (ele.m_bSelected)
					{
						ele.m_bSelected = false;
						bWasSelected = true;
					}
					if (ele.m_bVisible)
					{
						ele.DrawShape(g);
					}
					if (bWasSelected)
					{
						ele.m_bSelected = true;
						bWasSelected = false;
					}
				}
				if (!fDrawSelectedMark)
				{
					return;
				}
				for (SvgElement ele = topGroup.getChild(); ele != null; ele = ele.getNext())
				{
					if (ele.m_bSelected && !m_mainForm.m_bRamble && ele.m_bVisible)
					{
						ele.DrawSelectedMark(g, true);
					}
				}
			}
		}

		/// <summary>
		/// Draws the background and all elements that are not selected
		/// </summary>
		public void XunHuanSvgDrawBackground(Graphics g)
		{
			// The page background is the fill of its background rectangle, or white when it has
			// none.
			SvgRect bkColorRect = m_svg.GetSvgBkColorRect();
			if (bkColorRect != null)
			{
				g.Clear(((SvgBasicShape)bkColorRect).Fill);
			}
			else
			{
				g.Clear(Color.White);
			}

			SvgGroup bottomGroup = m_svg.GetSvgBottomGroup();
			if (bottomGroup != null)
			{
				// Selected elements are left out, so the caller can draw them over this background
				// on its own.
				for (SvgElement ele = bottomGroup.getChild(); ele != null; ele = ele.getNext())
				{
					if (!ele.m_bSelected && ele.m_bVisible)
					{
						ele.DrawShape(g);
					}
				}
			}

			SvgGroup topGroup = m_svg.GetSvgTopGroup();
			if (topGroup != null)
			{
				for (SvgElement ele = topGroup.getChild(); ele != null; ele = ele.getNext())
				{
					if (!ele.m_bSelected && ele.m_bVisible)
					{
						ele.DrawShape(g);
					}
				}
			}
		}

		/// <summary>
		/// Scales only the direct children of the given page's bottom and top groups, not m_svg.
		/// </summary>
		public void XunHuanSvgScale(SvgDoc svgDoc, float scaleX, float scaleY)
		{
			SvgGroup bottomGroup = svgDoc.GetSvgBottomGroup();
			if (bottomGroup != null)
			{
				for (SvgElement ele = bottomGroup.getChild(); ele != null; ele = ele.getNext())
				{
					ele.SvgScale(scaleX, scaleY);
				}
			}
			SvgGroup topGroup = svgDoc.GetSvgTopGroup();
			if (topGroup != null)
			{
				for (SvgElement ele = topGroup.getChild(); ele != null; ele = ele.getNext())
				{
					ele.SvgScale(scaleX, scaleY);
				}
			}
		}

		public void XunHuanSvgDraw(Graphics g, int nSvgIndex, bool fDrawSelectedMark)
		{
			// Draws the page at nSvgIndex in m_SvgList instead of the current page, with the same
			// two-pass drawing.
			SvgDoc svgDoc = (SvgDoc)m_SvgList[nSvgIndex];
			if (svgDoc == null)
			{
				return;
			}

			SvgGroup bottomGroup = svgDoc.GetSvgBottomGroup();
			if (bottomGroup != null)
			{
				bool bWasSelected = false;
				for (SvgElement ele = bottomGroup.getChild(); ele != null; ele = ele.getNext())
				{
					if (ele.m_bSelected)
					{
						ele.m_bSelected = false;
						bWasSelected = true;
					}
					if (ele.m_bVisible)
					{
						ele.DrawShape(g);
					}
					if (bWasSelected)
					{
						ele.m_bSelected = true;
						bWasSelected = false;
					}
				}
				if (fDrawSelectedMark)
				{
					for (SvgElement ele = bottomGroup.getChild(); ele != null; ele = ele.getNext())
					{
						if (ele.m_bSelected && !m_mainForm.m_bRamble && ele.m_bVisible)
						{
							ele.DrawSelectedMark(g, true);
						}
					}
				}
			}

			SvgGroup topGroup = svgDoc.GetSvgTopGroup();
			if (topGroup != null)
			{
				bool bWasSelected = false;
				for (SvgElement ele = topGroup.getChild(); ele != null; ele = ele.getNext())
				{
					if (ele.m_bSelected)
					{
						ele.m_bSelected = false;
						bWasSelected = true;
					}
					if (ele.m_bVisible)
					{
						ele.DrawShape(g);
					}
					if (bWasSelected)
					{
						ele.m_bSelected = true;
						bWasSelected = false;
					}
				}
				if (!fDrawSelectedMark)
				{
					return;
				}
				for (SvgElement ele = topGroup.getChild(); ele != null; ele = ele.getNext())
				{
					if (ele.m_bSelected && !m_mainForm.m_bRamble && ele.m_bVisible)
					{
						ele.DrawSelectedMark(g, true);
					}
				}
			}
		}

		/// <summary>
		/// Finds the element under the point, the selected elements of every pen first
		/// </summary>
		public SvgElement.PointPosition XunHuanSvgSearch(Point point, ref int nSvgId)
		{
			SvgGroup topGroup = m_svg.GetSvgTopGroup();
			if (topGroup == null)
			{
				return SvgElement.PointPosition.ppUndefined;
			}
			SvgElement.PointPosition result = SvgElement.PointPosition.ppUndefined;
			SvgElement.PointPosition pos = SvgElement.PointPosition.ppUndefined;
			nSvgId = -1;
			SvgElement ele = null;

			// The selected elements of all four pens are hit-tested first, so a selected element's
			// handles win even when another element covers them.
			for (int indexPen = 0; indexPen < 4; indexPen++)
			{
				for (int i = 0; i < m_mainForm.tracePanel.m_lstSelSvgID[indexPen].Count; i++)
				{
					nSvgId = (int)m_mainForm.tracePanel.m_lstSelSvgID[indexPen][i];
					ele = m_svg.GetSvgElement(nSvgId);
					if (ele != null)
					{
						pos = ele.SearchPoint(point);
						if (pos != SvgElement.PointPosition.ppUndefined)
						{
							// For an m_bIsTool2 element, a hit on the rotate centre reports
							// ppUndefined, while nSvgId keeps that element's id.
							if (ele.m_bIsTool2 && pos == SvgElement.PointPosition.ppRotateCenter)
							{
								return SvgElement.PointPosition.ppUndefined;
							}
							return pos;
						}
					}
					// A miss resets the id, so a search that finds nothing selected leaves -1.
					nSvgId = -1;
				}
			}

			// Walks backwards from the last child, the one drawn on top, so the topmost element
			// under the point is found first.
			for (ele = topGroup.getLastChild(); ele != null; ele = ele.getPrevious())
			{
				pos = ele.SearchPoint(point);
				// An id is stored only for a position that casts to a non-negative int. Any
				// position other than ppUndefined ends the walk, so a negative-valued one stops
				// the search without an id.
				if ((int)pos >= 0)
				{
					nSvgId = ele.getInternalId();
					result = pos;
				}
				if (pos != SvgElement.PointPosition.ppUndefined)
				{
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Finds the element under the point, skipping the element with the given id
		/// </summary>
		public SvgElement.PointPosition XunHuanSvgSearch(Point point, ref int nSvgId, int nSvgIdExp)
		{
			SvgGroup topGroup = m_svg.GetSvgTopGroup();
			if (topGroup == null)
			{
				return SvgElement.PointPosition.ppUndefined;
			}
			SvgElement.PointPosition result = SvgElement.PointPosition.ppUndefined;
			SvgElement.PointPosition pos = SvgElement.PointPosition.ppUndefined;
			nSvgId = -1;
			// This overload ignores the selection lists and stops at the first non-negative
			// position; ppUndefined and negative positions let the walk go on.
			SvgElement ele = topGroup.getLastChild();
			while (ele != null)
			{
				if (ele.getInternalId() == nSvgIdExp)
				{
					ele = ele.getPrevious();
					continue;
				}
				pos = ele.SearchPoint(point);
				if ((int)pos >= 0)
				{
					nSvgId = ele.getInternalId();
					result = pos;
					break;
				}
				ele = ele.getPrevious();
			}
			return result;
		}

		/// <summary>
		/// Returns 0 when nothing is selected, 1 for one selected element and 2 for more
		/// </summary>
		public int GetSvgSelState()
		{
			SvgGroup topGroup = m_svg.GetSvgTopGroup();
			if (topGroup == null)
			{
				// Without a top group the result is -1, outside the three counts in the summary.
				// Only top-group elements are counted.
				return -1;
			}
			int nState = -1;
			int nSelCount = 0;
			for (SvgElement ele = topGroup.getChild(); ele != null; ele = ele.getNext())
			{
				if (ele.m_bSelected)
				{
					nSelCount++;
				}
			}
			if (nSelCount <= 0)
			{
				nState = 0;
			}
			else if (nSelCount == 1)
			{
				nState = 1;
			}
			else
			{
				nState = 2;
			}
			return nState;
		}

		public void SetSvgRangeSelectFlag(Rectangle rectSelRangle, ref ArrayList lstSelSvgID)
		{
			if (m_svg == null)
			{
				return;
			}
			SvgGroup topGroup = m_svg.GetSvgTopGroup();
			if (topGroup == null)
			{
				return;
			}
			SvgElement ele = topGroup.getChild();
			// The list and the property grid are reset, but elements outside the range keep their
			// m_bSelected flag.
			lstSelSvgID.Clear();
			m_mainForm.toolBox.traceProperty1.propertyGrid1.SelectedObject = null;
			for (; ele != null; ele = ele.getNext())
			{
				RectangleF rectRange = rectSelRangle;
				if (ele.m_bTranslated)
				{
					// A translated element is tested against the range moved back by its
					// translation, so both are compared in untranslated coordinates.
					rectRange.Offset(-ele.m_nXTranslateDist, -ele.m_nYTranslateDist);
				}
				// The test point is the real centre plus a quarter of the bounds. Example: centre
				// (100,50) with 40x20 bounds tests (110,55). The property grid ends up showing the
				// last element that matched.
				if (rectRange.Contains(ele.m_nXRealCenter + ele.m_rectBounding.Width / 4f, ele.m_nYRealCenter + ele.m_rectBounding.Height / 4f))
				{
					ele.m_bSelected = true;
					m_mainForm.toolBox.traceProperty1.propertyGrid1.SelectedObject = ele;
					lstSelSvgID.Add(ele.getInternalId());
				}
			}
		}

		public bool SetSvgRangeSelectAll(bool bFlag, ref ArrayList lstSelSvgID)
		{
			// Bottom-group elements are selected only when bFlag is true, and always added to the
			// list.
			if (bFlag)
			{
				SvgGroup bottomGroup = m_svg.GetSvgBottomGroup();
				if (bottomGroup != null)
				{
					for (SvgElement ele = bottomGroup.getChild(); ele != null; ele = ele.getNext())
					{
						ele.m_bSelected = true;
						lstSelSvgID.Add(ele.getInternalId());
					}
				}
			}
			SvgGroup topGroup = m_svg.GetSvgTopGroup();
			if (topGroup != null)
			{
				for (SvgElement ele = topGroup.getChild(); ele != null; ele = ele.getNext())
				{
					// Top-group elements already selected are skipped, so their ids are not added
					// to the list a second time.
					if (ele.m_bSelected)
					{
						continue;
					}
					ele.m_bSelected = true;
					lstSelSvgID.Add(ele.getInternalId());
				}
			}
			return true;
		}

		public bool SetSvgElementVisible(bool bFlags, bool bVisible)
		{
			if (bFlags)
			{
				SvgGroup bottomGroup = m_svg.GetSvgBottomGroup();
				if (bottomGroup != null)
				{
					for (SvgElement ele = bottomGroup.getChild(); ele != null; ele = ele.getNext())
					{
						ele.m_bVisible = bVisible;
					}
				}
			}
			SvgGroup topGroup = m_svg.GetSvgTopGroup();
			if (topGroup != null)
			{
				for (SvgElement ele = topGroup.getChild(); ele != null && !ele.m_bSelected; ele = ele.getNext())
				{
					ele.m_bVisible = bVisible;
				}
			}
			return true;
		}

		public int GetFirstSvgID()
		{
			if (m_svg == null)
			{
				return -1;
			}
			SvgGroup topGroup = m_svg.GetSvgTopGroup();
			if (topGroup == null)
			{
				return -1;
			}
			SvgElement ele = topGroup.getChild();
			if (ele != null)
			{
				return ele.getInternalId();
			}
			return -1;
		}

		public int GetLastSvgID()
		{
			if (m_svg == null)
			{
				return -1;
			}
			SvgGroup topGroup = m_svg.GetSvgTopGroup();
			if (topGroup == null)
			{
				return -1;
			}
			SvgElement ele = topGroup.getChild();
			if (ele != null)
			{
				// The last id comes from the last sibling of the first top-group child.
				SvgElement lastEle = m_svg.GetLastSibling(ele);
				if (lastEle != null)
				{
					return lastEle.getInternalId();
				}
			}
			return -1;
		}

		public bool IsExistSvgBottomEles()
		{
			if (m_svg == null)
			{
				return false;
			}
			SvgGroup bottomGroup = m_svg.GetSvgBottomGroup();
			if (bottomGroup == null)
			{
				return false;
			}
			return bottomGroup.getChild() != null;
		}

		public void ResetSvgSelectFlag(int indexPen)
		{
			if (m_svg == null)
			{
				return;
			}
			SvgGroup bottomGroup = m_svg.GetSvgBottomGroup();
			if (bottomGroup != null)
			{
				// Every bottom-group element is deselected, but only the top-group elements in
				// this pen's list are; the list itself is not cleared.
				for (SvgElement ele = bottomGroup.getChild(); ele != null; ele = ele.getNext())
				{
					ele.m_bSelected = false;
				}
			}
			for (int i = 0; i < m_mainForm.tracePanel.m_lstSelSvgID[indexPen].Count; i++)
			{
				SvgElement ele = m_svg.GetSvgElement((int)m_mainForm.tracePanel.m_lstSelSvgID[indexPen][i]);
				if (ele != null)
				{
					ele.m_bSelected = false;
				}
			}
		}

		// 组合选中的图素：新建一个组，把各图素克隆进组后删除原图素；
		// 新组成为该笔唯一的选中项，调用方据此记录撤销
		public bool MergeSvgOper(ArrayList lstSvgID, int indexPen)
		{
			// Grouping needs at least two ids.
			if (m_svg == null || lstSvgID.Count <= 1)
				return false;

			SvgGroup pGroup = m_svg.AddGroup(m_parentSvgEle);
			if (pGroup == null)
				return false;
			pGroup.Class = "Group";

			for (int i = 0; i < lstSvgID.Count; i++)
			{
				SvgElement pEle = m_svg.GetSvgElement((int)lstSvgID[i]);
				// Each element is cloned into the group only after it has been deleted from the
				// page; an id that is missing or fails to delete is left out. The flag is cleared
				// before cloning.
				if (pEle != null && m_svg.DeleteElement(pEle))
				{
					pEle.m_bSelected = false;
					SvgElement pChild = m_svg.CloneElement(pGroup, pEle);
					if (pChild != null)
						pChild.FinishEleAttr();
				}
			}
			// The bounds are recomputed after all clones are in, and then SvgEnd completes the
			// group.
			pGroup.GetBoundingRect();
			pGroup.SvgEnd();
			pGroup.m_bSelected = true;
			m_mainForm.tracePanel.m_lstSelSvgID[indexPen].Clear();
			m_mainForm.tracePanel.m_lstSelSvgID[indexPen].Add(pGroup.getInternalId());
			m_bIsDirty = true;
			return true;
		}

		// 取消组合：组内图素上移一层并选中，删除空组
		public bool CancelMergeSvgOper(ArrayList lstSvgID)
		{
			if (m_svg == null || lstSvgID.Count <= 0)
				return false;
			for (int i = 0; i < lstSvgID.Count; i++)
			{
				SvgElement pEle = m_svg.GetSvgElement((int)lstSvgID[i]);
				// A missing id ends the call with false; groups earlier in the list are already
				// split by then. Ids that are not groups are passed over.
				if (pEle == null)
					return false;
				if (pEle.getElementType() == SvgElement.SvgElementType.typeGroup)
				{
					// 从最后一个子图素起逐个上移到组之后，保持原来的先后次序；选中列表中的组换成各子图素
					int nSel = -1;
					// Finds the first of the four pens whose list holds the group; the children
					// are added to that pen's list in place of the group.
					for (int k = 0; k < 4 && nSel < 0; k++)
						nSel = m_mainForm.tracePanel.m_lstSelSvgID[k].Contains(pEle.getInternalId()) ? k : -1;
					if (nSel >= 0)
						m_mainForm.tracePanel.m_lstSelSvgID[nSel].Remove(pEle.getInternalId());
					SvgElement pChild = pEle.getChild();
					// The loop ends only when ElementLevelUp takes the child out of the group.
					// With children A, B, C, it moves C, then B, then A to just after the group,
					// giving A, B, C.
					while (pChild != null)
					{
						while (pChild.getNext() != null)
							pChild = pChild.getNext();
						pChild.m_bSelected = true;
						m_svg.ElementLevelUp(pChild);
						if (nSel >= 0)
							m_mainForm.tracePanel.m_lstSelSvgID[nSel].Add(pChild.getInternalId());
						pChild = pEle.getChild();
					}
					// The emptied group is removed once all its children have moved out.
					m_svg.DeleteElement(pEle);
				}
			}
			m_bIsDirty = true;
			return true;
		}
	}
}

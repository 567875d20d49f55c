/*
 * Keeps one SVG drawing at a time together with the settings of ten pens, and acts on it for the
 * FreeBoardView window that it creates and owns. Show must run first: it calls CreateSvg, which
 * builds m_svgDoc and makes its top group the parent for new elements. Hide tears both down, and
 * every method that checks m_svgDoc for null then returns early. Freehand points gathered in a
 * pen's list become a polyline when SetDocState moves that pen to another state. Erasing is done
 * in two steps: ProcessRubber marks points, then ProcessRubberEnd splits the marked polylines.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using SVGLib;

namespace FloatTools {
  public class FreeBoardDoc {
    public enum _eDocState {
      STATE_IDLE = 0,
      STATE_TRANSSHAPE,
      STATE_LINE,
      STATE_RECT,
      STATE_CIRCLE,
      STATE_ELLIPSE,
      STATE_POLYGON,
      STATE_POLYLINE,
      STATE_TEXT,
      STATE_BRUSH
    };
    public enum _eDocPolygonSides {
      POLYGON_SIZE_0 = 0,
      POLYGON_SIZE_3,
      POLYGON_SIZE_4,
      POLYGON_SIZE_5,
      POLYGON_SIZE_6
    };


    public SvgDoc m_svgDoc = null;
    public string m_sFileName = "";
    public bool m_bIsDirty = false;
    public FreeBoardDoc._eDocPolygonSides m_eDocPolygonSides = FreeBoardDoc._eDocPolygonSides.POLYGON_SIZE_0;

    /// <summary>
    /// Group that new polylines and groups are added under. CreateSvg sets it to the document's top
    /// group and Hide clears it, so it is null whenever no drawing is open.
    /// </summary>
    private SvgElement m_parentSvgEle = null;

    public FloatTools hMainWnd;
    public FreeBoardView view;

    public FreeBoardDoc(FloatTools mainWnd) {
      this.hMainWnd = mainWnd;
      m_svgDoc = null;
      m_sFileName = "";
      m_bIsDirty = false;
      m_eDocPolygonSides = FreeBoardDoc._eDocPolygonSides.POLYGON_SIZE_0;
      // There are ten pen slots, matching the size of the per-pen arrays declared below. Field
      // initialisers run before this body, so the arrays already exist here. m_bPolylineBrush is
      // not set, so it starts as false for every pen.
      for(int i = 0; i < 10; i++) {
        m_colorStroke[i] = Color.Black;
        m_widthStroke[i] = 1;
        m_eDocState[i] = FreeBoardDoc._eDocState.STATE_IDLE;
        m_polylineAnyList[i] = new ArrayList();
        m_polylinePointList[i] = new ArrayList();
      }
      m_parentSvgEle = null;

      view = new FreeBoardView(this);
      // 왼쪽 상단을 기준삼아 좌표를 설정하기 때문에, 다른쪽에서 as-is 보여줌.
      // 따라서, 해상도를 최대로 잡아줘서, 모든쪽에서 as-is 보이지 않도록 함.

      int tempWindowW = SystemInformation.MonitorCount * SystemInformation.PrimaryMonitorSize.Width;
      int tempWindowH = SystemInformation.MonitorCount * SystemInformation.PrimaryMonitorSize.Height;

      // Showing and then hiding the form at this offset keeps that brief appearance off the
      // monitors. For example, two 1920x1080 monitors give a location and size of 3840x2160.
      view.Location = new Point(tempWindowW, tempWindowH);
      view.Size = new Size(tempWindowW, tempWindowH);
      view.Show();
      view.WindowState = FormWindowState.Normal;
      view.Hide();
    }

    /// <summary>
    /// Every drawing call depends on this method, because CreateSvg is what creates m_svgDoc.
    /// </summary>
    public void Show(Image image) {
      // Create svg element and show document.
      CreateSvg();
      view.BackgroundImage = image;
      view.Location = new Point(0, 0);
      int tempWindowW = SystemInformation.MonitorCount * SystemInformation.PrimaryMonitorSize.Width;
      int tempWindowH = SystemInformation.MonitorCount * SystemInformation.PrimaryMonitorSize.Height;
      // The view is clipped to the image size. With two 1920x1080 monitors and a 1920x1080
      // capture, the view is 1920x1080 rather than 3840x2160.
      if (tempWindowW > image.Width)
        tempWindowW = image.Width;
      if (tempWindowH > image.Height)
        tempWindowH = image.Height;
      view.WindowState = FormWindowState.Normal;
      view.Size = new Size(tempWindowW, tempWindowH);
      view.Show();

      // 맨앞으로 보내기. 키보드 단축키 처리를 위해 Key_Down 이벤트를 받으려면 포커스를 가져와야 하기 때문
      view.BringToFront();
    }

    /// <summary>
    /// Discards the drawing without saving it. The background image is disposed here, so the Image
    /// that was passed to Show cannot be used afterwards.
    /// </summary>
    public void Hide() {
      // 그려진 svg 구조물을 삭제한다.
      if (m_svgDoc.m_elements.Count > 0) {
        m_svgDoc.m_elements.Clear();
      }
      m_parentSvgEle = null;
      m_svgDoc = null;
      // view 윈도우 초기화
      view.Hide();
      view.BackgroundImage.Dispose();
      view.BackgroundImage = null;
      view.fInitOfficeRect = false;
      view.WindowState = FormWindowState.Minimized;
      view.Hide();
    }

    [System.Runtime.InteropServices.DllImport("user32.dll", ExactSpelling = true, SetLastError = true)]
    internal static extern bool BringWindowToTop(IntPtr hWnd);

    /// <summary>
    /// Returns false when no document is open, when the dialog is cancelled, or when the write
    /// fails. The name chosen in the dialog is kept, so the dialog appears only while m_sFileName
    /// is empty.
    /// </summary>
    public bool SaveDocument() {

      if (m_svgDoc == null) {
        return false;
      }

      if (m_sFileName == "") { // 처음 저장시에는 파일이름을 지정해준다.
        SaveFileDialog dlg = new SaveFileDialog();
        dlg.Filter = "SVG Files (*.svg)|*.svg|All Files (*.*)|*.*";
        dlg.DefaultExt = ".svg";
        dlg.FileName = "Svg1.svg";
        DialogResult result = dlg.ShowDialog();
        if (result != System.Windows.Forms.DialogResult.OK)
          return false;

        m_sFileName = dlg.FileName;
      }

      // A failed write clears the remembered name, so the next save asks for a file again.
      if (m_svgDoc.SaveToFile(m_sFileName) == false) {
        m_sFileName = "";
        return false;
      }

      return true;
    }

    /// <summary>
    /// The per-pen arrays are indexed by the pen number passed to SetDocState and used by
    /// UpdateView. Any index outside 0..9 throws.
    /// </summary>
    public Color[] m_colorStroke = new Color[10];
    public int[] m_widthStroke = new int[10];
    public int m_nCount = 16; // 다각형 그릴때 한변의 점 갯수
    public ArrayList[] m_polylineAnyList = new ArrayList[10];
    /// <summary>
    /// Holds the PointF points of the stroke each pen is drawing; SetDocState turns them into an
    /// SVG polyline.
    /// </summary>
    public ArrayList[] m_polylinePointList = new ArrayList[10];
    public FreeBoardDoc._eDocState[] m_eDocState = new FreeBoardDoc._eDocState[10];
    /// <summary>
    /// When true for a pen, the polyline made from its stroke gets an opacity of one half.
    /// </summary>
    public bool[] m_bPolylineBrush = new bool[10];

    /// <summary>
    /// Changing a pen's state ends any freehand stroke that pen was drawing. If the pen was in
    /// STATE_POLYLINE with more than two points, those points are added as one polyline under the
    /// parent group, using the pen's colour and width. In every case the pen's lists are cleared
    /// and the new state is stored, so passing the same state again also finishes the stroke.
    /// </summary>
    public void SetDocState(_eDocState eState, int indexPen) {

      if (m_eDocState[indexPen] == _eDocState.STATE_POLYLINE) {
        SvgElement pParentEle = m_parentSvgEle;
        // With no open drawing there is nowhere to add the stroke, so its points are dropped.
        if (pParentEle == null) {
          m_polylineAnyList[indexPen].Clear();
          m_polylinePointList[indexPen].Clear();
          m_eDocState[indexPen] = eState;
          return;
        }

        ArrayList pArrPoint = m_polylinePointList[indexPen];
        // Strokes of one or two points, such as a single click, are discarded.
        if (pArrPoint.Count > 2) {

          string szPoints = "";
          for (int i = 0; i < pArrPoint.Count; i++) {
            // Points are written as the SVG points text using FloatTools.localFormatProvider. For
            // example, (10,20),(30,40),(50,60) gives "10,20 30,40 50,60" once the trailing space
            // is trimmed.
            szPoints += ((PointF)pArrPoint[i]).X.ToString(FloatTools.localFormatProvider) + ","
              + ((PointF)pArrPoint[i]).Y.ToString(FloatTools.localFormatProvider) + " ";
          }
          szPoints = szPoints.Trim();
          if (szPoints.Length > 0) {
            SvgPolyline poly = m_svgDoc.AddPolyline(pParentEle);
            if (poly != null) {
              if (m_bPolylineBrush[indexPen])
                poly.StrokeOpacity = "125";
              poly.Points = szPoints;
              if (m_bPolylineBrush[indexPen]) {
                poly.StrokeWidth = m_widthStroke[indexPen].ToString(FloatTools.localFormatProvider);
              } else {
                poly.StrokeWidth = m_widthStroke[indexPen].ToString(FloatTools.localFormatProvider);
              }
              poly.Stroke = m_colorStroke[indexPen];
              poly.FinishEleAttr();
            }
          }
        }
      }

      m_polylinePointList[indexPen].Clear();
      m_polylineAnyList[indexPen].Clear();
      m_eDocState[indexPen] = eState;
    }

    /// <summary>
    /// Clears every selection flag, lets the view reapply each of the ten pens' states, then
    /// repaints.
    /// </summary>
    public void UpdateView() {
      ResetSvgSelectFlag();
      for (int i = 0; i < 10; i++)
        view.SetViewState(i);

      view.Refresh();
    }
    /// <summary>
    /// Replaces any open drawing without saving it. New elements go under the top group fetched
    /// here.
    /// </summary>
    public void CreateSvg() {
      m_svgDoc = new SvgDoc();
      m_svgDoc.CreateNewDocument();
      m_parentSvgEle = m_svgDoc.GetSvgTopGroup();

    }
    public int DocAddSvgEle(Point pt, _eDocState eState) {
      if (m_parentSvgEle == null)
        return -1;
      int nSvgId = -1;

      _eDocState eDocState = eState;
      return nSvgId;
    }

    public bool ProcessSvgOperEnd(int nSvgId) {
      if (m_svgDoc == null) return false;
      SvgElement pEle = m_svgDoc.GetSvgElement(nSvgId);
      if (pEle == null)
        return false;

      SvgElement.SvgElementType eleType = pEle.getElementType();
      return false;
    }

    /// <summary>
    /// Does nothing until Show has created a document.
    /// </summary>
    public void DrawSvgEles(Graphics g) {
      if (m_svgDoc == null) return;
      XunHuanSvgDraw(g);
    }

    // 모든 입력객체의 커서위치를 체크한다.
    public void CheckCursorPos(Point point) {
      if (m_svgDoc == null) return;
      XunHuanSvgCheck(point);
    }


    // 커서 포인터가 놓인 객체의 ID값을 가져온다.
    public int SearchCursorPos(Point point, ref int nSvgId) {
      if (m_svgDoc == null) {
        nSvgId = -1;
        return -1;
      }
      // Returns the part index from the first element hit and sets nSvgId to that element's id.
      // When nothing is hit or no document is open, both are -1.
      return XunHuanSvgSearch(point, ref nSvgId);
    }

    /// <summary>
    /// The ProcessSvg methods look an element up by its internal id and forward the call to it.
    /// Each returns false when no document is open or the id is unknown; otherwise it returns what
    /// the element reports.
    /// </summary>
    public bool ProcessSvgPan(int nSvgId, int nDx, int nDy) {
      if (m_svgDoc == null) return false;
      SvgElement pEle = m_svgDoc.GetSvgElement(nSvgId);
      if (pEle == null)
        return false;
      return pEle.SvgPan(nDx, nDy);
    }


    public bool ProcessSvgStretch(int nSvgId, Point point) {
      if (m_svgDoc == null) return false;
      SvgElement pEle = m_svgDoc.GetSvgElement(nSvgId);
      if (pEle == null)
        return false;
      return pEle.SvgStretch(point);
    }

    public bool ProcessSvgRotate(int nSvgId, Point ptPrev, Point ptCur) {
      if (m_svgDoc == null) return false;
      SvgElement pEle = m_svgDoc.GetSvgElement(nSvgId);
      if (pEle == null)
        return false;
      return pEle.SvgPointRotate(ptPrev, ptCur);
    }

    public bool ProcessSvgEnd(int nSvgId) {
      if (m_svgDoc == null) return false;
      SvgElement pEle = m_svgDoc.GetSvgElement(nSvgId);
      if (pEle == null)
        return false;
      return pEle.SvgEnd();
    }

    /// <summary>
    /// Draws the top group's direct children in sibling order, so later siblings paint over earlier
    /// ones.
    /// </summary>
    public void XunHuanSvgDraw(Graphics g) {
      SvgGroup pGroup = m_svgDoc.GetSvgTopGroup();
      if (pGroup == null) return;

      SvgElement pElement = pGroup.getChild();
      while (pElement != null) {
        pElement.DrawShape(g);
        pElement = pElement.getNext();
      }
    }

    /// <summary>
    /// Walks the children in the same order as drawing and stops at the first one whose SearchPoint
    /// returns 0 or more. Where shapes overlap, the earliest sibling, which is painted underneath,
    /// wins.
    /// </summary>
    public int XunHuanSvgSearch(Point point, ref int nSvgId) {
      SvgGroup pGroup = m_svgDoc.GetSvgTopGroup();
      if (pGroup == null) return -1;

      int nPart = -1;
      nSvgId = -1;
      SvgElement pElement = pGroup.getChild();
      while (pElement != null) {
        nPart = (int)pElement.SearchPoint(point);
        if (nPart >= 0) {
          nSvgId = pElement.getInternalId();
          return nPart;
        }
        pElement = pElement.getNext();
      }
      return -1;
    }

    /// <summary>
    /// Unlike drawing and searching, this walks the document's m_elements table. It calls
    /// CheckPoint only on circles, rectangles, ellipses, polygons and lines; elements of other
    /// types are skipped.
    /// </summary>
    public void XunHuanSvgCheck(Point point) {
      IDictionaryEnumerator pEnumerator = m_svgDoc.m_elements.GetEnumerator();
      while (pEnumerator.MoveNext()) {
        SvgElement pElement = (SvgElement)pEnumerator.Value;
        SvgElement.SvgElementType eleType = pElement.getElementType();
        if (eleType == SvgElement.SvgElementType.typeCircle ||
          eleType == SvgElement.SvgElementType.typeRect ||
          eleType == SvgElement.SvgElementType.typeEllipse ||
          eleType == SvgElement.SvgElementType.typePolygon ||
          eleType == SvgElement.SvgElementType.typeLine) {
          ((SvgBasicShape)pElement).CheckPoint(point);
        }

      }
    }

    /// <summary>
    /// Returns 0 when no direct child of the top group is selected, 1 for exactly one, and 2 for
    /// several. Returns -1 when the top group is missing.
    /// </summary>
    public int GetSvgSelState() {
      SvgGroup pGroup = m_svgDoc.GetSvgTopGroup();
      if (pGroup == null) return -1;

      int nCmdOper = -1;
      int nCount = 0;
      SvgElement pElement = pGroup.getChild();
      while (pElement != null) {
        if (pElement.m_bSelected) {
          nCount++;
        }
        pElement = pElement.getNext();
      }
      if (nCount <= 0) {
        nCmdOper = 0;
      } else if (nCount == 1) {
        nCmdOper = 1;
      } else {
        nCmdOper = 2;
      }

      return nCmdOper;
    }

    public void ResetSvgSelectFlag() {
      IDictionaryEnumerator pEnumerator = m_svgDoc.m_elements.GetEnumerator();
      while (pEnumerator.MoveNext()) {
        SvgElement pElement = (SvgElement)pEnumerator.Value;
        pElement.m_bSelected = false;
      }
    }

    /// <summary>
    /// Groups the listed elements. A new group of class "Group" is added under the parent group;
    /// each listed element is then deleted from the document and a clone of it is added to the
    /// group. Fewer than two ids returns false and changes nothing, and unknown ids are skipped.
    /// Afterwards the group's bounds are computed and the group is left selected.
    /// </summary>
    public bool MergeSvgOper(IList lstSvgID) {
      int cnt = lstSvgID.Count;
      if (cnt <= 1)
        return false;

      SvgGroup pGroup = m_svgDoc.AddGroup(m_parentSvgEle);
      if (pGroup == null)
        return false;
      pGroup.Class = "Group";


      SvgElement pEle, pTrgEle, pChild;
      for (int i = 0; i < lstSvgID.Count; i++) {
        pTrgEle = m_svgDoc.GetSvgElement((int)lstSvgID[i]);
        if (pTrgEle != null) {
          // The clone is made from this same object after DeleteElement has removed it from the
          // document.
          pEle = pTrgEle;
          if (m_svgDoc.DeleteElement(pTrgEle)) {
            pChild = m_svgDoc.CloneElement(pGroup, pEle);
            if (pChild != null) {
              pChild.FinishEleAttr();
            }
          }
        }
      }
      pGroup.GetBoundingRect();
      pGroup.m_bSelected = true;
      return true;
    }

    /// <summary>
    /// Ungroups each listed group: its children are moved one level up and marked selected, and the
    /// emptied group is deleted. Ids of elements that are not groups are ignored. An unknown id
    /// returns false at once, leaving any earlier groups already ungrouped.
    /// </summary>
    public bool CancelMergeSvgOper(IList lstSvgID) {
      int cnt = lstSvgID.Count;
      if (cnt <= 0)
        return false;
      SvgElement pEle;
      for (int i = 0; i < lstSvgID.Count; i++) {
        pEle = m_svgDoc.GetSvgElement((int)lstSvgID[i]);
        if (pEle == null) return false;
        SvgElement.SvgElementType eleType = pEle.getElementType();
        if (eleType == SvgElement.SvgElementType.typeGroup) {
          SvgGroup pGroup = (SvgGroup)pEle;
          SvgElement pChild = pGroup.getChild();
          // The loop ends only when getChild returns null, so each ElementLevelUp call has to take
          // the first child out of the group.
          while (pChild != null) {
            pChild.m_bSelected = true;
            m_svgDoc.ElementLevelUp(pChild);
            pChild = pGroup.getChild();
          }
          m_svgDoc.DeleteElement(pEle);
        }
      }
      return true;
    }


    /// <summary>
    /// Ids of every selected element in m_elements, in the table's enumeration order.
    /// </summary>
    public ArrayList GetSvgSelectList() {
      ArrayList LstSvgID = new ArrayList();
      IDictionaryEnumerator pEnumerator = m_svgDoc.m_elements.GetEnumerator();
      while (pEnumerator.MoveNext()) {
        SvgElement pElement = (SvgElement)pEnumerator.Value;
        if (pElement.m_bSelected) {
          LstSvgID.Add(pElement.getInternalId());
        }
      }

      return LstSvgID;
    }

    /// <summary>
    /// Erases by marking points. For each polyline whose bounds meet the rectangle, every point
    /// inside a circle of radius Width/2 around the rectangle's centre is set to Point.Empty, and
    /// the polyline is flagged bRubber. Returns true if any point was marked; ProcessRubberEnd must
    /// follow to split the marked polylines.
    /// </summary>
    public bool ProcessRubber(Rectangle rect) {
      IDictionaryEnumerator pEnumerator = m_svgDoc.m_elements.GetEnumerator();
      int i, nPointCount;
      bool bCheck = false;
      Rectangle rectGum;
      while (pEnumerator.MoveNext()) { // 각객체들에 대한 루프
        rectGum = rect;
        SvgElement pElement = (SvgElement)pEnumerator.Value;
        SvgElement.SvgElementType eleType = pElement.getElementType();
        if (eleType == SvgElement.SvgElementType.typePolygline) {
          SvgPolyline pPolyline = (SvgPolyline)pElement;

          // Polyline points are relative to (m_nXCenter, m_nYCenter), so the rectangle is shifted
          // into that frame. For example, centre (100,50) and a 20x20 rectangle at (120,60) give
          // (20,10), a circle centre of (30,20) and a radius of 10.
          rectGum.Offset(-(int)pPolyline.m_nXCenter, -(int)pPolyline.m_nYCenter);
          if (pPolyline.m_rectBounding.IntersectsWith(rectGum)) {
            PointF[] points = pPolyline.pointArray;
            for (nPointCount = points.Length, i = 0; i < nPointCount; i++) {
              // Width / 2 and Height / 2 are integer divisions, so a width of 21 also gives a
              // radius of 10.
              float rubX = points[i].X - rectGum.Left - rectGum.Width / 2;
              float rubY = points[i].Y - rectGum.Top - rectGum.Height / 2;
              double dist = Math.Sqrt(rubX * rubX + rubY * rubY);
              if (dist <= (rectGum.Width / 2)) {
                // ProcessRubberEnd treats any point equal to (0,0) as erased.
                points[i] = Point.Empty;
                pPolyline.bRubber = true;
                bCheck = true;
                m_bIsDirty = true;
              }

            }
          }
        }

      }
      return bCheck;
    }

    /// <summary>
    /// Splits each polyline flagged by ProcessRubber at its erased points. Every run of two or more
    /// remaining points becomes a new polyline in the same parent group, keeping the original's
    /// stroke, width and alpha. The original is then deleted and the group's bounds are recomputed,
    /// and a group other than the top group left with no children is deleted as well. Returns false when no polyline was
    /// flagged.
    /// </summary>
    public bool ProcessRubberEnd() {
      IDictionaryEnumerator pEnumerator = m_svgDoc.m_elements.GetEnumerator();
      ArrayList lstPolyline = new ArrayList();
      // Flagged polylines are collected first and changed only afterwards, because adding and
      // deleting elements while enumerating m_elements would invalidate the enumerator.
      while (pEnumerator.MoveNext()) { // 첫번째 필요한 객체을 지우개로 이미 처리했는지
        SvgElement pElement = (SvgElement)pEnumerator.Value;
        SvgElement.SvgElementType eleType = pElement.getElementType();
        if (eleType == SvgElement.SvgElementType.typePolygline) {
          SvgPolyline pPolyline = (SvgPolyline)pElement;
          if (pPolyline.bRubber == true) {
            lstPolyline.Add(pElement);
          }
        }

      }

      // 객체를 복제하여 지워진 부분에 대하여 작성한다.
      int nCount = lstPolyline.Count;
      if (nCount <= 0) return false;
      for (int i = 0; i < nCount; i++) {
        SvgElement pGroup = null;
        SvgElement pEle = (SvgElement)lstPolyline[i];
        if (pEle != null) {
          SvgElement pObject = ((SvgElement)pEle);
          if (((SvgElement)pEle).getElementType() == SvgElement.SvgElementType.typePolygline) {
            // 부모의 그룹객체 얻기
            pGroup = (SvgGroup)((SvgElement)pEle).getParent();
            if (pGroup != null) {
              // 복구하기 전에 먼저 단계구하기
              float baseX = ((SvgPolyline)pObject).m_nXCenter;
              float baseY = ((SvgPolyline)pObject).m_nYCenter;
              PointF ptPrev = PointF.Empty;
              PointF ptPoint = PointF.Empty;
              string szPoints = "";
              int count = 0;
              int created = 0;
              int i2 = 0;
              PointF[] pointList = ((SvgPolyline)pObject).pointArray;
              int size = pointList.Length;
              // For example, points A, B, erased, C, D, E, erased, F give the polylines "A B" and
              // "C D E". F is dropped because a run needs at least two points.
              for (i2 = 0; i2 < size; i2++) {
                ptPoint = pointList[i2];
                ptPrev.X = ptPoint.X;
                ptPrev.Y = ptPoint.Y;
                if (ptPrev.IsEmpty) { // 점 하나가 지워진 상태
                  if (count >= 2) {
                    szPoints = szPoints.Trim();
                    if (szPoints.Length > 0) {
                      SvgPolyline pPoly = (SvgPolyline)(m_svgDoc.AddPolyline((SvgGroup)pGroup, pEle));
                      if (pPoly != null) {
                        pPoly.Points = szPoints;
                        pPoly.Stroke = ((SvgPolyline)pObject).Stroke;
                        pPoly.StrokeWidth = ((SvgPolyline)pObject).StrokeWidth;
                        pPoly.StrokeOpacity = ((SvgPolyline)pObject).StrokeOpacity;
                        pPoly.FinishEleAttr();
                        created++;
                      }
                    }
                  }

                  szPoints = "";
                  count = 0;
                } else {
                  // Remaining points are shifted back by the centre, so the new polyline's points
                  // text holds absolute coordinates.
                  ptPrev.X += baseX;
                  ptPrev.Y += baseY;
                  szPoints += ptPrev.X.ToString(FloatTools.localFormatProvider) + "," + ptPrev.Y.ToString(FloatTools.localFormatProvider) + " ";
                  count++;
                }
              }
              // Writes out the last run, which follows the final erased point.
              if (count >= 2) {
                szPoints = szPoints.Trim();
                if (szPoints.Length > 0) {
                  SvgPolyline pPoly = (SvgPolyline)(m_svgDoc.AddPolyline((SvgGroup)pGroup, pEle));
                  if (pPoly != null) {
                    pPoly.Points = szPoints;
                    pPoly.Stroke = ((SvgPolyline)pObject).Stroke;
                    pPoly.StrokeWidth = ((SvgPolyline)pObject).StrokeWidth;
                    pPoly.StrokeOpacity = ((SvgPolyline)pObject).StrokeOpacity;
                    pPoly.FinishEleAttr();
                    created++;
                  }
                }

                szPoints = "";
                count = 0;
              }
              // Delete and 전역 list 점검.
              m_svgDoc.DeleteElement(pEle);
              ((SvgGroup)pGroup).GetBoundingRect();
              if (((SvgGroup)pGroup).getChild() == null && pGroup != m_svgDoc.GetSvgTopGroup())
                m_svgDoc.DeleteElement(pGroup);
            }
          }
        }
      }

      return true;
    }

  }
}

/*
 * Part of the FloatTools form. It drives the free-board drawing document and copies finished
 * strokes into a running Office application. Toolbar clicks go through OnToolButtonClick, which
 * picks the active pen slot from the view's last pen positions and dispatches on the button's
 * image index. drawScreen loads a pen's colour and width from m_arrayPen into the document's
 * per-slot stroke arrays and switches the slots to polyline state. addToOffice draws every
 * unlocked polyline into an EMF file and locks it. It then inserts that file into the active Excel
 * sheet, Word document or PowerPoint slide show chosen by nOfficeOption, converting screen pixels
 * into that application's coordinates.
 */
using System;
using System.Collections;
using System.Configuration;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Resources;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using SVGLib;
using System.Diagnostics;
using POApp = Microsoft.Office.Interop.PowerPoint.Application;
using WDApp = Microsoft.Office.Interop.Word.Application;
using XLApp = Microsoft.Office.Interop.Excel.Application;
using office = Microsoft.Office.Core;
using System.Reflection;
using WindowsUtilities;
using System.Windows.Forms.VisualStyles;
using System.Threading;
using System.Xml.Serialization;
using Microsoft.Win32.SafeHandles;

#pragma warning disable CA1416, CS0168, CS0219

namespace FloatTools
{
    public partial class FloatTools : Form
    {
        /// <summary>
        /// Captures only the primary screen, at its full pixel size and starting from (0,0). The
        /// caller owns the returned bitmap and has to dispose it.
        /// </summary>
        private Bitmap GetScreenBmp()
        {
            Size sz = Screen.PrimaryScreen.Bounds.Size;
            Bitmap memoryImage = new Bitmap(sz.Width, sz.Height);
            Graphics memoryGrachics = System.Drawing.Graphics.FromImage(memoryImage);
            memoryGrachics.CopyFromScreen(new System.Drawing.Point(0, 0), new System.Drawing.Point(0, 0), sz);
            memoryGrachics.Dispose();
            return memoryImage;
        }

        /// <summary>
        /// The document is given this form as its owner.
        /// </summary>
        private FreeBoardDoc CreateDocument()
        {
            FreeBoardDoc doc = new FreeBoardDoc(this);
            return doc;
        }

        /// <summary>
        /// Puts all ten pen slots, 0 to 9, into polyline state, so a stroke draws a freehand line
        /// whichever slot it arrives on. Ten is the same slot count the stroke arrays are looped
        /// over in drawScreen.
        /// </summary>
        public void AddPolyline()
        {
            FreeBoardDoc._eDocState state = FreeBoardDoc._eDocState.STATE_POLYLINE;
            for (int i = 0; i < 10; i++)
            {
                m_docFreeBoard.SetDocState(state, i);
            }
        }

        /// <summary>
        /// Unlike AddPolyline, only slot 0 changes. It passes through the idle state before the
        /// rectangle state is set.
        /// </summary>
        public void AddRect()
        {
            FreeBoardDoc._eDocState state = FreeBoardDoc._eDocState.STATE_IDLE;
            m_docFreeBoard.SetDocState(state, 0);
            state = FreeBoardDoc._eDocState.STATE_RECT;
            m_docFreeBoard.SetDocState(state, 0);
        }

        /// <summary>
        /// The same idle-then-shape sequence as AddRect, here for an ellipse on slot 0.
        /// </summary>
        public void AddEllipse()
        {
            FreeBoardDoc._eDocState state = FreeBoardDoc._eDocState.STATE_IDLE;
            m_docFreeBoard.SetDocState(state, 0);
            state = FreeBoardDoc._eDocState.STATE_ELLIPSE;
            m_docFreeBoard.SetDocState(state, 0);
        }

        private void Save()
        {
            m_docFreeBoard.SaveDocument();
        }

        /// <summary>
        /// Applies one tool choice. Index 0 is the rubber, 1 to 4 load pen settings from
        /// m_arrayPen[nIndex-1], and 12 loads m_arrayPen[4] as a semi-transparent pen. The chosen
        /// colour and width go to the chosen slot and to slot 0, or to all ten slots before drawing
        /// has started.
        /// </summary>
        private void drawScreen(int nIndex, int indexBoard, bool bFromTools)
        {
            int nPenIndex = 0;
            if (bFromTools)
            {
                // With bFromTools set, the chosen slot is the one among 1 to 9 whose last X is
                // largest, and slot 1 is the default. A slot counts only when its X is -90 or
                // more. For example, X values of -100, 300 and 50 for slots 1 to 3 give slot 2.
                nPenIndex = 1;
                for (int i = 2; i < 10; i++)
                {
                    if (m_docFreeBoard.view.m_ptPrevMultiPen[i].X >= -90)
                    {
                        if (m_docFreeBoard.view.m_ptPrevMultiPen[i].X >
                            m_docFreeBoard.view.m_ptPrevMultiPen[nPenIndex].X)
                        {
                            nPenIndex = i;
                        }
                    }
                }
            }
            else
            {
                // Without bFromTools, the smallest X wins, and a slot 1 below -90 is replaced by
                // the first active slot. The same values -100, 300 and 50 therefore give slot 3:
                // slot 2 replaces the inactive slot 1, then 50 beats 300.
                nPenIndex = 1;
                for (int i = 2; i < 10; i++)
                {
                    if (m_docFreeBoard.view.m_ptPrevMultiPen[i].X >= -90)
                    {
                        if (m_docFreeBoard.view.m_ptPrevMultiPen[i].X <
                            m_docFreeBoard.view.m_ptPrevMultiPen[nPenIndex].X ||
                            m_docFreeBoard.view.m_ptPrevMultiPen[nPenIndex].X < -90)
                        {
                            nPenIndex = i;
                        }
                    }
                }
            }

            // Only 0 to 4 and 12 are accepted as new choices, and any other value falls back to
            // the last accepted one. For example, 9 after choosing pen 2 acts as pen 2 again.
            if ((nIndex < 0 || nIndex > 4) && nIndex != 12)
            {
                nIndex = _prevIndex;
            }

            _prevIndex = nIndex;
            // The rubber takes effect only after drawing has started. It cycles idle then brush on
            // the chosen slot and on slot 0, sets the rubber cursor, and returns before any colour
            // or width changes. Before drawing starts, 0 falls through and only copies the current
            // colour and width into the slots again.
            if (nIndex == 0 && m_bDrawScreenStarted)
            {
                m_docFreeBoard.SetDocState(FreeBoardDoc._eDocState.STATE_IDLE, nPenIndex);
                m_docFreeBoard.SetDocState(FreeBoardDoc._eDocState.STATE_BRUSH, nPenIndex);
                m_docFreeBoard.SetDocState(FreeBoardDoc._eDocState.STATE_IDLE, 0);
                m_docFreeBoard.SetDocState(FreeBoardDoc._eDocState.STATE_BRUSH, 0);
                m_docFreeBoard.view.Cursor = m_RubberCursor;
                return;
            }

            // Index 12 marks the chosen slot and slot 0 as polyline brushes and reads the fifth
            // pen entry. It then rebuilds the colour with alpha 125, so its strokes come out
            // semi-transparent. The colour is stored as decimal ARGB text under "color" and the
            // width under "width". Both keys must be present, because IndexOfKey returns -1 for a
            // missing key and GetByIndex(-1) throws.
            if (nIndex == 12)
            {
                m_docFreeBoard.view.Cursor = Cursors.Default;
                m_docFreeBoard.m_bPolylineBrush[nPenIndex] = true;
                m_docFreeBoard.m_bPolylineBrush[0] = true;
                SortedList sortedList = m_arrayPen[4];
                m_colorPen = Color.FromArgb(Int32.Parse((string)sortedList.GetByIndex(sortedList.IndexOfKey("color")),
                    localFormatProvider));
                m_colorPen = Color.FromArgb(125, m_colorPen.R, m_colorPen.G, m_colorPen.B);
                m_nWidthOfPen = Int32.Parse((string)sortedList.GetByIndex(sortedList.IndexOfKey("width")),
                    localFormatProvider);
            }
            else if (nIndex >= 1 && nIndex <= 4)
            {
                // Pens 1 to 4 map to m_arrayPen[0] to m_arrayPen[3]. _prevPenIndex remembers the
                // last real pen, and both the view and the form switch to the pen cursor.
                SortedList sortedList = m_arrayPen[nIndex - 1];
                m_colorPen = Color.FromArgb(Int32.Parse((string)sortedList.GetByIndex(sortedList.IndexOfKey("color")),
                    localFormatProvider));
                m_nWidthOfPen = Int32.Parse((string)sortedList.GetByIndex(sortedList.IndexOfKey("width")),
                    localFormatProvider);
                _prevPenIndex = nIndex;
                m_docFreeBoard.view.Cursor = m_PenCursor;
                this.Cursor = m_PenCursor;
            }

            // Every accepted pen choice, 12 included, switches all ten slots to polyline state
            // through AddPolyline.
            if (nIndex >= 1 && nIndex <= 4 || nIndex == 12)
            {
                AddPolyline();
            }
            else if (nIndex == 5)
            {
                AddRect();
            }
            else if (nIndex == 6)
            {
                AddEllipse();
            }

            // Outside the rubber case, the chosen slot and slot 0 both receive the current colour
            // and width, so the default slot follows the slot that was just picked.
            m_docFreeBoard.m_widthStroke[nPenIndex] = m_nWidthOfPen;
            m_docFreeBoard.m_colorStroke[nPenIndex] = m_colorPen;
            m_docFreeBoard.m_widthStroke[0] = m_nWidthOfPen;
            m_docFreeBoard.m_colorStroke[0] = m_colorPen;

            // Until drawing has started, all ten slots get the same settings, so whichever slot is
            // used first already has them. After that, only the chosen slot and slot 0 change.
            if (!m_bDrawScreenStarted)
            {
                for (nPenIndex = 0; nPenIndex < 10; nPenIndex++)
                {
                    m_docFreeBoard.m_widthStroke[nPenIndex] = m_nWidthOfPen;
                    m_docFreeBoard.m_colorStroke[nPenIndex] = m_colorPen;
                }
            }

            // When multi-pen input is on, the view's handle is registered again as the multi-pen
            // target after every tool change.
            if (m_bEnableMultiPen)
            {
                SetMultiPenMode(m_docFreeBoard.view.Handle);
                SetMultiPenTargetWnd(m_docFreeBoard.view.Handle);
            }
        }

        /// <summary>
        /// Packs a colour in the Windows COLORREF layout: red in the low byte, green next, blue in
        /// bits 16 to 23, and alpha dropped. For example, R=255, G=128, B=0 gives 0x0080FF, which
        /// is 33023.
        /// </summary>
        private int RGB(Color color)
        {
            uint red = color.R;
            uint green = color.G;
            uint blue = color.B;
            return (int)(red | (green << 8) | (blue << 16));
        }

        /// <summary>
        /// Runs only after drawing has started and when nOfficeOption is 1 (PowerPoint), 2 (Word)
        /// or 3 (Excel). It attaches to the running instance through the COM running object table.
        /// With no instance open, GetActiveObject throws, and the outer catch shows the message.
        /// </summary>
        public void addToOffice()
        {
            WDApp appWord = null;
            XLApp appExcel = null;
            System.Drawing.Imaging.Metafile mf = null;
            try
            {
                if (m_bDrawScreenStarted == false)
                    return;
                if (nOfficeOption == 0)
                    return;
                if (nOfficeOption == 1 && appPPT == null)
                {
                    appPPT = (POApp)Marshal.GetActiveObject("PowerPoint.Application");
                }

                if (nOfficeOption == 2 && this.appWord == null)
                {
                    appWord = (WDApp)Marshal.GetActiveObject("Word.Application");
                }

                if (nOfficeOption == 3 && appExcel == null)
                {
                    appExcel = (XLApp)Marshal.GetActiveObject("Excel.Application");
                }

                // Returns without drawing anything when the chosen application could not be
                // reached.
                if (appPPT == null && appWord == null && appExcel == null)
                {
                    return;
                }

                // The Excel branch divides cell positions by these factors to get pixels. The
                // PowerPoint branch replaces them with the measured DPI divided by 72.
                float ppiScalingX = 0.703124988f;
                float ppiScalingY = 0.709635437f;

                // Strokes are taken from the children of the SVG document's top group, so an empty
                // board returns before any metafile is made.
                SvgElement swapGroup = m_docFreeBoard.m_svgDoc.GetSvgTopGroup();
                if (swapGroup == null)
                    return;
                SvgElement pCurElement = swapGroup.getChild();
                if (pCurElement == null)
                    return;
                mf = null;
                Graphics g = null;
                int nCount = 0;
                string tmpFile = "temp.emf";
                // Creates the EMF recording file in the user's application-data folder, with the
                // board view's device context as the reference device. If creation throws, for
                // example because the file is still open, the code waits 100 ms and retries under
                // a new name: temp.emf1, then temp.emf12, temp.emf123 and so on. After 22 attempts
                // it shows the error and returns.
                while (true)
                {
                    try
                    {
                        Graphics gRef = Graphics.FromHwnd(m_docFreeBoard.view.Handle);
                        IntPtr hdcRef = gRef.GetHdc();
                        try
                        {
                            mf = new System.Drawing.Imaging.Metafile(Application.UserAppDataPath + "\\" + tmpFile,
                                hdcRef,
                                System.Drawing.Imaging.EmfType.EmfOnly);
                        }
                        finally
                        {
                            // The reference DC is released right after the Metafile constructor,
                            // which only needs it while the metafile is being created.
                            gRef.ReleaseHdc(hdcRef);
                            gRef.Dispose();
                        }
                        if (mf == null)
                        {
                            return;
                        }

                        g = Graphics.FromImage(mf);
                        break;
                    }
                    catch (Exception e)
                    {
                        if (nCount > 20)
                        {
                            if (mf != null)
                                mf.Dispose();
                            MessageBox.Show(e.Message);
                            return;
                        }
                        else
                        {
                            nCount += 1;
                            tmpFile += nCount.ToString();
                            Thread.Sleep(100);
                        }
                    }
                }

                if (g == null)
                {
                    mf.Dispose();
                    File.Delete(Application.UserAppDataPath + "\\temp.emf");
                    return;
                }

                // left and top start at 65536 and the sizes at 0, so the first unlocked stroke
                // sets all four. width and height keep the largest single stroke size, not the
                // size of the union. For example, a 40×20 stroke centred at (100,100) and a 10×60
                // stroke centred at (300,50) give left 80, top 20, width 40 and height 60.
                float left = 65536;
                float top = 65536;
                float width = 0;
                float height = 0;
                bool first = true;
                float startY = 0;
                bool bDone = false;
                while (pCurElement != null)
                {
                    // Only unlocked polylines are drawn into the metafile, and each is locked
                    // after drawing. A stroke is therefore sent once, and a later call sends only
                    // strokes drawn since then.
                    if (pCurElement.getElementType() == SvgElement.SvgElementType.typePolygline)
                    {
                        if (pCurElement.m_bLockFlag == false)
                        {
                            if (left > (pCurElement.m_nXCenter - pCurElement.m_rectBounding.Width / 2))
                                left = pCurElement.m_nXCenter - pCurElement.m_rectBounding.Width / 2;
                            if (top > (pCurElement.m_nYCenter - pCurElement.m_rectBounding.Height / 2))
                                top = (pCurElement.m_nYCenter - pCurElement.m_rectBounding.Height / 2);
                            if (width < pCurElement.m_rectBounding.Width)
                                width = pCurElement.m_rectBounding.Width;
                            if (height < pCurElement.m_rectBounding.Height)
                                height = pCurElement.m_rectBounding.Height;

                            if (first == true)
                            {
                                // Point coordinates are relative to the element's centre, so the
                                // centre is added back to get the screen position of the first
                                // point.
                                float startX = (((SvgPolyline)pCurElement).pointArray[0].X + pCurElement.m_nXCenter);
                                startY = (((SvgPolyline)pCurElement).pointArray[0].Y + pCurElement.m_nYCenter);
                                first = false;
                            }

                            pCurElement.DrawShape(g);
                            pCurElement.m_bLockFlag = true;
                            bDone = true;
                        }
                    }

                    pCurElement = pCurElement.getNext();
                }

                g.Dispose();

                // Nothing is inserted when no unlocked stroke was found. Otherwise the recording
                // is saved as tmp.emf, the single file that every branch below inserts.
                if (bDone)
                {
                    mf.Save(Application.UserAppDataPath + "\\tmp.emf");
                    // Excel: reads the row and column at the top left of the active pane. On
                    // failure it takes a fresh COM reference and retries, 100 ms apart, up to 30
                    // times. It then shows the error and gives up.
                    if (nOfficeOption == 3 && appExcel != null)
                    {
                        double leftCurrent = 0.0;
                        double topCurrent = 0.0;
                        int nCount1 = 0;
                        while (true)
                        {
                            try
                            {
                                rowCurrentExcel = appExcel.ActiveWindow.ActivePane.ScrollRow;
                                colCurrentExcel = appExcel.ActiveWindow.ActivePane.ScrollColumn;
                                break;
                            }
                            catch (Exception ex)
                            {
                                Marshal.ReleaseComObject(appExcel);
                                if (nCount1 < 30)
                                {
                                    appExcel = (XLApp)Marshal.GetActiveObject("Excel.Application");
                                    Thread.Sleep(100);
                                    nCount1 += 1;
                                }
                                else
                                {
                                    MessageBox.Show(ex.Message);
                                    appExcel = null;
                                    return;
                                }
                            }
                        }

                        // The scrolled-to cell's position, in points, is divided by the factors to
                        // turn it into pixels. The stroke bounds are then made relative to
                        // nLeftExcel and nTopExcel and shifted by that cell.
                        topCurrent = Convert.ToDouble(appExcel.Cells[rowCurrentExcel, colCurrentExcel].Top) / ppiScalingY;
                        leftCurrent = Convert.ToDouble(appExcel.Cells[rowCurrentExcel, colCurrentExcel].Left) /
                            ppiScalingX;
                        left = left - nLeftExcel;
                        top = top - nTopExcel;
                        // Fixed offsets of 6 and 4 pixels are applied first, followed by a drift
                        // correction. left gains 2 and top gains 1.8 for each 30-pixel step the
                        // loop counter takes above 30. For example, left 95 runs the loop at 95,
                        // 65 and 35, adding 6 to give 101.
                        left = left - 6;
                        top = top - 4;
                        for (int i = (int)left; i > 30; i -= 30)
                        {
                            left += 2;
                        }

                        for (int i = (int)top; i > 30; i -= 30)
                        {
                            top += 1.8f;
                        }

                        left = left + (float)leftCurrent;
                        top = top + (float)topCurrent;
                        try
                        {
                            object oMissing = System.Reflection.Missing.Value;
                            Microsoft.Office.Interop.Excel.Worksheet sheet =
                                (Microsoft.Office.Interop.Excel.Worksheet)appExcel.ActiveSheet;
                            // AddPicture takes points, so position and size are multiplied by the
                            // same factors. The picture is embedded rather than linked to the
                            // file, and is then enlarged by 1%.
                            var shape = sheet.Shapes.AddPicture(Application.UserAppDataPath + "\\tmp.emf",
                                office.MsoTriState.msoFalse,
                                office.MsoTriState.msoTrue,
                                left * 0.703124988f,
                                top * 0.709635437f,
                                width * 0.703124988f,
                                height * 0.709635437f);
                            shape.ScaleWidth(1.01f, office.MsoTriState.msoTrue, office.MsoScaleFrom.msoScaleFromTopLeft);
                            shape.ScaleHeight(1.01f, office.MsoTriState.msoTrue, office.MsoScaleFrom.msoScaleFromTopLeft);
                        }
                        catch (System.Exception e)
                        {
                            MessageBox.Show(e.Message);
                        }
                        finally
                        {
                            // The Excel reference is released whether or not the insert succeeded.
                            Marshal.ReleaseComObject(appExcel);
                            appExcel = null;
                        }
                    }

                    // Word: saves the scroll percentages and forces the vertical scroll bar on. It
                    // then runs the first Basic Shapes command and calls GetOffset at the middle
                    // of the Word window. Until a shape is selected, it retries up to five times,
                    // a second apart, each time 8 pixels lower.
                    if (nOfficeOption == 2 && appWord != null)
                    {
                        if (appWord.ActiveWindow.DisplayVerticalScrollBar == false)
                            appWord.ActiveWindow.DisplayVerticalScrollBar = true;
                        int nCount1 = 0;
                        object oMissing = System.Reflection.Missing.Value;
                        int percentV = 0;
                        int percentH = 0;
                        try
                        {
                            // If the window cannot be read, Word is released and nothing is
                            // inserted.
                            percentV = appWord.ActiveWindow.VerticalPercentScrolled;
                            percentH = appWord.ActiveWindow.HorizontalPercentScrolled;
                        }
                        catch (System.Exception e)
                        {
                            Marshal.ReleaseComObject(appWord);
                            appWord = null;
                            return;
                        }

                        startY -= nTopWord;
                        appWord.CommandBars["Basic Shapes"].Controls[1].Execute();
                        GetOffset(hWordWnd, nWidthWord / 2, nHeightWord / 2);
                        while (true)
                        {
                            try
                            {
                                while (appWord.ActiveWindow.Selection.ShapeRange.Count <= 0 && nCount1 < 5)
                                {
                                    Thread.Sleep(1000);
                                    nCount1 += 1;
                                    appWord.CommandBars["Basic Shapes"].Controls[1].Execute();
                                    GetOffset(hWordWnd, nWidthWord / 2, nHeightWord / 2 + nCount1 * 8);
                                }

                                break;
                            }
                            catch (System.Exception e)
                            {
                                if (nCount1 >= 5)
                                {
                                    Marshal.ReleaseComObject(appWord);
                                    appWord = null;
                                    return;
                                }
                            }
                        }

                        if (appWord.Selection.ShapeRange.Count <= 0)
                        {
                            Marshal.ReleaseComObject(appWord);
                            appWord = null;
                            return;
                        }

                        // The first selected shape's top-left, converted from points to pixels,
                        // anchors the page. The stroke is shifted by that shape's position minus
                        // the spot passed to GetOffset, which is the window centre plus 8 pixels
                        // per retry. Then nLeftWord and nTopWord-2 are subtracted. For example,
                        // with nWidthWord 800, a shape at 120 and a stroke at 500, left becomes
                        // 500-400+120 = 220 before nLeftWord is subtracted.
                        int nCurrentShapes = appWord.Selection.ShapeRange.Count;
                        IEnumerator myEnumerator = appWord.Selection.ShapeRange.GetEnumerator();
                        myEnumerator.Reset();
                        myEnumerator.MoveNext();
                        Microsoft.Office.Interop.Word.Shape shapeSelected =
                            (Microsoft.Office.Interop.Word.Shape)myEnumerator.Current;
                        float nWordShapeTop = shapeSelected.Top;
                        float nWordShapeLeft = shapeSelected.Left;
                        object bHorizontal = true;
                        nWordShapeTop = appWord.PointsToPixels(nWordShapeTop, ref bHorizontal);
                        bHorizontal = false;
                        nWordShapeLeft = appWord.PointsToPixels(nWordShapeLeft, ref bHorizontal);
                        left = left - nWidthWord / 2f + nWordShapeLeft;
                        top = top - nHeightWord / 2f - nCount1 * 8 + nWordShapeTop;
                        left -= nLeftWord;
                        top -= (nTopWord - 2);
                        object oFalse = false;
                        object oTrue = true;
                        object anchor = null;
                        // Inserts tmp.emf at the selection as a floating picture, with no wrapping
                        // and overlap allowed. It enlarges the picture by 1% and moves it to the
                        // computed pixel position, converted back to points. On failure it deletes
                        // any half-made shape, attaches to Word again and retries, up to 20 times.
                        Microsoft.Office.Interop.Word.Shape shape = null;
                        int intCount = 0;
                        while (true)
                        {
                            try
                            {
                                anchor = appWord.Selection.Range;
                                shape = appWord.ActiveDocument.Shapes.AddPicture(
                                    Application.UserAppDataPath + "\\tmp.emf", ref oFalse, ref oTrue, ref oMissing,
                                    ref oMissing, ref oMissing, ref oMissing, ref anchor);
                                shape.WrapFormat.AllowOverlap = -1;
                                shape.WrapFormat.Type = Microsoft.Office.Interop.Word.WdWrapType.wdWrapNone;
                                shape.ScaleWidth(1.01f, office.MsoTriState.msoTrue,
                                    office.MsoScaleFrom.msoScaleFromTopLeft);
                                shape.ScaleHeight(1.01f, office.MsoTriState.msoTrue,
                                    office.MsoScaleFrom.msoScaleFromTopLeft);
                                bHorizontal = false;
                                shape.Left = appWord.PixelsToPoints(left, ref bHorizontal);
                                bHorizontal = true;
                                shape.Top = appWord.PixelsToPoints(top, ref bHorizontal);
                                break;
                            }
                            catch (System.Exception e)
                            {
                                intCount += 1;
                                if (intCount < 20)
                                {
                                    if (shape != null)
                                        shape.Delete();
                                    Marshal.ReleaseComObject(appWord);
                                    appWord = (WDApp)Marshal.GetActiveObject("Word.Application");
                                    if (appWord != null)
                                    {
                                        appWord.ShowStartupDialog = false;
                                        appWord.Options.AutoCreateNewDrawings = false;
                                        Thread.Sleep(100);
                                    }
                                    else
                                        break;
                                }
                                else
                                    break;
                            }
                        }

                        // The shape made by the Basic Shapes command is removed, and the saved
                        // scroll position is restored, so the view ends where it started.
                        shapeSelected.Delete();
                        appWord.ActiveWindow.VerticalPercentScrolled = percentV;
                        appWord.ActiveWindow.HorizontalPercentScrolled = percentH;
                        Marshal.ReleaseComObject(appWord);
                        appWord = null;
                    }

                    // PowerPoint: inserts into the slide now showing in the slide show. On failure
                    // it takes a fresh COM reference and retries 100 ms apart, up to 21 attempts
                    // in all.
                    if (nOfficeOption == 1 && appPPT != null)
                    {
                        int nCount3 = 0;
                        while (true)
                        {
                            try
                            {
                                // The DPI is measured on this form, so one point equals DPI/72
                                // pixels.
                                Graphics g1 = this.CreateGraphics();
                                ppiScalingX = g1.DpiX / 72;
                                ppiScalingY = g1.DpiY / 72;
                                g1.Dispose();

                                // Here slideWidth and slideHeight hold the primary screen's size
                                // in pixels, while Width and Height are the slide's size in
                                // points.
                                float slideWidth = Screen.PrimaryScreen.Bounds.Width;
                                float slideHeight = Screen.PrimaryScreen.Bounds.Height;
                                float Width = appPPT.ActivePresentation.PageSetup.SlideWidth;
                                float Height = appPPT.ActivePresentation.PageSetup.SlideHeight;
                                float heightOfSlide = 0.0f;
                                float widthOfSlide = 0.0f;
                                float acInSlide;
                                float acWnd;
                                float scaling;
                                float offsetX;
                                float offsetY;
                                // The slide keeps its aspect ratio on screen. A slide wider than
                                // the screen fills the screen's width with bars above and below it
                                // (offsetY); otherwise it fills the height with bars at the sides
                                // (offsetX). For example, a 720×405 slide on a 1024×768 screen is
                                // wider, so it shows 576 pixels high with offsetY = (768-576)/2 =
                                // 96.
                                acInSlide = Width / Height;
                                acWnd = slideWidth / slideHeight;
                                if (acInSlide > acWnd)
                                {
                                    offsetX = 0;
                                    heightOfSlide = (Height * slideWidth / Width);
                                    offsetY = (slideHeight - heightOfSlide) / 2;
                                    // left × scaling ÷ ppiScalingX reduces to left × slide width ÷
                                    // screen width, because the DPI cancels out; for example, 512
                                    // pixels becomes 360 points on the example above. The size
                                    // comes from the metafile's own size rather than the stroke
                                    // bounds, 3 points are taken off the top, and the picture is
                                    // then shrunk to 99%.
                                    scaling = Width * ppiScalingX / slideWidth;
                                    Microsoft.Office.Interop.PowerPoint.Shape shape =
                                        appPPT.ActivePresentation.SlideShowWindow.View.Slide.Shapes.AddPicture(
                                            Application.UserAppDataPath + "\\tmp.emf",
                                            office.MsoTriState.msoFalse,
                                            office.MsoTriState.msoTrue,
                                            left * scaling / ppiScalingX,
                                            (top - offsetY) * scaling / ppiScalingY - 3,
                                            mf.Width * scaling / ppiScalingX,
                                            mf.Height * scaling / ppiScalingY);
                                    shape.ScaleWidth(0.99f, office.MsoTriState.msoTrue,
                                        office.MsoScaleFrom.msoScaleFromTopLeft);
                                    shape.ScaleHeight(0.99f, office.MsoTriState.msoTrue,
                                        office.MsoScaleFrom.msoScaleFromTopLeft);
                                }
                                else
                                {
                                    offsetY = 0;
                                    widthOfSlide = (Width * slideHeight / Height);
                                    offsetX = (slideWidth - widthOfSlide) / 2;
                                    scaling = Height * ppiScalingX / slideHeight;
                                    Microsoft.Office.Interop.PowerPoint.Shape shape =
                                        appPPT.ActivePresentation.SlideShowWindow.View.Slide.Shapes.AddPicture(
                                            Application.UserAppDataPath + "\\tmp.emf",
                                            office.MsoTriState.msoFalse,
                                            office.MsoTriState.msoTrue,
                                            (left - offsetX) * scaling / ppiScalingX,
                                            top * scaling / ppiScalingY - 3,
                                            mf.Width * scaling / ppiScalingX,
                                            mf.Height * scaling / ppiScalingY);
                                    shape.ScaleWidth(0.99f, office.MsoTriState.msoTrue,
                                        office.MsoScaleFrom.msoScaleFromTopLeft);
                                    shape.ScaleHeight(0.99f, office.MsoTriState.msoTrue,
                                        office.MsoScaleFrom.msoScaleFromTopLeft);
                                }

                                break;
                            }
                            catch (System.Exception e)
                            {
                                nCount3 += 1;
                                if (nCount3 > 20)
                                {
                                    break;
                                }

                                Marshal.ReleaseComObject(appPPT);
                                appPPT = (POApp)Marshal.GetActiveObject("PowerPoint.Application");
                                Thread.Sleep(100);
                                if (appPPT == null)
                                {
                                    break;
                                }
                            }
                        }

                        // The PowerPoint reference is released after the insert, and appPPT is
                        // cleared, so the next call attaches again.
                        Marshal.ReleaseComObject(appPPT);
                        appPPT = null;
                    }
                }

                mf.Dispose();
            }
            catch (Exception e)
            {
                // Any unexpected failure is shown with its source, method name and stack trace
                // instead of being thrown to the caller.
                MessageBox.Show("Object: " + e.Source + ";Metheod: " + e.TargetSite.Name + ";Description:" +
                                e.Message + " " + e.StackTrace);
            }
            finally
            {
                if (mf != null)
                    mf.Dispose();
            }
        }

        /// <summary>
        /// Fires once, because it stops itself first. It sets all ten slots' polyline-brush flags
        /// on for button 12 and off for any other button. It then applies last_button_index again
        /// through OnDrawScreen.
        /// </summary>
        private void timer_Func_Tick(object sender, EventArgs e)
        {
            timer_Func.Stop();

            if (last_button_index != 12)
            {
                for (int i = 0; i < 10; i++)
                    m_docFreeBoard.m_bPolylineBrush[i] = false;
            }
            else
            {
                for (int i = 0; i < 10; i++)
                    m_docFreeBoard.m_bPolylineBrush[i] = true;
            }

            OnDrawScreen(last_button_index, 0, true);
        }

        /// <summary>
        /// Buttons are identified by ImageIndex. Index 15 toggles freely, while the others act as a
        /// radio group: the previously pushed button is released. Clicking the toggle button that
        /// is already current keeps it pushed and does nothing else.
        /// </summary>
        private void OnToolButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            if (e.Button.ImageIndex == 15)
            {
                e.Button.Pushed = !e.Button.Pushed;
            }
            else
            {
                if (lastButton != null && !lastButton.Equals(e.Button) && lastButton.Pushed)
                    lastButton.Pushed = false;
                if (e.Button.Style == System.Windows.Forms.ToolBarButtonStyle.ToggleButton && lastButton != null &&
                    lastButton.Equals((object)e.Button))
                {
                    e.Button.Pushed = true;
                    return;
                }

                lastButton = e.Button;
                if (e.Button.Style == System.Windows.Forms.ToolBarButtonStyle.ToggleButton)
                    e.Button.Pushed = true;
            }

            // For indexes 0 to 5, the chosen slot is the one with the largest X among active slots
            // (X of -90 or more), and an inactive slot 1 is replaced. Its polyline-brush flag and
            // slot 0's are cleared before the tool is applied.
            if (e.Button.ImageIndex >= 0 && e.Button.ImageIndex <= 5)
            {
                int nPenIndex = 1;
                for (int i = 2; i < 10; i++)
                {
                    if (m_docFreeBoard.view.m_ptPrevMultiPen[i].X >= -90)
                    {
                        if (m_docFreeBoard.view.m_ptPrevMultiPen[i].X >
                            m_docFreeBoard.view.m_ptPrevMultiPen[nPenIndex].X ||
                            m_docFreeBoard.view.m_ptPrevMultiPen[nPenIndex].X < -90)
                        {
                            nPenIndex = i;
                        }
                    }
                }

                m_docFreeBoard.m_bPolylineBrush[nPenIndex] = false;
                m_docFreeBoard.m_bPolylineBrush[0] = false;
                OnDrawScreen(e.Button.ImageIndex, 0, true);
            }
            else if (e.Button.ImageIndex == 6)
            {
                // Indexes 6 to 10 each hand off to a single handler: spotlight, screen shade,
                // still capture, position adjust and magnifier.
                OnSpotLight();
            }
            else if (e.Button.ImageIndex == 7)
            {
                OnScreenShade(0, 1);
            }
            else if (e.Button.ImageIndex == 8)
            {
                OnScreenStillCapture();
            }
            else if (e.Button.ImageIndex == 9)
            {
                AdjustPosition(0, 1);
            }
            else if (e.Button.ImageIndex == 10)
            {
                Magnify();
            }
            else if (e.Button.ImageIndex == 11)
            {
                // Index 11 gives input back to the Office application. When the Office tools form
                // is visible, it brings the Word or Excel main window, or the PowerPoint slide
                // show, to the front. Otherwise it fronts PowerPoint's main window. COM failures
                // here are ignored, and startSwapMouseButton is told which of the two cases
                // applied.
                if (m_frmOfficeTools.Visible == true)
                {
                    if (nOfficeOption == 2)
                        SetForegroundWindow(hWordMainWnd);
                    else if (nOfficeOption == 3)
                        SetForegroundWindow(hExcelMainWnd);
                    else if (nOfficeOption == 1)
                    {
                        try
                        {
                        // A reference taken only for this step is released at once, while an
                        // existing appPPT is left held.
                        if (appPPT == null)
                        {
                            appPPT = (POApp)Marshal.GetActiveObject("PowerPoint.Application");
                            appPPT.ActivePresentation.SlideShowWindow.Activate();
                            SetForegroundWindow(new IntPtr(appPPT.ActivePresentation.SlideShowWindow.HWND));
                            Marshal.ReleaseComObject(appPPT);
                            appPPT = null;
                        }
                        else
                        {
                            appPPT.ActivePresentation.SlideShowWindow.Activate();
                            SetForegroundWindow(new IntPtr(appPPT.ActivePresentation.SlideShowWindow.HWND));
                        }
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                    else
                    {
                        try
                        {
                            appPPT = (POApp)Marshal.GetActiveObject("PowerPoint.Application");
                            if (appPPT != null)
                            {
                                SetForegroundWindow(new IntPtr(appPPT.HWND));
                                Marshal.ReleaseComObject(appPPT);
                                appPPT = null;
                            }
                        }
                        catch (System.Exception ex)
                        {
                        }
                    }

                    startSwapMouseButton(true);
                }
                else
                {
                    try
                    {
                        appPPT = (POApp)Marshal.GetActiveObject("PowerPoint.Application");
                        if (appPPT != null)
                        {
                            SetForegroundWindow(new IntPtr(appPPT.HWND));
                            Marshal.ReleaseComObject(appPPT);
                            appPPT = null;
                        }
                    }
                    catch (System.Exception ex)
                    {
                    }

                    startSwapMouseButton(false);
                }
            }
            else if (e.Button.ImageIndex == 12)
            {
                // Picks the slot the same way as for indexes 0 to 5, but turns the polyline-brush
                // flags on before calling OnDrawScreen with 12.
                int nPenIndex = 1;
                for (int i = 2; i < 10; i++)
                {
                    if (m_docFreeBoard.view.m_ptPrevMultiPen[i].X >= -90)
                    {
                        if (m_docFreeBoard.view.m_ptPrevMultiPen[i].X >
                            m_docFreeBoard.view.m_ptPrevMultiPen[nPenIndex].X ||
                            m_docFreeBoard.view.m_ptPrevMultiPen[nPenIndex].X < -90)
                        {
                            nPenIndex = i;
                        }
                    }
                }

                m_docFreeBoard.m_bPolylineBrush[nPenIndex] = true;
                m_docFreeBoard.m_bPolylineBrush[0] = true;
                OnDrawScreen(e.Button.ImageIndex, 0, true);
            }
            else if (e.Button.ImageIndex == 13)
            {
                try
                {
                    // Launches the program named by the Recorder app setting through ShellExecute.
                    // The path is relative to the startup folder, which is also the working
                    // directory, and show flag 1 opens a normal window. Exceptions are shown, not
                    // thrown.
                    string strRecorderPpath = Application.StartupPath;
                    strRecorderPpath += "\\";
                    strRecorderPpath += ConfigurationSettings.AppSettings.Get("Recorder");
                    ShellExecute(IntPtr.Zero, "open", strRecorderPpath, "", Application.StartupPath + "\\", 1);
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message);
                }
            }
            else if (e.Button.ImageIndex == 14)
            {
                ScreenKeyboard();
            }
            else if (e.Button.ImageIndex == 15)
            {
                // The pushed state, already flipped at the top of this handler, decides the mode.
                // Pushed routes multi-pen input to the board view; released passes a zero handle
                // to SetMultiPenMode.
                if (e.Button.Pushed)
                {
                    m_bEnableMultiPen = true;
                    SetMultiPenMode(m_docFreeBoard.view.Handle);
                    SetMultiPenTargetWnd(m_docFreeBoard.view.Handle);
                }
                else
                {
                    m_bEnableMultiPen = false;
                    SetMultiPenMode(IntPtr.Zero);
                }
            }
        }

        /// <summary>
        /// Both toolbars share one handler, so lastButton spans them and pushing a button on one
        /// releases the pushed button on the other.
        /// </summary>
        private void toolTop_ButtonClick(System.Object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            OnToolButtonClick(sender, e);
        }

        private void toolBottom_ButtonClick(System.Object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            OnToolButtonClick(sender, e);
        }

        private void UpdateFeature()
        {
            if (m_bDetectHardware && !m_bConnectedToWhiteBoard)
            {
                if (fConfigHanvonsTabletPanel != null)
                {
                }
            }
        }

        /// <summary>
        /// Reopens the WinTab context for hWnd. It closes the current handle, fills a LOGCONTEXT
        /// through WTInfo(4, 0, …), and opens a new enabled context whose handle is stored in
        /// m_hWinTab.
        /// </summary>
        private void DeviceState_WinTab(IntPtr hWnd)
        {
            WTClose(m_hWinTab);
            LOGCONTEXT logContext;
            logContext.lcName = "";
            logContext.lcBtnDnMask = logContext.lcBtnUpMask = logContext.lcDevice = logContext.lcLocks =
                logContext.lcMoveMask = logContext.lcMsgBase = logContext.lcOptions = logContext.lcPktData =
                logContext.lcPktMode = logContext.lcPktRate = logContext.lcSensX = logContext.lcSensY =
                    logContext.lcSensZ = logContext.lcStatus = logContext.lcSysSensY = logContext.lcSysSensX = 0;
            logContext.lcInExtX = logContext.lcInExtY = logContext.lcInExtZ = logContext.lcInOrgX =
                logContext.lcInOrgY = logContext.lcInOrgZ = logContext.lcOutExtX = logContext.lcOutExtY =
                    logContext.lcOutExtZ = logContext.lcOutOrgX = logContext.lcOutOrgY = logContext.lcOutOrgZ = 0;

            logContext.lcSysExtX = logContext.lcSysExtY = logContext.lcSysOrgX = logContext.lcSysOrgY = 0;
            logContext.lcSysMode = false;
            // The struct must be fully assigned before C# lets it be passed by ref, which is why
            // every field is zeroed first; WTInfo then fills it.
            WTInfo(4, 0, ref logContext);
            m_hWinTab = WTOpen(hWnd, ref logContext, true);
        }
    }
}

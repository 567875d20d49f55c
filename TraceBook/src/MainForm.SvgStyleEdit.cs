/*
 * Changes the drawing style of the SVG document, either on the selected elements or as the
 * defaults for new drawing, and keeps the toolbox thumbnail images in step with it. The toolbar
 * and menu handlers follow one path: they first turn any polyline still being drawn into an
 * element, then branch. If the rich text box is open, or a slot in traceBookDoc is in
 * STATE_TRANSSHAPE with elements listed in tracePanel.m_lstSelSvgID, the change goes to that text
 * or those elements. Otherwise it updates the per-slot defaults such as m_colorStroke or
 * m_widthStroke. Before an element is changed, AddCancelStruct records it against m_nIndexSvg, so
 * the undo record holds its state from before the edit. The recursive Set* helpers then walk
 * groups, and the panel is repainted.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Windows.Forms;
using SVGLib;
using ToolBoxLib;
using System.Threading;
 


using FenmeNo.BBT.Client.UI;
using System.Diagnostics.CodeAnalysis;

namespace TraceBook 
{
    public partial class MainForm : System.Windows.Forms.Form , IMainForm
    {
        #region SVG Edit

        /// <summary>
        /// Puts color c on an element as its stroke, or as text color for text. The basic shape
        /// types, including equations and pictures, take it as their Stroke. A group passes the
        /// color on to each child. A TSpan-typed element is treated as SvgText, and updateFontAttr
        /// changes only its color, because every other argument is -1 or null. Any other type is
        /// left as it is.
        /// </summary>
        void SetElementShapeColor(SvgElement eleSvg, Color c)
        {
            SvgElement.SvgElementType type = eleSvg.getElementType();
            if (type == SvgElement.SvgElementType.typeRect
                || type == SvgElement.SvgElementType.typeCircle
                || type == SvgElement.SvgElementType.typeEllipse
                || type == SvgElement.SvgElementType.typeLine
               || type == SvgElement.SvgElementType.typePath
               || type == SvgElement.SvgElementType.typePolygon
               || type == SvgElement.SvgElementType.typePolygline
               || type == SvgElement.SvgElementType.typeEquation
               || type == SvgElement.SvgElementType.typePicture)
            {
                // This cast depends on every listed type being an SvgBasicShape subclass. A new
                // type added to the list above must also derive from it, or this line throws
                // InvalidCastException.
                SvgBasicShape eleShape = (SvgBasicShape)eleSvg;
                eleShape.Stroke = c;
            }
            else if (type == SvgElement.SvgElementType.typeGroup)
            {
                // Walks the group's children as a linked list, getChild followed by getNext, until
                // null. Nested groups are reached through the recursive call in the else branch.
                for (SvgElement eleChild = eleSvg.getChild(); eleChild != null; eleChild = eleChild.getNext())
                {
                    if (eleChild.getElementType() == SvgElement.SvgElementType.typeTSpan)
                    {
                        // A TSpan-typed child of a group is colored span by span instead of
                        // through updateFontAttr. Its children are read with "as SvgTSpan", so the
                        // loop ends at the first child that is not an SvgTSpan.
                        SvgText eleText = (SvgText)eleChild;
                        for (SvgTSpan eleTSpan = eleText.getChild() as SvgTSpan; eleTSpan != null; eleTSpan = eleTSpan.getNext() as SvgTSpan)
                        {
                            eleTSpan.Fill = c;
                        }
                    }
                    else
                    {
                        SetElementShapeColor(eleChild, c);
                    }
                }
            }
            else if (type == SvgElement.SvgElementType.typeTSpan)
            {
                SvgText eleText = (SvgText)eleSvg;
                eleText.updateFontAttr(null, -1, -1, -1, -1, -1, c, -1, null);
            }
        }

  /// <summary>
  /// Opens a color dialog and applies the chosen color. If the rich text box is visible, the color
  /// goes to its current selection only. Otherwise it goes to the selected elements of every slot
  /// in STATE_TRANSSHAPE. If no element was changed, it becomes the default stroke and brush color
  /// of all four slots.
  /// </summary>
  public void ToolBarDownShapeColor() {
            if (traceBookDoc != null) {
                //-- check timerPolyline, make element
                for (int i=0; i<4; i++) {
                    // A polyline being drawn in this slot is made into an element before the
                    // dialog opens. Stopping the timer and polling the running flag every 10 ms
                    // makes sure that CreatePolylineElement does not run while a timer tick is
                    // still building the line. The thumbnail is then rebuilt so it shows the new
                    // element.
                    if (traceBookDoc.m_eDocState[i] == TraceBookDoc.OperationState.STATE_POLYLINE || traceBookDoc.m_eDocState[i] == TraceBookDoc.OperationState.STATE_MODEPOLYLINE) {
                        timerPolyline[i].Stop();
                        while (this.bMakePolylineTimerRunning[i]) Thread.Sleep(10);
                        traceBookDoc.CreatePolylineElement(i);
                        MakeThumbnailImage();
                    }
                }
                //--
                System.Windows.Forms.ColorDialog dlg = new System.Windows.Forms.ColorDialog();
                // The dialog starts at slot 0's stroke color, even though the result may be
                // written to all four slots.
                dlg.Color = traceBookDoc.m_colorStroke[0];
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    // bLock is set when the color has gone to the rich text box. It keeps the same
                    // color from also going to SVG elements or the defaults.
                    bool bLock = false;
                    if (this.richTextBoxEx.Visible == true) {
                        this.richTextBoxEx.richTextBox1.SelectionColor = dlg.Color;
                        this.richTextBoxEx.richTextBox1.Focus();
                        bLock = true;
                    } 
                    if (bLock == false) {
                        bool bDone = false;
                        for (int i=0; i<4; i++) { 
                            if (traceBookDoc.m_eDocState[i] == TraceBookDoc.OperationState.STATE_TRANSSHAPE) {
                               
                                // Only a slot in the transform state with at least one selected ID
                                // changes elements. The undo record is added once for the whole ID
                                // list before any element is changed, so undo gets back the old
                                // colors.
                                int eleCnt = tracePanel.m_lstSelSvgID[i].Count;
                                if (eleCnt > 0) {
                                    traceBookDoc.AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleModify, m_nIndexSvg, tracePanel.m_lstSelSvgID[i]);
                                    for (int j = 0; j < eleCnt; j++)
                                    {
                                        // The selection list holds boxed ints, so each entry is
                                        // unboxed here. An ID that GetSvgElement no longer
                                        // resolves returns null and is skipped.
                                        int nSvgID = (int)(tracePanel.m_lstSelSvgID[i])[j];
                                        SvgElement eleSvg = traceBookDoc.m_svg.GetSvgElement(nSvgID);
                                        if (eleSvg != null)
                                        {
                                            SetElementShapeColor(eleSvg, dlg.Color);
                                            // raiseSnapshotEvent runs after each element's color
                                            // is set, so listeners see the changed element.
                                            eleSvg.raiseSnapshotEvent();
                                        }
                                    }
                                    bDone = true;
                                } //-- if eleCnt > 0
                            }
                        } //-- for 4 state   
                        // bDone is true if at least one slot had a selection. For example, if slot
                        // 2 has three selected rectangles, only those rectangles change and the
                        // four default colors are kept. With no selection anywhere, all four
                        // defaults take the new color, including the brush color.
                        if (bDone) {
                            tracePanel.Refresh();
                        } else {
                            for (int i = 0; i < 4; i++)
                            {
                                traceBookDoc.m_colorStroke[i] = dlg.Color;
                                traceBookDoc.m_colorStrokeBrush[i] = dlg.Color;
                            }
                        }
                    } //-- if bLock == false                    
                }
                dlg.Dispose();
                // In gesture recognition mode, the gesture state is reset after every run, whether
                // the dialog was confirmed or cancelled.
                if (this.m_ocrLangIdx == TracePanel.HWRECOG_LANUAGE.HWRECOG_LANUAGE_GESTURE) {
                    tracePanel.ocrResetGesture();
                }		
            }       
  }
        /// <summary>
        /// Menu handler that passes the dot-line choice on to ToolBarDownDotLine.
        /// </summary>
        private void menuItem_DotLine_Click(object sender, System.EventArgs e)
        {
            ToolBarDownDotLine();
        }
        /// <summary>
        /// Handles the polygon side-count menu. The side count goes back to POLYGON_SIZE_0 and
        /// every checkmark is cleared. Then only the item that matches the sender is checked and
        /// its size is stored. A sender that matches none of the four items leaves POLYGON_SIZE_0
        /// and all items unchecked, and nothing else happens.
        /// </summary>
        private void ToolBarDownPolygonSetSides(object sender, System.EventArgs e)
        {
            MenuItem src = sender as MenuItem;
            if( src == null )
                return;

            if (traceBookDoc == null) return;
            this.m_nCurPolygonSides = TraceBookDoc._eDocPolygonSides.POLYGON_SIZE_0;
            ResetPolygonMenuState();		
            if (src == this.menuItemPolygon3)
            {
                this.m_nCurPolygonSides = TraceBookDoc._eDocPolygonSides.POLYGON_SIZE_3;
                this.menuItemPolygon3.Checked = true;
            }
            else if( src == this.menuItemPolygon4 )
            {
                this.m_nCurPolygonSides = TraceBookDoc._eDocPolygonSides.POLYGON_SIZE_4;
                this.menuItemPolygon4.Checked = true;
            }
            else if( src == this.menuItemPolygon5 )
            {
                this.m_nCurPolygonSides = TraceBookDoc._eDocPolygonSides.POLYGON_SIZE_5;
                this.menuItemPolygon5.Checked = true;
            }
            else if (src == this.menuItemPolygon6 )
            {
                this.m_nCurPolygonSides = TraceBookDoc._eDocPolygonSides.POLYGON_SIZE_6;
                this.menuItemPolygon6.Checked = true;
            }

            if (this.m_nCurPolygonSides != TraceBookDoc._eDocPolygonSides.POLYGON_SIZE_0)
            {
                // If the polygon toolbar button is already pressed, the new side count is set on
                // all four slots. If it is not pressed, ToolBarDownPolygon is called, which
                // receives the side count.
                bool bDown = tbDownPolygon_new.Pressed;
                if (bDown == true)
                { 
                    for (int idx = 0; idx < 4; idx++)
                    {
                        SetDocPolygonSides(this.m_nCurPolygonSides, idx);
                    } 
                }    
                else
                {
                    ToolBarDownPolygon(this.m_nCurPolygonSides);
                }
            }           
        }
        /// <summary>
        /// Unchecks all four polygon side-count items. ToolBarDownPolygonSetSides calls it before
        /// checking the one chosen item, so at most one item is checked.
        /// </summary>
        public void ResetPolygonMenuState()
        {
            this.menuItemPolygon3.Checked =false;
            this.menuItemPolygon4.Checked =false;
            this.menuItemPolygon5.Checked =false;
            this.menuItemPolygon6.Checked =false;
        }

        /// <summary>
        /// Each pen-width menu item is owner-drawn in an 80 by 15 pixel cell, and this size is used
        /// by the matching DrawItem handler.
        /// </summary>
        private void menuItemPixel1_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
        {               
            e.ItemHeight = 15;
            e.ItemWidth  = 80;                      
        }
 
        private void menuItemPixel1_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {                        
            System.Drawing.Pen  penLine = new System.Drawing.Pen(System.Drawing.Color.Black, 1);
            System.Drawing.Point pt0, pt1;              
            // The line's y position uses integer division. With Top = 30 and Height = 15, y = 30 +
            // 7 = 37.
            pt0 = new System.Drawing.Point(e.Bounds.Left, e.Bounds.Top+(e.Bounds.Height/2));
            pt1 = new System.Drawing.Point(e.Bounds.Right, e.Bounds.Top+(e.Bounds.Height/2));            
            // The highlight is drawn only when the state is exactly NoAccelerator together with
            // Selected. Any other combination of flags gets a white background.
            if( e.State == (DrawItemState.NoAccelerator | DrawItemState.Selected) )
            {
                e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
            }
            else
            {
                e.Graphics.FillRectangle(Brushes.White, e.Bounds);
            }
            e.Graphics.DrawLine(penLine, pt0, pt1);        
            // The pen is created again on each paint, so it is disposed here once drawing is done.
            penLine.Dispose();
        }

        private void menuItemPixel2_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
        {
            e.ItemHeight = 15;
            e.ItemWidth  = 80;                             
        }
 
        /// <summary>
        /// Same drawing as menuItemPixel1_DrawItem but with a 3-pixel pen, the width that
        /// ToolBarDownPenWidth sets for menuItemPixel2.
        /// </summary>
        private void menuItemPixel2_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {                                
            System.Drawing.Pen  penLine = new System.Drawing.Pen(System.Drawing.Color.Black, 3);
            System.Drawing.Point pt0, pt1;              
            pt0 = new System.Drawing.Point( e.Bounds.Left,    e.Bounds.Top+(e.Bounds.Height/2) );
            pt1 = new System.Drawing.Point( e.Bounds.Right,   e.Bounds.Top+(e.Bounds.Height/2) );  
            if( e.State == (DrawItemState.NoAccelerator | DrawItemState.Selected) )
            {
                e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
            }
            else
            {
                e.Graphics.FillRectangle(Brushes.White, e.Bounds);
            }
            e.Graphics.DrawLine(penLine, pt0, pt1);
            penLine.Dispose();
        }

        private void menuItemPixel3_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
        {
            e.ItemHeight = 15;
            e.ItemWidth  = 80;      
        }
        
        /// <summary>
        /// Same drawing with a 5-pixel pen, the width that ToolBarDownPenWidth sets for
        /// menuItemPixel3.
        /// </summary>
        private void menuItemPixel3_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {                
            System.Drawing.Pen  penLine = new System.Drawing.Pen(System.Drawing.Color.Black, 5);
            System.Drawing.Point pt0, pt1;              
            pt0 = new System.Drawing.Point( e.Bounds.Left,    e.Bounds.Top+(e.Bounds.Height/2) );
            pt1 = new System.Drawing.Point( e.Bounds.Right,   e.Bounds.Top+(e.Bounds.Height/2) );
            if( e.State == (DrawItemState.NoAccelerator | DrawItemState.Selected) )
            {
                e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
            }
            else
            {
                e.Graphics.FillRectangle(Brushes.White, e.Bounds);
            }
            e.Graphics.DrawLine(penLine, pt0, pt1);
            penLine.Dispose();
        }

        private void menuItemPixel5_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
        {
            e.ItemHeight = 15;
            e.ItemWidth  = 80;                                            
        }
 
        /// <summary>
        /// Same drawing with a 7-pixel pen, the width that ToolBarDownPenWidth sets for
        /// menuItemPixel5.
        /// </summary>
        private void menuItemPixel5_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {                                        
            System.Drawing.Pen  penLine = new System.Drawing.Pen(System.Drawing.Color.Black, 7);
            System.Drawing.Point pt0, pt1;              
            pt0 = new System.Drawing.Point( e.Bounds.Left,    e.Bounds.Top+(e.Bounds.Height/2) );
            pt1 = new System.Drawing.Point( e.Bounds.Right,   e.Bounds.Top+(e.Bounds.Height/2) );  
            if( e.State == (DrawItemState.NoAccelerator | DrawItemState.Selected) )
            {
                e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
            }
            else
            {
                e.Graphics.FillRectangle(Brushes.White, e.Bounds);
            }
            e.Graphics.DrawLine(penLine, pt0, pt1);
            penLine.Dispose();
        }

        private void menuItemPixel6_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
        {
            e.ItemHeight = 15;
            e.ItemWidth  = 80;      
        }

        /// <summary>
        /// Same drawing with a 9-pixel pen, the width that ToolBarDownPenWidth sets for
        /// menuItemPixel6.
        /// </summary>
        private void menuItemPixel6_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {                
            System.Drawing.Pen  penLine = new System.Drawing.Pen(System.Drawing.Color.Black, 9);
            System.Drawing.Point pt0, pt1;              
            pt0 = new System.Drawing.Point( e.Bounds.Left,    e.Bounds.Top+(e.Bounds.Height/2) );
            pt1 = new System.Drawing.Point( e.Bounds.Right,   e.Bounds.Top+(e.Bounds.Height/2) );  
            if( e.State == (DrawItemState.NoAccelerator | DrawItemState.Selected) )
            {
                e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
            }
            else
            {
                e.Graphics.FillRectangle(Brushes.White, e.Bounds);
            }
            e.Graphics.DrawLine(penLine, pt0, pt1);
            penLine.Dispose();
        }

        /// <summary>
        /// Sets the stroke width on basic shapes and recurses into groups. Unlike
        /// SetElementShapeColor, equations are not in the list, and text is skipped. Any type not
        /// listed is left as it is.
        /// </summary>
        void SetElementStrokeWidth(SvgElement eleSvg, int nPenWidth)
        {
            SvgElement.SvgElementType type = eleSvg.getElementType();
            if (type == SvgElement.SvgElementType.typeRect
                || type == SvgElement.SvgElementType.typeCircle
                || type == SvgElement.SvgElementType.typeEllipse
                || type == SvgElement.SvgElementType.typeLine
                || type == SvgElement.SvgElementType.typePath
                || type == SvgElement.SvgElementType.typePolygon
                || type == SvgElement.SvgElementType.typePolygline
                || type == SvgElement.SvgElementType.typePicture)
            {
                SvgBasicShape eleShape = (SvgBasicShape)eleSvg;
                // The width is written as a string formatted with localFormatProvider.
                // FinishEleAttr is then called so the element's attributes take the new value.
                // Skipping that call could leave the element drawn at its old width.
                eleShape.StrokeWidth = nPenWidth.ToString(localFormatProvider );
                eleShape.FinishEleAttr();
            }
            else if (type == SvgElement.SvgElementType.typeGroup)
            {
                for (SvgElement eleChild = eleSvg.getChild(); eleChild != null; eleChild = eleChild.getNext())
                {
                    SetElementStrokeWidth(eleChild, nPenWidth);
                }
            }
        }
        /// <summary>
        /// Sets the pen width from the main pixel menu. The items map to widths as follows: Pixel1
        /// to 1, Pixel2 to 3, Pixel3 to 5, Pixel5 to 7 and Pixel6 to 9. An unknown sender leaves
        /// nPenWidth at 0, so only the menu checkmarks are cleared.
        /// </summary>
        private void ToolBarDownPenWidth(object sender, System.EventArgs e)
        {            
            MenuItem src = sender as MenuItem;
            int nPenWidth = 0;
            if( src == null )
                return;
            if (traceBookDoc == null) return;
            this.ResetPixelMenuState();
            if( src == this.menuItemPixel1 )
            {
                nPenWidth = 1;
                this.menuItemPixel1.Checked = true;
            }
            else if (src == this.menuItemPixel2 )
            {
                nPenWidth = 3;
                menuItemPixel2.Checked = true;
            }
            else if (src == this.menuItemPixel3 )
            {
                nPenWidth = 5;
                menuItemPixel3.Checked = true;
            }
            else if (src == this.menuItemPixel5 )
            {
                nPenWidth = 7;
                menuItemPixel5.Checked = true;
            }
            else if (src == this.menuItemPixel6 )
            {
                nPenWidth = 9;
                menuItemPixel6.Checked = true;
            }

            if (nPenWidth > 0)
            {
                // Each of the four slots goes through the same steps. First, a polyline being
                // drawn is made into an element. Then the slot's default width is set. Finally, if
                // the slot is in the transform state, its selected elements get the new width.
                for (int idx = 0; idx < 4; idx++)
                {
                    //-- check timerPolyline, make element
                    if (traceBookDoc.m_eDocState[idx] == TraceBookDoc.OperationState.STATE_POLYLINE || traceBookDoc.m_eDocState[idx] == TraceBookDoc.OperationState.STATE_MODEPOLYLINE) {
                        timerPolyline[idx].Stop();
                        while (this.bMakePolylineTimerRunning[idx]) Thread.Sleep(10);
                        traceBookDoc.CreatePolylineElement(idx);
                        MakeThumbnailImage();
                    }
                    //--
                    traceBookDoc.m_widthStroke[idx] = nPenWidth;
                    if (traceBookDoc.m_eDocState[idx] == TraceBookDoc.OperationState.STATE_TRANSSHAPE)
                    {
                        int eleCnt = tracePanel.m_lstSelSvgID[idx].Count;
                        if (eleCnt > 0)
                        {
                            // The undo record is only added when there is something to change.
                            // With an empty selection the loop below does not run.
                            traceBookDoc.AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleModify, m_nIndexSvg, tracePanel.m_lstSelSvgID[idx]);
                        }
                        for (int i = 0; i < eleCnt; i++)
                        {
                            int nSvgID = (int)(tracePanel.m_lstSelSvgID[idx])[i];
                            SvgElement eleSvg = traceBookDoc.m_svg.GetSvgElement(nSvgID);
                            if (eleSvg != null)
                            {
                                SetElementStrokeWidth(eleSvg, nPenWidth);
                                eleSvg.raiseSnapshotEvent();
                            }
                        }
                    }
                }
                // Invalidate schedules a repaint and does not paint at once, unlike the Refresh
                // used in the color handler.
                tracePanel.Invalidate();
                if( this.m_ocrLangIdx == TracePanel.HWRECOG_LANUAGE.HWRECOG_LANUAGE_GESTURE )
                {
                    this.tracePanel.ocrResetGesture();
                }
            }           
        }
        
        /// <summary>
        /// Same as ToolBarDownPenWidth for the "_right" pen-width menu. The same width mapping is
        /// used, and the matching "_new" item is checked as well, so both menus show the same
        /// width. Changed elements here are not followed by raiseSnapshotEvent.
        /// </summary>
        private void ToolBarDownPenWidth_Right(object sender, System.EventArgs e)
        {            
            MenuItem src = sender as MenuItem;
            int nPenWidth = 0;
            if( src == null )
                return;
            if (traceBookDoc == null) return;

            // Both the "_new" and "_right" checkmarks are cleared first, so only the pair picked
            // below stays checked.
            this.ResetPixelMenuNewState();

            this.ResetPixelMenuRightState();
            if( src == this.menuItemPixel1_right )
            {
                nPenWidth = 1;
                this.menuItemPixel1_right.Checked = true;
                this.menuItemPixel1_new.Checked = true;

            }
            else if (src == this.menuItemPixel2_right)
            {
                nPenWidth = 3;
                this.menuItemPixel2_right.Checked = true;
                this.menuItemPixel2_new.Checked = true;
            }
            else if (src == this.menuItemPixel3_right)
            {
                nPenWidth = 5;
                this.menuItemPixel3_right.Checked = true;
                this.menuItemPixel3_new.Checked = true;
            }
            else if (src == this.menuItemPixel5_right )
            {
                nPenWidth = 7;
                this.menuItemPixel5_right.Checked = true;
                this.menuItemPixel5_new.Checked = true;
            }
            else if (src == this.menuItemPixel6_right )
            {
                nPenWidth = 9;
                this.menuItemPixel6_new.Checked = true;
                this.menuItemPixel6_right.Checked = true;
            }

            if (nPenWidth > 0)
            {
                for (int idx = 0; idx < 4; idx++)
                {
                    //-- check timerPolyline, make element
                    if (traceBookDoc.m_eDocState[idx] == TraceBookDoc.OperationState.STATE_POLYLINE || traceBookDoc.m_eDocState[idx] == TraceBookDoc.OperationState.STATE_MODEPOLYLINE) {
                        timerPolyline[idx].Stop();
                        while (this.bMakePolylineTimerRunning[idx]) Thread.Sleep(10);
                        traceBookDoc.CreatePolylineElement(idx);
                        MakeThumbnailImage();
                    }
                    //--
                    traceBookDoc.m_widthStroke[idx] = nPenWidth;
                    if (traceBookDoc.m_eDocState[idx] == TraceBookDoc.OperationState.STATE_TRANSSHAPE)
                    {
                        int eleCnt = tracePanel.m_lstSelSvgID[idx].Count;
                        if (eleCnt > 0)
                        {
                            traceBookDoc.AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleModify, m_nIndexSvg, tracePanel.m_lstSelSvgID[idx]);
                        }
                        for (int i = 0; i < eleCnt; i++)
                        {
                            int nSvgID = (int)(tracePanel.m_lstSelSvgID[idx])[i];
                            SvgElement eleSvg = traceBookDoc.m_svg.GetSvgElement(nSvgID);
                            if (eleSvg != null)
                            {
                                SetElementStrokeWidth(eleSvg, nPenWidth);
                            }
                        }
                    }
                }
                tracePanel.Invalidate();
                if( this.m_ocrLangIdx == TracePanel.HWRECOG_LANUAGE.HWRECOG_LANUAGE_GESTURE )
                {
                    this.tracePanel.ocrResetGesture();
                }
            }           
        }
 
        /// <summary>
        /// Unchecks the five main pixel menu items. It does not touch the "_new" and "_right"
        /// items.
        /// </summary>
        public void ResetPixelMenuState()
        {
            this.menuItemPixel1.Checked =false;
            this.menuItemPixel2.Checked =false;
            this.menuItemPixel3.Checked =false;
            this.menuItemPixel5.Checked =false;
            this.menuItemPixel6.Checked =false;
        }


        /// <summary>
        /// Sets the fill color on closed basic shapes and recurses into groups. Lines and equations
        /// are not in the list and are not filled.
        /// </summary>
        void SetElementFillColor(SvgElement eleSvg, Color c)
        {
            SvgElement.SvgElementType type = eleSvg.getElementType();
            if (type == SvgElement.SvgElementType.typeRect
                || type == SvgElement.SvgElementType.typeCircle
                || type == SvgElement.SvgElementType.typeEllipse
                || type == SvgElement.SvgElementType.typePath
                || type == SvgElement.SvgElementType.typePolygon
                || type == SvgElement.SvgElementType.typePolygline
                || type == SvgElement.SvgElementType.typePicture)
            {
                SvgBasicShape eleShape = (SvgBasicShape)eleSvg;
                eleShape.Fill = c;
            }
            else if (type == SvgElement.SvgElementType.typeGroup)
            {
                for (SvgElement eleChild = eleSvg.getChild(); eleChild != null; eleChild = eleChild.getNext())
                {
                    SetElementFillColor(eleChild, c);
                }
            }
        }

        /// <summary>
        /// Opens a color dialog for the fill color. Only slot 0 (n = 0) is read or changed here.
        /// </summary>
        public void ToolBarDownFillColor()
        {
            if (traceBookDoc != null)
            {
                System.Windows.Forms.ColorDialog dlg = new System.Windows.Forms.ColorDialog();
                // A transparent fill is not passed to the dialog, so the dialog opens at its own
                // default color instead of a transparent one.
                if (traceBookDoc.m_colorFill[0] != Color.Transparent)
                {
                    dlg.Color = traceBookDoc.m_colorFill[0];
                }
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    int n = 0;
                    // With no selection in slot 0, the color becomes slot 0's default fill.
                    if (tracePanel.m_lstSelSvgID[n].Count == 0)
                    {
                        traceBookDoc.m_colorFill[n] = dlg.Color;
                    }
                    // In the transform state with a selection, the undo record is added before the
                    // fill changes, and the document is marked dirty. With an empty selection, the
                    // method returns here without repainting.
                    if (traceBookDoc.m_eDocState[n] == TraceBookDoc.OperationState.STATE_TRANSSHAPE)
                    {
                        int eleCnt = tracePanel.m_lstSelSvgID[n].Count;
                        if (eleCnt == 0) return;
                        traceBookDoc.AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleModify, m_nIndexSvg, tracePanel.m_lstSelSvgID[n]);
                        for (int i = 0; i < eleCnt; i++)
                        {
                            int nSvgID = (int)(tracePanel.m_lstSelSvgID[n])[i];
                            SvgElement eleSvg = traceBookDoc.m_svg.GetSvgElement(nSvgID);
                            if (eleSvg != null)
                            {
                                SetElementFillColor(eleSvg, dlg.Color);
                            }
                        }
                        traceBookDoc.m_bIsDirty = true;
                    }
                    tracePanel.Invalidate();
                }
                dlg.Dispose();
            }
        }
    
        /// <summary>
        /// Turns bold on or off for the rich text box, or else for the selected text elements of
        /// all four slots, and then syncs the toolbar button.
        /// </summary>
        public void ToolBarDownBold()
        {
            if (traceBookDoc == null)
            {
                return;
            }
            // A font family whose name starts with "Aharoni" ends the method here, before the
            // style or the button changes.
            if (traceBookDoc.m_FontFamily.Name.StartsWith("Aharoni"))
            {
                return;
            }
            // isBtnDown is the button's new state, taken before anything changes. It is later
            // passed as 1 or 0 and finally written back to the button.
            bool isBtnDown = !tbDownFontBold_new.Checked;

            try
            {

                // XOR flips only the Bold bit of the stored style. For example, Bold|Italic
                // becomes Italic, and Italic becomes Bold|Italic.
                traceBookDoc.m_nFontStyle = traceBookDoc.m_nFontStyle ^ System.Drawing.FontStyle.Bold;
            }
            catch (Exception)
            {
                // If the toggle throws, the button is set back to its state from before the click
                // and nothing else changes.
                tbDownFontBold_new.Checked = !isBtnDown;

                return;
            }

            bool bDone = false;
            if (richTextBoxEx.Visible == true)
            {
                // With no text selected, the caret's SelectionFont is rebuilt with Bold flipped,
                // so text typed next uses the new style. The new style is taken from the caret's
                // own font, not from the stored m_nFontStyle.
                if (richTextBoxEx.richTextBox1.SelectionLength == 0)
                {
                    Font curFont = richTextBoxEx.richTextBox1.SelectionFont;
                    if (curFont.FontFamily.Name.StartsWith("Aharoni"))
                    {
                        return;
                    }

                    richTextBoxEx.richTextBox1.SelectionFont = new Font(curFont.FontFamily.Name, curFont.Size, curFont.Style ^ System.Drawing.FontStyle.Bold);
                }
                // Runs whether or not text is selected. The bold flag goes in as 1 or 0, and every
                // other argument is -1 or Color.Transparent.
                this.updateRTB(null, -1, Color.Transparent, -1, isBtnDown ? 1 : 0, -1, -1);
                bDone = true;
            }
            if (bDone == false)
            {
                // One list object is reused for every undo record. It gets the single ID, is
                // passed to AddCancelStruct, then is cleared before the next ID.
                ArrayList lstAttrID = new ArrayList();
                for (int idx = 0; idx < 4; idx++)
                {
                    for (int j = 0; j < tracePanel.m_lstSelSvgID[idx].Count; j++)
                    {
                        SvgElement eleSvg =
                            traceBookDoc.m_svg.GetSvgElement((int)tracePanel.m_lstSelSvgID[idx][j]);
                        // A selected group is searched only one level deep, and only its
                        // TSpan-typed children change. A TSpan-typed element selected on its own
                        // is changed directly.
                        if (eleSvg.getElementType() == SvgElement.SvgElementType.typeGroup)
                        {
                            for (SvgElement eleSvg0 = eleSvg.getChild(); eleSvg0 != null; eleSvg0 = eleSvg0.getNext())
                            {
                                if (eleSvg0.getElementType() == SvgElement.SvgElementType.typeTSpan)
                                {
                                    lstAttrID.Add(eleSvg0.getInternalId());
                                    traceBookDoc.AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleTextModify,
                                        m_nIndexSvg, lstAttrID);
                                    lstAttrID.Clear();
                                    // A Graphics for this form's window is passed to
                                    // updateFontAttr. The using block disposes it after each
                                    // element.
                                    using (System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(this.Handle))
                                    {
                                        ((SvgText)eleSvg0).updateFontAttr(traceBookDoc.m_FontFamily.Name, -1,
                                            -1, isBtnDown ? 1 : 0, -1, -1, Color.Transparent, -1,
                                            g);
                                    }
                                }
                            }
                        }
                        else if (eleSvg.getElementType() == SvgElement.SvgElementType.typeTSpan)
                        {
                            lstAttrID.Add(eleSvg.getInternalId());
                            traceBookDoc.AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleTextModify,
                                m_nIndexSvg, lstAttrID);
                            lstAttrID.Clear();
                            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(this.Handle))
                            {
                                ((SvgText)eleSvg).updateFontAttr(traceBookDoc.m_FontFamily.Name, -1,
                                    -1, isBtnDown ? 1 : 0, -1, -1, Color.Transparent, -1,
                                    g);
                            }
                        }
                    }
                }
            }
            // Repaints in both the rich-text and the element case, then sets the button to its new
            // state.
            tracePanel.Refresh();
            tbDownFontBold_new.Checked = isBtnDown;   
        }
    
        /// <summary>
        /// Same as ToolBarDownBold but flips Italic. Fonts whose family name starts with "Monotype
        /// Corsiva" end the method early. The italic flag goes in a different argument position,
        /// and the font name passed to updateFontAttr is null.
        /// </summary>
        public void ToolBarDownItalic()
        {
            if (traceBookDoc == null)
            {
                return;
            }
            if (traceBookDoc.m_FontFamily.Name.StartsWith("Monotype Corsiva"))
            {
                return;
            }

            bool isBtnDown = !tbDownFontItalic_new.Checked;

            try
            {

                // XOR flips only the Italic bit and leaves Bold and the other bits as they are.
                traceBookDoc.m_nFontStyle = traceBookDoc.m_nFontStyle ^ System.Drawing.FontStyle.Italic;
            }
            catch (Exception)
            {
                tbDownFontItalic_new.Checked = !isBtnDown;
                
                return;
            }

            bool bDone = false;
            if (richTextBoxEx.Visible == true)
            {
                if (richTextBoxEx.richTextBox1.SelectionLength == 0)
                {
                    Font curFont = richTextBoxEx.richTextBox1.SelectionFont;
                    if (curFont.FontFamily.Name.StartsWith("Monotype Corsiva"))
                    {
                        return;
                    }

                    richTextBoxEx.richTextBox1.SelectionFont = new Font(curFont.FontFamily.Name, curFont.Size, curFont.Style ^ System.Drawing.FontStyle.Italic);
                }
                // The italic flag is passed as 1 or 0 in the fourth argument, where the bold
                // handler uses the fifth.
                this.updateRTB(null, -1, Color.Transparent, isBtnDown ? 1 : 0, -1, -1, -1);
                bDone = true;
            }
            if (bDone == false)
            {
                ArrayList lstAttrID = new ArrayList();
                for (int idx = 0; idx < 4; idx++)
                {
                    for (int j = 0; j < tracePanel.m_lstSelSvgID[idx].Count; j++)
                    {
                        SvgElement eleSvg =
                            traceBookDoc.m_svg.GetSvgElement((int)tracePanel.m_lstSelSvgID[idx][j]);
                        if (eleSvg.getElementType() == SvgElement.SvgElementType.typeGroup)
                        {
                            for (SvgElement eleSvg0 = eleSvg.getChild(); eleSvg0 != null; eleSvg0 = eleSvg0.getNext())
                            {
                                if (eleSvg0.getElementType() == SvgElement.SvgElementType.typeTSpan)
                                {
                                    lstAttrID.Add(eleSvg0.getInternalId());
                                    traceBookDoc.AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleTextModify,
                                        m_nIndexSvg, lstAttrID);
                                    lstAttrID.Clear();
                                    // A Graphics for this form's window is passed to
                                    // updateFontAttr and disposed after each element.
                                    using (System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(this.Handle))
                                    {
                                        ((SvgText)eleSvg0).updateFontAttr(null, -1, isBtnDown ? 1 : 0, -1,
                                            -1, -1, Color.Transparent, -1,
                                            g);
                                    }
                                }
                            }
                        }
                        else if (eleSvg.getElementType() == SvgElement.SvgElementType.typeTSpan)
                        {
                            lstAttrID.Add(eleSvg.getInternalId());
                            traceBookDoc.AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleTextModify,
                                m_nIndexSvg, lstAttrID);
                            lstAttrID.Clear();
                            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(this.Handle))
                            {
                                ((SvgText)eleSvg).updateFontAttr(null, -1, isBtnDown ? 1 : 0, -1,
                                    -1, -1, Color.Transparent, -1,
                                    g);
                            }
                        }
                    }
                }
                // Here the panel is repainted only in the element case. The rich-text case
                // repaints nothing.
                tracePanel.Refresh();   
            }
            // The button state is updated in both cases, unless an early return above ran first.
            tbDownFontItalic_new.Checked = isBtnDown;
        }
        #endregion

        /// <summary>
        /// Rebuilds the thumbnail at the given index from tracePanel.GetThumbnailImage(index). An
        /// index at or past the image count returns without any change.
        /// </summary>
        public void MakeThumbnailImage(int nThumbnailIndex)
        {
            int nImgCnt = this.imageListToolBoxThumbnail.Images.Count;
            if (nThumbnailIndex >= nImgCnt) return;

            System.Drawing.Image imgTmbn = tracePanel.GetThumbnailImage(nThumbnailIndex);
            // A null thumbnail leaves the old image in place. A non-null one replaces the old
            // image, which is disposed first.
            if (imgTmbn != null)
            {
                if (this.imageListToolBoxThumbnail.Images[nThumbnailIndex] != null)
                {
                    this.imageListToolBoxThumbnail.Images[nThumbnailIndex].Dispose();
                }
                this.imageListToolBoxThumbnail.Images[nThumbnailIndex] = imgTmbn;
                // Tab 2 of the toolbox shows these thumbnails, so its list view is invalidated to
                // show the new image.
                ToolBoxTab tab = this.toolBox.GetTab(2);
                tab.ListV.Invalidate();
            }
        }


        /// <summary>
        /// Same as the indexed form, but for the current page m_nIndexSvg, using the
        /// GetThumbnailImage overload with no arguments. The polyline paths in this file call it
        /// after each CreatePolylineElement.
        /// </summary>
        public void MakeThumbnailImage()
        {
            int nImgCnt = this.imageListToolBoxThumbnail.Images.Count;
            if (this.m_nIndexSvg >= nImgCnt) return;

            Image imgTmbn = tracePanel.GetThumbnailImage();
            if (imgTmbn != null)
            {
                if (this.imageListToolBoxThumbnail.Images[this.m_nIndexSvg] != null)
                {
                    this.imageListToolBoxThumbnail.Images[this.m_nIndexSvg].Dispose();
                }
                this.imageListToolBoxThumbnail.Images[this.m_nIndexSvg] = imgTmbn;
                ToolBoxTab tab = this.toolBox.GetTab(2);
                tab.ListV.Invalidate();
            }
        }

        /// <summary>
        /// Removes a thumbnail image and its toolbox item on tab 2. It returns false, without
        /// changing anything, if the index is at or past the image count.
        /// </summary>
        public bool DeleteThumbnailImage(int nIndexThumbnail )
        {
            int nCount = imageListToolBoxThumbnail.Images.Count;
            if (nIndexThumbnail >= nCount) return false;
            if (imageListToolBoxThumbnail.Images[nIndexThumbnail] != null)
            {
                imageListToolBoxThumbnail.Images[nIndexThumbnail].Dispose();
            }
            // Removing the image moves every later image down one position, so the toolbox items
            // after it would point one position too far.
            this.imageListToolBoxThumbnail.Images.RemoveAt(nIndexThumbnail);
            toolBox.RemoveItem(2, nIndexThumbnail);

            nCount = this.imageListToolBoxThumbnail.Images.Count;
            // Points each item from the removed position onward at the image with its own index.
            // For example, after removing index 1 of 4 images, items 1 and 2 are set to images 1
            // and 2.
            for (int i = nIndexThumbnail; i < nCount; i++)
            {
                toolBox.SetTabItemImage( 2, i, i );
            }
            // countDeleted counts the thumbnails removed successfully and is increased only on the
            // true path.
            this.countDeleted++;
            return true;
        }

    }
}

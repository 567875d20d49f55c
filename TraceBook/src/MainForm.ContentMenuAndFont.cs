/*
 * Handles the main form's content-menu commands for the drawing page, the font combo boxes for
 * text, and deletion of selected shapes. Most handlers read the selection from
 * tracePanel.m_lstSelSvgID (list 0 for single-target commands, all four lists for drag copy and
 * conversion, a caller-given index for deletion), look the IDs up in traceBookDoc.m_svg, change
 * the elements, then repaint tracePanel and often set traceBookDoc.m_bIsDirty. Deleting and
 * text-changing edits first record the affected element IDs through traceBookDoc.AddCancelStruct
 * and only then change anything. Font changes go to richTextBoxEx while it is visible and to the
 * selected text elements otherwise, and both combo handlers do nothing while fMayUpdateFont is
 * false.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using FenmeNo.BBT.Client.TBTAgent;
using FenmeNo.BBT.Client.UI;
using SVGLib;
using RichTextBoxExtended;
using ToolBoxLib;

namespace TraceBook
{
    public partial class MainForm : Form, IMainForm
    {
        #region 菜单命令处理部分

        /// <summary>
        /// “水平居中”菜单功能实现
        /// </summary>
        private void menuItemCntAlign_HorzMiddle_Click(object sender, System.EventArgs e)
        {
            // Only selection list 0 is consulted, and the command acts only when exactly one
            // element is selected there; with none or several it returns at once.
            int i = 0;

            if (tracePanel.m_lstSelSvgID[i].Count != 1)
            {
                return;
            }

            // The target is the panel's horizontal midpoint in panel pixels, for example 400 for a
            // panel 800 wide.
            int horzMiddle = tracePanel.Width / 2;

            int svgid = (int)tracePanel.m_lstSelSvgID[i][0];
            SvgElement doc = traceBookDoc.m_svg.GetSvgElement(svgid);

            if (doc != null)
            {
                // Pans by the gap between the midpoint and the element's m_nXRealCenter with no
                // vertical move: with midpoint 400, a center of 150 moves the element 250 right
                // and a center of 520 moves it 120 left.
                doc.SvgPan((float)(horzMiddle - doc.m_nXRealCenter), 0);
                // SvgEnd follows the pan before Refresh repaints the panel, the same order used
                // after the vertical pan.
                doc.SvgEnd();
                tracePanel.Refresh();
            }
        }

        /// <summary>
        /// “垂直居中”菜单功能实现
        /// </summary>
        private void menuItemCntAlign_VertMiddle_Click(object sender, System.EventArgs e)
        {
            int i = 0;

            // Same single-selection rule on list 0 as horizontal centring.
            if (tracePanel.m_lstSelSvgID[i].Count != 1)
            {
                return;
            }

            int vertMiddle = tracePanel.Height / 2;

            int svgid = (int)tracePanel.m_lstSelSvgID[i][0];
            SvgElement doc = traceBookDoc.m_svg.GetSvgElement(svgid);

            if (doc != null)
            {
                // Vertical counterpart of the horizontal pan: a panel 600 high gives 300, so an
                // element centered at 420 moves 120 up.
                doc.SvgPan(0, vertMiddle - doc.m_nYRealCenter);
                doc.SvgEnd();
                tracePanel.Refresh();
            }
        }

        /// <summary>
        /// “全选”菜单命令消息处理
        /// </summary>
        private void menuItemCntSelPage_Click(object sender, System.EventArgs e)
        {
            // When the select tool is not active, switches to it through ToolBarDownSelect(-1)
            // before everything is marked selected.
            if (!tbDownSelect_new.Checked)
            {
                ToolBarDownSelect(-1);
            }

            // Focus goes to the editor first when it is showing, then to the panel, so the handler
            // ends with focus on the panel.
            if (richTextBoxEx.Visible)
            {
                richTextBoxEx.Focus();
            }

            tracePanel.Focus();
            // SetSelAllFlag does the selecting; this handler only prepares the tool and the focus.
            tracePanel.SetSelAllFlag(true);
        }

        /// <summary>
        /// “清除当前页”菜单命令消息处理
        /// </summary>
        private void menuItemCntClearPage_Click(object sender, System.EventArgs e)
        {
            ClearCurSvgPage();
        }

        /// <summary>
        /// Removes every top-level element of the current page in two passes: first all their
        /// internal IDs go into one undo record, then each element is deleted. With no top group it
        /// returns and nothing changes. The tools menu Clear command calls this same method.
        /// </summary>
        public void ClearCurSvgPage()
        {
            SvgGroup root = traceBookDoc.m_svg.GetSvgTopGroup();
            if (root == null)
            {
                return;
            }

            SvgElement svgEle, brotherEle = root.getChild();

            ArrayList list = new ArrayList();
            // Walks the sibling chain from the top group's first child; an empty page yields an
            // empty list, which is still registered as an undo record.
            while (brotherEle != null)
            {
                list.Add(brotherEle.getInternalId());
                brotherEle = brotherEle.getNext();
            }

            // Recorded under traceBookDoc.m_nSvgIndex before any deletion, so the record names
            // each element that is about to be removed.
            traceBookDoc.AddCancelStruct(
                CancelOperStruct._CancelOperType._SvgEleDelete,
                traceBookDoc.m_nSvgIndex,
                list);

            brotherEle = root.getChild();
            while (brotherEle != null)
            {
                svgEle = brotherEle;
                // The next sibling is read before DeleteElement, so the walk continues from a link
                // taken while the element was still in place.
                brotherEle = brotherEle.getNext();
                traceBookDoc.m_svg.DeleteElement(svgEle);
            }

            // All four selection lists and their current-element IDs are reset, since they
            // referred to elements now deleted; -1 marks no current element.
            for (int i = 0; i < 4; i++)
            {
                tracePanel.m_lstSelSvgID[i].Clear();
                tracePanel.m_nCurSvgId[i] = -1;
            }

            tracePanel.Refresh();
            // The thumbnail is rebuilt after the repaint, and the document is then marked as
            // changed.
            MakeThumbnailImage();
            traceBookDoc.m_bIsDirty = true;
        }

        /// <summary>
        /// 页背景填充菜单
        /// </summary>
        private void menuItem_ColorFillPage_Click(object sender, System.EventArgs e)
        {
            // bFilledPage is set before PanelFillPage runs, and TransparencyKey switches to this
            // near-white color so form pixels of exactly that color show through.
            bFilledPage = true;
            TransparencyKey = Color.FromArgb(254, 254, 254);
            tracePanel.PanelFillPage();
        }

        /// <summary>
        /// 清除背景填充菜单
        /// </summary>
        private void menuItem_ClearFillPage_Click(object sender, System.EventArgs e)
        {
            TransparencyKey = Color.FromArgb(0);//使窗体上的目标颜色透明
            // Unlike filling, clearing makes no call on tracePanel; it only resets the key and the
            // flag.
            bFilledPage = false;
            
        }


        /// <summary>
        /// "永久转换为TSI格式" 菜单功能实现
        /// </summary>
        private void menuItemCntImagePermanetModify_Click(object sender, System.EventArgs e)
        {    
            // Goes through all four selection lists, not only list 0; each image element found is
            // converted with PermanentModify and marks the document changed, while other element
            // types are left as they are.
            for (int i=0; i<4; i++)
                for (int j=0; j<tracePanel.m_lstSelSvgID[i].Count; j++)
                {
                    SvgElement element=traceBookDoc.m_svg.GetSvgElement((int)tracePanel.m_lstSelSvgID[i][j]);
                    if (element.getElementType() == SvgElement.SvgElementType.typeImage)
                    {
                        ((SvgImage)element).PermanentModify();
                        traceBookDoc.m_bIsDirty = true;
                    }
                }
        }

        private void menuItemCntCut_Popup(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// "拖拽复制" 菜单功能实现
        /// </summary>
        private void menuItemCntDragCopy_Click(object sender, System.EventArgs e)
        {
            // Every selection list is scanned, and each selected element is toggled on its own.
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < tracePanel.m_lstSelSvgID[i].Count; j++)
                {
                    SvgElement element = traceBookDoc.m_svg.GetSvgElement((int)tracePanel.m_lstSelSvgID[i][j]);
                    if (element != null && !element.IsTool)
                    {
                        // Each selected non-tool element flips its own flag, so a mixed selection
                        // stays mixed: flags true and false become false and true.
                        element.m_bSvgDragCopy = !element.m_bSvgDragCopy;
                        // m_bDragCopy and the menu check follow the last element toggled, with
                        // m_bDragCopy holding the opposite of that element's new flag; tool
                        // elements and unknown IDs leave both untouched.
                        m_bDragCopy = !element.m_bSvgDragCopy;
                        menuItemCntDragCopy.Checked = element.m_bSvgDragCopy;                       
                    }
                }
            }
        }

        /// <summary>
        /// Widens the panel by 50 pixels per click and writes the new size back into the SVG root
        /// as strings; an 800 by 600 panel leaves the root with Width "850" and Height "600".
        /// </summary>
        private void menuItemCntRightStretch_Click(object sender, System.EventArgs e)
        {
            if (traceBookDoc.m_svg != null)
            {
                SvgRoot svgRoot = traceBookDoc.m_svg.GetSvgRoot();

                // The panel is resized first so the root receives the updated size; nothing
                // happens without a loaded SVG.
                tracePanel.Width += 50;
                tracePanel.Refresh();

                svgRoot.Width = tracePanel.Width.ToString();
                svgRoot.Height = tracePanel.Height.ToString();
            }
        }

        private void menuItemCntBotomStretch_Click(object sender, System.EventArgs e)
        {
            if (traceBookDoc.m_svg != null)
            {
                SvgRoot svgRoot = traceBookDoc.m_svg.GetSvgRoot();
                // Same as the right stretch but on the height, for example 600 becomes 650 while
                // the width is written back unchanged.
                tracePanel.Height += 50;
                tracePanel.Refresh();

                svgRoot.Width = tracePanel.Width.ToString();
                svgRoot.Height = tracePanel.Height.ToString();
            }
        }

        private void menuItemCntSetLinkTarget_Click(object sender, System.EventArgs e)
        {
            int i=0;

            // Works only on a single selection in list 0; the element's current target preloads
            // the SetLinkTarget dialog.
            if (tracePanel.m_lstSelSvgID[i].Count == 1)
            {
                SvgElement element=traceBookDoc.m_svg.GetSvgElement((int)tracePanel.m_lstSelSvgID[i][0]);
                
                string strTarget = element.GetLinkTarget();
                int nSelIndex = -1;

                // A target starting with "PAGE#" refers to a page: the first page in m_SvgList
                // whose root Id the target ends with becomes the preselected index. Other targets,
                // and page targets with no match, keep -1.
                if (strTarget.StartsWith("PAGE#"))
                {
                    for (int j = 0; j < traceBookDoc.m_SvgList.Count; j++)
                    {
                        if (strTarget.EndsWith(
                            ((SvgElement)((SvgDoc)traceBookDoc.m_SvgList[j]).GetSvgRoot()).Id))
                        {
                            nSelIndex = j;
                            break;
                        }
                    }
                }

                SetLinkTarget dlgSetLinkTarget = new SetLinkTarget(strTarget, nSelIndex,this);
                dlgSetLinkTarget.ShowDialog();

				// The element is changed, repainted and the document marked changed only on OK;
				// the dialog is disposed in both cases.
				if ((element!= null)&&(dlgSetLinkTarget.DialogResult == DialogResult.OK))
				{
					element.SetLinkTarget(dlgSetLinkTarget.strTarget);
					tracePanel.Refresh();
					traceBookDoc.m_bIsDirty = true;
				}

                dlgSetLinkTarget.Dispose();                
            }
        }

        private void menuItemCntSetVoice_Click(object sender, System.EventArgs e)
        {
            int i=0;

            // Works only on a single selection in list 0, like the link command.
            if (tracePanel.m_lstSelSvgID[i].Count == 1)
            {
                SvgElement element=traceBookDoc.m_svg.GetSvgElement((int)tracePanel.m_lstSelSvgID[i][0]);
                string strVoice=element.GetVoice();
				string tempVoice=strVoice;
                // When the stored voice path is not empty and does not exist, the code looks for a
                // file of the same name under m_strPathTBK; if that is also missing, the dialog
                // opens with an empty path.
                if(!File.Exists(strVoice)&&(strVoice.Length>0))
				{
					tempVoice=tempVoice.Substring(tempVoice.LastIndexOf("\\"));
					tempVoice=m_strPathTBK+"\\"+tempVoice;
					if(!File.Exists(tempVoice))
					{
						tempVoice="";
					}
				}                

                SetVoice dlgSetVoice = new SetVoice(tempVoice, this);
                // The multimedia player is cleaned up before the dialog opens, whatever the path.
                tracePanel.m_MultiMediaPlayer.Cleanup();
                // Start and stop times are preset only for a path longer than four characters; a
                // path of four characters or fewer, including the empty one, opens the dialog with
                // no preset voice.
                if (tempVoice.Length > 4)
                {
                    dlgSetVoice.SetVoiceTarget(tempVoice);
                    dlgSetVoice.SetStartTime(element.GetVoiceStart());
                    dlgSetVoice.SetStopTime(element.GetVoiceStop());
                }

                if (dlgSetVoice.ShowDialog() == DialogResult.OK && element != null)
                {
					// On OK the voice path and both times are stored, the times as strings
					// formatted with localFormatProvider, and the panel is repainted.
					element.SetVoice(dlgSetVoice.getVoice());
					element.SetVoiceStart(dlgSetVoice.GetStartTime().ToString(localFormatProvider));
					element.SetVoiceStop(dlgSetVoice.GetStopTime().ToString(localFormatProvider));
					tracePanel.Refresh();
					traceBookDoc.m_bIsDirty = true;
				}

                dlgSetVoice.Dispose();                
            }
        }

        private void menuItemCntBkColor_Click(object sender, System.EventArgs e)
        {
            if (traceBookDoc != null)
            {
                // The page background is the fill of the rect returned by GetSvgBkColorRect; with
                // no such rect the command does nothing, and the dialog starts from the current
                // fill.
                SvgRect colorRect = traceBookDoc.m_svg.GetSvgBkColorRect();
                if (colorRect != null)
                {
                    ColorDialog dlgColor = new ColorDialog();
                    dlgColor.Color = colorRect.Fill;

                    if (dlgColor.ShowDialog() == DialogResult.OK)
                    {
                        // On OK the fill changes, the panel repaints and the thumbnail is rebuilt;
                        // Cancel leaves everything as it was.
                        colorRect.Fill = dlgColor.Color;

                        tracePanel.Refresh();
                        MakeThumbnailImage();
                    }

                    dlgColor.Dispose();
                }
            }
        }
        
        /// <summary>
        /// “属性”菜单功能实现
        /// </summary>
        private void menuItemCntProperty_Click(object sender, System.EventArgs e)
        {
            // Toolbox tab 2 is opened first, whatever is selected.
            toolBox.Tab_Click( toolBox.GetTab(2).button,e);

            int i=0;
			// With exactly one element in list 0, the property grid shows it, and then a
			// PropertyDialog suited to its element type follows.
			if (tracePanel.m_lstSelSvgID[i].Count ==1)
			{
				SvgElement element=traceBookDoc.m_svg.GetSvgElement((int)tracePanel.m_lstSelSvgID[i][0]);
				toolBox.traceProperty1.propertyGrid1.SelectedObject=element;
			}

			if (tracePanel.m_lstSelSvgID[i].Count == 1)
			{
				SvgElement element=traceBookDoc.m_svg.GetSvgElement((int)tracePanel.m_lstSelSvgID[i][0]);
				// Images start the dialog from nOpacity; on OK the string Opacity and the int
				// nOpacity both receive the same fill opacity.
				if (element.getElementType() ==SvgElement.SvgElementType.typeImage)
				{
					int nOpacity = ((SvgImage)element).nOpacity;
					PropertyDialog dlgProperty = new PropertyDialog(traceBookDoc.m_svg, element,nOpacity, 0);
					if (dlgProperty.ShowDialog() == DialogResult.OK)
					{
						((SvgImage)element).Opacity = dlgProperty.GetFillOpacity().ToString(localFormatProvider);
						((SvgImage)element).nOpacity = dlgProperty.GetFillOpacity();

						// The special show mode is applied only when the dialog's order of show is
						// above zero; otherwise ShowMode keeps its value. Each branch below
						// follows this rule.
						if (dlgProperty.GetOrderOfShow() > 0)
						{
							element.ShowMode=((int)dlgProperty.GetSpecialShowMode()).ToString();
							element.m_nSpecialShowMode=dlgProperty.GetSpecialShowMode();
						}
						Refresh();
					}
					return;
				}
				else if (element.getElementType() ==SvgElement.SvgElementType.typeText)
				{					
					// Text opacity is read from the alpha of the first tspan child's fill.
					SvgTSpan tspan=(SvgTSpan)((SvgText)element).getChild();
					int nOpacity=((SvgText)tspan).Fill.A;

					PropertyDialog dlgProperty = new PropertyDialog(traceBookDoc.m_svg, element,nOpacity, 0);
					if (dlgProperty.ShowDialog() == DialogResult.OK)
					{
						nOpacity= dlgProperty.GetFillOpacity();

						// On OK the new opacity replaces the alpha of the text's fill and of each
						// tspan, keeping their RGB; a fill of (255,10,20,30) with opacity 128
						// becomes (128,10,20,30).
						Color col=((SvgText)element).Fill;
						((SvgText)element).Fill=Color.FromArgb(nOpacity,col.R,col.G,col.B);

						for (tspan=(SvgTSpan)((SvgText)element).getChild(); tspan!=null; tspan=(SvgTSpan)tspan.getNext())
						{
							col=((SvgText)tspan).Fill;
							((SvgText)tspan).Fill=Color.FromArgb(nOpacity,col.R,col.G,col.B);
						}

						if (dlgProperty.GetOrderOfShow() > 0)
						{
							element.ShowMode=((int)dlgProperty.GetSpecialShowMode()).ToString();
							element.m_nSpecialShowMode=dlgProperty.GetSpecialShowMode();
						}

						Refresh();
					}					

					return;
				}
				else if (element.getElementType()==SvgElement.SvgElementType.typeWB)
				{
					// typeWB elements open the dialog with fixed values 255 and 255, and only the
					// show mode can change; this branch has no return, so control continues into
					// the block below.
					PropertyDialog dlgProperty = new PropertyDialog(traceBookDoc.m_svg, element, 255, 255);
					if (dlgProperty.ShowDialog() == DialogResult.OK)
					{

						if (dlgProperty.GetOrderOfShow() > 0)
						{
							element.ShowMode=((int)dlgProperty.GetSpecialShowMode()).ToString();
							element.m_nSpecialShowMode=dlgProperty.GetSpecialShowMode();
						}
						Refresh();
					}					
				}

				// Reached for any single selection that is not an image or text, including typeWB
				// after its own dialog. The opacity strings are parsed with localFormatProvider;
				// an element that is not an SvgBasicShape, or holds strings that do not parse,
				// throws, and the empty catch ends the command with no dialog.
				try 
				{
					int nFillOpacity = int.Parse(((SvgBasicShape)element).FillOpacity, localFormatProvider);
					int nStrokeOpacity = int.Parse(((SvgBasicShape)element).StrokeOpacity, localFormatProvider);
					PropertyDialog dlgProperty = new PropertyDialog(traceBookDoc.m_svg, element, nFillOpacity, nStrokeOpacity);
					if (dlgProperty.ShowDialog() == DialogResult.OK)
					{
						((SvgBasicShape)element).StrokeOpacity = dlgProperty.GetBorderOpacity().ToString(localFormatProvider);
						((SvgBasicShape)element).FillOpacity = dlgProperty.GetFillOpacity().ToString(localFormatProvider);
						((SvgBasicShape)element).m_nStrokeOpacity = dlgProperty.GetBorderOpacity();
						((SvgBasicShape)element).m_nFillOpacity = dlgProperty.GetFillOpacity();

						if (dlgProperty.GetOrderOfShow() > 0)
						{
							element.ShowMode=((int)dlgProperty.GetSpecialShowMode()).ToString();
							element.m_nSpecialShowMode = dlgProperty.GetSpecialShowMode();
						}
						Refresh();
					}
					dlgProperty.Dispose();	
				} 
				catch (Exception) {}
			}
			else if (tracePanel.m_lstSelSvgID[i].Count > 1)
			{
				// multi-selection
                toolBox.traceProperty1.propertyGrid1.SelectedObject=null;
				// The dialog receives the whole list 0 and starts both opacities at 0.
				PropertyDialog dlgProperty = new PropertyDialog(traceBookDoc.m_svg, tracePanel.m_lstSelSvgID[i], 0, 0);
				if (dlgProperty.ShowDialog() == DialogResult.OK)
				{
					// On OK each selected element gets the same order-of-show string, for example
					// "3" for an order of 3, and the show mode when that order is above zero.
					int startTime=dlgProperty.GetOrderOfShow();
					String startTimeStr=startTime.ToString();
					for (int index = 0; index < tracePanel.m_lstSelSvgID[i].Count; index++)
					{
						SvgElement element = traceBookDoc.m_svg.GetSvgElement((int) tracePanel.m_lstSelSvgID[i][index]);
						element.OrderOfShow=startTimeStr;
						if (element != null)
						{
							if (dlgProperty.GetOrderOfShow() > 0)
							{
								element.ShowMode=((int)dlgProperty.GetSpecialShowMode()).ToString();
								element.m_nSpecialShowMode=dlgProperty.GetSpecialShowMode();
							}

							// Images take the fill opacity; other types go through the basic-shape
							// cast inside a try, so an element of another type is skipped without
							// stopping the loop.
							if (element.getElementType() ==
								SvgElement.SvgElementType.typeImage)
							{
								((SvgImage)element).Opacity = dlgProperty.GetFillOpacity().ToString(localFormatProvider);
								((SvgImage)element).nOpacity = dlgProperty.GetFillOpacity();
								Refresh();
							}
							else 
							{
								try 
								{
									((SvgBasicShape)element).StrokeOpacity = dlgProperty.GetBorderOpacity().ToString(localFormatProvider);
									((SvgBasicShape)element).FillOpacity = dlgProperty.GetFillOpacity().ToString(localFormatProvider);
									((SvgBasicShape)element).m_nStrokeOpacity = dlgProperty.GetBorderOpacity();
									((SvgBasicShape)element).m_nFillOpacity = dlgProperty.GetFillOpacity();
								} 
								catch (Exception) {}
							}
						}
					}
					
				}
			}
			else
			{  
                //如果没有选中对象，在点击属性按钮的时候，toolbox中的属性框就会失效
                toolBox.traceProperty1.propertyGrid1.SelectedObject=null;
				if (traceBookDoc != null && traceBookDoc.m_svg != null)
				{
					SvgDoc svgDoc = traceBookDoc.m_svg;
					SvgRoot svgRoot = svgDoc.GetSvgRoot();
					if (svgRoot!=null)
					{
						// With nothing selected, the dialog edits page-level settings: the root's
						// ShowScreenShade and ShowSpotLight are passed in and written back only on
						// OK.
						PropertyDialog dlgProperty = new PropertyDialog(traceBookDoc.m_svg, (ArrayList)null, svgRoot.ShowScreenShade, svgRoot.ShowSpotLight);
                        if (dlgProperty.ShowDialog() == DialogResult.OK)
                        {
                            svgRoot.ShowScreenShade = dlgProperty.IsShowScreenShade();
                            svgRoot.ShowSpotLight = dlgProperty.IsShowSpotLight();
                        }
					}
					
				}
			}
        }
        #endregion

        #region 画笔工具栏相关
        private void menuItemCntTDel_Click(object sender, System.EventArgs e)
        {
            // The tools-menu entries forward to the toolbar page commands; Clear shares
            // ClearCurSvgPage with the content menu.
            ToolBarUpDelPage();
        }

        private void menuItemCntTClear_Click(object sender, System.EventArgs e)
        {
            ClearCurSvgPage();
        }

        private void menuItemCntTInsert_Click(object sender, System.EventArgs e)
        {
            ToolBarUpInsertPage();
        }

        private void menuItemCntTTemple_Click(object sender, System.EventArgs e)
        {
            OpenPageTemple();
        }

        private void menuItem_RenameT_Click(object sender, System.EventArgs e)
        {
            int c = toolBox.GetTab(2).ListV.Items.Count;

            // Label editing starts on the list item in toolbox tab 2 at m_nIndexSvg, only when
            // that index is inside the list; with 5 items, 0 to 4 are accepted.
            if (m_nIndexSvg >= 0 && m_nIndexSvg < c)
            {
                toolBox.GetTab(2).ListV.Items[m_nIndexSvg].BeginEdit();
            }
        }

        private void richTextBoxEx_VisibleChanged(object sender, EventArgs e)
        {
            if (richTextBoxEx.Visible)
            {
                // When the editor appears, the undo button's state is saved and replaced by the
                // editor's CanUndo; when it hides, the saved state returns. This relies on each
                // hide following a show, or m_bOldUndoEnable holds a value from an earlier show.
                m_bOldUndoEnable = tbUpUndo_new.Enabled;

                if (richTextBoxEx.richTextBox1.CanUndo)
                {
                    tbUpUndo_new.Enabled = true;
                }
                else
                {
                    tbUpUndo_new.Enabled = false;
                }
            }
            else
            {
                tbUpUndo_new.Enabled = m_bOldUndoEnable;
            }
        }

        /// <summary>
        /// Applies a font change to the editor's selection run by run, so each stretch of same-font
        /// text keeps its other attributes. The italic, bold, underline and strikeout flags are
        /// tri-state: above zero sets the style, zero clears it, below zero keeps the run's own. A
        /// null family, a size of zero or less, or Color.Transparent keep the run's value; an empty
        /// selection returns at once.
        /// </summary>
        private void updateRTB(String FontFamilyName, float FontSize, Color color, int italic, int bold, int underline, int strikeout)
        {
            if (richTextBoxEx.richTextBox1.SelectionLength == 0)
            {
                return;
            }

            int nSelStart = richTextBoxEx.richTextBox1.SelectionStart;
            int nSelLength = richTextBoxEx.richTextBox1.SelectionLength;

            int orgNSelStart = nSelStart;

            // The first selected character's font starts the current run.
            richTextBoxEx.richTextBox1.Select(nSelStart, 1);
            Font selfont = richTextBoxEx.richTextBox1.SelectionFont;

            // Each following character is compared with the run font; on a change, the run from
            // nSelStart up to index is formatted and a new run starts at index. Example: a
            // selection at 10 of length 5 with 10 to 11 in font A and 12 to 14 in font B formats
            // 10 to 11 at index 12, then restarts the run at 12 with B.
            for (int index = nSelStart + 1; index < orgNSelStart + nSelLength; index++)
            {
                richTextBoxEx.richTextBox1.Select(index, 1);

                Font tempfont = richTextBoxEx.richTextBox1.SelectionFont;

                if (!tempfont.Equals(selfont))
                {
                    FontStyle tempStyle = selfont.Style;
                    String tempFontFamilyName = selfont.FontFamily.Name;
                    float tempFontSize = selfont.Size;

                    richTextBoxEx.richTextBox1.Select(nSelStart, index - nSelStart);

                    if (italic > 0)
                    {
                        tempStyle |= FontStyle.Italic;
                    }
                    else if (italic == 0)
                    {
                        tempStyle &= ~FontStyle.Italic;
                    }

                    if (bold > 0)
                    {
                        tempStyle |= FontStyle.Bold;
                    }
                    else if (bold == 0)
                    {
                        tempStyle &= ~FontStyle.Bold;
                    }

                    if (underline > 0)
                    {
                        tempStyle |= FontStyle.Underline;
                    }
                    else if (underline == 0)
                    {
                        tempStyle &= ~FontStyle.Underline;
                    }

                    if (strikeout > 0)
                    {
                        tempStyle |= FontStyle.Strikeout;
                    }
                    else if (strikeout == 0)
                    {
                        tempStyle &= ~FontStyle.Strikeout;
                    }

                    if (FontFamilyName != null)
                    {
                        tempFontFamilyName = FontFamilyName;
                    }

                    if (FontSize > 0)
                    {
                        tempFontSize = FontSize;
                    }

                    // After the caller's overrides, a family with the first checked prefix gets
                    // bold and one with the second gets italic, even when the caller asked to
                    // clear that style.
                    if (tempFontFamilyName.StartsWith("Aharoni"))
                    {
                        tempStyle |= FontStyle.Bold;
                    }
                    else if (tempFontFamilyName.StartsWith("Monotype Corsiva"))
                    {
                        tempStyle |= FontStyle.Italic;
                    }

                    // A new Font from the family, size and combined style goes onto the run; the
                    // color is applied only when it is not Transparent.
                    richTextBoxEx.richTextBox1.SelectionFont = new Font(tempFontFamilyName, tempFontSize, tempStyle);

                    if (color != Color.Transparent)
                    {
                        richTextBoxEx.richTextBox1.SelectionColor = color;
                    }

                    nSelStart = index;
                    selfont = tempfont;
                }
            }

            // The last run is never closed inside the loop, so it is formatted here; in the
            // example this is 12 to 14, length 10 + 5 - 12 = 3. For a single-font selection this
            // is the only formatting done.
            if (nSelStart < orgNSelStart + nSelLength)
            {
                FontStyle tempStyle = selfont.Style;
                String tempFontFamilyName = selfont.FontFamily.Name;
                float tempFontSize = selfont.Size;

                richTextBoxEx.richTextBox1.Select(nSelStart, orgNSelStart + nSelLength - nSelStart);

                if (italic > 0)
                {
                    tempStyle |= FontStyle.Italic;
                }
                else if (italic == 0)
                {
                    tempStyle &= ~FontStyle.Italic;
                }

                if (bold > 0)
                {
                    tempStyle |= FontStyle.Bold;
                }
                else if (bold == 0)
                {
                    tempStyle &= ~FontStyle.Bold;
                }

                if (underline > 0)
                {
                    tempStyle |= FontStyle.Underline;
                }
                else if (underline == 0)
                {
                    tempStyle &= ~FontStyle.Underline;
                }

                if (strikeout > 0)
                {
                    tempStyle |= FontStyle.Strikeout;
                }
                else if (strikeout == 0)
                {
                    tempStyle &= ~FontStyle.Strikeout;
                }

                if (FontFamilyName != null)
                {
                    tempFontFamilyName = FontFamilyName;
                }

                if (FontSize > 0)
                {
                    tempFontSize = FontSize;
                }

                if (tempFontFamilyName.StartsWith("Aharoni"))
                {
                    tempStyle |= FontStyle.Bold;
                }
                else if (tempFontFamilyName.StartsWith("Monotype Corsiva"))
                {
                    tempStyle |= FontStyle.Italic;
                }

                richTextBoxEx.richTextBox1.SelectionFont = new Font(tempFontFamilyName, tempFontSize, tempStyle);

                if (color != Color.Transparent)
                {
                    richTextBoxEx.richTextBox1.SelectionColor = color;
                }
            }

            // The original selection is restored after the runs were selected one by one.
            richTextBoxEx.richTextBox1.Select(orgNSelStart, nSelLength);
        }

        public void EnableFontUpdate(bool fEnable)
        {
            // While this is false, both combo-box handlers return at once, so changing a combo
            // touches neither the editor nor any element.
            fMayUpdateFont = fEnable;
        }

        private void comboBoxFont_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int i = 0;
            if (!fMayUpdateFont)
            {
                return;
            }

            int nIndex = comboBoxFont.SelectedIndex;
            // Rejects no selection (index -1) and any index past the list; a blank or
            // whitespace-only name also stops here.
            if ((nIndex < 0) || (nIndex > comboBoxFont.Items.Count - 1))
            {
                return;
            }

            string strFontFamily = (string)comboBoxFont.SelectedItem;
            strFontFamily = strFontFamily.Trim();
            if (strFontFamily.Length <= 0)
            {
                return;
            }

            // Picking a family with either checked prefix adds the matching style to the document
            // default and presses both matching toolbar buttons; other families leave the style
            // and buttons as they are.
            if (strFontFamily.StartsWith("Aharoni"))
            {
                traceBookDoc.m_nFontStyle |= FontStyle.Bold;
                tbDownFontBold_new.Checked = true;
                tb2DownFontBold.Pushed = true;
            }
            else if (strFontFamily.StartsWith("Monotype Corsiva"))
            {
                traceBookDoc.m_nFontStyle |= FontStyle.Italic;
                tbDownFontItalic_new.Checked = true;
                tb2DownFontItalic.Pushed = true;
            }

	        if (traceBookDoc != null)
	        {
		        // The family becomes the document default; the change then goes to the editor when
		        // it is visible, otherwise to the selected text elements.
		        traceBookDoc.m_FontFamily = new FontFamily(strFontFamily);

                if (richTextBoxEx.Visible)
                {
                    if (richTextBoxEx.richTextBox1.SelectionLength > 0)
                    {
                        // With text selected in the editor, only the family changes; size, color
                        // and the four style flags are passed as keep.
                        updateRTB(strFontFamily, -1, Color.Transparent, -1, -1, -1, -1);
                    }
                    else
                    {                        
                        // With no selection, a space is appended and selected, given the new
                        // family with the current size and style plus any forced bold or italic,
                        // then cut away; the cut replaces the clipboard's content.
                        richTextBoxEx.richTextBox1.AppendText(" ");
                        richTextBoxEx.richTextBox1.Select(richTextBoxEx.richTextBox1.TextLength - 1, 1);
                        if (strFontFamily.StartsWith("Aharoni"))
                        {
                            richTextBoxEx.richTextBox1.SelectionFont = new Font(strFontFamily,
                                                                                richTextBoxEx.richTextBox1.SelectionFont.Size,
                                                                                richTextBoxEx.richTextBox1.SelectionFont.Style | FontStyle.Bold);
                        }
                        else if (strFontFamily.StartsWith("Monotype Corsiva"))
                        {
                            richTextBoxEx.richTextBox1.SelectionFont = new Font(strFontFamily,
                                                                                richTextBoxEx.richTextBox1.SelectionFont.Size,
                                                                                richTextBoxEx.richTextBox1.SelectionFont.Style | FontStyle.Italic);
                        }
                        else
                        {
                            richTextBoxEx.richTextBox1.SelectionFont = new Font(strFontFamily,
                                                                                richTextBoxEx.richTextBox1.SelectionFont.Size,
                                                                                richTextBoxEx.richTextBox1.SelectionFont.Style);
                        }
                        richTextBoxEx.richTextBox1.Cut();
                    }
                    richTextBoxEx.richTextBox1.Focus();
                }
                else
                {
                    // The text elements in list 0 are gathered first and, if any, recorded as one
                    // _SvgEleTextModify under m_nIndexSvg with the document marked changed, all
                    // before any element is touched; non-text elements are ignored.
                    ArrayList lstSelSvgID = new ArrayList();
                    for (int index = 0; index < tracePanel.m_lstSelSvgID[i].Count; index++)
                    {
                        SvgElement element = traceBookDoc.m_svg.GetSvgElement((int)tracePanel.m_lstSelSvgID[i][index]);
                        if (element.getElementType() == SvgElement.SvgElementType.typeText)
                        {
                            lstSelSvgID.Add(element.getInternalId());
                        }
                    }

                    if (lstSelSvgID.Count > 0)
                    {
                        traceBookDoc.AddCancelStruct(
                            CancelOperStruct._CancelOperType._SvgEleTextModify,
                            m_nIndexSvg,
                            lstSelSvgID);
                        traceBookDoc.m_bIsDirty = true;
                    }

                    for (int index = 0; index < tracePanel.m_lstSelSvgID[i].Count; index++)
                    {
                        SvgElement element = traceBookDoc.m_svg.GetSvgElement((int)tracePanel.m_lstSelSvgID[i][index]);
                        if (element.getElementType() == SvgElement.SvgElementType.typeText)
                        {
                            if (traceBookDoc.m_FontFamily.Name.StartsWith("Aharoni"))
                            {
                                // Each text element gets the new family through updateFontAttr
                                // with a Graphics from the form handle, disposed after each call;
                                // the bold-forcing family passes 1 in the fourth position, the
                                // italic one in the third, and all other slots get -1.
                                using (Graphics g = Graphics.FromHwnd(Handle))
                                {
                                ((SvgText)element).updateFontAttr(
                                    traceBookDoc.m_FontFamily.Name,
                                    -1,
                                    -1,
                                    1,
                                    -1,
                                    -1,
                                    Color.Transparent,
                                    -1,
                                    g);
                                }
                            }
                            else if (traceBookDoc.m_FontFamily.Name.StartsWith("Monotype Corsiva"))
                            {
                                using (Graphics g = Graphics.FromHwnd(Handle))
                                {
                                ((SvgText)element).updateFontAttr(
                                    traceBookDoc.m_FontFamily.Name,
                                    -1,
                                    1,
                                    -1,
                                    -1,
                                    -1,
                                    Color.Transparent,
                                    -1,
                                    g);
                                }
                            }
                            else
                            {
                                using (Graphics g = Graphics.FromHwnd(Handle))
                                {
                                ((SvgText)element).updateFontAttr(
                                    traceBookDoc.m_FontFamily.Name,
                                    -1,
                                    -1,
                                    -1,
                                    -1,
                                    -1,
                                    Color.Transparent,
                                    -1,
                                    g);
                                }
                            }
                        }
                    }
                    // The panel repaints once after every selected element is updated.
                    tracePanel.Refresh();
                }
	        }
        }

        private void comboBoxFontSize_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int i = 0;
            if (!fMayUpdateFont)
            {
                return;
            }

            int nIndex = comboBoxFontSize.SelectedIndex;
            if ((nIndex < 0) || (nIndex > comboBoxFontSize.Items.Count - 1))
            {
                return;
            }

            // SelectedItem is unboxed as int, so the combo's items have to be boxed ints; sizes of
            // zero or less are ignored.
            int nFontSize = (int) comboBoxFontSize.SelectedItem;
            if (nFontSize <= 0)
            {
                return;
            }
	        if (traceBookDoc != null)
	        {
		        traceBookDoc.m_nFontSize = nFontSize;

                if (richTextBoxEx.Visible)
                {
                    if (richTextBoxEx.richTextBox1.SelectionLength > 0)
                    {
                        // With text selected, only the size changes, through the same run-by-run
                        // update as the family.
                        updateRTB(null, nFontSize, Color.Transparent, -1, -1, -1, -1);
                    }
                    else
                    {
                        // With no selection, the insertion font is set directly from the current
                        // family and style, unlike the family handler's append-and-cut.
                        richTextBoxEx.richTextBox1.SelectionFont = new Font(
                            richTextBoxEx.richTextBox1.SelectionFont.FontFamily,
                            traceBookDoc.m_nFontSize,
                            richTextBoxEx.richTextBox1.SelectionFont.Style);
                    }
                    richTextBoxEx.richTextBox1.Focus();
                }
                else
                {
                    // Same undo recording as for the family: text elements only, recorded before
                    // any change.
                    ArrayList lstSelSvgID = new ArrayList();
                    for (int index = 0; index < tracePanel.m_lstSelSvgID[i].Count; index++)
                    {
                        SvgElement element = traceBookDoc.m_svg.GetSvgElement((int)tracePanel.m_lstSelSvgID[i][index]);
                        if (element.getElementType() == SvgElement.SvgElementType.typeText)
                        {
                            lstSelSvgID.Add(element.getInternalId());
                        }
                    }

                    if (lstSelSvgID.Count > 0)
                    {
                        traceBookDoc.AddCancelStruct(
                            CancelOperStruct._CancelOperType._SvgEleTextModify,
                            m_nIndexSvg,
                            lstSelSvgID);
                        traceBookDoc.m_bIsDirty = true;
                    }

                    for (int index = 0; index < tracePanel.m_lstSelSvgID[i].Count; index++)
                    {
                        SvgElement element = traceBookDoc.m_svg.GetSvgElement((int)tracePanel.m_lstSelSvgID[i][index]);
                        if (element.getElementType() == SvgElement.SvgElementType.typeText)
                        {
                            // Each text element receives only the new size, with -1 in the other
                            // slots, and SvgEnd follows each update.
                            using (Graphics g = Graphics.FromHwnd(Handle))
                            {
                            ((SvgText)element).updateFontAttr(
                                null,
                                traceBookDoc.m_nFontSize,
                                -1,
                                -1,
                                -1,
                                -1,
                                Color.Transparent,
                                -1,
                                g);
                            }
                            element.SvgEnd();
                        }
                    }
                    tracePanel.Refresh();
                }
	        }
        }
        #endregion

        #region 删除选择图形相关功能
        /// <summary>
        /// Deletes the elements selected in list indexPen. Cut, copy and delete menu items and
        /// toolbar buttons are disabled first, on every path including the early returns. A visible
        /// editor gets a text cut instead; otherwise shapes are deleted only in the
        /// STATE_TRANSSHAPE state for that index.
        /// </summary>
        private void delSelSvgs(int indexPen)
        {
            // update toolbar menu items (disable cut, delete, copy since nothing is selected)
            menuItem_Edit_Cut.Enabled = false;
            menuItem_Edit_Copy.Enabled = false;
            menuItem_Edit_Delete.Enabled = false;

            //toolbar button, disable cut copy delete button
            tbUpCut_new.Enabled = false;
            tbUpCopy_new.Enabled = false;
            tbUpDel_new.Enabled = false;

            if (richTextBoxEx.Visible) 
            {
                richTextBoxEx.richTextBox1.Cut();
            }
            else
            {
                if (traceBookDoc.m_eDocState[indexPen] == TraceBookDoc.OperationState.STATE_TRANSSHAPE)
                {
                    int nSize = tracePanel.m_lstSelSvgID[indexPen].Count;

                    if (nSize > 0)
                    {
                        // Tool elements are dropped from the selection, and i steps back after
                        // each RemoveAt so the item that shifted into place is checked: [5,7,9]
                        // with 7 a tool removes index 1, i goes back to 0, and the next pass
                        // checks 9 at index 1. IDs of zero or below are skipped.
                        for (int i = 0; i < nSize; i++)
                        {
                            int svgID = (int)tracePanel.m_lstSelSvgID[indexPen][i];
                            if (svgID > 0)
                            {
                                SvgElement element = traceBookDoc.m_svg.GetSvgElement(svgID);
                                if (element != null && element.IsTool)
                                {
                                    tracePanel.m_lstSelSvgID[indexPen].RemoveAt(i);
                                    nSize--;
                                    i--;
                                }
                            }
                        }

                        // If only tool elements were selected, nothing is deleted and no undo
                        // record is made.
                        nSize = tracePanel.m_lstSelSvgID[indexPen].Count;
                        if (nSize == 0)
                        {
                            return;
                        }

                        // The undo record, holding the remaining selection list under m_nIndexSvg,
                        // is made before any element is deleted.
                        traceBookDoc.AddCancelStruct(
                            CancelOperStruct._CancelOperType._SvgEleDelete,
                            m_nIndexSvg,
                            tracePanel.m_lstSelSvgID[indexPen]);

                        for (int i = 0; i < nSize; i++)
                        {
                            int svgID = (int)tracePanel.m_lstSelSvgID[indexPen][i];
                            if (svgID > 0)
                            {
                                
                                SvgElement element = traceBookDoc.m_svg.GetSvgElement(svgID);
                                if(element!=null)
                                {
                                    // An element whose voice is longer than three characters
                                    // cleans up the multimedia player before it goes.
                                    if(element.Voice!=null && element.Voice.Length>3)
                                    {
                                        tracePanel.m_MultiMediaPlayer.Cleanup();
                                    }
                                    // A target ending in ".SWF" or ".swf" (only these two casings)
                                    // stops and disposes the player in tracePanel.m_FlashPlayer
                                    // and puts a new one in its place, with its menu off and
                                    // ScaleMode 0.
                                    if (element.Target.EndsWith(".SWF")
                                        || element.Target.EndsWith(".swf"))
                                    {
                                        tracePanel.m_FlashPlayer.axShockwaveFlash1.Stop();
                                        tracePanel.m_FlashPlayer.axShockwaveFlash1.Dispose();
                                        tracePanel.m_FlashPlayer.Dispose();
                                        tracePanel.m_FlashPlayer = new m_FlashPlayer();
                                        tracePanel.m_FlashPlayer.axShockwaveFlash1.Menu = false;
                                        tracePanel.m_FlashPlayer.axShockwaveFlash1.ScaleMode = 0;
                                    }
                                    traceBookDoc.m_svg.DeleteElement(element);
                                }
                            }
                        }
                        // After the deletions the selection is cleared, the transform state for
                        // this index is cancelled, the panel repaints and the thumbnail is
                        // rebuilt.
                        tracePanel.m_lstSelSvgID[indexPen].Clear();
                        tracePanel.CancelTransShape(indexPen);
                        tracePanel.Refresh();

                        MakeThumbnailImage();
                    }
                }
            }
        }
        #endregion
    }
}

/*
 * Keeps the page book, the template and picture libraries and their toolbox thumbnail tabs in
 * step, and handles new, open and save, panel mouse input, drag-and-drop and timed polyline
 * creation for the main form. The toolbox tab 2 image list runs parallel to
 * traceBookDoc.m_SvgList, and tab 0 runs parallel to traceBookTemple.m_templeSvgList, so position
 * i in one must be position i in the other. Thumbnails are taken from whatever tracePanel
 * currently renders. Because of this, loaders make each page current (m_svg, m_nSvgIndex and the
 * parent groups) before calling CreateThumbnailImage for it. m_nIndexSvg and m_nTotalSvg mirror
 * the page list and are reset together with it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Text;
using System.IO;
using System.Management;
using System.Threading;
using SVGLib;
using ToolBoxLib;
using RichTextBoxExtended;
using FenmeNo.BBT.Client.TBTAgent;
using FenmeNo.BBT.Client.UI;
using FenmeNo.BBT.Client.Application;
using FenmeNo.BBT.Client.Process;
using TraceBook.ImportPowerPoint;

namespace TraceBook
{
    public partial class MainForm : System.Windows.Forms.Form, FenmeNo.BBT.Client.UI.IMainForm
    {
        #region 函数定义 - 全局
        //全局函数
        public bool CreateThumbnailImage(int nIndexThumbnail)
		{
			// Inserts or appends the thumbnail of the page tracePanel now shows, at position
			// nIndexThumbnail in toolbox tab 2. Only an index past the end is rejected; an index
			// equal to the count appends.
			int count = imageListToolBoxThumbnail.Images.Count;
			if (nIndexThumbnail > count)
			{
				return false;
			}
						
			// The image comes from the panel's current page, so the caller must make page
			// nIndexThumbnail current first. A null image leaves the lists unchanged and returns
			// false.
			Image img = tracePanel.GetThumbnailImage();
			if(img != null)
			{                
                if (nIndexThumbnail == count)
                {
                    imageListToolBoxThumbnail.Images.Add(img);
                    // Pages keep their tab label in the root element's Id, so a label is generated
                    // only once and is reused on later rebuilds.
                    string sTabID = ((SvgDoc)traceBookDoc.m_SvgList[nIndexThumbnail]).GetSvgRoot().Id;
                    if (sTabID == null || sTabID.Length == 0)
                    {
                        string sTab = resource.GetString("book_toolbox_thumbnail");
                        // countDeleted is added so a new label does not repeat a number already
                        // used by a deleted page. Example: index 2 with countDeleted 1 gives the
                        // suffix 4.
                        AddItemToTB(sTab + (nIndexThumbnail + countDeleted + 1).ToString(localFormatProvider), nIndexThumbnail, 2);
                        ((SvgDoc)traceBookDoc.m_SvgList[nIndexThumbnail]).GetSvgRoot().Id = sTab + (nIndexThumbnail + countDeleted + 1).ToString(localFormatProvider);
                    }
                    else
                    {
                        AddItemToTB(sTabID, nIndexThumbnail, 2);
                    }
                    return true;
                }                

                // Middle insert: the tail images from the end down to nIndexThumbnail are detached
                // and saved. list[0] ends up holding the last image, and the last entry in list
                // holds the image that was at nIndexThumbnail.
                ArrayList list = new ArrayList();
                for (int i = count - 1; i >= nIndexThumbnail; i--)
                {
                    list.Add(imageListToolBoxThumbnail.Images[i]);
                    imageListToolBoxThumbnail.Images.RemoveAt(i);
                    // Toolbox items are removed by index from the end, so each removal leaves the
                    // lower indices valid.
                    toolBox.RemoveItem(2, i);
                }

                // After the tail is detached, adding the image puts it at exactly nIndexThumbnail.
                imageListToolBoxThumbnail.Images.Add(img);

                string sImgID = ((SvgDoc)traceBookDoc.m_SvgList[nIndexThumbnail]).GetSvgRoot().Id;
                if (sImgID == null || sImgID.Length == 0)
                {
                    string sImgTab = resource.GetString("book_toolbox_thumbnail");
                    // Here the generated number is based on the old thumbnail count plus
                    // countDeleted, not on the position. Example: 3 thumbnails, countDeleted 0,
                    // inserting at 1 gives the suffix 4.
                    AddItemToTB(sImgTab + (count + countDeleted + 1).ToString(localFormatProvider), nIndexThumbnail, 2);
                    ((SvgDoc)traceBookDoc.m_SvgList[nIndexThumbnail]).GetSvgRoot().Id = sImgTab + (count+countDeleted+1).ToString(localFormatProvider);
                }
                else
                {
                    AddItemToTB(sImgID, nIndexThumbnail, 2);
                }

                count = list.Count;
                int index = nIndexThumbnail;
                // The saved images are re-added in reverse order of removal, so the original order
                // returns, shifted up by one. Example: count 3, insert at 1 gives img0, new, img1,
                // img2.
                for (int i = count - 1; i >= 0; i--)
                {
                    index++;
                    img = (Image)list[i];
                    imageListToolBoxThumbnail.Images.Add(img);
					
                    // Reading m_SvgList[index] for the shifted images assumes the new page is
                    // already inserted in the page list, so the old page k now sits at k+1.
                    string sInfoID = ((SvgDoc)traceBookDoc.m_SvgList[index]).GetSvgRoot().Id;
                    if (sInfoID == null || sInfoID.Length == 0)
                    {
                        string sTab = resource.GetString("book_toolbox_thumbnail");
                        // Unnamed shifted pages are numbered by their new position only, without
                        // countDeleted.
                        AddItemToTB(sTab + (index + 1).ToString(localFormatProvider), index, 2);
                        ((SvgDoc)traceBookDoc.m_SvgList[index]).GetSvgRoot().Id = sTab + (index + 1).ToString(localFormatProvider);
                    }
                    else
                    {
                        AddItemToTB(sInfoID, index, 2);
                    }			
                }
                return true;
			}

			return false;
		}

        
        /// <summary>
        /// Removes every template thumbnail from tab 0 and disposes its image. Always returns true.
        /// </summary>
        public bool DeleteAllTemplateImage()
        {
            int count = imageListToolBoxTemple.Images.Count;
            for (int j = 0; j < count; j++)
            {
                imageListToolBoxTemple.Images[j].Dispose();
                // Index 0 is removed on each pass because each removal shifts the remaining items
                // down, so count passes empty the tab.
                toolBox.RemoveItem(0, 0);
            }
            imageListToolBoxTemple.Images.Clear();
            return true;
        }

        /// <summary>
        /// Removes one template thumbnail and its image. Returns false for an index outside 0 to
        /// count-1.
        /// </summary>
        public bool DeleteTemplateImage(int nIndexTemple)
        {
            int count = imageListToolBoxTemple.Images.Count;
            if (nIndexTemple < 0 || nIndexTemple >= count)
            {
                return false;
            }

            // The toolbox item is removed before the image is disposed and dropped from the list.
            toolBox.RemoveItem(0, nIndexTemple);
            imageListToolBoxTemple.Images[nIndexTemple].Dispose();
            imageListToolBoxTemple.Images.RemoveAt(nIndexTemple);

            count = imageListToolBoxTemple.Images.Count;
            // Items after the deleted one still point at their old image slots, so each is
            // re-pointed to the image now at its own index. Example: 4 templates, delete 1, then
            // items 1 and 2 get images 1 and 2, which were formerly 2 and 3.
            for (int j = nIndexTemple; j < count; j++)
            {
                toolBox.SetTabItemImage(0, j, j);
            }
            return true;
        }
        
		/// <summary>
		/// Does the same as CreateThumbnailImage but for template thumbnails on tab 0, using
		/// traceBookTemple's current template image. Negative indexes are also rejected here.
		/// Generated numbers do not include countDeleted.
		/// </summary>
		public bool CreateTempleImage(int nIndexTemple)
		{
			int count = imageListToolBoxTemple.Images.Count;
			if (nIndexTemple > count||nIndexTemple<0)
			{
				return false;
			}

			Image img = traceBookTemple.GetTempleImage();
			if(img != null)
			{
                string sTab = null;
                if (nIndexTemple == count)
                {
                    sTab = resource.GetString("book_toolbox_tmk");
                    imageListToolBoxTemple.Images.Add(img);
                    // On the append path a missing Id only affects the label; it is not written
                    // back to the template root.
                    string sTabID = ((SvgDoc)traceBookTemple.m_templeSvgList[nIndexTemple]).GetSvgRoot().Id;
                    if (sTabID == null || sTabID.Length == 0)
                    {
                        AddItemToTB(sTab + (nIndexTemple + 1).ToString(localFormatProvider), nIndexTemple, 0);
                    }
                    else
                    {
                        AddItemToTB(sTabID, nIndexTemple, 0);
                    }
                    return true;
                }

                // Detaches the tail so the new image can take slot nIndexTemple, then restores the
                // tail in its original order, as in CreateThumbnailImage.
                ArrayList list = new ArrayList();
                for (int i = count - 1; i >= nIndexTemple; i--)
                {
                    list.Add(imageListToolBoxTemple.Images[i]);
                    imageListToolBoxTemple.Images.RemoveAt(i);
                    toolBox.RemoveItem(0, i);
                }

                imageListToolBoxTemple.Images.Add(img);

                string sTabId = ((SvgDoc)traceBookTemple.m_templeSvgList[nIndexTemple]).GetSvgRoot().Id;
                if (sTabId == null || sTabId.Length == 0)
                {
                    sTab = resource.GetString("book_toolbox_tmk");
                    // The number comes from the old template count, not from the insert position.
                    AddItemToTB(sTab + (count + 1).ToString(localFormatProvider), nIndexTemple, 0);
                    ((SvgDoc)traceBookTemple.m_templeSvgList[nIndexTemple]).GetSvgRoot().Id = sTab + (count + 1).ToString(localFormatProvider);
                }
                else
                {
                    AddItemToTB(sTabId, nIndexTemple, 0);
                }

                count = list.Count;
                int index = nIndexTemple;
                for (int i = count - 1; i >= 0; i--)
                {
                    index++;
                    img = (Image)list[i];
                    imageListToolBoxTemple.Images.Add(img);

                    // Reads the shifted templates from index+1 onward, which assumes the new
                    // template is already in m_templeSvgList.
                    sTabId = ((SvgDoc)traceBookTemple.m_templeSvgList[index]).GetSvgRoot().Id;
                    if (sTabId == null || sTabId.Length == 0)
                    {
                        sTab = resource.GetString("book_toolbox_tmk");
                        AddItemToTB(sTab + (index + 1).ToString(localFormatProvider), index, 0);
                        ((SvgDoc)traceBookTemple.m_templeSvgList[index]).GetSvgRoot().Id = sTab + (index + 1).ToString(localFormatProvider);
                    }
                    else
                    {
                        AddItemToTB(sTabId, index, 0);
                    }
                }
                return true;
			}
			return false;
		}

		/// <summary>
		/// Starts a new book: it closes the rich text editor, asks whether to save dirty data,
		/// clears all pages and creates one blank page with its thumbnail.
		/// </summary>
		public void New()
		{
			// An open rich text editor is closed through ToolBarDownSelect(-1) before the pages
			// are discarded.
			if (richTextBoxEx.Visible)
				ToolBarDownSelect(-1);

					if (m_bSupportTRACEEdu)
					{
						m_bTRACEEduActive = false;
					}

			// 是否需要提示保存文件?
            if ((traceBookDoc != null) && traceBookDoc.m_bIsDirty && !m_bTrafficVersion)
			{
				// The traffic version never prompts. Choosing Yes aborts New if the save fails,
				// and Cancel aborts it too, so nothing is cleared in either case.
				String msg = resource.GetString("book_msgbox_savetbk_tip");
		        DialogResult result = MessageBox.Show(msg, resource.GetString("book_name"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
		        if(result == DialogResult.Yes)
			    {	// yes
					if (traceBookDoc.SaveDocument() == false)
						return;
			    }
			    else if(result == DialogResult.Cancel)
			    {	// cancel
					return;
				}
		    }
		    
		    // 是否需要提示保存模板文件? 
            if ((traceBookTemple != null) && traceBookTemple.m_bTempleIsDirty && !m_bTrafficVersion)
			{
				// Unsaved template changes are handled the same way, after the book has been
				// handled.
				String msg = resource.GetString("book_msgbox_savetgk_tip");
		        DialogResult result = MessageBox.Show(msg, resource.GetString("book_name"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
		        if(result == DialogResult.Yes)
			    {	// yes
					if (traceBookTemple.SaveDocument() == false)
						return;
			    }
			    else if(result == DialogResult.Cancel)
			    {	// cancel
					return;
				}
			}

            // ClearSvg resets m_nIndexSvg to -1, so the page created below gets index 0.
            ClearSvg();

            // 数据清空后创建一空svg页面
            if (traceBookDoc != null)
            {
                if (m_nTotalSvg > 0)
                {
                    return;
                }
                // Example: m_nIndexSvg is -1, so index is 0. The empty thumbnail list then makes
                // CreateThumbnailImage append the page's thumbnail.
                int index = m_nIndexSvg + 1;
                if (traceBookDoc.CreateSvg(index) == true)
                {
                    string sTab = resource.GetString("book_toolbox_thumbnail");
                    m_nIndexSvg = index;
                    m_nTotalSvg++;
                    ((SvgDoc)traceBookDoc.m_SvgList[index]).GetSvgRoot().Id = sTab + "1";
                    CreateThumbnailImage(m_nIndexSvg);
                }

                // With a single page there is nowhere to move, so the previous-page and next-page
                // buttons (toolbox buttons 0 and 1) and their menu items are disabled.
                toolBox.EnableButton(0, false);
				menuItem_View_PrevPage.Enabled = false;
                toolBox.EnableButton(1, false);
				menuItem_View_NextPage.Enabled = false;

                this.Text = resource.GetString("book_name") + "--" + resource.GetString("book_title_newfile");
                this.Refresh();
            }
        }

		/// <summary>
		/// Empties the page book and tab 2. Does nothing when no pages are counted.
		/// </summary>
		public void ClearSvg()
		{
            if (traceBookDoc != null)
            {
                if (m_nTotalSvg <= 0)
                {
                    return;
                }

                    // Drops the selections of all four pens (0 to 3) so no selected id points at a
                    // cleared page element.
                    tracePanel.m_lstSelSvgID[0].Clear();
                    tracePanel.m_lstSelSvgID[1].Clear();
                    tracePanel.m_lstSelSvgID[2].Clear();
                    tracePanel.m_lstSelSvgID[3].Clear();

                traceBookDoc.ClearSvg();

                int count = imageListToolBoxThumbnail.Images.Count;
                // Disposes each thumbnail and removes it from the end backwards, so the indices
                // stay valid while removing.
                for (int j = count - 1; j >= 0; j--)
                {
                    imageListToolBoxThumbnail.Images[j].Dispose();
                    imageListToolBoxThumbnail.Images.RemoveAt(j);
                    toolBox.RemoveItem(2, j);
                }
            
                // Resets the counters to the empty state that New and the loaders expect, where an
                // index of -1 means no page. countDeleted is left unchanged.
                m_nIndexSvg = -1;
                m_nTotalSvg = 0;
            }
        }

		/// <summary>
		/// Clears the template library (tab 0) and the picture library (tab 1) and resets both
		/// index/total pairs to the empty state -1 and 0.
		/// </summary>
		public void ClearTemplePicSvg()
		{
            if (traceBookTemple != null)
            {
                traceBookTemple.ClearTemplePic();

                int count = imageListToolBoxTemple.Images.Count;
                for (int j = count - 1; j >= 0; j--)
                {
                    imageListToolBoxTemple.Images[j].Dispose();
                    imageListToolBoxTemple.Images.RemoveAt(j);
                    toolBox.RemoveItem(0, j);
                }
                m_nTempleIndexSvg = -1;
                m_nTempleTotalSvg = 0;

                count = imageListToolBoxPic.Images.Count;
                for (int j = count - 1; j >= 0; j--)
                {
                    imageListToolBoxPic.Images[j].Dispose();
                    imageListToolBoxPic.Images.RemoveAt(j);
                    toolBox.RemoveItem(1, j);
                }
                m_nPicIndexSvg = -1;
                m_nPicTotalSvg = 0;
            }
        }
        
		/// <summary>
		/// Appends the pages of a chosen .tmk file to the current book and builds their thumbnails.
		/// </summary>
		public void OpenPageTemple()
		{
			OpenFileDialog dlg = new OpenFileDialog();
	        dlg.Filter = "TMK Files (*.tmk)|*.tmk";
		    dlg.FileName = "";
			dlg.DefaultExt = ".tmk";
            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;
        
 		    {
                DialogResult dlgResult = dlg.ShowDialog();

		        if(dlgResult == DialogResult.OK)
                {   
                    // The extension test is case-sensitive and accepts only ".tmk" and ".TMK".
                    if((dlg.FileName.EndsWith(".tmk") == false) && (dlg.FileName.EndsWith(".TMK") == false))
                    {
                        MessageBox.Show("Unknown Document Format",
                                        resource.GetString("book_name"),
                                        MessageBoxButtons.OK);
                    }
                    else
                    {
                        // The old page count marks where the appended pages start in m_SvgList.
                        int nPrevSvgListCount = traceBookDoc.m_SvgList.Count;
                        if ((traceBookDoc != null) && (traceBookDoc.OpenPageTempleDocument(dlg.FileName) == true))
				        {
                            int totalSvgCount = traceBookDoc.m_SvgList.Count;
                            // Each new page is made current so that tracePanel renders it for
                            // CreateThumbnailImage. Because i equals the thumbnail count, every
                            // call appends.
                            for (int i=nPrevSvgListCount; i<totalSvgCount; i++)
                            {
                                if (traceBookDoc.m_svg != null)
                                {
                                    // The previously current page's animation is stopped before
                                    // the page is switched, so that only the current page
                                    // animates.
                                    traceBookDoc.m_svg.StopAnimatorImage();
                                }

                                traceBookDoc.m_svg = (SvgDoc)traceBookDoc.m_SvgList[i];
                                traceBookDoc.m_svg.StartAnimatorImage();
                                traceBookDoc.m_nSvgIndex = i;
                                traceBookDoc.m_parentSvgEle = traceBookDoc.m_svg.GetSvgTopGroup();
                                traceBookDoc.m_parentBackSvgEle = traceBookDoc.m_svg.GetSvgBottomGroup();

                                CreateThumbnailImage(i);
                            }

                            // The current page index is clamped to 0 if the book had none, then
                            // restored with SetCurSvg, because the loop left the last appended
                            // page current.
                            m_nTotalSvg = totalSvgCount;
                            if (m_nIndexSvg < 0)
                                m_nIndexSvg = 0;
					        traceBookDoc.SetCurSvg(m_nIndexSvg);

                            // The appended pages are marked unsaved in the book.
                            traceBookDoc.m_bIsDirty = true;
                            tracePanel.Refresh();
				        }
                    }
				}
		    }
		    dlg.Dispose();
        }

		/// <summary>
		/// Opens a file chosen by the user. A .tbk replaces the book; .tmk pages are appended;
		/// PowerPoint files are imported; and, when supported, .rgf switches to TRACEEdu mode on a
		/// new book.
		/// </summary>
		public void Open()
		{
			if (richTextBoxEx.Visible)
				ToolBarDownSelect(-1);

			// 是否需要提示保存文件?
			if ((traceBookDoc != null) && traceBookDoc.m_bIsDirty && !bReadOnlyOpen && !m_bTrafficVersion)
			{
				String msg = resource.GetString("book_msgbox_savetbk_tip");
				DialogResult result = MessageBox.Show(msg, resource.GetString("book_name"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
				if(result == DialogResult.Yes)
				{	// yes
					if (traceBookDoc.SaveDocument() == false)
						return;
				}
				else if(result == DialogResult.Cancel)
				{	// cancel
					return;
				}
			}

			// 是否需要提示保存模板文件? 
            if ((traceBookTemple != null) && traceBookTemple.m_bTempleIsDirty && !m_bTrafficVersion)
			{
				String msg = resource.GetString("book_msgbox_savetgk_tip");
				DialogResult result = MessageBox.Show(msg, resource.GetString("book_name"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
				if(result == DialogResult.Yes)
				{	// yes
					// For the template, Yes saves without checking the result, so opening
					// continues whatever the save returns.
					traceBookTemple.SaveDocument();
				}
				else if(result == DialogResult.Cancel)
				{	// cancel
					return;
				}
			}
			
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "TBK Files (*.tbk)|*.tbk|TMK Files (*.tmk)|*.tmk|PowerPoint2003(*.ppt)|*.ppt|PowerPoint2007-2010(*.pptx)|*.pptx";
			if (m_bSupportTRACEEdu)
			{
				// The .rgf filter is offered only when TRACEEdu support is on.
				dlg.Filter += "|RGF Files (*.rgf)|*.rgf";
			}
			dlg.FileName = "";
			dlg.DefaultExt = ".tbk";
			dlg.CheckFileExists = true;
			dlg.CheckPathExists = true;
			dlg.Title = resource.GetString("book_opendlg_title");
        
			{
				DialogResult dlgResult = dlg.ShowDialog();

				if(dlgResult==DialogResult.OK)
				{   
					// Every file other than .tbk is routed in this branch. The .tbk test is
					// case-sensitive, while the ppt, pptx and tmk tests below ignore case.
					if((dlg.FileName.EndsWith(".tbk") == false) && (dlg.FileName.EndsWith(".TBK") == false))
                    {
						if (m_bSupportTRACEEdu)
						{
							if (dlg.FileName.EndsWith(".rgf") || dlg.FileName.EndsWith(".RGF"))
							{
								// Opening .rgf loads no pages; it starts a new book and sets the
								// TRACEEdu flag.
								ClearSvg();
								New();
								m_bTRACEEduActive = true;
								dlg.Dispose();
								return;
							}
						}                     
						if (dlg.FileName.EndsWith(".ppt", true, null) || dlg.FileName.EndsWith(".pptx", true, null))
						{
                            string msg;
							// Importing PowerPoint needs an installed Office, checked through
							// CheckOffice.
							if (CheckOffice.IsInstalled(out msg) == false)
							{
								MessageBox.Show("Please install office and try again!","TRACEBook");
								return;
							}

							// The analyzer gets this form so it can build pages through it.
							// PowerPoint is closed after the analysis.
							PPTAnalyzer m_pptAnalyzer = new PPTAnalyzer(this);
							m_pptAnalyzer.LoadPresentation(dlg.FileName);
							m_pptAnalyzer.AnalyzePresentations();

							m_pptAnalyzer.ClosePowerPoint();
						}
						else if (dlg.FileName.EndsWith(".tmk", true, null))
						{
							// This .tmk branch is the same append logic as OpenPageTemple.
							int nPrevSvgListCount = traceBookDoc.m_SvgList.Count;
							if ((traceBookDoc != null) && (traceBookDoc.OpenPageTempleDocument(dlg.FileName) == true))
							{
								int totalSvgCount = traceBookDoc.m_SvgList.Count;
								for (int i=nPrevSvgListCount; i<totalSvgCount; i++)
								{
									if (traceBookDoc.m_svg != null)
									{
										traceBookDoc.m_svg.StopAnimatorImage();
									}

									traceBookDoc.m_svg = (SvgDoc)traceBookDoc.m_SvgList[i];
									traceBookDoc.m_svg.StartAnimatorImage();
									traceBookDoc.m_nSvgIndex = i;
									traceBookDoc.m_parentSvgEle = traceBookDoc.m_svg.GetSvgTopGroup();
									traceBookDoc.m_parentBackSvgEle = traceBookDoc.m_svg.GetSvgBottomGroup();

									CreateThumbnailImage(i);
								}

								m_nTotalSvg = totalSvgCount;
								if (m_nIndexSvg < 0)
									m_nIndexSvg = 0;
								traceBookDoc.SetCurSvg(m_nIndexSvg);

								traceBookDoc.m_bIsDirty = true;
								tracePanel.Refresh();
							}
						}
						else
						{
							MessageBox.Show("Unknown Document Format", 
										resource.GetString("book_name"),
										MessageBoxButtons.OK);
						}
					}
					else
					{
						if (m_bSupportTRACEEdu)
						{
							m_bTRACEEduActive = false;
						}
						// .tbk path: the current book is replaced, and a wait cursor is shown
						// while the pages and thumbnails are built.
						this.Cursor = Cursors.WaitCursor;

						ClearSvg();
						// Clears the read-only flag, so the next open or new can prompt to save
						// again.
						bReadOnlyOpen = false;
						if ((traceBookDoc != null)&&(traceBookDoc.OpenDocument(dlg.FileName)==true))
						{
							int size = traceBookDoc.m_SvgList.Count;
							if (size > 0)
							{
								// The thumbnails were cleared just above, so making each page
								// current and calling CreateThumbnailImage(i) appends the
								// thumbnails in page order.
								for (int i=0; i<size ; i++)
								{
                                    if (traceBookDoc.m_svg != null)
                                    {
                                        traceBookDoc.m_svg.StopAnimatorImage();
                                    }

									traceBookDoc.m_svg = (SvgDoc)traceBookDoc.m_SvgList[i];
                                    traceBookDoc.m_svg.StartAnimatorImage();
									traceBookDoc.m_nSvgIndex = i;
									traceBookDoc.m_parentSvgEle = traceBookDoc.m_svg.GetSvgTopGroup();
									traceBookDoc.m_parentBackSvgEle = traceBookDoc.m_svg.GetSvgBottomGroup();
                                    CreateThumbnailImage(i);
								}

								this.m_nTotalSvg = size;
								int index = 0;
								// After the loop the last page is current. The view is then
								// returned to the first page, and m_nIndexSvg is updated only if
								// that switch succeeds.
								if (traceBookDoc.SetCurSvg(index) == true)
								{
									m_nIndexSvg = index;
									tracePanel.Refresh();
								}
							}
							this.Text = resource.GetString("book_name") + " -- " + dlg.FileName;
						}
						// A failed open or an empty file leaves no pages, so a fresh blank book is
						// created to keep at least one page.
						if (m_nTotalSvg == 0)
						{
							traceBookDoc.ClearSvg();
							New();
						}
						this.Cursor = Cursors.Default;
					}
				}                
			}
			dlg.Dispose();
		}

		/// <summary>
		/// Saves the book and the template library, unless the book was opened read-only or this is
		/// the traffic version.
		/// </summary>
		public void Save()
		{
			if (bReadOnlyOpen)
				return;			
			this.Cursor = Cursors.WaitCursor;

			// A file name containing "tmp" is dropped, so the document no longer keeps that name
			// before SaveDocument runs.
			if (Path.GetFileName(traceBookDoc.m_sFileName).Contains("tmp"))
			{
				traceBookDoc.m_sFileName = "";
			}

            // The title shows the file name only after a successful save of the book.
            if ((traceBookDoc != null) && !m_bTrafficVersion && (traceBookDoc.SaveDocument() == true))
			{
				this.Text = resource.GetString("book_name") + " -- " + traceBookDoc.m_sFileName;
			}
            // The template library is saved whatever the outcome of the book save.
            if ((traceBookTemple != null) && !m_bTrafficVersion)
			{
				traceBookTemple.SaveDocument();
			}
			this.Cursor = Cursors.Default;
		}

		private void tracePanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			tracePanel.PanelPaint(e);
		}
		/// <summary>
		/// Before normal handling, stops the laser-pointer timer and deletes every laser-pointer
		/// element from the current page's top group.
		/// </summary>
		private void tracePanel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            timeLaserPointer.Stop();
            SvgGroup pTopGroup = traceBookDoc.m_svg.GetSvgTopGroup();
            if (pTopGroup != null)
            {
                SvgElement pTemp = pTopGroup.getChild();
                while (pTemp != null)
                {
                    if (pTemp.getElementType() == SvgElement.SvgElementType.typeLaserPointer)
                    {
                        traceBookDoc.m_svg.DeleteElement(pTemp);
                        tracePanel.Invalidate();
                    }

                    pTemp = pTemp.getNext();
                }
            }


			// Direct mouse input always uses pen 0. The _Orig handlers take a pen index, and the
			// pen selection lists are indexed 0 to 3.
			tracePanel_MouseDown_Orig(sender, e, 0);
		}
	
		private void tracePanel_MouseDown_Orig(object sender, System.Windows.Forms.MouseEventArgs e, int indexPen)
		{
			// While an align command waits for its reference, a click picks the reference instead
			// of editing.
			if( bPendingAlign )
			{
				int iClickId = -1;
				// A negative hit result means empty space was clicked, so alignment stays pending
				// until an element is hit.
				if( (int)traceBookDoc.SearchCursorPos( new Point(e.X, e.Y), ref iClickId ) >= 0 )
				{
					for(int i=0; i<tracePanel.m_lstSelSvgID[indexPen].Count; i++ )
					{
						// The reference must be one of the selected elements; its position in the
						// selection list becomes nAlignRefer. A hit outside the selection ends the
						// pending state without aligning.
						if( (int)tracePanel.m_lstSelSvgID[indexPen][i] == iClickId )
						{
							nAlignRefer = i;
							ProcessPendingAlign();
							break;
						}
					}
					nAlignMode = -1;
					bPendingAlign = false;

				}
				return;
			}

			// hide toolbar
			if(m_panelToolBar != null)
				if(m_panelToolBar.Visible)
					m_panelToolBar.Hide();

			// Floating toolbars are hidden before the panel acts on the press.
			toolBox.showToolBox(false);

			tracePanel.PanelMouseDown(e, indexPen);
			// Calls base.OnMouseDown after the panel, so the form's own MouseDown subscribers see
			// every panel press.
			base.OnMouseDown(e);
		}     

		private void tracePanel_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			tracePanel_MouseMove_Orig(sender, e, 0);
		}

		private void tracePanel_MouseMove_Orig(object sender, System.Windows.Forms.MouseEventArgs e, int indexPen)
		{
			tracePanel.PanelMouseMove(e, indexPen);
			base.OnMouseMove(e);
		}

		private void tracePanel_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			tracePanel_MouseUp_Orig(sender, e, 0);
		}

		private void tracePanel_MouseUp_Orig(object sender, System.Windows.Forms.MouseEventArgs e, int indexPen)
		{
			// Stores the release point in m_ptPanelMouseUp.
			m_ptPanelMouseUp.X = e.X;
			m_ptPanelMouseUp.Y = e.Y;			

			tracePanel.PanelMouseUp(e, indexPen);
			base.OnMouseUp(e);
		}

		/// <summary>
		/// Handles drops onto the page. Text data is a toolbox tag ("Tab:0" for a template, "Tab:1"
		/// for a picture) or a file path. Files and bitmaps dropped from outside are added as
		/// images.
		/// </summary>
		private void tracePanel_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.Text))
			{
				// The drop point comes in screen coordinates and is converted to panel
				// coordinates.
				Point pt = tracePanel.PointToClient(new Point(e.X, e.Y));
				int x = pt.X;
				int y = pt.Y;

				string str = e.Data.GetData(DataFormats.Text).ToString();
				if (string.Compare(str, "Tab:0", true)==0)
				{
					if (traceBookDoc.m_svg == null)
					{
						return;
					}

					// The template selected in tab 0 (m_nTempleIndexSvg) is made current before
					// its content is copied.
					if (traceBookTemple.SetCurTempleSvg(m_nTempleIndexSvg) == true)
					{
						if (traceBookTemple.m_templeSvg==null)
						{
							return;
						}

						SvgDoc svgDoc = traceBookDoc.m_svg;
						SvgRect rectDoc, rectTemple;
						rectDoc = svgDoc.GetSvgBkColorRect();
						rectTemple = traceBookTemple.m_templeSvg.GetSvgBkColorRect();
						if ((rectDoc != null) &&(rectTemple != null))
						{
							// The page takes the template's background fill, then receives clones
							// of the template's bottom-group and top-group children in their own
							// layers.
							rectDoc.Fill = rectTemple.Fill;
						}
						SvgElement pSvgEleBottomDoc = svgDoc.GetSvgBottomGroup();
						SvgElement pSvgEleTopDoc = svgDoc.GetSvgTopGroup();
						SvgElement pEle = null;
						
						// 背景
						SvgElement pChild = ((SvgElement)traceBookTemple.m_templeSvg.GetSvgBottomGroup()).getChild();
						while (pChild != null)
						{
							// Cloned groups recompute their bounding rectangle after cloning.
							pEle = svgDoc.CloneElement(pSvgEleBottomDoc, pChild);
							if ((pEle != null) && (pEle.getElementType() == SvgElement.SvgElementType.typeGroup))
							{
								// 最小包围盒
								((SvgGroup)pEle).GetBoundingRect();
							}
							pChild = pChild.getNext();
						}

						// 涂鸦
						pChild = ((SvgElement)traceBookTemple.m_templeSvg.GetSvgTopGroup()).getChild();
						while (pChild != null)
						{
							pEle = svgDoc.CloneElement(pSvgEleTopDoc, pChild);
							if ((pEle != null) && (pEle.getElementType() == SvgElement.SvgElementType.typeGroup))
							{
								// 最小包围盒
								((SvgGroup)pEle).GetBoundingRect();
							}
							pChild = pChild.getNext();
						}
						
						tracePanel.Invalidate();
						MakeThumbnailImage();

						toolBox.EnableButton(1, true);
						menuItem_View_NextPage.Enabled = true;
					}	
				}
				else if (string.Compare(str, "Tab:1", true)==0)
				{
					if (traceBookDoc.m_svg == null)
						return;

					if (traceBookTemple.SetCurPicSvg(m_nPicIndexSvg) == true)
					{
						if (traceBookTemple.m_svgPicDoc == null)
						{
							return;
						}

						SvgDoc svgDoc = traceBookDoc.m_svg;

						SvgElement pEleTop = svgDoc.GetSvgTopGroup();
						// m_picElementList maps the selected picture slot to an element id inside
						// m_svgPicDoc.
						int nEleId = (int)traceBookTemple.m_picElementList[m_nPicIndexSvg];
						SvgElement pEle = traceBookTemple.m_svgPicDoc.GetSvgElement(nEleId);
						if (pEle != null)
						{
							SvgElement pNewEle = svgDoc.CloneElement(pEleTop, pEle);
							if (pNewEle != null)
							{
                                traceBookDoc.m_bIsDirty = true;
								// Centres the clone on the drop point using half of its larger
								// side on both axes. Example: a 200x100 clone dropped at (300,300)
								// is panned to (200,200).
								if (pNewEle.m_rectBounding.Width > pNewEle.m_rectBounding.Height)
								{
									x -= (int)pNewEle.m_rectBounding.Width/2;
									y -= (int)pNewEle.m_rectBounding.Width/2;
								}
								else
								{
									x -= (int)pNewEle.m_rectBounding.Height/2;
									y -= (int)pNewEle.m_rectBounding.Height/2;
								}

								pNewEle.SvgPan(x, y);
                                pNewEle.SvgEnd();

                                ArrayList arrList = new ArrayList(1);
                                arrList.Add(pNewEle.getInternalId());
                                // Registers the addition in the undo list with the page index and
                                // the clone's internal id.
                                traceBookDoc.AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleAdd, traceBookDoc.m_nSvgIndex, arrList);
							}
						}
						tracePanel.Invalidate();
						MakeThumbnailImage();

						toolBox.EnableButton(1, true);
						menuItem_View_NextPage.Enabled = true;
					}	
				}
				else 
				{
					if (File.Exists(str))
					{
						// A dropped path is placed at the current cursor position instead of the
						// event point.
						Point ptScreen = Control.MousePosition;
						// 从屏幕转换到tracePanel的坐标系
						ptScreen = tracePanel.PointToClient(ptScreen);
						if (traceBookDoc.DocAddSvgImageEle(str, ptScreen.X, ptScreen.Y) >= 0)
						{
							tracePanel.Invalidate();
							toolBox.EnableButton(1, true);
							menuItem_View_NextPage.Enabled = true;
                            traceBookDoc.m_bIsDirty = true;

							MakeThumbnailImage();
						}
					}
				}
			}
            else if (e.Data.GetDataPresent(DataFormats.FileDrop))    //click file
            {
                String[] arrString = (String[])e.Data.GetData(DataFormats.FileDrop);
                try
                {
                    // Only the first dropped file is used. A file that Image.FromFile cannot load
                    // raises an exception, which is reported as an unsupported format.
                    if ((traceBookDoc != null) && (traceBookDoc.DocAddSvgImageEle(System.Drawing.Image.FromFile(arrString[0])) >= 0))
                    {
                        tracePanel.Invalidate();
                        toolBox.EnableButton(1, true);
                        menuItem_View_NextPage.Enabled = true;
                        traceBookDoc.m_bIsDirty = true;
                        MakeThumbnailImage();
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show("Cannot support the non-picture format document");
                }
            }
            else if (e.Data.GetDataPresent(DataFormats.Bitmap))  //from augmented vedio
            {
                Image picImage = (Image)e.Data.GetData(typeof(System.Drawing.Bitmap));
                try
                {
                    if ((traceBookDoc != null) && (traceBookDoc.DocAddSvgImageEle(picImage) >= 0))
                    {
                        tracePanel.Invalidate();
                        toolBox.EnableButton(1, true);
                        menuItem_View_NextPage.Enabled = true;
                        traceBookDoc.m_bIsDirty = true;
                        MakeThumbnailImage();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
		}

		/// <summary>
		/// Sets the drag feedback. A drag started on the panel for pen 0 is a move that is
		/// forwarded to the panel.
		/// </summary>
		private void tracePanel_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			int indexPen = 0;			
			if (tracePanel.m_bDragFromPanel[indexPen])
			{
				e.Effect = DragDropEffects.Move;
				Point pt = tracePanel.PointToClient(new Point(e.X, e.Y));
				tracePanel.PanelMouseDragMove(pt, indexPen);
			}
			else
			{
                // External drags accept the same three formats that tracePanel_DragDrop handles,
                // and refuse all others.
                if (e.Data.GetDataPresent(DataFormats.Text))
				{
					e.Effect = DragDropEffects.Copy;
					return;
				}
                if (e.Data.GetDataPresent(DataFormats.Bitmap))
                {
                    e.Effect = DragDropEffects.Copy;
                    return;
                }   
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    e.Effect = DragDropEffects.Copy;
                    return;
                }                
				e.Effect = DragDropEffects.None;
			}
		}

		/// <summary>
		/// Runs the polyline timer once: the timer stops itself, finds its pen by comparing against
		/// the four pen timers, and builds that pen's polyline.
		/// </summary>
		private void timerPolyline_Tick(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Timer timer = (System.Windows.Forms.Timer)sender;
			timer.Stop();
			int indexPen = 0;
			for (; indexPen < 4; ++indexPen)
			{
				if (timerPolyline[indexPen].Equals(timer))
				{
					break;
				}
			}

			// The running flag is set while MakePolylineElement runs for this pen, so StopTimer
			// can wait for it to finish.
			bMakePolylineTimerRunning[indexPen] = true;
			MakePolylineElement(indexPen);
			bMakePolylineTimerRunning[indexPen] = false;
		}

        /// <summary>
        /// Builds the pending polyline for a pen through traceBookDoc.
        /// </summary>
        public void MakePolylineElement(int indexPen)
        {
            if (traceBookDoc != null)
            {
                // An empty page is about to get content, so moving to the next page becomes
                // possible.
                if (traceBookDoc.IsCurEmptySvgDocument())
                {
                    toolBox.EnableButton(1, true);
                    menuItem_View_NextPage.Enabled = true;
                }
                // The thumbnail is refreshed only when a polyline was actually created.
                if (traceBookDoc.CreatePolylineElement(indexPen))
                    MakeThumbnailImage();
            }
        }

		/// <summary>
		/// Starts the pen's polyline timer only when that pen is in a polyline drawing state.
		/// </summary>
		public void StartTimer(int indexPen)
		{
			if (traceBookDoc.m_eDocState[indexPen] == TraceBookDoc.OperationState.STATE_POLYLINE ||
				traceBookDoc.m_eDocState[indexPen] == TraceBookDoc.OperationState.STATE_MODEPOLYLINE)
			{
				timerPolyline[indexPen].Start();
			}
		}

		public void StopTimer(int indexPen)
		{
			if (traceBookDoc.m_eDocState[indexPen] == TraceBookDoc.OperationState.STATE_POLYLINE ||
				traceBookDoc.m_eDocState[indexPen] == TraceBookDoc.OperationState.STATE_MODEPOLYLINE)
			{
				// Stops the timer, then waits in 10 ms sleeps while a tick for this pen is still
				// running.
				timerPolyline[indexPen].Stop();

				while (bMakePolylineTimerRunning[indexPen])
				{
					System.Threading.Thread.Sleep(10);
				}
			}
		}

        /// <summary>
        /// Enables Save only when the book or the template library has unsaved changes.
        /// </summary>
        private void menuItem_File_Popup(object sender, System.EventArgs e)
        {
			if (traceBookDoc.m_bIsDirty || traceBookTemple.m_bTempleIsDirty)
			{
				menuItem_Save_File.Enabled = true;
			}
			else
			{
				menuItem_Save_File.Enabled = false;
			}
        }

		private void menuItem_New_File_Click(object sender, System.EventArgs e)
		{
            New();
		}

		private void menuItem_Open_File_Click(object sender, System.EventArgs e)
		{
            Open();
		}

		private void menuItem_Save_File_Click(object sender, System.EventArgs e)
		{
			// The startup tmp.tbk file is deleted before an explicit save.
			if(File.Exists(Application.StartupPath+"\\tmp.tbk")){
				System.IO.File.Delete(Application.StartupPath+"\\tmp.tbk");
			}
			Save();
		}

		private void menuItem_SaveAs_Click(object sender, System.EventArgs e)
		{
			// The title shows the new file name, or the new-file text when the name is empty.
			if ((traceBookDoc != null) && (traceBookDoc.SaveAsDocument() == true))
			{
				this.Text = resource.GetString("book_name") + " --" +
					(traceBookDoc.m_sFileName.Length> 0?
					traceBookDoc.m_sFileName: resource.GetString("book_title_newfile")); 
			}
			// The template library's save-as runs whatever the outcome of the book's save-as.
			if (traceBookTemple != null)
			{
				traceBookTemple.SaveAsDocument();
			}
		}

		private void menuItem_SaveAs_Template_Click(object sender, System.EventArgs e)
		{
            traceBookDoc.SaveAsTemple();
		}

		private void menuItem_SavePageTemple_File_Click(object sender, System.EventArgs e)
		{
			if (traceBookDoc != null)
			{
                traceBookDoc.SaveAsPageTempleDocument();
			}
		}
    #endregion 函数 - 全局  
}
}

/*
 * The side panel of the main window. Collapsed it is a narrow strip with the pin button and one
 * button per tab; a tab button opens it to its full width with the tab's list (templates,
 * pictures, page thumbnails) or the resource explorer, the property sheet and the
 * previous/next page buttons. Items are dragged out as "Tab:<n>" onto the canvas or onto another
 * item of the same list (reorder); selections dragged from the canvas arrive as "Panel:<n>".
 * Every user action is handed to the main window through the callback set for it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace ToolBoxLib
{
	/// <summary>
	/// Tabs are kept in m_tabs in the order they are added. Each tab's position in that list is
	/// also stored in its ListView's Tag, so every list event can report which tab it came from.
	/// </summary>
	public class ToolBox : Control
	{
		public delegate void OnToolBoxClick(int nTabIndex, int nItemIndex);
		public delegate void OnToolBoxTabChanged(int nTabIndex);
		public delegate void OnToolBoxPionezaClick(bool bPioneza);
		public delegate void OnToolBoxSplitterMove(int nWidth);
		public delegate void OnToolBoxExitBtnClick();
		public delegate void OnToolBoxFrameScreenMode();
		public delegate void OnToolBoxItemDragDrop(int nTabIndex, int nDrag, int nDrop);
		/// <summary>
		/// nPanelType is the number after "Panel:". nTabItem is -1 and rect is empty when the drop
		/// misses every item. This class always passes 0 as indexPen.
		/// </summary>
		public delegate void OnToolBoxPanelToTabDrop(int nPanelType, int nTab, int nTabItem, Rectangle rect, Point p, int indexPen);
		public delegate void OnToolBoxPrevBtnClick();
		public delegate void OnToolBoxNextBtnClick();
		public delegate void OnToolBoxOCRSettingClick();
		public delegate void OnToolBoxBrushPen();
		public delegate void OnToolBoxToolBar(int xPos, int yPos);
		public delegate void OnToolBoxCloseButtonClick();
		public delegate void OnToolBoxLVMouseDown();
		public delegate void OnDockChange(bool bDockLeft);
		public delegate void OnItemLabelChanged(int nTabIndex, int nIndex, string label);
		public delegate void OnPropertyChanged();
		public delegate void ToolBoxSetPanelBkgHandle(string fileName);

		/// <summary>
		/// Raised with the image file the user picks as page background.
		/// </summary>
		public event ToolBoxSetPanelBkgHandle ToolBoxSetPanelBkgEvent;

		/// <summary>
		/// Each callback stays null until its Set method is called. Every caller checks for null,
		/// so an action without a callback does nothing.
		/// </summary>
		private OnToolBoxClick m_OnClick;
		private OnToolBoxTabChanged m_OnTabChanged;
		private OnToolBoxPionezaClick m_OnPionezaClick;
		private OnToolBoxSplitterMove m_OnSplitterMove;
		private OnToolBoxExitBtnClick m_OnExitBtnClick;
		private OnToolBoxFrameScreenMode m_OnFrameScreenMode;
		private OnToolBoxItemDragDrop m_OnItemDragDrop;
		private OnToolBoxPanelToTabDrop m_OnPanelToTabDrop;
		private OnToolBoxPrevBtnClick m_OnPrevBtnClick;
		private OnToolBoxNextBtnClick m_OnNextBtnClick;
		private OnToolBoxOCRSettingClick m_OnOCRSettingClick;
		private OnToolBoxBrushPen m_OnBrushPen;
		private OnToolBoxToolBar m_OnToolBar;
		private OnToolBoxCloseButtonClick m_OnCloseButtonClick;
		private OnToolBoxLVMouseDown m_OnLVMouseDown;
		private OnDockChange m_OnDockChange;
		private OnItemLabelChanged m_OnItemLabelChanged;
		private OnPropertyChanged m_OnPropertyChanged;

		/// <summary>
		/// Set when the tool box serves a desktop session; leaving full screen then hides the
		/// main window.
		/// </summary>
		public static bool IsDeskTop = false;

		// 0: 展开, 1: 收起 (only the tab strip shows)
		private int m_nState;
		public bool m_bFullModeFlags;
		public string sFullScreen = "全屏显示";
		private string m_sExitFullScreen = "退出全屏";

		public ToolStripMenuItem toolStripMenuItem_FullScreen;
		public FenmeNo.BBT.Client.UI.ExplorerPanel explorerPanel2;
		public TraceProperty traceProperty1;
		public PictureBox pictureBox_templateTBT;
		public PictureBox pictureBox_picTBT;
		public PictureBox pictureBox_thumbnailTBT;

		// the tab whose content is the resource explorer instead of a list
		private const int TAB_RESOURCE = 3;

		private ArrayList m_tabs = new ArrayList();
		private int m_nSelectedTab = -1;
		/// <summary>
		/// Width of the collapsed strip. It is also the side of the pin button and of each tab
		/// button.
		/// </summary>
		private int m_nStripWidth;
		/// <summary>
		/// Open width, remembered while collapsed. SetSize updates it while the box is open, and so
		/// does dragging the edge.
		/// </summary>
		private int m_nFullWidth;
		private bool m_bDockLeft = true;
		private bool m_bPioneza = false;
		/// <summary>
		/// Index of the item this tool box is dragging, or -1 otherwise. It tells a reorder started
		/// here apart from other data carrying the same text.
		/// </summary>
		private int m_nDragItem = -1;
		/// <summary>
		/// Mouse position in this control's client coordinates when the context menu opened.
		/// </summary>
		private Point m_ptMenu;

		private Panel m_panelStrip;
		private Panel m_panelContent;
		private Panel m_panelEdge;
		private CheckBox m_btnPin;
		private Label m_labelCaption;
		private BookToolBoxPanel m_pagePanel;
		private Splitter m_splitter;
		private ContextMenuStrip m_menu;
		private ToolStripMenuItem m_menuItemOCR;
		private ToolStripMenuItem m_menuItemDock;
		private ToolTip m_toolTip;

		/// <summary>
		/// size: the opened size; nStripWidth: the width of the collapsed strip; menu: the menu
		/// the tool box adds its commands to (a new one when null).
		/// </summary>
		public ToolBox(Size size, int nStripWidth, ContextMenuStrip menu)
		{
			m_nStripWidth = nStripWidth;
			m_nFullWidth = size.Width;
			m_nState = 0;
			m_bFullModeFlags = false;
			this.Size = size;

			pictureBox_templateTBT = new PictureBox();
			pictureBox_picTBT = new PictureBox();
			pictureBox_thumbnailTBT = new PictureBox();
			m_toolTip = new ToolTip();

			// When the caller passes a menu, the tool box's commands are appended after the items
			// it already holds.
			m_menu = (menu != null) ? menu : new ContextMenuStrip();
			m_menu.Opening += new System.ComponentModel.CancelEventHandler(this.Menu_Opening);
			toolStripMenuItem_FullScreen = new ToolStripMenuItem(sFullScreen, null, new EventHandler(this.MenuFullScreen_Click));
			m_menu.Items.Add(toolStripMenuItem_FullScreen);
			m_menu.Items.Add(new ToolStripMenuItem("窗口模式", null, new EventHandler(this.MenuFrameMode_Click)));
			m_menu.Items.Add(new ToolStripMenuItem("工具栏", null, new EventHandler(this.MenuToolBar_Click)));
			m_menu.Items.Add(new ToolStripMenuItem("荧光笔", null, new EventHandler(this.MenuBrushPen_Click)));
			m_menuItemOCR = new ToolStripMenuItem("识别设置", null, new EventHandler(this.MenuOCR_Click));
			m_menu.Items.Add(m_menuItemOCR);
			m_menuItemDock = new ToolStripMenuItem("停靠在右侧", null, new EventHandler(this.MenuDock_Click));
			m_menu.Items.Add(m_menuItemDock);
			m_menu.Items.Add(new ToolStripMenuItem("设置背景图片...", null, new EventHandler(this.MenuBackground_Click)));
			m_menu.Items.Add(new ToolStripSeparator());
			m_menu.Items.Add(new ToolStripMenuItem("退出", null, new EventHandler(this.MenuClose_Click)));

			// content: list or explorer (fill), splitter, property sheet, page buttons, caption
			m_panelContent = new Panel();
			m_panelContent.Dock = DockStyle.Fill;

			explorerPanel2 = new FenmeNo.BBT.Client.UI.ExplorerPanel();
			explorerPanel2.Dock = DockStyle.Fill;
			explorerPanel2.Visible = false;
			m_panelContent.Controls.Add(explorerPanel2);

			m_splitter = new Splitter();
			m_splitter.Dock = DockStyle.Bottom;
			m_panelContent.Controls.Add(m_splitter);

			traceProperty1 = new TraceProperty();
			traceProperty1.Dock = DockStyle.Bottom;
			traceProperty1.Height = 160;
			// Edits in the property sheet are passed on only as a bare notification.
			traceProperty1.propertyGrid1.PropertyValueChanged += new PropertyValueChangedEventHandler(this.PropertyGrid_ValueChanged);
			m_panelContent.Controls.Add(traceProperty1);

			m_pagePanel = new BookToolBoxPanel();
			m_pagePanel.Dock = DockStyle.Bottom;
			// The "<<" button goes to the previous page and ">>" to the next.
			m_pagePanel.m_buttons[(int)BookToolBoxPanel.PanelType.FORWARD_BUTTON].Click += new EventHandler(this.PrevBtn_Click);
			m_pagePanel.m_buttons[(int)BookToolBoxPanel.PanelType.BACK_BUTTON].Click += new EventHandler(this.NextBtn_Click);
			m_panelContent.Controls.Add(m_pagePanel);

			m_labelCaption = new Label();
			m_labelCaption.Dock = DockStyle.Top;
			m_labelCaption.Height = 22;
			m_labelCaption.TextAlign = ContentAlignment.MiddleLeft;
			m_labelCaption.BackColor = SystemColors.ActiveCaption;
			m_labelCaption.ForeColor = SystemColors.ActiveCaptionText;
			m_labelCaption.ContextMenuStrip = m_menu;
			m_panelContent.Controls.Add(m_labelCaption);

			// the inner edge, dragged to change the opened width
			m_panelEdge = new Panel();
			m_panelEdge.Width = 4;
			m_panelEdge.Cursor = Cursors.SizeWE;
			m_panelEdge.BackColor = SystemColors.ControlDark;
			m_panelEdge.MouseMove += new MouseEventHandler(this.Edge_MouseMove);

			m_panelStrip = new Panel();
			m_panelStrip.Width = m_nStripWidth;
			m_panelStrip.BackColor = SystemColors.Control;
			m_panelStrip.ContextMenuStrip = m_menu;
			m_panelStrip.AllowDrop = true;
			m_panelStrip.DragEnter += new DragEventHandler(this.Strip_DragEnter);

			m_btnPin = new CheckBox();
			m_btnPin.Appearance = Appearance.Button;
			m_btnPin.Text = "钉";
			m_btnPin.TextAlign = ContentAlignment.MiddleCenter;
			// The pin fills the first square slot of the strip. LayoutTabButtons places the tabs
			// from the second slot down.
			m_btnPin.SetBounds(1, 1, m_nStripWidth - 2, m_nStripWidth - 2);
			m_btnPin.CheckedChanged += new EventHandler(this.Pin_CheckedChanged);
			m_toolTip.SetToolTip(m_btnPin, "固定");
			m_panelStrip.Controls.Add(m_btnPin);

			// the control added last is docked first: strip outermost, then the edge, then the content
			this.Controls.Add(m_panelContent);
			this.Controls.Add(m_panelEdge);
			this.Controls.Add(m_panelStrip);
			// Neither the strip nor the edge has a Dock value until this call sets one.
			SetLeftOrRight(true);
		}

		#region 回调设置
		public void SetClickDelegate(OnToolBoxClick OnClick) { m_OnClick = OnClick; }
		public void SetTabChangedDelegate(OnToolBoxTabChanged OnTabChanged) { m_OnTabChanged = OnTabChanged; }
		public void SetPionezaClickDelegate(OnToolBoxPionezaClick OnPionezaClick) { m_OnPionezaClick = OnPionezaClick; }
		public void SetSplitterMoveDelegate(OnToolBoxSplitterMove OnSplitterMove) { m_OnSplitterMove = OnSplitterMove; }
		public void SetExitBtnClickDelegate(OnToolBoxExitBtnClick OnExitBtnClick) { m_OnExitBtnClick = OnExitBtnClick; }
		public void SetFrameScreenModeDelegate(OnToolBoxFrameScreenMode OnFrameScreenMode) { m_OnFrameScreenMode = OnFrameScreenMode; }
		public void SetItemDragDropDelegate(OnToolBoxItemDragDrop OnItemDragDrop) { m_OnItemDragDrop = OnItemDragDrop; }
		public void SetPanelToTabDropDelegate(OnToolBoxPanelToTabDrop OnPanelToTabDrop) { m_OnPanelToTabDrop = OnPanelToTabDrop; }
		public void SetPrevBtnClickDelegate(OnToolBoxPrevBtnClick OnPrevBtnClick) { m_OnPrevBtnClick = OnPrevBtnClick; }
		public void SetNextBtnClickDelegate(OnToolBoxNextBtnClick OnNextBtnClick) { m_OnNextBtnClick = OnNextBtnClick; }
		public void SetOcrSettingDelegate(OnToolBoxOCRSettingClick OnOCRSettingClick) { m_OnOCRSettingClick = OnOCRSettingClick; }
		public void SetBrushPenClickDelegate(OnToolBoxBrushPen OnBrushPen) { m_OnBrushPen = OnBrushPen; }
		public void SetToolBarClickDelegate(OnToolBoxToolBar OnToolBar) { m_OnToolBar = OnToolBar; }
		public void SetCloseButtonClickDelegate(OnToolBoxCloseButtonClick OnCloseButtonClick) { m_OnCloseButtonClick = OnCloseButtonClick; }
		public void SetMouseDownDelegate(OnToolBoxLVMouseDown OnLVMouseDown) { m_OnLVMouseDown = OnLVMouseDown; }
		public void SetDockChangeDelegate(OnDockChange OnDockChanged) { m_OnDockChange = OnDockChanged; }
		public void SetItemLabelChangedDelegate(OnItemLabelChanged OnLabelChanged) { m_OnItemLabelChanged = OnLabelChanged; }
		public void SetPropertyValueChanged(OnPropertyChanged OnValueChanged) { m_OnPropertyChanged = OnValueChanged; }
		#endregion

		#region 状态
		/// <summary>
		/// 0 when the tool box is open, 1 when only its strip shows.
		/// </summary>
		public int State
		{
			get { return m_nState; }
		}

		/// <summary>
		/// True while the main window is in full-screen mode.
		/// </summary>
		public bool mMode
		{
			get { return m_bFullModeFlags; }
		}

		public int SelectedTab
		{
			get { return m_nSelectedTab; }
			set
			{
				// An out-of-range index is ignored, so the visible tab, the caption and the
				// highlight stay as they were.
				if (value < 0 || value >= m_tabs.Count)
				{
					return;
				}
				m_nSelectedTab = value;
				for (int i = 0; i < m_tabs.Count; i++)
				{
					ToolBoxTab tab = (ToolBoxTab)m_tabs[i];
					// The resource tab shows the explorer instead of its list, so that list is
					// never made visible.
					tab.ListV.Visible = (i == value) && (i != TAB_RESOURCE);
					tab.button.BackColor = (i == value) ? SystemColors.Highlight : SystemColors.Control;
				}
				explorerPanel2.Visible = (value == TAB_RESOURCE);
				m_labelCaption.Text = ((ToolBoxTab)m_tabs[value]).Caption;
			}
		}

		public void SetFullMode(bool bFullMode)
		{
			m_bFullModeFlags = bFullMode;
			// The menu item offers whichever change of mode applies next.
			toolStripMenuItem_FullScreen.Text = bFullMode ? m_sExitFullScreen : sFullScreen;
		}

		public void SetLeftOrRight(bool bDockLeft)
		{
			m_bDockLeft = bDockLeft;
			// The strip goes on the outer side, and the draggable edge on the side facing the rest
			// of the window.
			m_panelStrip.Dock = bDockLeft ? DockStyle.Left : DockStyle.Right;
			m_panelEdge.Dock = bDockLeft ? DockStyle.Right : DockStyle.Left;
			// The item names the opposite side, the one the user would move to.
			m_menuItemDock.Text = bDockLeft ? "停靠在右侧" : "停靠在左侧";
		}

		public void EnableOCR(bool bEnable)
		{
			m_menuItemOCR.Enabled = bEnable;
		}

		public void EnableButton(int nButton, bool bEnable)
		{
			// An index outside the page buttons array is ignored. 0 is the previous-page button
			// and 1 the next-page button.
			if (nButton >= 0 && nButton < m_pagePanel.m_buttons.Length)
			{
				m_pagePanel.m_buttons[nButton].Enabled = bEnable;
			}
		}

		/// <summary>
		/// Opens the tool box to its full width or folds it to the strip; a pinned tool box stays
		/// open. Docked right, it grows to the left.
		/// </summary>
		public void showToolBox(bool bShow)
		{
			// A pinned tool box refuses only to fold; opening it still works.
			if (!bShow && m_bPioneza)
			{
				return;
			}
			// The box is already in the requested state, so nothing is resized or reordered.
			if (bShow == (m_nState == 0))
			{
				return;
			}
			// Changing Width keeps Left, so a right-docked box moves Left to keep its right edge
			// fixed. For example, with Right at 1000 and an open width of 250, Left becomes 750.
			int nRight = this.Right;
			int nWidth = bShow ? m_nFullWidth : m_nStripWidth;
			m_nState = bShow ? 0 : 1;
			m_panelContent.Visible = bShow;
			m_panelEdge.Visible = bShow;
			this.Width = nWidth;
			if (!m_bDockLeft)
			{
				this.Left = nRight - nWidth;
			}
			if (bShow)
			{
				// Opening brings the box above sibling controls so the content is not hidden.
				this.BringToFront();
			}
		}

		/// <summary>
		/// Takes the new height; the width counts only while the tool box is open.
		/// </summary>
		public void SetSize(Size size)
		{
			if (m_nState == 0)
			{
				m_nFullWidth = size.Width;
			}
			// While collapsed, only the height is applied and the width stays at the strip width.
			// The new width is not remembered for the next opening.
			this.Size = new Size((m_nState == 0) ? size.Width : m_nStripWidth, size.Height);
		}
		#endregion

		#region 页签
		public void AddTab(ToolBoxTab tab, ContextMenu menu)
		{
			// The new tab's index is the count before it is added. That index becomes its
			// ListView's Tag.
			int nTab = m_tabs.Count;
			m_tabs.Add(tab);

			// A button with an image shows only the image; the caption moves to the tooltip.
			if (tab.button.Image != null)
			{
				tab.button.Text = "";
			}
			tab.button.Click += new EventHandler(this.Tab_Click);
			tab.button.AllowDrop = true;
			tab.button.DragEnter += new DragEventHandler(this.TabButton_DragEnter);
			m_toolTip.SetToolTip(tab.button, tab.Caption);
			m_panelStrip.Controls.Add(tab.button);

			ListView lv = tab.ListV;
			lv.Visible = false;
			lv.ContextMenu = menu;
			lv.Tag = nTab;
			lv.MouseDown += new MouseEventHandler(this.List_MouseDown);
			lv.ItemDrag += new ItemDragEventHandler(this.List_ItemDrag);
			lv.DragOver += new DragEventHandler(this.List_DragOver);
			lv.DragDrop += new DragEventHandler(this.List_DragDrop);
			lv.AfterLabelEdit += new LabelEditEventHandler(this.List_AfterLabelEdit);
			m_panelContent.Controls.Add(lv);
			// A Fill-docked control added later must be in front to take the space left by the
			// caption, the property sheet, the splitter and the page buttons.
			lv.BringToFront();		// docked last, so it fills what the others leave
			LayoutTabButtons();
		}

		/// <summary>
		/// Puts the tab buttons in their final places below the pin and shows the first tab if
		/// none is shown yet.
		/// </summary>
		public void EndAllMovement()
		{
			LayoutTabButtons();
			if (m_nSelectedTab < 0 && m_tabs.Count > 0)
			{
				SelectedTab = 0;
			}
		}

		private void LayoutTabButtons()
		{
			// With a strip 32 wide, each button is 30 square and tab i sits at y = (i+1)*32+1. Tab
			// 0 is at 33, just below the pin at 1.
			int nSize = m_nStripWidth - 2;
			for (int i = 0; i < m_tabs.Count; i++)
			{
				((ToolBoxTab)m_tabs[i]).button.SetBounds(1, (i + 1) * (nSize + 2) + 1, nSize, nSize);
			}
		}

		public ToolBoxTab GetTab(int nTab)
		{
			if (nTab < 0 || nTab >= m_tabs.Count)
			{
				return null;
			}
			return (ToolBoxTab)m_tabs[nTab];
		}

		public void SetTabText(int nTab, string text)
		{
			ToolBoxTab tab = GetTab(nTab);
			if (tab == null)
			{
				return;
			}
			// The button text is cleared again when the button has an image; the new caption
			// reaches the user through the tooltip and the title.
			tab.Caption = text;
			if (tab.button.Image != null)
			{
				tab.button.Text = "";
			}
			m_toolTip.SetToolTip(tab.button, tab.Caption);
			if (nTab == m_nSelectedTab)
			{
				m_labelCaption.Text = tab.Caption;
			}
		}

		/// <summary>
		/// A tab button: shows that tab and opens the tool box.
		/// </summary>
		public void Tab_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < m_tabs.Count; i++)
			{
				// The sending button is matched against each tab's button to find its index.
				if (((ToolBoxTab)m_tabs[i]).button == sender)
				{
					SelectedTab = i;
					showToolBox(true);
					if (m_OnTabChanged != null)
					{
						m_OnTabChanged(i);
					}
					return;
				}
			}
		}
		#endregion

		#region 列表项
		/// <summary>
		/// Returns the list only when both the tab index and the item index are valid. Otherwise it
		/// returns null, and every item method below then does nothing.
		/// </summary>
		private ListView GetList(int nTab, int nItem)
		{
			ToolBoxTab tab = GetTab(nTab);
			if (tab == null || nItem < 0 || nItem >= tab.ListV.Items.Count)
			{
				return null;
			}
			return tab.ListV;
		}

		public void AddItem(string caption, int nImgIndex, int nTab)
		{
			ToolBoxTab tab = GetTab(nTab);
			if (tab != null)
			{
				tab.ListV.Items.Add(caption, nImgIndex);
			}
		}

		public void SetItem(int nIndex, string caption, int nImgIndex, int nTab)
		{
			ListView lv = GetList(nTab, nIndex);
			if (lv != null)
			{
				lv.Items[nIndex].Text = caption;
				lv.Items[nIndex].ImageIndex = nImgIndex;
			}
		}

		public void RemoveItem(int nTab, int nIndex)
		{
			ListView lv = GetList(nTab, nIndex);
			if (lv != null)
			{
				lv.Items.RemoveAt(nIndex);
			}
		}

		public string GetTabItemText(int nTab, int nIndex)
		{
			ListView lv = GetList(nTab, nIndex);
			// Returns "" when the tab or the item does not exist.
			return (lv != null) ? lv.Items[nIndex].Text : "";
		}

		public void SetTabItemText(int nTab, int nIndex, string text)
		{
			ListView lv = GetList(nTab, nIndex);
			if (lv != null)
			{
				lv.Items[nIndex].Text = text;
			}
		}

		public void SetTabItemImage(int nTab, int nIndex, int nImgIndex)
		{
			ListView lv = GetList(nTab, nIndex);
			if (lv != null)
			{
				lv.Items[nIndex].ImageIndex = nImgIndex;
			}
		}

		public void SelectTabItem(int nTab, int nIndex)
		{
			ListView lv = GetList(nTab, nIndex);
			if (lv != null)
			{
				// Clears any other selection first, so only this item ends up selected.
				lv.SelectedItems.Clear();
				lv.Items[nIndex].Selected = true;
				lv.Items[nIndex].Focused = true;
				lv.EnsureVisible(nIndex);
			}
		}

		public void EnsureVisible(int nTab, int nIndex)
		{
			ListView lv = GetList(nTab, nIndex);
			if (lv != null)
			{
				lv.EnsureVisible(nIndex);
			}
		}
		#endregion

		#region 列表事件
		private void List_MouseDown(object sender, MouseEventArgs e)
		{
			ListView lv = (ListView)sender;
			if (m_OnLVMouseDown != null)
			{
				// Raised for every press, including one on empty space. The click callback follows
				// only when an item is under the mouse.
				m_OnLVMouseDown();
			}
			ListViewItem item = lv.GetItemAt(e.X, e.Y);
			if (item != null && m_OnClick != null)
			{
				m_OnClick((int)lv.Tag, item.Index);
			}
		}

		private void List_ItemDrag(object sender, ItemDragEventArgs e)
		{
			ListView lv = (ListView)sender;
			// DoDragDrop blocks until the drag ends, so m_nDragItem is valid during the DragOver
			// and DragDrop of this drag and is reset right after.
			m_nDragItem = ((ListViewItem)e.Item).Index;
			// The data is the text "Tab:" plus the source tab's index, for example "Tab:2".
			lv.DoDragDrop("Tab:" + ((int)lv.Tag).ToString(), DragDropEffects.Copy | DragDropEffects.Move);
			m_nDragItem = -1;
		}

		private static string GetDragText(DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.Text))
			{
				return e.Data.GetData(DataFormats.Text).ToString();
			}
			return "";
		}

		private void List_DragOver(object sender, DragEventArgs e)
		{
			int nTab = (int)((ListView)sender).Tag;
			string str = GetDragText(e);
			// A reorder is accepted only in the list the drag started from and only while this
			// tool box is running the drag.
			if (str == "Tab:" + nTab.ToString() && m_nDragItem >= 0)
			{
				e.Effect = DragDropEffects.Move;
			}
			else if (str.StartsWith("Panel:") && nTab <= (int)PanelIndex.TAB_THUMBNAIL)
			{
				// Selections from the canvas are accepted on tabs 0 to 2. The thumbnail tab takes
				// them as a move and the others as a copy.
				e.Effect = (nTab == (int)PanelIndex.TAB_THUMBNAIL) ? DragDropEffects.Move : DragDropEffects.Copy;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		private void List_DragDrop(object sender, DragEventArgs e)
		{
			ListView lv = (ListView)sender;
			int nTab = (int)lv.Tag;
			string str = GetDragText(e);
			// DragEventArgs gives screen coordinates, so they are converted before the hit test.
			Point pt = lv.PointToClient(new Point(e.X, e.Y));
			ListViewItem item = lv.GetItemAt(pt.X, pt.Y);

			if (str == "Tab:" + nTab.ToString() && m_nDragItem >= 0)
			{
				// A drop below the last item targets the last index. With 5 items, dragging item 1
				// onto empty space gives nDrop 4. Dropping an item on itself, or into an empty
				// list (nDrop -1), raises nothing.
				int nDrop = (item != null) ? item.Index : lv.Items.Count - 1;
				if (nDrop >= 0 && nDrop != m_nDragItem && m_OnItemDragDrop != null)
				{
					m_OnItemDragDrop(nTab, m_nDragItem, nDrop);
				}
			}
			else if (str.StartsWith("Panel:") && nTab <= (int)PanelIndex.TAB_THUMBNAIL)
			{
				// a page thumbnail can only take a selection dropped right onto it
				if (nTab == (int)PanelIndex.TAB_THUMBNAIL && item == null)
				{
					return;
				}
				// int.Parse throws FormatException when the text after "Panel:" is not an integer.
				int nPanelType = int.Parse(str.Substring("Panel:".Length));
				if (m_OnPanelToTabDrop != null)
				{
					m_OnPanelToTabDrop(nPanelType, nTab, (item != null) ? item.Index : -1,
						(item != null) ? item.Bounds : Rectangle.Empty, pt, 0);
				}
			}
		}

		private void List_AfterLabelEdit(object sender, LabelEditEventArgs e)
		{
			// Label is null when the edit was cancelled, and then no callback is made.
			if (e.Label != null && m_OnItemLabelChanged != null)
			{
				m_OnItemLabelChanged((int)((ListView)sender).Tag, e.Item, e.Label);
			}
		}

		// a drag from the canvas opens the tool box, and resting on a tab button shows that tab
		private void Strip_DragEnter(object sender, DragEventArgs e)
		{
			showToolBox(true);
		}

		private void TabButton_DragEnter(object sender, DragEventArgs e)
		{
			for (int i = 0; i < m_tabs.Count; i++)
			{
				if (((ToolBoxTab)m_tabs[i]).button == sender)
				{
					// There is no break, but each tab has its own button, so at most one index
					// matches.
					SelectedTab = i;
				}
			}
			showToolBox(true);
		}
		#endregion

		#region 其它控件事件
		private void Pin_CheckedChanged(object sender, EventArgs e)
		{
			m_bPioneza = m_btnPin.Checked;
			if (m_bPioneza)
			{
				// Pinning opens the tool box. Unpinning leaves it open until something calls
				// showToolBox(false).
				showToolBox(true);
			}
			if (m_OnPionezaClick != null)
			{
				m_OnPionezaClick(m_bPioneza);
			}
		}

		private void Edge_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left || this.Parent == null)
			{
				return;
			}
			Point pt = this.Parent.PointToClient(Control.MousePosition);
			// The width is measured from the fixed side: from Left to the mouse when docked left,
			// and from the mouse to Right when docked right.
			int nWidth = m_bDockLeft ? pt.X - this.Left : this.Right - pt.X;
			// Widths under four strip widths are ignored. With a 32 strip, anything under 128
			// leaves the box unchanged.
			if (nWidth < m_nStripWidth * 4)
			{
				return;
			}
			int nRight = this.Right;
			m_nFullWidth = nWidth;
			this.Width = nWidth;
			if (!m_bDockLeft)
			{
				this.Left = nRight - nWidth;
			}
			if (m_OnSplitterMove != null)
			{
				m_OnSplitterMove(nWidth);
			}
		}

		private void PrevBtn_Click(object sender, EventArgs e)
		{
			if (m_OnPrevBtnClick != null)
			{
				m_OnPrevBtnClick();
			}
		}

		private void NextBtn_Click(object sender, EventArgs e)
		{
			if (m_OnNextBtnClick != null)
			{
				m_OnNextBtnClick();
			}
		}

		private void PropertyGrid_ValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			if (m_OnPropertyChanged != null)
			{
				m_OnPropertyChanged();
			}
		}

		private void Menu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The position is stored on opening, so the toolbar command reports where the menu was
			// opened rather than where the item was clicked.
			m_ptMenu = this.PointToClient(Control.MousePosition);
		}

		private void MenuFullScreen_Click(object sender, EventArgs e)
		{
			// The same callback serves both entering and leaving full screen. The item text set by
			// SetFullMode shows which one applies.
			if (m_OnExitBtnClick != null)
			{
				m_OnExitBtnClick();
			}
		}

		private void MenuFrameMode_Click(object sender, EventArgs e)
		{
			if (m_OnFrameScreenMode != null)
			{
				m_OnFrameScreenMode();
			}
		}

		private void MenuToolBar_Click(object sender, EventArgs e)
		{
			if (m_OnToolBar != null)
			{
				m_OnToolBar(m_ptMenu.X, m_ptMenu.Y);
			}
		}

		private void MenuBrushPen_Click(object sender, EventArgs e)
		{
			if (m_OnBrushPen != null)
			{
				m_OnBrushPen();
			}
		}

		private void MenuOCR_Click(object sender, EventArgs e)
		{
			if (m_OnOCRSettingClick != null)
			{
				m_OnOCRSettingClick();
			}
		}

		private void MenuDock_Click(object sender, EventArgs e)
		{
			if (m_OnDockChange != null)
			{
				// The callback receives the opposite side. The tool box moves only when
				// SetLeftOrRight is then called.
				m_OnDockChange(!m_bDockLeft);
			}
		}

		private void MenuBackground_Click(object sender, EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "Image Files (*.jpg;*.jpeg;*.gif;*.bmp;*.png;*.wmf;*.emf)|*.jpg;*.jpeg;*.gif;*.bmp;*.png;*.wmf;*.emf";
			dlg.CheckFileExists = true;
			// The event is raised only when a file was chosen with OK and a handler is attached.
			if (dlg.ShowDialog() == DialogResult.OK && ToolBoxSetPanelBkgEvent != null)
			{
				ToolBoxSetPanelBkgEvent(dlg.FileName);
			}
			dlg.Dispose();
		}

		private void MenuClose_Click(object sender, EventArgs e)
		{
			if (m_OnCloseButtonClick != null)
			{
				m_OnCloseButtonClick();
			}
		}
		#endregion
	}
}

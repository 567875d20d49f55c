/*
 * The strip at the foot of the tool box with the previous-page and next-page buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ToolBoxLib
{
	public class BookToolBoxPanel : Panel
	{
		/// <summary>
		/// Index of a page button, as passed to ToolBox.EnableButton.
		/// </summary>
		public enum PanelType
		{
			FORWARD_BUTTON = 0,		// 上一页
			BACK_BUTTON = 1,		// 下一页
		}

		public Button[] m_buttons = new Button[2];

		public BookToolBoxPanel()
		{
			m_buttons[(int)PanelType.FORWARD_BUTTON] = new Button();
			m_buttons[(int)PanelType.FORWARD_BUTTON].Text = "<<";
			m_buttons[(int)PanelType.BACK_BUTTON] = new Button();
			m_buttons[(int)PanelType.BACK_BUTTON].Text = ">>";
			for (int i = 0; i < 2; i++)
			{
				m_buttons[i].FlatStyle = FlatStyle.Flat;
				m_buttons[i].Enabled = false;
				this.Controls.Add(m_buttons[i]);
			}
			this.Height = 28;
			LayoutButtons();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			LayoutButtons();
		}

		private void LayoutButtons()
		{
			int w = ClientSize.Width / 2;
			m_buttons[0].SetBounds(0, 0, w, ClientSize.Height);
			m_buttons[1].SetBounds(w, 0, ClientSize.Width - w, ClientSize.Height);
		}
	}
}

/*
 * One tab of the tool box: the button that selects it and the list that shows its items (page
 * thumbnails, templates or pictures) with the images of the owner's image list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ToolBoxLib
{
	public class ToolBoxTab
	{
		public Button button;
		public ListView ListV;
		public int ImgIndex;
		private ImageList m_imgList;
		private string m_strCaption;

		public ToolBoxTab()
		{
			button = new Button();
			button.FlatStyle = FlatStyle.Flat;
			button.ImageAlign = ContentAlignment.MiddleCenter;

			ListV = new ListView();
			ListV.View = View.LargeIcon;
			ListV.MultiSelect = false;
			ListV.HideSelection = false;
			ListV.LabelEdit = true;
			ListV.AllowDrop = true;
			ListV.Dock = DockStyle.Fill;

			ImgIndex = -1;
			m_strCaption = "";
		}

		/// <summary>
		/// The images the list items point at by ImageIndex.
		/// </summary>
		public ImageList ImgList
		{
			get { return m_imgList; }
			set
			{
				m_imgList = value;
				ListV.LargeImageList = value;
			}
		}

		/// <summary>
		/// Shown as the button's tooltip and the tool box header; a button without an image shows
		/// the caption's first character.
		/// </summary>
		public string Caption
		{
			get { return m_strCaption; }
			set
			{
				m_strCaption = (value == null) ? "" : value;
				button.Text = (button.Image == null && m_strCaption.Length > 0) ? m_strCaption.Substring(0, 1) : "";
			}
		}
	}
}

/*
 * Handles the root svg element, turning its width and height into one scale factor for fitting the
 * drawing to the primary screen. FinishEleAttr parses the size, falls back to 1024 by 768 when a
 * dimension parses as 0, and stores a shared ratio in m_nXRatio and m_nYRatio.
 * SvgTriangle.FinishEleAttr reads those ratios through the document root, but only when m_bConvert
 * is set. Finish clears that flag, sets the size to the screen size and resets both ratios to 1.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.CodeDom;
using System.Drawing.Drawing2D;

namespace SVGLib
{
	/// <summary>
	/// XML文档中svg元素的类
	/// </summary>
	public class SvgRoot : SvgElement
	{
		public float m_nWidth;
		public float m_nHeight;
		public float m_nXRatio;
		public float m_nYRatio;
		public bool m_bConvert;

		[Description("Standard XML namespace."), Category("Svg")]
		public string XmlNs
		{
			get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSvg_XmlNs); }
			set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSvg_XmlNs, value); }
		}

		[Description("Standard XML version."), Category("Svg")]
		public string Version
		{
			get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSvg_Version); }
			set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSvg_Version, value); }
		}

		[Browsable(false), Description("The width of the svg area."), Category("(Specific)")]
		public string Width
		{
			get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Width); }
			set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Width, value); }
		}

		[Browsable(false), Description("The height of the svg area."), Category("(Specific)")]
		public string Height
		{
			get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Height); }
			set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Height, value); }
		}

		public override void FinishEleAttr()
		{
			base.FinishEleAttr();
			m_nWidth = SvgDoc.ParseFloat(Width, localFormatProvider);
			m_nHeight = SvgDoc.ParseFloat(Height, localFormatProvider);
			if (m_nWidth == 0)
				m_nWidth = 1024;
			if (m_nHeight == 0)
				m_nHeight = 768;

			// The X ratio uses the screen width minus 8 when the screen is narrower than the
			// drawing, plus 8 otherwise.
			m_nYRatio = (float)Screen.PrimaryScreen.Bounds.Height / m_nHeight;
			if (Screen.PrimaryScreen.Bounds.Width < m_nWidth)
			{
				m_nXRatio = (float)(Screen.PrimaryScreen.Bounds.Width - 8) / m_nWidth;
			}
			else
			{
				m_nXRatio = (float)(Screen.PrimaryScreen.Bounds.Width + 8)/ m_nWidth;
			}
			// Both ratios end up equal, so scaling keeps the aspect ratio. If both are below 1 the
			// larger is kept, otherwise the smaller. For a 1920x1080 screen and a 1024x768
			// drawing: Y = 1080/768 = 1.406, X = 1928/1024 = 1.883, so both become 1.406.
			if (m_nXRatio < 1 && m_nYRatio < 1)
			{
				if (m_nXRatio < m_nYRatio)
					m_nXRatio = m_nYRatio;
				else
					m_nYRatio = m_nXRatio;
			}
			else
			{
				if (m_nXRatio > m_nYRatio)
					m_nXRatio = m_nYRatio;
				else
					m_nYRatio = m_nXRatio;
			}
		}

		public void Finish()
		{
			m_bConvert = false;
			Width = Screen.PrimaryScreen.Bounds.Width.ToString();
			Height = Screen.PrimaryScreen.Bounds.Height.ToString();
			m_nXRatio = 1;
			m_nYRatio = 1;
		}


		internal SvgRoot(SvgDoc doc) : base(doc)
		{
			m_strElementName = "svg";
			m_ElementType = SvgElement.SvgElementType.typeSvg;

			// Width and height are registered with empty values, so FinishEleAttr parses them as
			// empty strings unless the document supplies them.
			initLink();
			AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Width, "");
			AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Height, "");
			AddAttr(SvgAttribute.SvgAttributeType.attrPageShowScreenShade, "");
			AddAttr(SvgAttribute.SvgAttributeType.attrPageShowSpotLight, "");
		}
	}
}

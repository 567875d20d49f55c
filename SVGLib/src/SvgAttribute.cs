/*
 * Describes one attribute of an SVG element and turns its value into XML text. The constructor
 * maps each SvgAttributeType to its XML name and group through Set. Set also fills the list of
 * enum texts when it receives any, which makes the attribute an enum. A caller then stores a value
 * in Value, and GetXML formats it by data type, escapes it and wraps it as a name="value" pair.
 * Color2String writes colours for GetXML and String2Color reads those texts back, so a translucent
 * colour written as #AARRGGBB parses to the same ARGB value.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;

namespace SVGLib
{
    /// <summary>
    /// One typed attribute of an SvgElement: its kind, XML name, data type and value.
    /// Enum values are kept as indexes into AttributeEnumValues, colours as Color; GetXML writes
    /// the attribute back with the same text SvgElement.SetAttributeValue(string, string) reads.
    /// </summary>
    public class SvgAttribute
    {
        /// <summary>
        /// Each attribute type gets exactly one group in the constructor.
        /// </summary>
        public enum SvgAttributeGroup
        {
            attrgroupCore = 0,
            attrgroupSvg = 1,
            attrgroupSpecific = 2,
            attrgroupPaint = 3,
            attrgroupFont = 4,
            attrgroupStyle = 5,
            attrgroupXLink = 6,
            attrgroupProperty = 7,
            attrgroupPage = 8,
            attrgroupQuestion = 9
        }

        /// <summary>
        /// Each member has its own case in the constructor's switch, which gives it an XML name and
        /// a group. A new member needs a case there as well, or its name stays null.
        /// </summary>
        public enum SvgAttributeType
        {
            attrCore_Id = 0,
            attrSvg_XmlNs,
            attrSvg_Version,
            attrSpecific_Transform,
            attrSpecific_Lock,
            attrSpecific_X,
            attrSpecific_Y,
            attrSpecific_Width,
            attrSpecific_Height,
            attrSpecific_CX,
            attrSpecific_CY,
            attrSpecific_R,
            attrSpecific_RX,
            attrSpecific_RY,
            attrSpecific_X1,
            attrSpecific_Y1,
            attrSpecific_X2,
            attrSpecific_Y2,
            attrSpecific_Points,
            attrSpecific_PathData,
            attrSpecific_PathLength,
            attrArcStartAngle,
            attrArcSweepAngle,
            attrTrapeziaType,
            attrLine_StartArrow,
            attrLine_EndArrow,
            attrPaint_Fill,
            attrPaint_FillOpacity,
            attrPaint_Stroke,
            attrPaint_StrokeWidth,
            attrPaint_StrokeOpacity,
            attrPaint_Opacity,
            attrPaint_LineStyle,
            attrPaint_LineMode,
            attrPaint_PenDashStyle,
            attrPaint_PenStartCap,
            attrPaint_PenEndCap,
            attrFont_Family,
            attrFont_Size,
            attrFont_Style,
            attrFont_Weight,
            attrFont_Underline,
            attrFont_Strikeout,
            attrStyle_Class,
            attrXLink_HRef,
            attrXLink_Target,
            attrXLink_Voice,
            attrXLink_Voice_StartTime,
            attrXLink_Voice_StopTime,
            attrProperty_OrderOfShow,
            attrProperty_SpecialShowMode,
            attrPageShowScreenShade,
            attrPageShowSpotLight,
            attrQuestion_time,
            attrQuestion_answer,
            attrQuestion_ratio
        }

        /// <summary>
        /// datatypeString is the default. Set switches to datatypeEnum when it receives texts. The
        /// constructor sets datatypeColor for fill and stroke, and datatypeHRef for xlink:href,
        /// after calling Set.
        /// </summary>
        public enum SvgAttributeDataType
        {
            datatypeString,
            datatypeHRef,
            datatypeEnum,
            datatypeColor
        }

        // Value enums: each value is the index of its XML text in AttributeEnumValues.
        public enum SvgPenDashStyle { solid, dash, dot, dashdot, dashdotdot }

        /// <summary>
        /// The order matches the cap texts the constructor gives startcap and endcap, so a value's
        /// number indexes its text; roundAnchor (6) writes "roundAnchor".
        /// </summary>
        public enum SvgPenLineCap { flat, square, round, triangle, noAnchor, squareAnchor, roundAnchor, diamondAnchor, arrowAnchor, anchorMask }

        public enum SvgLineStyle { solid, dot, arrow }

        /// <summary>
        /// Index 0 maps to the empty text, so attribute_not_set is never written by GetXML; normal
        /// (1) writes "normal".
        /// </summary>
        public enum SvgLineArrowType { attribute_not_set, normal }

        /// <summary>
        /// Its single text is empty, so GetXML never writes a linemode attribute.
        /// </summary>
        public enum SvgLineMode { attribute_not_set }

        /// <summary>
        /// attribute_not_set (0) maps to the empty text and is left out of the XML; the other
        /// members match the trapeziatype texts in order.
        /// </summary>
        public enum SvgTrapeziaType
        {
            attribute_not_set, left, equilateral, parallelogram, right_angled_triangle_left, right_angled_triangle_right
        }

        /// <summary>
        /// FontUnknown (2) is written as "unknown", and FontWeightUnknown likewise.
        /// </summary>
        public enum SvgFontStyle { normal, italic, FontUnknown }

        public enum SvgFontWeight { normal, bold, FontWeightUnknown }

        public enum SvgFontUnderline { none, underline }

        public enum SvgFontStrikeout { none, strikeout }

        private SvgAttributeType m_type;
        private SvgAttributeGroup m_group;
        private SvgAttributeDataType m_dataType = SvgAttributeDataType.datatypeString;
        private string m_strName;
        /// <summary>
        /// Null means unset and makes GetXML return "". An enum attribute holds something
        /// Convert.ToInt32 accepts; a colour attribute holds a Color or any object whose ToString
        /// is the text.
        /// </summary>
        private object m_objValue;
        /// <summary>
        /// Stays empty unless Set receives texts. AttributeEnumValues returns this same list rather
        /// than a copy, so changes made through it reach GetXML.
        /// </summary>
        private ArrayList m_enumValues = new ArrayList();

        /// <summary>
        /// Name, group and data type are fixed once, here, from the type. Value starts null, so a
        /// new attribute writes nothing until a value is set.
        /// </summary>
        public SvgAttribute(SvgAttributeType type)
        {
            m_type = type;
            switch (type)
            {
                case SvgAttributeType.attrCore_Id: Set("id", SvgAttributeGroup.attrgroupCore); break;
                case SvgAttributeType.attrSvg_XmlNs: Set("xmlns", SvgAttributeGroup.attrgroupSvg); break;
                case SvgAttributeType.attrSvg_Version: Set("version", SvgAttributeGroup.attrgroupSvg); break;
                case SvgAttributeType.attrSpecific_Transform: Set("transform", SvgAttributeGroup.attrgroupSpecific); break;
                case SvgAttributeType.attrSpecific_Lock: Set("lock", SvgAttributeGroup.attrgroupSpecific); break;
                case SvgAttributeType.attrSpecific_X: Set("x", SvgAttributeGroup.attrgroupSpecific); break;
                case SvgAttributeType.attrSpecific_Y: Set("y", SvgAttributeGroup.attrgroupSpecific); break;
                case SvgAttributeType.attrSpecific_Width: Set("width", SvgAttributeGroup.attrgroupSpecific); break;
                case SvgAttributeType.attrSpecific_Height: Set("height", SvgAttributeGroup.attrgroupSpecific); break;
                case SvgAttributeType.attrSpecific_CX: Set("cx", SvgAttributeGroup.attrgroupSpecific); break;
                case SvgAttributeType.attrSpecific_CY: Set("cy", SvgAttributeGroup.attrgroupSpecific); break;
                case SvgAttributeType.attrSpecific_R: Set("r", SvgAttributeGroup.attrgroupSpecific); break;
                case SvgAttributeType.attrSpecific_RX: Set("rx", SvgAttributeGroup.attrgroupSpecific); break;
                case SvgAttributeType.attrSpecific_RY: Set("ry", SvgAttributeGroup.attrgroupSpecific); break;
                case SvgAttributeType.attrSpecific_X1: Set("x1", SvgAttributeGroup.attrgroupSpecific); break;
                case SvgAttributeType.attrSpecific_Y1: Set("y1", SvgAttributeGroup.attrgroupSpecific); break;
                case SvgAttributeType.attrSpecific_X2: Set("x2", SvgAttributeGroup.attrgroupSpecific); break;
                case SvgAttributeType.attrSpecific_Y2: Set("y2", SvgAttributeGroup.attrgroupSpecific); break;
                case SvgAttributeType.attrSpecific_Points: Set("points", SvgAttributeGroup.attrgroupSpecific); break;
                case SvgAttributeType.attrSpecific_PathData: Set("d", SvgAttributeGroup.attrgroupSpecific); break;
                case SvgAttributeType.attrSpecific_PathLength: Set("pathLength", SvgAttributeGroup.attrgroupSpecific); break;
                case SvgAttributeType.attrArcStartAngle: Set("startangle", SvgAttributeGroup.attrgroupSpecific); break;
                case SvgAttributeType.attrArcSweepAngle: Set("sweepangle", SvgAttributeGroup.attrgroupSpecific); break;
                case SvgAttributeType.attrTrapeziaType:
                    // The empty first text pairs with attribute_not_set, so index 0 produces no
                    // attribute in GetXML.
                    Set("trapeziatype", SvgAttributeGroup.attrgroupSpecific, "", "left", "equilateral", "parallelogram", "right_angled_triangle_left", "right_angled_triangle_right"); break;
                case SvgAttributeType.attrLine_StartArrow: Set("startarrow", SvgAttributeGroup.attrgroupSpecific, "", "normal"); break;
                case SvgAttributeType.attrLine_EndArrow: Set("endarrow", SvgAttributeGroup.attrgroupSpecific, "", "normal"); break;
                // The colour type is assigned after Set, because Set changes the data type only
                // when it receives enum texts.
                case SvgAttributeType.attrPaint_Fill: Set("fill", SvgAttributeGroup.attrgroupPaint); m_dataType = SvgAttributeDataType.datatypeColor; break;
                case SvgAttributeType.attrPaint_FillOpacity: Set("fill-opacity", SvgAttributeGroup.attrgroupPaint); break;
                case SvgAttributeType.attrPaint_Stroke: Set("stroke", SvgAttributeGroup.attrgroupPaint); m_dataType = SvgAttributeDataType.datatypeColor; break;
                case SvgAttributeType.attrPaint_StrokeWidth: Set("stroke-width", SvgAttributeGroup.attrgroupPaint); break;
                case SvgAttributeType.attrPaint_StrokeOpacity: Set("stroke-opacity", SvgAttributeGroup.attrgroupPaint); break;
                case SvgAttributeType.attrPaint_Opacity: Set("opacity", SvgAttributeGroup.attrgroupPaint); break;
                case SvgAttributeType.attrPaint_LineStyle: Set("linestyle", SvgAttributeGroup.attrgroupPaint, "solid", "dot", "arrow"); break;
                case SvgAttributeType.attrPaint_LineMode: Set("linemode", SvgAttributeGroup.attrgroupPaint, ""); break;
                case SvgAttributeType.attrPaint_PenDashStyle:
                    Set("dashstyle", SvgAttributeGroup.attrgroupPaint, "solid", "dash", "dot", "dashdot", "dashdotdot"); break;
                case SvgAttributeType.attrPaint_PenStartCap:
                case SvgAttributeType.attrPaint_PenEndCap:
                    // Both cap types share one list of ten texts; only the XML name depends on
                    // which type was asked for.
                    Set(type == SvgAttributeType.attrPaint_PenStartCap ? "startcap" : "endcap", SvgAttributeGroup.attrgroupPaint,
                        "flat", "square", "round", "triangle", "noAnchor", "squareAnchor", "roundAnchor", "diamondAnchor", "arrowAnchor", "anchorMask"); break;
                case SvgAttributeType.attrFont_Family: Set("font-family", SvgAttributeGroup.attrgroupFont); break;
                case SvgAttributeType.attrFont_Size: Set("font-size", SvgAttributeGroup.attrgroupFont); break;
                case SvgAttributeType.attrFont_Style: Set("font-style", SvgAttributeGroup.attrgroupFont, "normal", "italic", "unknown"); break;
                case SvgAttributeType.attrFont_Weight: Set("font-weight", SvgAttributeGroup.attrgroupFont, "normal", "bold", "unknown"); break;
                case SvgAttributeType.attrFont_Underline: Set("underline", SvgAttributeGroup.attrgroupFont, "none", "underline"); break;
                case SvgAttributeType.attrFont_Strikeout: Set("strikeout", SvgAttributeGroup.attrgroupFont, "none", "strikeout"); break;
                case SvgAttributeType.attrStyle_Class: Set("class", SvgAttributeGroup.attrgroupStyle); break;
                case SvgAttributeType.attrXLink_HRef: Set("xlink:href", SvgAttributeGroup.attrgroupXLink); m_dataType = SvgAttributeDataType.datatypeHRef; break;
                case SvgAttributeType.attrXLink_Target: Set("xlink:target", SvgAttributeGroup.attrgroupXLink); break;
                case SvgAttributeType.attrXLink_Voice: Set("xlink:voice", SvgAttributeGroup.attrgroupXLink); break;
                case SvgAttributeType.attrXLink_Voice_StartTime: Set("xlink:voicestart", SvgAttributeGroup.attrgroupXLink); break;
                case SvgAttributeType.attrXLink_Voice_StopTime: Set("xlink:voicestop", SvgAttributeGroup.attrgroupXLink); break;
                case SvgAttributeType.attrProperty_OrderOfShow: Set("orderofshow", SvgAttributeGroup.attrgroupProperty); break;
                case SvgAttributeType.attrProperty_SpecialShowMode: Set("specialshowmode", SvgAttributeGroup.attrgroupProperty); break;
                case SvgAttributeType.attrPageShowScreenShade: Set("screenshade", SvgAttributeGroup.attrgroupPage); break;
                case SvgAttributeType.attrPageShowSpotLight: Set("spotlight", SvgAttributeGroup.attrgroupPage); break;
                case SvgAttributeType.attrQuestion_time: Set("question-time", SvgAttributeGroup.attrgroupQuestion); break;
                case SvgAttributeType.attrQuestion_answer: Set("question-answer", SvgAttributeGroup.attrgroupQuestion); break;
                case SvgAttributeType.attrQuestion_ratio: Set("question-ratio", SvgAttributeGroup.attrgroupQuestion); break;
            }
        }

        /// <summary>
        /// Through params, a call with no texts passes an empty array, and only a non-empty list
        /// makes the attribute an enum. Each constructor path calls this once, so the texts are
        /// added to the list a single time.
        /// </summary>
        private void Set(string strName, SvgAttributeGroup group, params string[] enumValues)
        {
            m_strName = strName;
            m_group = group;
            if (enumValues.Length > 0)
            {
                m_dataType = SvgAttributeDataType.datatypeEnum;
                m_enumValues.AddRange(enumValues);
            }
        }

        public SvgAttributeType AttributeType
        {
            get { return m_type; }
        }

        public SvgAttributeGroup AttributeGroup
        {
            get { return m_group; }
        }

        public SvgAttributeDataType AttributeDataType
        {
            get { return m_dataType; }
        }

        public string Name
        {
            get { return m_strName; }
        }

        /// <summary>
        /// There is no type check here; the stored object must be a kind that GetXML can handle for
        /// the attribute's data type.
        /// </summary>
        public object Value
        {
            get { return m_objValue; }
            set { m_objValue = value; }
        }

        /// <summary>
        /// XML texts of an enum attribute; the index of a text is the enum value.
        /// </summary>
        public IList AttributeEnumValues
        {
            get { return m_enumValues; }
        }

        /// <summary>
        /// " name=\"value\"", or "" when the value is unset. The characters SvgElement maps back on
        /// reading (all names but xlink:href) are written as U+00F0 to U+00F4.
        /// </summary>
        public string GetXML()
        {
            if (m_objValue == null)
            {
                return "";
            }
            string strValue;
            switch (m_dataType)
            {
                case SvgAttributeDataType.datatypeEnum:
                    // This accepts a boxed enum or an integer. A dashstyle value of
                    // SvgPenDashStyle.dashdot gives 3 and so the text "dashdot".
                    int nIndex = Convert.ToInt32(m_objValue);
                    // An out-of-range index or an empty text returns "", so the attribute is left
                    // out of the element rather than written empty.
                    if (nIndex < 0 || nIndex >= m_enumValues.Count || (string)m_enumValues[nIndex] == "")
                    {
                        return "";
                    }
                    strValue = (string)m_enumValues[nIndex];
                    break;
                case SvgAttributeDataType.datatypeColor:
                    // A Color goes through Color2String; any other object is written with
                    // ToString.
                    strValue = (m_objValue is Color) ? Color2String((Color)m_objValue) : m_objValue.ToString();
                    break;
                default:
                    strValue = m_objValue.ToString();
                    break;
            }
            // Only xlink:href keeps plain characters, which are entity-escaped below. Every other
            // name gets the single-character substitutes; for example, each space in font-family
            // "Times New Roman" becomes U+00F4.
            if (!m_strName.StartsWith("xlink:href"))
            {
                strValue = strValue.Replace('<', '\u00F0').Replace('>', '\u00F1').Replace('&', '\u00F2').Replace('\n', '\u00F3').Replace(' ', '\u00F4');
            }
            else
            {
                // & is replaced before <, so the & inside a freshly written &lt; is not escaped a
                // second time; > is left unchanged.
                strValue = strValue.Replace("&", "&amp;").Replace("<", "&lt;");
            }
            // Quotes are escaped last, for every name, so a value cannot end the attribute early.
            // The leading space lets several outputs be appended straight after the element name.
            return " " + m_strName + "=\"" + strValue.Replace("\"", "&quot;") + "\"";
        }

        /// <summary>
        /// Colour text as GetXML writes it: "" for Transparent, a known colour by name, otherwise
        /// #RRGGBB, or #AARRGGBB when not opaque.
        /// </summary>
        private static string Color2String(Color color)
        {
            // Transparent gives empty text, so a transparent fill is written as fill="" rather
            // than left out.
            if (color == Color.Transparent)
            {
                return "";
            }
            // A colour made from a name keeps that name; Color.Red writes "Red".
            if (color.IsNamedColor)
            {
                return color.Name;
            }
            // An opaque colour drops the alpha: FromArgb(255, 16, 32, 48) writes #102030.
            if (color.A == 255)
            {
                return string.Format("#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
            }
            // ToArgb is signed and X8 writes its two's-complement bits, so alpha 128 with pure red
            // gives #80FF0000.
            return string.Format("#{0:X8}", color.ToArgb());
        }

        /// <summary>
        /// Parse colour text: a name, #RGB, #RRGGBB or #AARRGGBB; text it can't read gives Black.
        /// </summary>
        public Color String2Color(string strColor)
        {
            // Trimming first lets padded text still pass the length test below.
            strColor = strColor.Trim();
            try
            {
                // Only a nine-character text is read here as #AARRGGBB, parsed as one hex number
                // whose high bits fill the sign. For example, #80FF0000 gives alpha 128 and pure
                // red, matching what Color2String writes.
                if (strColor.StartsWith("#") && strColor.Length == 9)
                {
                    return Color.FromArgb(int.Parse(strColor.Substring(1), NumberStyles.HexNumber));
                }
                // Other texts, such as names, #RGB and #RRGGBB, go to ColorTranslator.FromHtml.
                return ColorTranslator.FromHtml(strColor);
            }
            catch
            {
                // A parse failure in either branch falls back to Black instead of throwing.
                return Color.Black;
            }
        }
    }
}

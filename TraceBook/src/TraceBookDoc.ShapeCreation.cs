/*
 * Adds one new shape element to the document's SVG tree for a given point and drawing mode, and
 * returns that element's internal id. A single switch on the operation state picks a factory call
 * on m_svg and fills the new element's string attributes from the point plus fixed default sizes.
 * It then applies stroke colour, fill and width from per-pen arrays indexed by indexPen, calls
 * FinishEleAttr, and records the point in m_nInitXPos/m_nInitYPos. The ruler and triangle tools
 * ignore the point and use fixed positions instead. The result is -1 when there is no parent
 * element, when a checked factory call yields null, or when no case sets an id.
 */
using System;
using System.Drawing;
using SVGLib;

namespace TraceBook
{
	public partial class TraceBookDoc
	{
        /// <summary>
        /// Returns the id from getInternalId of the element just built, or -1. indexPen must be a
        /// valid index into m_colorStroke, m_widthStroke and m_colorFill, and into
        /// m_eDocPolygonSides for polygons; otherwise the array access throws before FinishEleAttr
        /// runs.
        /// </summary>
        public int DocAddSvgEle(Point pt, OperationState eState,int indexPen)
		{
			// With no parent element there is nothing to attach a new node to, so the method exits
			// before it touches the dirty flag or the SVG tree.
			if( m_parentSvgEle == null )
				return -1;

			// Stays -1 unless a case reaches its getInternalId call. The outer default branch and
			// the polygon side counts that build nothing leave it at -1.
			int iInernalId = -1;
			// Set before the switch, so the document counts as modified on every path past the
			// parent check, including those that return -1 later.
			m_bIsDirty = true;
			// Shared by the four line cases and, for X1/Y1, the protractor case. Each case
			// reassigns all the values it uses before reading them.
			SvgLine svgEle;
			float X1,Y1,X2,Y2;
            switch( eState )
            {
                // Plain line. No LineStyle is assigned here, so the element keeps whatever style
                // AddLine gives it, while the dot, arrow and brush cases set one explicitly.
                case OperationState.STATE_LINE:

				svgEle = m_svg.AddLine(m_parentSvgEle);
				if( svgEle == null )
					return -1;
				 
				// Example: pt (100, 50) gives X1=100, Y1=50, X2=120, Y2=70. The result is a short
				// diagonal stub that moves toward larger x and larger y from the point.
				X1 = (float)pt.X;
				Y1 = (float)pt.Y;
                X2 = X1 + 20;
                Y2 = Y1 + 20;
					
				// Coordinates are stored as strings with two decimals ("f2") through
				// MainForm.localFormatProvider, so 100 is written with two zero decimals. That
				// provider decides the decimal separator.
				svgEle.X1 = X1.ToString("f2", MainForm.localFormatProvider);
				svgEle.Y1 = Y1.ToString("f2", MainForm.localFormatProvider);
				svgEle.X2 = X2.ToString("f2", MainForm.localFormatProvider);
				svgEle.Y2 = Y2.ToString("f2", MainForm.localFormatProvider);
                // Pen attributes come from parallel per-pen arrays. indexPen selects the same slot
                // in each, so stroke colour and width always belong to one pen.
                svgEle.Stroke = m_colorStroke[indexPen];
                svgEle.StrokeWidth = m_widthStroke[indexPen].ToString(MainForm.localFormatProvider);
				// Called only after every attribute above has been assigned, the same order the
				// other cases follow.
				svgEle.FinishEleAttr();
                // The unformatted start point is kept as floats next to the string attributes.
                svgEle.m_nInitXPos = X1;
                svgEle.m_nInitYPos = Y1;

				iInernalId = svgEle.getInternalId();
                break;
            // Geometry and pen handling are identical to the plain line. Only LineStyle differs,
            // set to dot here.
            case OperationState.STATE_DOT_LINE:

                svgEle = m_svg.AddLine(m_parentSvgEle);
                if (svgEle == null)
                    return -1;

                X1 = (float)pt.X;
                Y1 = (float)pt.Y;
                X2 = X1 + 20;
                Y2 = Y1 + 20;

                svgEle.X1 = X1.ToString("f2", MainForm.localFormatProvider);
                svgEle.Y1 = Y1.ToString("f2", MainForm.localFormatProvider);
                svgEle.X2 = X2.ToString("f2", MainForm.localFormatProvider);
                svgEle.Y2 = Y2.ToString("f2", MainForm.localFormatProvider);

                svgEle.Stroke = m_colorStroke[indexPen];
                svgEle.StrokeWidth = m_widthStroke[indexPen].ToString(MainForm.localFormatProvider);
                // The style is assigned before FinishEleAttr, like the other attributes.
                svgEle.LineStyle = SvgAttribute.SvgLineStyle.dot;
                svgEle.FinishEleAttr();
                svgEle.m_nInitXPos = X1;
                svgEle.m_nInitYPos = Y1;

                iInernalId = svgEle.getInternalId();
				break;
            // Same 20-by-20 diagonal stub as the plain line, with LineStyle set to arrow.
            case OperationState.STATE_ARROW_LINE:
                svgEle = m_svg.AddLine(m_parentSvgEle);
                if (svgEle == null)
                    return -1;

                X1 = (float)pt.X;
                Y1 = (float)pt.Y;
                X2 = X1 + 20;
                Y2 = Y1 + 20;

                svgEle.X1 = X1.ToString("f2", MainForm.localFormatProvider);
                svgEle.Y1 = Y1.ToString("f2", MainForm.localFormatProvider);
                svgEle.X2 = X2.ToString("f2", MainForm.localFormatProvider);
                svgEle.Y2 = Y2.ToString("f2", MainForm.localFormatProvider);

                svgEle.Stroke = m_colorStroke[indexPen];
                svgEle.StrokeWidth = m_widthStroke[indexPen].ToString(MainForm.localFormatProvider);
                svgEle.LineStyle = SvgAttribute.SvgLineStyle.arrow;
                svgEle.FinishEleAttr();
                svgEle.m_nInitXPos = X1;
                svgEle.m_nInitYPos = Y1;

                iInernalId = svgEle.getInternalId();
                break;
            // Same stub again, with LineStyle set explicitly to solid.
            case OperationState.STATE_BRUSH_LINE:
                svgEle = m_svg.AddLine(m_parentSvgEle);
                if (svgEle == null)
                    return -1;

                X1 = (float)pt.X;
                Y1 = (float)pt.Y;
                X2 = X1 + 20;
                Y2 = Y1 + 20;

                svgEle.X1 = X1.ToString("f2", MainForm.localFormatProvider);
                svgEle.Y1 = Y1.ToString("f2", MainForm.localFormatProvider);
                svgEle.X2 = X2.ToString("f2", MainForm.localFormatProvider);
                svgEle.Y2 = Y2.ToString("f2", MainForm.localFormatProvider);

                svgEle.Stroke = m_colorStroke[indexPen];
                svgEle.StrokeWidth = m_widthStroke[indexPen].ToString(MainForm.localFormatProvider);
                svgEle.LineStyle = SvgAttribute.SvgLineStyle.solid;
                svgEle.FinishEleAttr();
                svgEle.m_nInitXPos = X1;
                svgEle.m_nInitYPos = Y1;

                iInernalId = svgEle.getInternalId();
                break;
            // The image stamp delegates to DocAddSvgImageEle with the main form's stamp path and
            // the point's integer coordinates. This case does not assign iInernalId.
            case OperationState.StATE_IMAGE:
                {
                    DocAddSvgImageEle(m_mainForm.m_sStampPath, pt.X, pt.Y);
                    break;
                }
			// Rectangle: the point becomes X/Y, with a width of 20 and a height of 15. For pt
			// (100, 50) it spans x 100 to 120 and y 50 to 65. Unlike lines, shapes from here on
			// also take a fill colour from m_colorFill.
			case OperationState.STATE_RECT:
				{
					SvgRect svgRect = m_svg.AddRect(m_parentSvgEle);
					if(svgRect == null)
						return -1;
					
					float fX = (float)pt.X;
					float fY = (float)pt.Y;
					float fWidth = 20;
					float fHeight = 15;

					svgRect.X = fX.ToString("f2",MainForm.localFormatProvider);
					svgRect.Y = fY.ToString("f2",MainForm.localFormatProvider);
					// Height is assigned before Width here, while the trapezia cases below assign
					// them in the same order. Either way, both are set before FinishEleAttr.
					svgRect.Height = fHeight.ToString("f2",MainForm.localFormatProvider);
					svgRect.Width = fWidth.ToString("f2",MainForm.localFormatProvider);
                    svgRect.Stroke = m_colorStroke[indexPen];
                    svgRect.Fill = m_colorFill[indexPen];
                    svgRect.StrokeWidth = m_widthStroke[indexPen].ToString(MainForm.localFormatProvider);
					svgRect.FinishEleAttr();
                    svgRect.m_nInitXPos = fX;
                    svgRect.m_nInitYPos = fY;

					iInernalId = svgRect.getInternalId();
				}
				break;
            // The four SvgTrapezia cases share the same 20-by-15 box at the point and the same pen
            // attributes. They differ only in Type: attribute_not_set here, then equilateral,
            // parallelogram and right_angled_triangle_right. A change to the default box has to be
            // repeated in all four.
            case OperationState.STATE_TRAPEZIA:

                SvgTrapezia svgTrap = m_svg.AddTrapezia(m_parentSvgEle);
                if (svgTrap == null)
                    return -1;

                float X = (float)pt.X;
                float Y = (float)pt.Y;
                float Width = 20;
                float Height = 15;

                // Type is the only field that distinguishes this case from the three that follow.
                svgTrap.Type = SvgAttribute.SvgTrapeziaType.attribute_not_set;
                svgTrap.X = X.ToString("f2", MainForm.localFormatProvider);
                svgTrap.Y = Y.ToString("f2", MainForm.localFormatProvider);
                svgTrap.Height = Height.ToString("f2", MainForm.localFormatProvider);
                svgTrap.Width = Width.ToString("f2", MainForm.localFormatProvider);
                svgTrap.Stroke = m_colorStroke[indexPen];
                svgTrap.Fill = m_colorFill[indexPen];
                svgTrap.StrokeWidth = m_widthStroke[indexPen].ToString(MainForm.localFormatProvider);
                svgTrap.FinishEleAttr();
                svgTrap.m_nInitXPos = X;
                svgTrap.m_nInitYPos = Y;

                iInernalId = svgTrap.getInternalId();
                break;
            // Equilateral variant, using the same box and pen setup as the plain trapezium.
            case OperationState.STATE_TRAPEZIA_EQUILATERAL:
                SvgTrapezia svgTrap_Equi = m_svg.AddTrapezia(m_parentSvgEle);
                if (svgTrap_Equi == null)
                    return -1;

                float X_Equi = (float)pt.X;
                float Y_Equi = (float)pt.Y;
                float Width_Equi = 20;
                float Height_Equi = 15;

                svgTrap_Equi.Type = SvgAttribute.SvgTrapeziaType.equilateral;
                svgTrap_Equi.X = X_Equi.ToString("f2", MainForm.localFormatProvider);
                svgTrap_Equi.Y = Y_Equi.ToString("f2", MainForm.localFormatProvider);
                svgTrap_Equi.Height = Height_Equi.ToString("f2", MainForm.localFormatProvider);
                svgTrap_Equi.Width = Width_Equi.ToString("f2", MainForm.localFormatProvider);
                svgTrap_Equi.Stroke = m_colorStroke[indexPen];
                svgTrap_Equi.Fill = m_colorFill[indexPen];
                svgTrap_Equi.StrokeWidth = m_widthStroke[indexPen].ToString(MainForm.localFormatProvider);
                svgTrap_Equi.FinishEleAttr();
                svgTrap_Equi.m_nInitXPos = X_Equi;
                svgTrap_Equi.m_nInitYPos = Y_Equi;

                iInernalId = svgTrap_Equi.getInternalId();
                break;
            // Parallelogram variant of SvgTrapezia. The geometry inputs are unchanged, and only
            // Type differs.
            case OperationState.STATE_PARALLELOGRAM:
                SvgTrapezia svgParallelogram = m_svg.AddTrapezia(m_parentSvgEle);
                if (svgParallelogram == null)
                    return -1;

                float X_Parall = (float)pt.X;
                float Y_Parall = (float)pt.Y;
                float Width_Parall = 20;
                float Height_Parall = 15;

                svgParallelogram.Type = SvgAttribute.SvgTrapeziaType.parallelogram;
                svgParallelogram.X = X_Parall.ToString("f2", MainForm.localFormatProvider);
                svgParallelogram.Y = Y_Parall.ToString("f2", MainForm.localFormatProvider);
                svgParallelogram.Height = Height_Parall.ToString("f2", MainForm.localFormatProvider);
                svgParallelogram.Width = Width_Parall.ToString("f2", MainForm.localFormatProvider);
                svgParallelogram.Stroke = m_colorStroke[indexPen];
                svgParallelogram.Fill = m_colorFill[indexPen];
                svgParallelogram.StrokeWidth = m_widthStroke[indexPen].ToString(MainForm.localFormatProvider);
                svgParallelogram.FinishEleAttr();
                svgParallelogram.m_nInitXPos = X_Parall;
                svgParallelogram.m_nInitYPos = Y_Parall;

                iInernalId = svgParallelogram.getInternalId();

                break;
            // Right-angled triangle, also built as an SvgTrapezia, with Type
            // right_angled_triangle_right.
            case OperationState.STATE_RIGHT_ANGLED_TRIANGLE:
                SvgTrapezia svgRightTrig = m_svg.AddTrapezia(m_parentSvgEle);
                if (svgRightTrig == null)
                    return -1;

                float X_Right = (float)pt.X;
                float Y_Right = (float)pt.Y;
                float Width_Right = 20;
                float Height_Right = 15;

                svgRightTrig.Type = SvgAttribute.SvgTrapeziaType.right_angled_triangle_right;
                svgRightTrig.X = X_Right.ToString("f2", MainForm.localFormatProvider);
                svgRightTrig.Y = Y_Right.ToString("f2", MainForm.localFormatProvider);
                svgRightTrig.Height = Height_Right.ToString("f2", MainForm.localFormatProvider);
                svgRightTrig.Width = Width_Right.ToString("f2", MainForm.localFormatProvider);
                svgRightTrig.Stroke = m_colorStroke[indexPen];
                svgRightTrig.Fill = m_colorFill[indexPen];
                svgRightTrig.StrokeWidth = m_widthStroke[indexPen].ToString(MainForm.localFormatProvider);
                svgRightTrig.FinishEleAttr();
                svgRightTrig.m_nInitXPos = X_Right;
                svgRightTrig.m_nInitYPos = Y_Right;

                iInernalId = svgRightTrig.getInternalId();

                break;
            // Circle: the point is the centre and the radius is 10. For pt (100, 50) it covers x
            // 90 to 110 and y 40 to 60, whereas the rectangle treats the point as its X/Y instead.
            case OperationState.STATE_CIRCLE:
				{
					SvgCircle svgCircle = m_svg.AddCircle(m_parentSvgEle);
					if(svgCircle == null)
						return -1;
					
					float cx = (float)pt.X;
					float cy = (float)pt.Y;
					float r = 10;
					
					svgCircle.CX = cx.ToString("f2",MainForm.localFormatProvider);
					svgCircle.CY = cy.ToString("f2",MainForm.localFormatProvider);
					svgCircle.R = r.ToString("f2",MainForm.localFormatProvider);
                    svgCircle.Stroke = m_colorStroke[indexPen];
                    svgCircle.Fill = m_colorFill[indexPen];
                    svgCircle.StrokeWidth = m_widthStroke[indexPen].ToString(MainForm.localFormatProvider);
					svgCircle.FinishEleAttr();
                    svgCircle.m_nInitXPos = cx;
                    svgCircle.m_nInitYPos = cy;

					iInernalId = svgCircle.getInternalId();
				}
				break;
			// Ellipse centred on the point, with Width 20 and Height 15 stored alongside CX/CY.
			case OperationState.STATE_ELLIPSE:
				{
					SvgEllipse svgEllipse = m_svg.AddEllipse(m_parentSvgEle);
					if(svgEllipse == null)
						return -1;
					
					float cx = (float)pt.X;
					float cy = (float)pt.Y;
					float width = 20;
					float height = 15;
					
					svgEllipse.CX = cx.ToString("f2",MainForm.localFormatProvider);
					svgEllipse.CY = cy.ToString("f2",MainForm.localFormatProvider);
					svgEllipse.RX = svgEllipse.CX;
					svgEllipse.RY = svgEllipse.CY;
					svgEllipse.Width = width.ToString("f2",MainForm.localFormatProvider);
					svgEllipse.Height = height.ToString("f2",MainForm.localFormatProvider);
                    svgEllipse.Stroke = m_colorStroke[indexPen];
                    svgEllipse.Fill = m_colorFill[indexPen];
                    svgEllipse.StrokeWidth = m_widthStroke[indexPen].ToString(MainForm.localFormatProvider);
					svgEllipse.FinishEleAttr();
                    svgEllipse.m_nInitXPos = cx;
                    svgEllipse.m_nInitYPos = cy;

					iInernalId = svgEllipse.getInternalId();
				}
				break;
			// Polygon: the vertex list is built as a string of "x,y" pairs separated by spaces,
			// with each vertex offset from the point. The number of vertices comes from
			// m_eDocPolygonSides[indexPen], so each pen can carry its own side count.
			case OperationState.STATE_POLYGON:
				{
					SvgPolygon svgPolygon = m_svg.AddPolygon(m_parentSvgEle);
					if(svgPolygon == null)
						return -1;
					
					// left/bottom are only the point's x and y. The offsets below add to both, so
					// every vertex lies at or beyond the point in each axis.
					float left = (float)pt.X;
					float bottom = (float)pt.Y;
					// Starts empty. Each vertex appends its pair plus a trailing space, and Trim
					// later removes the last space.
					string buf = "";
                    switch (m_eDocPolygonSides[indexPen])
                    {
                        // POLYGON_SIZE_0 sets no points, pen attributes or id. AddPolygon has
                        // already run by this point, and iInernalId stays -1.
                        case _eDocPolygonSides.POLYGON_SIZE_0:
                            break;
                        // Three vertices at offsets (10,0), (20,20) and (0,20). For pt (100, 50)
                        // Points becomes 110,50 120,70 100,70, each number written with two
                        // decimals, giving one vertex at the top centre and a base along y+20.
                        case _eDocPolygonSides.POLYGON_SIZE_3:
                            float fLeft3 = left + 10;
                            float fBottom3 = bottom;
                            buf = buf+ fLeft3.ToString("f2",MainForm.localFormatProvider) +","
                                + fBottom3.ToString("f2",MainForm.localFormatProvider)+" ";
								
                            fLeft3 = left + 20;
                            fBottom3 = bottom + 20;
                            buf = buf+ fLeft3.ToString("f2",MainForm.localFormatProvider) +","
                                + fBottom3.ToString("f2",MainForm.localFormatProvider)+" ";

                            fLeft3 = left;
                            fBottom3 = bottom + 20;
                            buf = buf + fLeft3.ToString("f2", MainForm.localFormatProvider) + ","
                                + fBottom3.ToString("f2", MainForm.localFormatProvider) + " ";

                            // Removes the trailing space left by the last append, so the pairs are
                            // separated by single spaces with nothing at either end.
                            buf = buf.Trim();
                            svgPolygon.Points = buf;

                            svgPolygon.Stroke = m_colorStroke[indexPen];
                            svgPolygon.Fill = m_colorFill[indexPen];
                            svgPolygon.StrokeWidth = m_widthStroke[indexPen].ToString(MainForm.localFormatProvider);
                            svgPolygon.FinishEleAttr();
                            svgPolygon.m_nInitXPos = left;
                            svgPolygon.m_nInitYPos = bottom;
                            // Only the side counts 3 to 6 reach getInternalId, because each of
                            // those cases finishes the element itself.
                            iInernalId = svgPolygon.getInternalId();
                            break;
                        // Four vertices at the midpoints of the sides of a 20-by-20 box, (10,0),
                        // (20,10), (10,20) and (0,10), producing a diamond. For pt (100, 50) that
                        // is 110,50 120,60 110,70 100,60.
                        case _eDocPolygonSides.POLYGON_SIZE_4:
                            float fLeft4 = left + 10;
                            float fBottom4 = bottom;
                            buf = buf+ fLeft4.ToString("f2",MainForm.localFormatProvider) +","
                                + fBottom4.ToString("f2",MainForm.localFormatProvider)+" ";
								
                            fLeft4 = left + 20;
                            fBottom4 = bottom + 10;
                            buf = buf+ fLeft4.ToString("f2",MainForm.localFormatProvider) +","
                                + fBottom4.ToString("f2",MainForm.localFormatProvider)+" ";

                            fLeft4 = left + 10;
                            fBottom4 = bottom + 20;
                            buf = buf + fLeft4.ToString("f2", MainForm.localFormatProvider) + ","
                                + fBottom4.ToString("f2", MainForm.localFormatProvider) + " ";

                            fLeft4 = left;
                            fBottom4 = bottom + 10;
                            buf = buf + fLeft4.ToString("f2", MainForm.localFormatProvider) + ","
                                + fBottom4.ToString("f2", MainForm.localFormatProvider) + " ";

                            buf = buf.Trim();
                            svgPolygon.Points = buf;

                            svgPolygon.Stroke = m_colorStroke[indexPen];
                            svgPolygon.Fill = m_colorFill[indexPen];
                            svgPolygon.StrokeWidth = m_widthStroke[indexPen].ToString(MainForm.localFormatProvider);
                            svgPolygon.FinishEleAttr();
                            svgPolygon.m_nInitXPos = left;
                            svgPolygon.m_nInitYPos = bottom;
                            iInernalId = svgPolygon.getInternalId();
                            break;
                        // Five vertices at offsets (10,0), (20,7.27), (16.18,19.02), (3.81,19.02)
                        // and (0,7.27). Starting at the top centre, they run clockwise when y
                        // grows downward.
                        case _eDocPolygonSides.POLYGON_SIZE_5:
                            float fLeft5 = left + 10;
                            float fBottom5 = bottom;
                            buf = buf + fLeft5.ToString("f2", MainForm.localFormatProvider) + ","
                                + fBottom5.ToString("f2", MainForm.localFormatProvider) + " ";

                            fLeft5 = left + 20;
                            fBottom5 = bottom + 7.27f;
                            buf = buf + fLeft5.ToString("f2", MainForm.localFormatProvider) + ","
                                + fBottom5.ToString("f2", MainForm.localFormatProvider) + " ";

                            fLeft5 = left + 16.18f;
                            fBottom5 = bottom + 19.02f;
                            buf = buf + fLeft5.ToString("f2", MainForm.localFormatProvider) + ","
                                + fBottom5.ToString("f2", MainForm.localFormatProvider) + " ";

                            fLeft5 = left + 3.81f;
                            fBottom5 = bottom + 19.02f;
                            buf = buf + fLeft5.ToString("f2", MainForm.localFormatProvider) + ","
                                + fBottom5.ToString("f2", MainForm.localFormatProvider) + " ";

                            fLeft5 = left;
                            fBottom5 = bottom + 7.27f;
                            buf = buf + fLeft5.ToString("f2", MainForm.localFormatProvider) + ","
                                + fBottom5.ToString("f2", MainForm.localFormatProvider) + " ";

                            buf = buf.Trim();
                            svgPolygon.Points = buf;

                            svgPolygon.Stroke = m_colorStroke[indexPen];
                            svgPolygon.Fill = m_colorFill[indexPen];
                            svgPolygon.StrokeWidth = m_widthStroke[indexPen].ToString(MainForm.localFormatProvider);
                            svgPolygon.FinishEleAttr();
                            svgPolygon.m_nInitXPos = left;
                            svgPolygon.m_nInitYPos = bottom;
                            iInernalId = svgPolygon.getInternalId();
                            break;
                        // Six vertices in a box 17.2 wide and 20 high: (8.6,0), (17.2,5),
                        // (17.2,15), (8.6,20), (0,15) and (0,5). They also start at the top centre
                        // and run clockwise when y grows downward.
                        case _eDocPolygonSides.POLYGON_SIZE_6:
                            float fLeft6 = left + 8.6f;
                            float fBottom6 = bottom;
                            buf = buf + fLeft6.ToString("f2", MainForm.localFormatProvider) + ","
                                + fBottom6.ToString("f2", MainForm.localFormatProvider) + " ";

                            fLeft6 = left + 17.2f;
                            fBottom6 = bottom + 5;
                            buf = buf + fLeft6.ToString("f2", MainForm.localFormatProvider) + ","
                                + fBottom6.ToString("f2", MainForm.localFormatProvider) + " ";

                            fLeft6 = left + 17.2f;
                            fBottom6 = bottom + 15;
                            buf = buf + fLeft6.ToString("f2", MainForm.localFormatProvider) + ","
                                + fBottom6.ToString("f2", MainForm.localFormatProvider) + " ";

                            fLeft6 = left + 8.6f;
                            fBottom6 = bottom + 20;
                            buf = buf + fLeft6.ToString("f2", MainForm.localFormatProvider) + ","
                                + fBottom6.ToString("f2", MainForm.localFormatProvider) + " ";

                            fLeft6 = left;
                            fBottom6 = bottom + 15;
                            buf = buf + fLeft6.ToString("f2", MainForm.localFormatProvider) + ","
                                + fBottom6.ToString("f2", MainForm.localFormatProvider) + " ";

                            fLeft6 = left;
                            fBottom6 = bottom + 5;
                            buf = buf + fLeft6.ToString("f2", MainForm.localFormatProvider) + ","
                                + fBottom6.ToString("f2", MainForm.localFormatProvider) + " ";

                            buf = buf.Trim();
                            svgPolygon.Points = buf;

                            svgPolygon.Stroke = m_colorStroke[indexPen];
                            svgPolygon.Fill = m_colorFill[indexPen];
                            svgPolygon.StrokeWidth = m_widthStroke[indexPen].ToString(MainForm.localFormatProvider);
                            svgPolygon.FinishEleAttr();
                            svgPolygon.m_nInitXPos = left;
                            svgPolygon.m_nInitYPos = bottom;
                            iInernalId = svgPolygon.getInternalId();
                            break;
                        // Any other side count behaves like POLYGON_SIZE_0: nothing is set and the
                        // id stays -1.
                        default:
                            break;
                    }
				}
				break;
            // The ruler ignores both the point and the pen arrays. Its rotation centre is fixed at
            // (500, 400), the same as CX/CY, with angle 0 and a 400-by-40 size.
            case OperationState.STATE_RULER:
				{
					SvgRuler svgRuler = m_svg.AddRuler(m_parentSvgEle);
				
					svgRuler.m_nRotateAngle = 0;
					svgRuler.m_nXRotateCenter = 500;
					svgRuler.m_nYRotateCenter = 400;
					svgRuler.m_bTranslated = false;
                    // Called right after the rotation fields are set, before the size and position
                    // values below.
                    svgRuler.SetTransformData();
					svgRuler.Width = 400;
					svgRuler.Height =40;
					svgRuler.CX = 500;
                    svgRuler.CY = 400;
                    
                    // X1..X2 run from -200 to 200, a span of 400 that matches Width and sits
                    // symmetrically around the centre. These are numeric assignments, not f2
                    // strings.
                    svgRuler.X1 = -200;
                    svgRuler.Y1 = 0;
                    svgRuler.X2 = 200;
                    svgRuler.Y2 = 0;
					
                    // The ruler and the triangle tool both set this flag.
                    svgRuler.m_bIsTool2 = true;

					svgRuler.FinishEleAttr();

					iInernalId = svgRuler.getInternalId();
                }
                break;
            // The triangle tool repeats the ruler's fixed setup: the same rotation centre, angle,
            // CX/CY and X1..Y2. The only change is a 400-by-400 box.
            case OperationState.STATE_TRIANGLE:
				{
					SvgTriangle svgTriangle = m_svg.AddTriangle(m_parentSvgEle);
				
					svgTriangle.m_nRotateAngle = 0;
					svgTriangle.m_nXRotateCenter = 500;
					svgTriangle.m_nYRotateCenter = 400;
					svgTriangle.m_bTranslated = false;
                    svgTriangle.SetTransformData();
					svgTriangle.Width = 400;
					svgTriangle.Height = 400;
					svgTriangle.CX = 500;
					svgTriangle.CY = 400;
					
                    svgTriangle.X1 = -200;
                    svgTriangle.Y1 = 0;
                    svgTriangle.X2 = 200;
                    svgTriangle.Y2 = 0;
					
                    svgTriangle.m_bIsTool2 = true;

					svgTriangle.FinishEleAttr();

					iInernalId = svgTriangle.getInternalId();
				}
				break;
            // The protractor is created through the generic AddElement by type name under
            // m_parentBackSvgEle. It is then unlinked and added to m_parentSvgEle, so it ends up
            // under the same parent as the other shapes. The cast relies on AddElement returning
            // that type for this name.
            case OperationState.STATA_MATHTOOLS_PROTRACTOR:
                {
                    Svg_MathTools_Protractor svgProtractor = (Svg_MathTools_Protractor)m_svg.AddElement(m_parentBackSvgEle, "Svg_MathTools_Protractor");
                    svgProtractor.unlinkElement();
                    m_svg.AddElement(m_parentSvgEle, svgProtractor);
                    if (svgProtractor == null)
                        return -1;

                    // Points holds two corners: the point itself and the point offset by 400 in
                    // each axis. For pt (100, 50) that is 100,50 500,450, each number written with
                    // two decimals.
                    X1 = (float)pt.X;
                    Y1 = (float)pt.Y;
                    string buf = "";

                    float fLeft = X1;
                    float fBottom = Y1;
                    buf = buf + fLeft.ToString("f2", MainForm.localFormatProvider) + ","
                        + fBottom.ToString("f2", MainForm.localFormatProvider) + " ";

                    fLeft = X1 + 400;
                    fBottom = Y1 + 400;
                    buf = buf + fLeft.ToString("f2", MainForm.localFormatProvider) + ","
                        + fBottom.ToString("f2", MainForm.localFormatProvider) + " ";

                    // Trim removes the trailing space after the second pair, as in the polygon
                    // cases.
                    buf = buf.Trim();
                    svgProtractor.Points = buf;

                    // Unlike the ruler and triangle tools, the protractor takes its stroke, fill
                    // and width from the selected pen.
                    svgProtractor.Stroke = m_colorStroke[indexPen];
                    svgProtractor.Fill = m_colorFill[indexPen];
                    svgProtractor.StrokeWidth = m_widthStroke[indexPen].ToString(MainForm.localFormatProvider);
                    svgProtractor.FinishEleAttr();
                    svgProtractor.m_nInitXPos = X1;
                    svgProtractor.m_nInitYPos = Y1;

                    iInernalId = svgProtractor.getInternalId();
                }
                break;
            default:
				break;
			}
			// The id of the element built in the matched case, or -1 when no case assigned one.
			return iInernalId;
		}
	}
}

/*
 * Models an SVG circle whose center and radius live as string attributes (CX, CY, R) and are
 * mirrored in float fields for drawing and editing. FinishEleAttr parses the strings after
 * attributes are set. DrawShape moves the Graphics origin to the circle center, so radius-based
 * bounding and handle rectangles are local to that center. SvgStretch and SvgStretch0 compute new
 * sizes from the 0-suffixed baseline fields. SvgEnd then commits: it copies current values into
 * the baselines and writes the attribute strings back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
namespace SVGLib
{
	public class SvgCircle : SvgBasicShape
	{
		[Category("(Specific)")]
		[Description("The x-axis coordinate of the center of the circle.")]
		[Browsable(false)]
		public string CX
		{
			get{return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_CX);}
			set{SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_CX, value);}
		}

		[Category("(Specific)")]
		[Description("The y-axis coordinate of the center of the circle.")]
		[Browsable(false)]
		public string CY
		{
			get{return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_CY);}
			set{SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_CY, value);}
		}

		[Description("The radius of the circle.")]
		[Category("(Specific)")]
		[Browsable(false)]
		public string R
		{
			get{return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_R);}
			set{SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_R, value);}
		}

		/// <summary>
		/// Working values parsed from CX, CY and R; edits change these first.
		/// </summary>
		public float nCx;
		public float nCy;
		public float nR;
		/// <summary>
		/// Baseline values from the last commit, which the stretch methods measure against.
		/// </summary>
		public float nCx0;
		public float nCy0;
		public float nR0;

		public SvgCircle(SvgDoc doc):base(doc)
		{
			Init();
		}
		public SvgCircle(SvgDoc doc,string sCX,string sCY,string sRadius):base(doc)
		{
			Init();
			CX = sCX;
			CY = sCY;
			R = sRadius;
			// Empty strings are skipped, so those values keep the zeros set by Init.
			if (CX.Length>0) nCx = SvgDoc.ParseFloat(CX, SvgElement.localFormatProvider);
			if (CY.Length>0) nCy = SvgDoc.ParseFloat(CY, SvgElement.localFormatProvider);
			if (R.Length>0) nR = SvgDoc.ParseFloat(R, SvgElement.localFormatProvider);
			nCx0 = nCx;
			nCy0 = nCy;
			nR0 = nR;

		}


		private void Init()
		{
			m_strElementName = "circle";
			m_strElementFriendName = "圆";
			m_ElementType = SvgElementType.typeCircle;
			nCx = 0;
			nCy = 0;
			nR = 0;
			nCx0 = 0;
			nCy0 = 0;
			nR0 = 0;

			m_nInitXPos = 0;
			m_nInitYPos = 0;

			// The three attributes are registered empty, so the Length checks treat them as unset
			// until assigned.
			initLink();

			//add attributes
			AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_CX,"");
			AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_CY,"");
			AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_R,"");
		}

		public override void FinishEleAttr()
		{
			if (CX.Length>0) nCx = SvgDoc.ParseFloat(CX, SvgElement.localFormatProvider);
			if (CY.Length>0) nCy = SvgDoc.ParseFloat(CY, SvgElement.localFormatProvider);
			if (R.Length>0) nR = SvgDoc.ParseFloat(R, SvgElement.localFormatProvider);
			// Parsed before the m_bRotated check below, which decides whether the rotation center
			// is reset.
			if (Transform.Length>0)	ParseTransformData(Transform);

			m_nXCenter = nCx;
			m_nYCenter = nCy;
			m_nXCenter0 = m_nXCenter;
			m_nYCenter0 = m_nYCenter;


			nCx0 = nCx;
			nCy0 = nCy;
			nR0 = nR;

			// An unrotated circle rotates about its own center.
			if (!m_bRotated)
			{
				m_nXRotateCenter = m_nXCenter;
				m_nYRotateCenter = m_nYCenter;
				m_nXRotateCenter0 = m_nXRotateCenter;
				m_nYRotateCenter0 = m_nYRotateCenter;
			}

			// Local to the center: nR=10 gives bounding (-10,-10,20,20), the top handle sits above
			// the top edge, and the bottom-right handle's corner is at (10,10).
			m_rectBounding = new RectangleF(0-nR,0-nR,2*nR,2*nR);
			float x = 0-m_nRotateCircleRadius;
			float y = 0-m_nRotateCircleHeight-2*m_nRotateCircleRadius-nR;
			m_rectMidtop = new RectangleF(x,y,2*m_nRotateCircleRadius,2*m_nRotateCircleRadius);
			x = nR;
			y = nR;
			m_rectRightbottom = new RectangleF(x,y,2*m_nRotateCircleRadius,2*m_nRotateCircleRadius);
		}

		public override void DrawShape(Graphics g)
		{
			// Offsets by center minus rotation center, rotates, then moves to the rotation center,
			// so the circle turns about the rotation center rather than its own.
			if (this.m_bRotated)
			{
				g.TranslateTransform(m_nXCenter - m_nXRotateCenter,m_nYCenter - m_nYRotateCenter);
				g.RotateTransform(m_nRotateAngle,MatrixOrder.Append);
				g.TranslateTransform(m_nXRotateCenter, m_nYRotateCenter, MatrixOrder.Append);
			}
			else
			{
				g.TranslateTransform(m_nXCenter,m_nYCenter);
			}
			Brush brush = new SolidBrush(this.Fill);
			g.FillEllipse(brush,0-nR,0-nR,2*nR,2*nR);
			brush.Dispose();

			Pen pen = new Pen(this.Stroke,SvgDoc.ParseFloat(this.StrokeWidth, SvgElement.localFormatProvider));
			g.DrawEllipse(pen,0-nR,0-nR,2*nR,2*nR);
			pen.Dispose();

			// When selected, the transform stays in place here, so DrawSelectedMark draws in the
			// same local frame.
			if (m_bSelected)
			{
				this.DrawSelectedMark(g, false);
			}
			else
			{
				g.ResetTransform();
			}
		}

		/// <summary>
		/// The radius scales by scaleX only, so the shape stays a circle: scaleX=2, scaleY=3 turns
		/// nR=5 into 10 while cy triples. SvgEnd then commits the result.
		/// </summary>
		public override bool SvgScale(float scaleX,float scaleY)
		{
			nCx = nCx*scaleX;
			nCy = nCy*scaleY;
			nR = nR*scaleX;
			m_nXCenter = nCx;
			m_nYCenter = nCy;
			m_nXRotateCenter *= scaleX;
			m_nYRotateCenter *= scaleY;
			SvgEnd();
			return true;
		}

		public override bool SvgStretch(PointF point)
		{
			// sd is the smaller overshoot past nR0. The radius grows by sd/2 and the center shifts
			// by sd/2, so the top-left edge stays fixed: nR0=10 and local (16,14) give sd=4,
			// radius 12, center +2.
			PointF localp = TranslatePointToCenter(point);
			float xdis = localp.X-nR0;
			float ydis = localp.Y-nR0;
			float sd = (xdis>ydis)?ydis:xdis;
			float xEnd = nR0+sd/2;
			// Rejects points within one unit of the fixed left or top edge.
			if (localp.X<0-nR0+1||localp.Y<0-nR0+1) return false;

			float Dd = 0;
			float T = 0;
			if (this.m_bRotated)
			{
				// Rotates the diagonal offset (sd,sd) by the baseline angle, so the center moves
				// along the rotated diagonal.
				double dc = sd*Math.Cos(this.m_nRotateAngle0*Math.PI/180);
				double ds = sd*Math.Sin(this.m_nRotateAngle0*Math.PI/180);
				double dd = dc-ds;
				double dt = dc+ds;
				Dd = (float)dd;
				T = (float)dt;
			}
			else
			{
				Dd = sd;
				T = sd;
			}
			float xCenter = this.m_nXCenter0+Dd/2;
			float yCenter = this.m_nYCenter0+T/2;
			float xrotateCenter = 0;
			float yrotateCenter = 0;
			if (this.m_bRotated)
			{
				xrotateCenter = this.m_nXRotateCenter0+Dd/2;
				yrotateCenter = this.m_nYRotateCenter0+T/2;
			}
			else
			{
				xrotateCenter = xCenter;
				yrotateCenter = yCenter;
			}
			this.m_nXCenter = xCenter;
			this.m_nYCenter = yCenter;
			this.m_nXRotateCenter = xrotateCenter;
			this.m_nYRotateCenter = yrotateCenter;

			this.nCx = this.m_nXCenter;
			this.nCy = this.m_nYCenter;
			this.nR = xEnd;

			m_rectBounding = new RectangleF(0-nR,0-nR,2*nR,2*nR);
			float x = 0-m_nRotateCircleRadius;
			float y = 0-m_nRotateCircleHeight-2*m_nRotateCircleRadius-nR;
			m_rectMidtop = new RectangleF(x,y,2*m_nRotateCircleRadius,2*m_nRotateCircleRadius);
			x = nR;
			y = nR;
			m_rectRightbottom = new RectangleF(x,y,2*m_nRotateCircleRadius,2*m_nRotateCircleRadius);
			return true;
		}

		public override bool SvgStretch0(double dXref,double dYref)
		{
			// Uses the smaller factor and refuses radii over 4000. For example, nR0=10 with
			// factors 1.5 and 2 gives 15; the center is left unchanged.
			double rc = (dXref>dYref)?dYref:dXref;
			if (rc*nR0>4000)
			{
				return false;
			}
			nR = (float)(rc*nR0);
			m_rectBounding = new RectangleF(0-nR,0-nR,2*nR,2*nR);

			float x = 0-m_nRotateCircleRadius;
			float y = 0-m_nRotateCircleHeight-2*m_nRotateCircleRadius-nR;
			m_rectMidtop = new RectangleF(x,y,2*m_nRotateCircleRadius,2*m_nRotateCircleRadius);
			x = nR;
			y = nR;
			m_rectRightbottom = new RectangleF(x,y,2*m_nRotateCircleRadius,2*m_nRotateCircleRadius);
			return true;
		}

		/// <summary>
		/// Makes the current geometry the new baseline. It writes CX, CY and R with two decimals
		/// (12.5 becomes "12.50") and then calls SetTransformData.
		/// </summary>
		public override bool SvgEnd()
		{
			this.m_nXCenter0 = this.m_nXCenter;
			this.m_nYCenter0 = this.m_nYCenter;
			this.m_nXRotateCenter0 = this.m_nXRotateCenter;
			this.m_nYRotateCenter0 = this.m_nYRotateCenter;
			this.m_nRotateAngle0 = this.m_nRotateAngle;


			nCx = m_nXCenter;
			nCy = m_nYCenter;
			nCx0 = nCx;
			nCy0 = nCy;

			CX = nCx.ToString("f2",SvgElement.localFormatProvider);
			CY = nCy.ToString("f2",SvgElement.localFormatProvider);

			nR0 = nR;
			R = nR.ToString("f2",SvgElement.localFormatProvider);

			SetTransformData();

			return true;
		}

		public override PointPosition SearchPoint(PointF point)
		{
			// The point is compared with nR as a distance from the origin, so it is read in the
			// local frame. Only an unfilled circle that the base check misses is treated
			// differently: it is hit within 2 units of its outline, so with nR=10 a distance of 11
			// selects but 5 does not.
			PointPosition pp = base.SearchPoint(point);
			if (pp == PointPosition.ppUndefined&&this.Fill == Color.Transparent)
			{
				float nd = (float)Math.Sqrt(point.X*point.X + point.Y*point.Y);
				if (nd>nR-2&&nd<nR+2)
				{
					return PointPosition.ppSelect;
				}
				else
				{
					return PointPosition.ppUndefined;
				}
			}
			else
			{
				return pp;
			}
		}

		public override SvgOperation GetOperation(SvgOperation.OperationType type)
		{
			// Snapshot and create return null. Move captures the center, rotate captures the
			// angle, and stretch captures nothing extra.
			SvgOperation sop = null;
			switch(type)
			{
				case SvgOperation.OperationType.OperationType_SnapShot:
					this.GetMayModifyAttribute();
					break;
				case SvgOperation.OperationType.OperationType_Move:
				{
					SvgOperationMove sopMove = new SvgOperationMove(type,this);
					sopMove.m_nXCenter = this.m_nXCenter;
					sopMove.m_nYCenter = this.m_nYCenter;
					sop = sopMove;
				}
					break;
				case SvgOperation.OperationType.OperationType_Rotate:
				{
					SvgOperationRotate sopRotate = new SvgOperationRotate(type,this);
					sopRotate.m_nRotateAngle = this.m_nRotateAngle;
					sop = sopRotate;
				}
					break;
				case SvgOperation.OperationType.OperationType_Stretch:
					SvgOperationStretch sopStretch = new SvgOperationStretch(type,this);
					sop = sopStretch;
					break;
				case SvgOperation.OperationType.OperationType_Create:
					break;
			}
			return sop;
		}
	}
}

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace SVGLib
{
    /// <summary>
    /// A picture on the page. The picture itself is kept in xlink:href as a base64 data URI, so a
    /// page file carries its images; FinishEleAttr decodes it into imgElement. An image with
    /// several frames (animated GIF) enlists itself in the document's animator.
    /// </summary>
    public class SvgImage : SvgElement
    {
        [Category("(Specific)"), Browsable(false)]
        public string X
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_X); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_X, value); }
        }

        [Category("(Specific)"), Browsable(false)]
        public string Y
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Y); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Y, value); }
        }

        [Category("(Specific)"), Browsable(false)]
        public string Width
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Width); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Width, value); }
        }

        [Category("(Specific)"), Browsable(false)]
        public string Height
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Height); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Height, value); }
        }

        /// <summary>
        /// Opacity as integer text, 0 to 255.
        /// </summary>
        [Category("(Paint)")]
        public string Opacity
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrPaint_Opacity); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_Opacity, value); }
        }

        /// <summary>
        /// The encoded picture, as written to xlink:href.
        /// </summary>
        [Browsable(false)]
        public string HRef
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrXLink_HRef); }
        }

        private string RX
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_RX); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_RX, value); }
        }

        private string RY
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_RY); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_RY, value); }
        }

        public Image imgElement;
        public Image imgDraw;
        public bool fUseImgDraw = false;
        /// <summary>
        /// Top-left corner and size; nX/nY set directly move the picture at the next SvgEnd.
        /// </summary>
        public float nX, nY;
        public float nWidth, nHeight;
        public float nWidth0, nHeight0;
        public int nOpacity = 255;
        public bool m_bAnimator = false;
        public bool bCompasses = false;

        private float m_nXSaved, m_nYSaved;
        private string m_strDecodedHRef = null;
        private bool m_bEnlisted = false;

        public SvgImage(SvgDoc doc)
            : base(doc)
        {
            m_strElementName = "image";
            m_strElementFriendName = "图片";
            m_ElementType = SvgElementType.typeImage;
            initLink();
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_X, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Y, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Width, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Height, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RX, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RY, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrPaint_Opacity, "255");
            AddAttr(SvgAttribute.SvgAttributeType.attrXLink_HRef, null);
        }

        /// <summary>
        /// Take a copy of the picture: PNG (JPEG and GIF pictures keep their format).
        /// </summary>
        public void EncodeWithImage(Image image)
        {
            ImageFormat format = ImageFormat.Png;
            string strMime = "image/png";
            if (image.RawFormat.Guid == ImageFormat.Jpeg.Guid)
            {
                format = ImageFormat.Jpeg;
                strMime = "image/jpeg";
            }
            else if (image.RawFormat.Guid == ImageFormat.Gif.Guid)
            {
                format = ImageFormat.Gif;
                strMime = "image/gif";
            }
            MemoryStream ms = new MemoryStream();
            image.Save(ms, format);
            SetHRef(strMime, ms.ToArray());
        }

        /// <summary>
        /// Take the picture file as it is (so an animated GIF keeps its frames).
        /// </summary>
        public void EncodeWithString(string strFileName)
        {
            string strExt = Path.GetExtension(strFileName).TrimStart('.').ToLower();
            if (strExt == "jpg")
                strExt = "jpeg";
            else if (strExt == "wmf" || strExt == "emf")
                strExt = "x-" + strExt;
            SetHRef("image/" + strExt, File.ReadAllBytes(strFileName));
        }

        private void SetHRef(string strMime, byte[] data)
        {
            SetAttributeValue(SvgAttribute.SvgAttributeType.attrXLink_HRef, "data:" + strMime + ";base64," + Convert.ToBase64String(data));
            Decode();
        }

        /// <summary>
        /// imgElement from xlink:href: a base64 data URI, or else a file path.
        /// </summary>
        private void Decode()
        {
            string strHRef = HRef;
            if (strHRef == m_strDecodedHRef && imgElement != null)
                return;
            m_strDecodedHRef = strHRef;
            int nComma = strHRef.IndexOf(',');
            if (strHRef.StartsWith("data:") && nComma > 0)
            {
                // The stream stays open for the life of the image, as GDI+ requires.
                imgElement = Image.FromStream(new MemoryStream(Convert.FromBase64String(strHRef.Substring(nComma + 1))));
            }
            else
            {
                imgElement = Image.FromFile(strHRef);
            }
            if (!m_bEnlisted && ImageAnimator.CanAnimate(imgElement))
            {
                m_bEnlisted = true;
                m_doc.AddImageIntoAnimator(this);
            }
        }

        /// <summary>
        /// Make the shown size the picture's own: the picture is resampled to it.
        /// </summary>
        public void PermanentModify()
        {
            if (imgElement == null || nWidth < 1 || nHeight < 1)
                return;
            Bitmap bmp = new Bitmap(imgElement, (int)Math.Round(nWidth), (int)Math.Round(nHeight));
            EncodeWithImage(bmp);
            bmp.Dispose();
        }

        public override void DrawShape(Graphics g)
        {
            if (m_bRotated)
            {
                g.TranslateTransform(m_nXCenter - m_nXRotateCenter, m_nYCenter - m_nYRotateCenter, MatrixOrder.Append);
                g.RotateTransform(m_nRotateAngle, MatrixOrder.Append);
                g.TranslateTransform(m_nXRotateCenter, m_nYRotateCenter, MatrixOrder.Append);
            }
            else
            {
                g.TranslateTransform(m_nXCenter, m_nYCenter, MatrixOrder.Append);
            }
            if (m_bTranslated)
            {
                g.TranslateTransform(m_nXTranslateDist, m_nYTranslateDist, MatrixOrder.Append);
            }

            if (imgElement != null)
            {
                if (nOpacity >= 255)
                {
                    g.DrawImage(imgElement, -nWidth / 2, -nHeight / 2, nWidth, nHeight);
                }
                else
                {
                    ColorMatrix matrix = new ColorMatrix();
                    matrix.Matrix33 = Math.Max(nOpacity, 0) / 255f;
                    ImageAttributes attributes = new ImageAttributes();
                    attributes.SetColorMatrix(matrix);
                    PointF[] dest = { new PointF(-nWidth / 2, -nHeight / 2), new PointF(nWidth / 2, -nHeight / 2), new PointF(-nWidth / 2, nHeight / 2) };
                    g.DrawImage(imgElement, dest, new RectangleF(0, 0, imgElement.Width, imgElement.Height), GraphicsUnit.Pixel, attributes);
                    attributes.Dispose();
                }
            }

            PointF[] points = new PointF[1];
            g.Transform.TransformPoints(points);
            m_nXRealCenter = points[0].X;
            m_nYRealCenter = points[0].Y;

            if (m_bSelected)
            {
                DrawSelectedMark(g, false);
            }
            else
            {
                g.ResetTransform();
            }
        }

        private void SetBounds()
        {
            m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);
            m_rectMidtop = new RectangleF(-m_nRotateCircleRadius, -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight + m_nSelPenWidth) / 2,
                2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);
            m_rectRightbottom = new RectangleF((nWidth + m_nSelPenWidth) / 2, (nHeight + m_nSelPenWidth) / 2,
                2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);
            m_rectLink = new RectangleF(-nWidth / 2, nHeight / 2 - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);
        }

        /// <summary>
        /// Resize from the scale handle: the corner opposite it stays in place.
        /// </summary>
        public override bool SvgStretch(PointF point)
        {
            if (!base.SvgStretch(point))
                return false;
            if (m_nXCenter != m_nXRotateCenter || m_nYCenter != m_nYRotateCenter)
            {
                ResetRotateCenter();
            }
            PointF p = TranslatePointToCenterRaw(point);
            float fdtX = p.X - nWidth0 / 2;
            float fdtY = p.Y - nHeight0 / 2;
            if (p.X < -nWidth0 / 2 + 1 || p.Y < -nHeight0 / 2 + 1)
                return false;
            double angle = m_bRotated ? m_nRotateAngle0 * Math.PI / 180 : 0;
            float fdtXx = (float)(fdtX * Math.Cos(angle) - fdtY * Math.Sin(angle));
            float fdtXy = (float)(fdtY * Math.Cos(angle) + fdtX * Math.Sin(angle));
            m_nXCenter = m_nXCenter0 + fdtXx / 2;
            m_nYCenter = m_nYCenter0 + fdtXy / 2;
            m_nXRotateCenter = m_nXRotateCenter0 + fdtXx / 2;
            m_nYRotateCenter = m_nYRotateCenter0 + fdtXy / 2;
            nWidth = nWidth0 + fdtX;
            nHeight = nHeight0 + fdtY;
            SetBounds();
            return true;
        }

        public override bool SvgStretch0(double dXref, double dYref)
        {
            nWidth = (float)Math.Max(nWidth0 * dXref, 2);
            nHeight = (float)Math.Max(nHeight0 * dYref, 2);
            SetBounds();
            return true;
        }

        public override bool SvgScale(float scaleX, float scaleY)
        {
            m_nXCenter *= scaleX;
            m_nYCenter *= scaleY;
            nWidth *= scaleX;
            nHeight *= scaleY;
            SvgEnd();
            return true;
        }

        public override bool SvgEnd()
        {
            if (nX != m_nXSaved || nY != m_nYSaved)
            {
                float dx = nX + nWidth / 2 - m_nXCenter;
                float dy = nY + nHeight / 2 - m_nYCenter;
                m_nXCenter += dx;
                m_nYCenter += dy;
                m_nXRotateCenter += dx;
                m_nYRotateCenter += dy;
            }
            m_nXCenter0 = m_nXCenter;
            m_nYCenter0 = m_nYCenter;
            m_nXRotateCenter0 = m_nXRotateCenter;
            m_nYRotateCenter0 = m_nYRotateCenter;
            m_nRotateAngle0 = m_nRotateAngle;
            nWidth0 = nWidth;
            nHeight0 = nHeight;
            m_nXSaved = nX = m_nXCenter - nWidth / 2;
            m_nYSaved = nY = m_nYCenter - nHeight / 2;

            X = nX.ToString("f2", localFormatProvider);
            Y = nY.ToString("f2", localFormatProvider);
            Width = nWidth.ToString("f2", localFormatProvider);
            Height = nHeight.ToString("f2", localFormatProvider);
            RX = m_nXRotateCenter.ToString("f2", localFormatProvider);
            RY = m_nYRotateCenter.ToString("f2", localFormatProvider);
            SetTransformData();
            SetBounds();
            return base.SvgEnd();
        }

        public override void FinishEleAttr()
        {
            base.FinishEleAttr();
            if (HRef.Length > 0)
            {
                try
                {
                    Decode();
                }
                catch (Exception)
                {
                    // A picture GDI+ can't read leaves the element empty; the page still loads.
                    imgElement = null;
                }
            }
            nX = X.Length > 0 ? SvgDoc.ParseFloat(X, localFormatProvider) : 0;
            nY = Y.Length > 0 ? SvgDoc.ParseFloat(Y, localFormatProvider) : 0;
            if (Width.Length > 0)
                nWidth = SvgDoc.ParseFloat(Width, localFormatProvider);
            else if (imgElement != null)
                nWidth = imgElement.Width;
            if (Height.Length > 0)
                nHeight = SvgDoc.ParseFloat(Height, localFormatProvider);
            else if (imgElement != null)
                nHeight = imgElement.Height;
            if (Opacity.Length > 0)
                nOpacity = (int)SvgDoc.ParseFloat(Opacity, localFormatProvider);
            m_nXCenter = nX + nWidth / 2;
            m_nYCenter = nY + nHeight / 2;
            if (RX.Length > 0 && RY.Length > 0)
            {
                m_nXRotateCenter = SvgDoc.ParseFloat(RX, localFormatProvider);
                m_nYRotateCenter = SvgDoc.ParseFloat(RY, localFormatProvider);
            }
            else
            {
                m_nXRotateCenter = m_nXCenter;
                m_nYRotateCenter = m_nYCenter;
            }
            ParseTransformData(Transform);

            if (m_doc.GetSvgRoot() != null && m_doc.GetSvgRoot().m_bConvert)
            {
                float nXRatio = m_doc.GetSvgRoot().m_nXRatio;
                float nYRatio = m_doc.GetSvgRoot().m_nYRatio;
                m_nXCenter = m_nXCenter * nXRatio + (m_nXDiff * nXRatio - m_nXDiff);
                m_nYCenter = m_nYCenter * nYRatio;
                m_nXRotateCenter = m_nXRotateCenter * nXRatio + (m_nXDiff * nXRatio - m_nXDiff);
                m_nYRotateCenter = m_nYRotateCenter * nYRatio;
                nWidth = nWidth * nXRatio;
                nHeight = nHeight * nYRatio;
                nX = m_nXCenter - nWidth / 2;
                nY = m_nYCenter - nHeight / 2;
                SvgEnd();
            }
            m_nXSaved = nX;
            m_nYSaved = nY;
            m_nXCenter0 = m_nXCenter;
            m_nYCenter0 = m_nYCenter;
            m_nXRotateCenter0 = m_nXRotateCenter;
            m_nYRotateCenter0 = m_nYRotateCenter;
            nWidth0 = nWidth;
            nHeight0 = nHeight;
            SetBounds();
        }

        public override string GetMayModifyAttribute()
        {
            return Transform + ":" + X + " " + Y + " " + Width + " " + Height + " " + RX + " " + RY + " " + Opacity;
        }

        public override void SetMayModifyAttribute(string attr)
        {
            string[] sections = attr.Split(new char[] { ':' });
            if (sections.Length != 2)
                return;
            ParseTransformData(sections[0]);
            Transform = sections[0];
            string[] attrs = sections[1].Split(new char[] { ' ' });
            if (attrs.Length < 7)
                return;
            X = attrs[0];
            Y = attrs[1];
            Width = attrs[2];
            Height = attrs[3];
            RX = attrs[4];
            RY = attrs[5];
            Opacity = attrs[6];
            FinishEleAttr();
        }
    }
}

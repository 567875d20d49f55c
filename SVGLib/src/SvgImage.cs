/*
 * Keeps a raster picture as a movable, resizable, rotatable page element whose pixels live in the
 * xlink:href attribute. EncodeWithImage and EncodeWithString build a base64 data URI, and SetHRef
 * stores it and calls Decode, which turns the href into imgElement and caches it by the href text.
 * FinishEleAttr reads the X, Y, Width, Height and Opacity text into fields and derives the center.
 * Stretching and scaling work from the baseline size nWidth0/nHeight0, and SvgEnd commits the
 * result and writes X and Y back. DrawContent paints the picture centered on the current origin.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace SVGLib
{
    /// <summary>
    /// A picture on the page. The picture itself is kept in xlink:href as a base64 data URI, so a
    /// page file carries its images; FinishEleAttr decodes it into imgElement. An image with
    /// several frames (animated GIF) enlists itself in the document's animator.
    /// </summary>
    public class SvgImage : SvgFrameElement
    {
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

        /// <summary>
        /// Within this class, only Decode sets this, and FinishEleAttr nulls it when decoding
        /// throws. DrawContent draws nothing while it is null.
        /// </summary>
        public Image imgElement;
        public Image imgDraw;
        public bool fUseImgDraw = false;
        /// <summary>
        /// Top-left corner (the size is the frame's nWidth x nHeight); nX/nY set directly move the
        /// picture at the next SvgEnd.
        /// </summary>
        public float nX, nY;
        /// <summary>
        /// Baseline size that SvgStretch and SvgStretch0 measure from, so the many moves of one
        /// drag do not compound. SvgEnd and FinishEleAttr refresh it.
        /// </summary>
        public float nWidth0, nHeight0;
        /// <summary>
        /// Values of 255 or more draw directly. Lower values go through a color matrix, with
        /// negatives treated as 0.
        /// </summary>
        public int nOpacity = 255;
        public bool m_bAnimator = false;
        public bool bCompasses = false;

        /// <summary>
        /// Top-left corner as SvgEnd last wrote it. SvgEnd compares nX and nY against it to detect
        /// that they were set directly in between.
        /// </summary>
        private float m_nXSaved, m_nYSaved;
        /// <summary>
        /// Href text of the last decode, which lets Decode skip work when the text is unchanged and
        /// a picture is present.
        /// </summary>
        private string m_strDecodedHRef = null;
        /// <summary>
        /// Keeps the element from being added to the document's animator more than once, even if
        /// the href later changes to another animatable picture.
        /// </summary>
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
            AddFrameAttrs();
            // The text 255 parses to nOpacity 255, which is the direct draw path.
            AddAttr(SvgAttribute.SvgAttributeType.attrPaint_Opacity, "255");
            AddAttr(SvgAttribute.SvgAttributeType.attrXLink_HRef, null);
        }

        /// <summary>
        /// Take a copy of the picture: PNG (JPEG and GIF pictures keep their format).
        /// </summary>
        public void EncodeWithImage(Image image)
        {
            // Format is picked by comparing RawFormat GUIDs. A bitmap built in memory, such as the
            // one PermanentModify makes, matches neither JPEG nor GIF, so it is stored as PNG.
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
            // Examples: "photo.JPG" gives image/jpeg, "a.emf" gives image/x-emf, and "a.png" gives
            // image/png.
            string strExt = Path.GetExtension(strFileName).TrimStart('.').ToLower();
            if (strExt == "jpg")
                strExt = "jpeg";
            else if (strExt == "wmf" || strExt == "emf")
                strExt = "x-" + strExt;
            SetHRef("image/" + strExt, File.ReadAllBytes(strFileName));
        }

        private void SetHRef(string strMime, byte[] data)
        {
            // Decode runs at once so that imgElement always matches the href just written.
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
            // Everything after the first comma is the base64 payload. The nComma > 0 test makes
            // sure a separator exists before Substring runs.
            int nComma = strHRef.IndexOf(',');
            if (strHRef.StartsWith("data:") && nComma > 0)
            {
                // The stream stays open for the life of the image, as GDI+ requires.
                imgElement = Image.FromStream(new MemoryStream(Convert.FromBase64String(strHRef.Substring(nComma + 1))));
            }
            else
            {
                // A missing or unreadable file throws here, and FinishEleAttr catches it.
                imgElement = Image.FromFile(strHRef);
            }
            // CanAnimate is true for time-based multi-frame pictures such as animated GIFs.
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
            // Sizes round to whole pixels; for example, 99.6 by 50.2 gives 100 by 50. Re-encoding
            // then replaces the href, and through Decode it also replaces imgElement.
            Bitmap bmp = new Bitmap(imgElement, (int)Math.Round(nWidth), (int)Math.Round(nHeight));
            EncodeWithImage(bmp);
            bmp.Dispose();
        }

        protected override void DrawContent(Graphics g)
        {
            if (imgElement != null)
            {
                if (nOpacity >= 255)
                {
                    // The caller has already moved g to the element's center, so the picture spans
                    // from -size/2 to +size/2.
                    g.DrawImage(imgElement, -nWidth / 2, -nHeight / 2, nWidth, nHeight);
                }
                else
                {
                    ColorMatrix matrix = new ColorMatrix();
                    // Matrix33 scales the alpha channel; for example, nOpacity 128 gives about
                    // 0.502.
                    matrix.Matrix33 = Math.Max(nOpacity, 0) / 255f;
                    ImageAttributes attributes = new ImageAttributes();
                    attributes.SetColorMatrix(matrix);
                    // Upper-left, upper-right and lower-left corners of the destination. This is
                    // the same rectangle as the direct branch, drawn through the attributes
                    // overload.
                    PointF[] dest = { new PointF(-nWidth / 2, -nHeight / 2), new PointF(nWidth / 2, -nHeight / 2), new PointF(-nWidth / 2, nHeight / 2) };
                    g.DrawImage(imgElement, dest, new RectangleF(0, 0, imgElement.Width, imgElement.Height), GraphicsUnit.Pixel, attributes);
                    attributes.Dispose();
                }
            }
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
            // p is relative to the center, in the unrotated frame. fdtX is how far the handle lies
            // past the baseline right edge; for example, nWidth0 100 and p.X 70 give 20, so the
            // new width is 120.
            PointF p = TranslatePointToCenterRaw(point);
            float fdtX = p.X - nWidth0 / 2;
            float fdtY = p.Y - nHeight0 / 2;
            // Since the new width equals p.X + nWidth0/2, this refuses any stretch that would make
            // the width or height smaller than 1.
            if (p.X < -nWidth0 / 2 + 1 || p.Y < -nHeight0 / 2 + 1)
                return false;
            // The size change is turned by the baseline angle into canvas coordinates before the
            // centers move.
            double angle = m_bRotated ? m_nRotateAngle0 * Math.PI / 180 : 0;
            float fdtXx = (float)(fdtX * Math.Cos(angle) - fdtY * Math.Sin(angle));
            float fdtXy = (float)(fdtY * Math.Cos(angle) + fdtX * Math.Sin(angle));
            // The centers move by half the change, which keeps the opposite corner fixed. In the
            // example above, the center moves 10 units.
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
            // The result is floored at 2; for example, nWidth0 100 with dXref 0.01 gives 2, not 1.
            nWidth = (float)Math.Max(nWidth0 * dXref, 2);
            nHeight = (float)Math.Max(nHeight0 * dYref, 2);
            SetBounds();
            return true;
        }

        public override bool SvgScale(float scaleX, float scaleY)
        {
            // The center is scaled about the canvas origin along with the size, and SvgEnd then
            // commits the result as the baseline.
            m_nXCenter *= scaleX;
            m_nYCenter *= scaleY;
            m_nXRotateCenter *= scaleX;
            m_nYRotateCenter *= scaleY;
            nWidth *= scaleX;
            nHeight *= scaleY;
            SvgEnd();
            return true;
        }

        public override bool SvgEnd()
        {
            // When nX or nY was changed directly, the center moves so that the top-left corner
            // lands there. For example, nX going from 10 to 30 shifts both centers by 20.
            if (nX != m_nXSaved || nY != m_nYSaved)
            {
                float dx = nX + nWidth / 2 - m_nXCenter;
                float dy = nY + nHeight / 2 - m_nYCenter;
                m_nXCenter += dx;
                m_nYCenter += dy;
                m_nXRotateCenter += dx;
                m_nYRotateCenter += dy;
            }
            nWidth0 = nWidth;
            nHeight0 = nHeight;
            // nX and nY are always re-derived from the center, so they stay the top-left of the
            // unrotated frame.
            m_nXSaved = nX = m_nXCenter - nWidth / 2;
            m_nYSaved = nY = m_nYCenter - nHeight / 2;

            X = nX.ToString("f2", localFormatProvider);
            Y = nY.ToString("f2", localFormatProvider);
            WriteFrame();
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
            // An empty X or Y counts as 0.
            nX = X.Length > 0 ? SvgDoc.ParseFloat(X, localFormatProvider) : 0;
            nY = Y.Length > 0 ? SvgDoc.ParseFloat(Y, localFormatProvider) : 0;
            // When Width is empty, the picture's pixel width is used. If there is no picture
            // either, nWidth keeps its previous value.
            if (Width.Length > 0)
                nWidth = SvgDoc.ParseFloat(Width, localFormatProvider);
            else if (imgElement != null)
                nWidth = imgElement.Width;
            if (Height.Length > 0)
                nHeight = SvgDoc.ParseFloat(Height, localFormatProvider);
            else if (imgElement != null)
                nHeight = imgElement.Height;
            // The value is truncated; for example, "127.9" gives 127.
            if (Opacity.Length > 0)
                nOpacity = (int)SvgDoc.ParseFloat(Opacity, localFormatProvider);
            m_nXCenter = nX + nWidth / 2;
            m_nYCenter = nY + nHeight / 2;
            // When this returns true, nX and nY are re-derived from the center and size as they
            // stand after ReadFrame, and SvgEnd commits them.
            if (ReadFrame())
            {
                nX = m_nXCenter - nWidth / 2;
                nY = m_nYCenter - nHeight / 2;
                SvgEnd();
            }
            // These become the baseline for the first operation after loading.
            m_nXSaved = nX;
            m_nYSaved = nY;
            nWidth0 = nWidth;
            nHeight0 = nHeight;
            KeepFrame();
        }

        public override string GetMayModifyAttribute()
        {
            // The format is "transform:X Y Width Height RX RY Opacity", which gives the seven
            // fields that SetMayModifyAttribute expects.
            return Transform + ":" + X + " " + Y + " " + Width + " " + Height + " " + RX + " " + RY + " " + Opacity;
        }

        public override void SetMayModifyAttribute(string attr)
        {
            string[] sections = attr.Split(new char[] { ':' });
            if (sections.Length != 2)
                return;
            // The transform is applied before the field count is checked, so a short second part
            // updates only the transform.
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
            // The href is unchanged, so Decode returns early here when a picture is already
            // loaded.
            FinishEleAttr();
        }
    }
}

/*
 * Builds a drawable outline from the path's 'd' text and measures it. FinishEleAttr resets a
 * reused parse context, and ParsePathData scans the text character by character into numbers and
 * command letters. Each number goes to DoPathCmd, which turns complete move and line pairs into
 * points and segments of a GraphicsPath. Relative coordinates are made absolute while being
 * scanned, so DoPathCmd only sees absolute values. The outline's bounds give the shape its centres
 * and a bounding box centred on the origin. DrawShape renders nothing.
 */
using System;
using System.Drawing;

namespace SVGLib
{
    //
    // Summary:
    //		Class for SVG 'path' element.
    //
    public class SvgPath : SvgBasicShape
    {
        #region Public propertis for SVG 'path' element

        //
        // Summary:
        //		Gets or sets the path attribute of SVG 'path' element, which represents the description of
        //      path data.
        //
        // Remark:
        //		(1) The default value of this property is "".
        //      (2) See more informations about path data from http://www.w3.org/TR/2000/PR-SVG-20000802/paths.html#PathDataBNF
        //      
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Description("The definition of the outline of a shape.")]
        [System.ComponentModel.Category("(Specific)")]
        public string PathData
        {
            get
            {
                return this.GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_PathData);
            }
            set
            {
                // Nothing in this setter reparses the outline; FinishEleAttr does that.
                this.SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_PathData, value);
            }
        }

        [System.ComponentModel.Description("The author's computation of the total length of the path, in user units.")]
        [System.ComponentModel.Category("(Specific)")]
        [System.ComponentModel.Browsable(false)]
        public string PathLength
        {
            get
            {
                // Kept as raw attribute text; nothing in this class reads it when building or
                // measuring the outline.
                return this.GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_PathLength);
            }
            set
            {
                this.SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_PathLength, value);
            }
        }
        
	    #endregion
        #region Construct and init SVG 'path' element

        //
        // Summary:
        //		Constructs SvgPath.
        //
        public SvgPath(SvgDoc doc)
            : base(doc)
        {
            this.Init();
        }

        //
        // Summary:
        //		Constructs SvgPath with specified path data.
        //
        public SvgPath(SvgDoc doc, string sPathData)
            : base(doc)
        {
            // Init must run first so both attributes exist with their empty defaults before
            // PathData is overwritten; the constructor does not parse the data.
            this.Init();
            this.PathData = sPathData;
        }

        //
        // Summary:
        //		Initializes SVG 'path' element.
        //
        private void Init()
        {
            m_strElementName = "path";
            m_ElementType = SvgElement.SvgElementType.typePath;
            // An empty PathData makes ParsePathData return before scanning, so a new path measures
            // from an empty outline.
            this.AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_PathData, "");
            this.AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_PathLength, "");
        }

        #endregion
        #region Methods for drawing SVG 'path' element

        /// <summary>
        /// Draws nothing; the outline parsed from PathData is used only to compute centres and
        /// bounds in FinishEleAttr.
        /// </summary>
        public override void DrawShape(Graphics g)
        {
        }

        //
        // Summary:
        //		Closes all figures of the path.
        //
        private void PathCloseCurve(System.Drawing.Drawing2D.GraphicsPath path)
        {
            // Closes every figure added so far, not just the latest subpath.
            path.CloseAllFigures();
        }
        //
        // Summary:
        //		Fills the missing parameters of the current command with default values.
        //
        private void ParsePathDefaultXY(ParsePathCtx ctx, int n_params)
        {
            int i;
            // Called only when a command is flushed early, so slots param up to n_params are the
            // coordinates the text left out.
            if (ctx.rel == true)
            {
                // In relative mode a missing coordinate becomes the current point, an offset of
                // zero; for example 'l 5' flushed with param 1 gets parames[1] = cpy, a horizontal
                // step. Slots above 2 repeat the value two places earlier.
                for (i = ctx.param; i < n_params; i++)
                {
                    if (i > 2)
                    {
                        ctx.parames[i] = ctx.parames[i - 2];
                    }
                    else if (i == 1)
                    {
                        ctx.parames[i] = ctx.cpy;
                    }
                    else if (i == 0)
                    {
                        ctx.parames[i] = ctx.cpx;
                    }
                }
            }
            else
            {
                // In absolute mode missing coordinates become 0, so 'L 5' flushed early ends at
                // (5, 0).
                for (i = ctx.param; i < n_params; i++)
                {
                    ctx.parames[i] = 0;
                }
            }
        }
        //
        // Summary:
        //		Preform all treatment by order for path data commands
        //
        private void DoPathCmd(ParsePathCtx ctx, bool bfinal)
        {
            // Runs after every number with bfinal false, and with bfinal true when a command
            // letter or z arrives while numbers are pending. Only 'm' and 'l' are acted on in this
            // switch, so other letters add nothing to the path.
            switch (ctx.cmd)
            {
                case 'm':
                    // Fires once an x,y pair is complete; further pairs after one letter are
                    // lines, so 'M 1 2 3 4' moves to (1,2) and draws to (3,4).
                    if (ctx.param == 2 || bfinal == true)
                    {
                        ParsePathDefaultXY(ctx, 2);
                        // A move adds no point to the GraphicsPath: it sets the current point, the
                        // subpath start that z returns to, and the previous point that the next
                        // line starts from.
                        ctx.cpx = ctx.rpx = ctx.spx = ctx.parames[0];
                        ctx.cpy = ctx.rpy = ctx.spy = ctx.parames[1];
                        ctx.ppx = ctx.cpx;
                        ctx.ppy = ctx.cpy;
                        ctx.param = 0;
                        ctx.cmd = 'l';
                    }
                    break;
                case 'l':
                    if (ctx.param == 2 || bfinal == true)
                    {
                        ParsePathDefaultXY(ctx, 2);
                        ctx.cpx = ctx.rpx = ctx.parames[0];
                        ctx.cpy = ctx.rpy = ctx.parames[1];
                        ctx.param = 0;
                        // Draws from the previous point to the new one, which then starts the next
                        // segment; 'M 0 0 L 10 0 L 10 5' adds (0,0)-(10,0) and (10,0)-(10,5).
                        ctx.path.AddLine(ctx.ppx, ctx.ppy, ctx.cpx, ctx.cpy);
                        ctx.ppx = ctx.cpx;
                        ctx.ppy = ctx.cpy;
                    }
                    break;
                default:
                    // Other commands add nothing; their numbers are dropped once a full set is read.
                    int nCount = (ctx.cmd == 'c') ? 6 : (ctx.cmd == 'a') ? 7
                        : (ctx.cmd == 's' || ctx.cmd == 'q') ? 4 : (ctx.cmd == 't') ? 2 : 1;
                    if (ctx.param >= nCount || bfinal == true)
                    {
                        ctx.param = 0;
                    }
                    break;
            }
            return;
        }
        //
        // Summary:
        //		Parse path data in xml attribute 'd'
        //
        private bool ParsePathData(ParsePathCtx ctx)
        {
            // Returning here leaves ctx.path as Init left it; the caller ignores this result.
            if (this.PathData.Length <= 0)
            {
                return false;
            }
            ctx.cpx = 0;
            ctx.cpy = 0;
            ctx.cmd = (char)0;
            ctx.param = 0;
            char[] chz = (this.PathData + "\0").ToCharArray();
            int i;
            // Scanner state: bnum marks a number in progress, bdeci that its fraction has started,
            // bexp that an exponent is being read, bexpm that an exponent sign may still follow,
            // nsign the number's sign, nexp2 the exponent sign, nexp the exponent digits and deci
            // the place value of the latest fraction digit.
            float fvalue = 0;
            char ch;
            bool bnum = false;
            bool bdeci = false;
            bool bexp = false;
            bool bexpm = false;
            int nsign = 0;
            int nexp = 0;
            int nexp2 = 0;
            float deci = 0;


            for (i = 0; i < chz.Length; i++)
            {
                ch = chz[i];
                // Digits extend the number in progress or start a new positive one; a number is
                // stored only when a later character that is not part of it is met.
                if (ch >= (int)'0' && ch <= '9')
                {
                    if (bnum == true)
                    {
                        if (bexp == true)
                        {
                            nexp = nexp * 10 + ch - '0';
                            bexpm = false;
                            continue;
                        }
                        if (bdeci == true)
                        {
                            // Each fraction digit is worth a tenth of the one before: '12.5' reads
                            // 12, then deci becomes 0.1 and 12 + 0.5 = 12.5.
                            fvalue += (deci *= 0.1F) * (float)(ch - '0');
                        }
                        else
                        {
                            fvalue = fvalue * 10F + (float)(ch - '0');
                        }
                    }
                    else
                    {
                        bnum = true;
                        nexp = 0;
                        nexp2 = 1;
                        bexpm = false;
                        fvalue = (float)(ch - '0');
                        nsign = 1;
                    }
                    continue;
                }
                // A dot may open a number without a leading digit, so '.5' reads as 0.5; a second
                // dot in the same number falls through and ends it.
                if (ch == '.' && bdeci == false && bexp == false)
                {
                    if (bnum == false)
                    {
                        bnum = true;
                        nexp = 0;
                        nexp2 = 1;
                        bexpm = false;
                        fvalue = 0;
                        nsign = 1;
                    }
                    bdeci = true;
                    deci = 1F;
                    continue;
                }
                // 'e' or 'E' after a digit starts an exponent and allows one sign to follow; with
                // no number in progress the letter falls through to the command checks, which skip
                // both.
                if (ch == 'E' || ch == 'e')
                {
                    if (bnum == true)
                    {
                        bexp = true;
                        bexpm = true;
                        nexp = 0;
                        nexp2 = 1;
                        continue;
                    }
                }
                if (ch == '+' || ch == '-')
                {
                    // The exponent sign is taken only straight after 'e', because the first
                    // exponent digit clears bexpm.
                    if (bexp == true && bexpm == true)
                    {
                        nexp2 = (ch == '+') ? 1 : -1;
                        continue;
                    }
                }
                if (bnum == true)
                {
                    // Any other character ends the number: its sign and power of ten are applied,
                    // so '1.5e-2' gives 1.5 × 10^-2 = 0.015.
                    fvalue *= (float)
                        nsign * (float)Math.Pow(10, (double)(nexp2 * nexp));
                    // Relative values become absolute here by adding the current point, so parames
                    // always holds absolute coordinates.
                    if (ctx.rel == true)
                    {
                        switch (ctx.cmd)
                        {
                            case 'l':
                            case 'm':
                            case 'c':
                            case 's':
                            case 'q':
                            case 't':
                                // For pair commands even slots are x and odd slots are y; the
                                // current point moves only when DoPathCmd completes a pair, so
                                // both numbers of a pair use the same base.
                                if ((ctx.param & 1) > 0)
                                {
                                    fvalue += ctx.cpy;
                                }
                                else
                                {
                                    fvalue += ctx.cpx;
                                }
                                break;
                            case 'h':
                                fvalue += ctx.cpx;
                                break;
                            case 'v':
                                fvalue += ctx.cpy;
                                break;
                            // Only the arc's end point in slots 5 and 6 is offset; radii, rotation
                            // and flags stay as written.
                            case 'a':
                                if (ctx.param == 5)
                                {
                                    fvalue += ctx.cpx;
                                }
                                else if (ctx.param == 6)
                                {
                                    fvalue += ctx.cpy;
                                }
                                break;
                        }
                    }
                    // Storing and then trying the command at once lets a complete pair act without
                    // waiting for the next letter.
                    ctx.parames[ctx.param++] = fvalue;
                    this.DoPathCmd(ctx, false);
                    // A dot that ended a number starts the next fractional number at once, so
                    // '0.5.25' reads as 0.5 and 0.25.
                    if (ch == '.')
                    {
                        bnum = true;
                        fvalue = 0;
                        nsign = 1;
                        bdeci = true;
                        bexp = false;
                        deci = 1.0F;
                        continue;
                    }
                    bnum = false;
                    bdeci = false;
                    bexp = false;
                }

                // A NUL character stops the scan as if the text ended there.
                if (ch == '\0')
                {
                    break;
                }
                // Outside an exponent a sign ends the previous number in the block above and
                // starts a new one, so '10-5' reads as 10 and -5.
                if (ch == '+' || ch == '-')
                {
                    if (bexpm == false)
                    {
                        nsign = (ch == '+') ? 1 : -1;
                        fvalue = 0;
                        bnum = true;
                        bdeci = false;
                        bexp = false;
                        nexp = 0;
                        nexp2 = 1;
                        bexpm = false;
                        continue;
                    }
                }
                if (ch == 'z' || ch =='Z')
                {
                    // Closing flushes any pending pair, closes the figures, returns the current
                    // point to the subpath start and leaves a pending move there with param 2,
                    // which the next command letter flushes through DoPathCmd.
                    if (ctx.param > 0)
                    {
                        this.DoPathCmd(ctx, true);
                    }
                    this.PathCloseCurve(ctx.path);
                    ctx.cmd = 'm';
                    ctx.parames[0] = ctx.cpx = ctx.rpx = ctx.spx;
                    ctx.parames[1] = ctx.cpy = ctx.rpy = ctx.spy;
                    ctx.param = 2;
                    continue;
                }
                // Upper-case letters select absolute mode and are stored in lower case, so
                // DoPathCmd matches lower case only; numbers pending for the previous command are
                // flushed first, with missing ones filled in.
                if (ch >= 'A' && ch <= 'Z' && ch != 'E')
                {
                    if (ctx.param > 0)
                    {
                        this.DoPathCmd(ctx, true);
                    }
                    ctx.cmd = Convert.ToChar(ch + 'a' - 'A');
                    ctx.rel = false;
                    continue;
                }
                // Lower-case letters select relative mode for the numbers that follow.
                if (ch >= 'a' && ch <= 'z' && ch != 'e')
                {
                    if (ctx.param > 0)
                    {
                        this.DoPathCmd(ctx, true);
                    }
                    ctx.cmd = ch;
                    ctx.rel = true;
                    continue;
                }
            }
            if (ctx.param > 0)
            {
                this.DoPathCmd(ctx, true);
            }
            return true;
        }
        //
        // Summary:
        //		Temporary context to parse path data in xml attribute 'd'
        //
        private class ParsePathCtx
        {
            /// <summary>
            /// Previous point, where the next line segment starts.
            /// </summary>
            public float ppx;
            public float ppy;
            /// <summary>
            /// Current point, the base added to relative coordinates.
            /// </summary>
            public float cpx;
            public float cpy;
            public float rpx;
            public float rpy;
            /// <summary>
            /// Start of the current subpath, restored by z.
            /// </summary>
            public float spx;
            public float spy;
            /// <summary>
            /// Active command letter, always stored in lower case.
            /// </summary>
            public char cmd;
            /// <summary>
            /// Count of numbers gathered for the current command, which is also the next free slot
            /// in parames.
            /// </summary>
            public int param;
            public bool rel;
            /// <summary>
            /// Seven slots, enough for an arc, the command with the most numbers.
            /// </summary>
            public float[] parames;
            public System.Drawing.Drawing2D.GraphicsPath path;
            public ParsePathCtx()
            {
                ppx = ppy = 0;
                cpx = cpy = 0;
                rpx = rpy = 0;
                spx = spy = 0;
                cmd = (char)0;
                param = 0;
                rel = false;
                parames = new float[7];
                path = new System.Drawing.Drawing2D.GraphicsPath();
            }
            /// <summary>
            /// Resets all state for reuse; the existing GraphicsPath is emptied with Reset rather
            /// than replaced.
            /// </summary>
            public void Init()
            {
                ppx = ppy = 0;
                cpx = cpy = 0;
                rpx = rpy = 0;
                spx = spy = 0;
                cmd = (char)0;
                param = 0;
                rel = false;
                parames = new float[7];

                if (path != null)
                {
                    path.Reset();
                }
                else
                {
                    path = new System.Drawing.Drawing2D.GraphicsPath();
                }
            }
        }

        #endregion
        /// <summary>
        /// One context per element, reinitialised on every FinishEleAttr call.
        /// </summary>
        private ParsePathCtx ctx = new ParsePathCtx();
        public override void FinishEleAttr()
        {
            base.FinishEleAttr();

            // Init must come before parsing, or segments from an earlier parse would stay in the
            // path and enlarge the bounds.
            ctx.Init();
            ParsePathData(ctx);

            // Only line segments add points, so a move on its own does not widen the bounds.
            RectangleF rect = ctx.path.GetBounds();
            
            // Centres are half the bounds' size, not offset by its position: 'M 10 10 L 50 30'
            // gives bounds (10,10,40,20), centre (20,10) and bounding box (-20,-10,40,20).
            this.m_nXCenter = rect.Width / 2;
            this.m_nYCenter = rect.Height / 2;
            this.m_nXRotateCenter = this.m_nXCenter;
            this.m_nYRotateCenter = this.m_nYCenter;

            // The 0 copies keep these starting values alongside the live ones.
            this.m_nXCenter0 = this.m_nXCenter;
            this.m_nYCenter0 = this.m_nYCenter;
            this.m_nXRotateCenter0 = this.m_nXRotateCenter;
            this.m_nYRotateCenter0 = this.m_nYRotateCenter;
            
            m_rectBounding = new RectangleF(- rect.Width / 2, 
                - rect.Height / 2, 
                rect.Width, rect.Height);
        }
    }
}

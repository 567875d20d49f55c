/*
 * Defines the base element of a vector drawing tree. Each element holds a list of typed attributes
 * and writes itself and its subtree as XML-style markup. It also keeps geometry state (center,
 * rotation pivot and angle, translation) that maps world points into a local frame centered on the
 * element. Editing methods change that state, and the fields ending in 0 hold the geometry at the
 * start of a gesture so that drags can apply absolute offsets. The drawing transform in
 * DrawSelectedMark and the point mapping in TranslatePointToCenter are inverses of each other, so
 * hit tests line up with the drawn handles. The constructor subscribes the element to its own
 * change events, and these turn into undo records in the shared SvgOperation.m_lstOperations list;
 * SetTransformData writes the transform text that ParseTransformData reads back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using System.Collections;


namespace SVGLib
{
	/// <summary>
	/// SvgElement is the base class of all SVG element. It present general attribute and methods of SVG elements, such as  position attribute, bounding rectangle,
	/// print and drawing method, etc. In fact, SvgElement is an <b>abstract</b> class, we can't implement it, but builds a customized element based on it.
	/// Besides, each custom element normally contains <see cref="CustomTool">CustomTool </see> to supply a frame of edit-related for customized element.
	///  SvgElement provides general executive method to support basic edit operation of all SVG element, such as select, resize, move, rotate, modify, copy and crop, etc.
	/// </summary>
	[DefaultProperty("Id")]
	public class SvgElement
	{
		#region Define of propertity init, creation, change of svgelement

		public float m_nInitXPos = 0f;
		public float m_nInitYPos = 0f;


		/// <summary>
		/// World position of the element's local origin before any translation. Local rectangles
		/// are measured from it, and SvgPan moves it together with the rotation pivot.
		/// </summary>
		public float m_nXCenter = 0f;
		public float m_nYCenter = 0f;
		/// <summary>
		/// Baseline copies of the center, taken by SetRotateCenter and ResetRotateCenter. SvgPan0
		/// and TranslatePointToCenterRaw work from them, so a drag applies its total offset instead
		/// of adding up steps.
		/// </summary>
		public float m_nXCenter0 = 0f;
		public float m_nYCenter0 = 0f;
		public float m_nXRealCenter = 0f;
		public float m_nYRealCenter = 0f;

		/// <summary>
		/// Rotation state. The angle is in degrees, as given to GDI+ RotateTransform about the
		/// pivot (m_nXRotateCenter, m_nYRotateCenter). m_bRotated is cleared whenever the angle
		/// falls within ±0.1, and the fields ending in 0 are the values SetTransformData writes.
		/// </summary>
		public bool m_bRotated = false;
		public float m_nRotateAngle = 0f;
		public float m_nXRotateCenter = 0f;
		public float m_nYRotateCenter = 0f;
		public float m_nRotateAngle0 = 0f;
		public float m_nXRotateCenter0 = 0f;
		public float m_nYRotateCenter0 = 0f;

		/// <summary>
		/// Bounding box and handle rectangles in local coordinates, with the origin at the element
		/// center. DrawSelectedMark and SearchPoint assume the bounding box is centered on that
		/// origin, because the rotate stem starts at (0, -Height/2).
		/// </summary>
		public RectangleF m_rectBounding;
		public RectangleF m_rectMidtop;
		public RectangleF m_rectRightbottom;
		public RectangleF m_rectLink;
        public RectangleF m_rectRightMid;
		public RectangleF m_rectLeftMid;

		/// <summary>
		/// m_bSelected gates both the overlay drawing and the handle tests in SearchPoint.
		/// </summary>
		public bool m_bSelected = false;
		public bool m_bSvgDragCopy = false;
		public float m_nSelPenWidth = 2.0f;
        public DashStyle m_nSelPenStyle = DashStyle.Dash;
		/// <summary>
		/// The rotate stem is m_nRotateCircleHeight long. The menu circle next to the scale handle
		/// is m_nRotateCircleRadius * 2 - 2 wide, which is 10 for the default radius of 6.
		/// </summary>
		public float m_nRotateCircleHeight = 20.0f;
		public float m_nRotateCircleRadius = 6.0f;
		public float m_nLinkRectangleLen = 16.0f;

		public bool m_bMerge = false;

		/// <summary>
		/// When set, SvgPan, SvgPan0, SvgPointRotate, SvgAngleRotate, SvgAngleRotate0 and
		/// SvgStretch refuse to change the element, and SearchPoint reports only menu and link
		/// hits.
		/// </summary>
		public bool m_bLockFlag = false;

		/// <summary>
		/// Translation is applied after rotation. The live distance drives drawing and hit tests,
		/// while the 0 pair is what SetTransformData writes into the transform text.
		/// </summary>
		public bool m_bTranslated = false;
		public float m_nXTranslateDist = 0f;
		public float m_nYTranslateDist = 0f;
		public float m_nXTranslateDist0 = 0f;
		public float m_nYTranslateDist0 = 0f;

		public bool m_bScaled = false;
		public float m_nXScaleVal = 0f;
		public float m_nYScaleVal = 0f;

		/// <summary>
		/// Last target point handed to SvgStretch(PointF); Replay re-runs stretch records through
		/// it.
		/// </summary>
		public PointF m_ptStretchCurrent;
		public PointF m_ptInitStretchCurrent;


		#region Delegate, Event Declarations

        /// <summary>
        ///  Raised when a property of the element is changed.
        /// </summary>
        public event EventHandler PropertyChanged;
        /// <summary>
        ///  Raise CreateEvent when the cuttomized element is created or modified. 
        /// </summary>
		public event EventHandler CreatePropertyChanged;
		/// <summary>
        /// 	Raise MoveEvent when the cuttomized element is created or modified 
        /// </summary> 
       /// <example>SVG editor will produce occasion event to raise CreateEvent for redrawing the cuttomized element when moving by mouse  </example>
       public event EventHandler MovePropertyChanged;
		/// <summary>
        ///  Raise RotateEvent when the cuttomized element is created by default parameter 
        ///  OR the cuttomized element is arround the center point or modified. 
        /// </summary> 
        /// <example>the custom element will produce occasion event to raise RotateEvent for redrawing the cuttomized element when rotate by mouse. </example>
        public event EventHandler RotatePropertyChanged;
		/// <summary>
        ///  	when customized element component is tailored ,  and the customized element will produce occasion event to raise 
        ///  StretchEvent for redrawing the cuttomized element when stretch by mouse. OR  the custom element is arround the center point or modified. 
        /// </summary>
        public event EventHandler StretchPropertyChanged;
		/// <summary>
        ///  The EventHandler of cuttomized element snapshot to record operating data of current custom element. 
        /// </summary> 
        public event EventHandler SnapshotEvent;

        /// <summary>
        /// Raised when an element is cloned.
        /// </summary>
        public static event ObjClonedEventHandler ObjClone;

        /// <summary>
        /// Raise the create event.
        /// </summary>
        public void raiseCreateEvent()
        {
            // The constructor subscribes SvgElement_CreatePropertyChanged to this event, so each
            // call appends undo records to SvgOperation.m_lstOperations.
            if (CreatePropertyChanged != null)
            {
                CreatePropertyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raise the move event.
        /// </summary>
        public void raiseMoveEvent()
        {
            // The self-subscribed move handler records something only if GetOperation returns a
            // record for OperationType_Move, which the base class never does.
            if (MovePropertyChanged != null)
            {
                MovePropertyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raise the snapshot event.
        /// </summary>
        public void raiseSnapshotEvent()
        {
            // Appends a snapshot record holding the GetMayModifyAttribute text; raise it before an
            // edit so that Replay can restore the earlier state.
            if (SnapshotEvent != null)
            {
                SnapshotEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raise the rotate event.
        /// </summary>
        public void raiseRotateEvent()
        {
            // As with moves, the self-subscribed rotate handler adds a record only when a
            // GetOperation override builds one.
            if (RotatePropertyChanged != null)
            {
                RotatePropertyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raise the stretch event.
        /// </summary>
        public void raiseStretchEvent()
        {
            // Same pattern as the rotate event; a GetOperation override decides whether a stretch
            // record exists.
            if (StretchPropertyChanged != null)
            {
                StretchPropertyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raise the property changed event.
        /// </summary>
        public void raiseEvent()
        {
            // PathMonitor is notified before listeners run. The base class subscribes nothing to
            // PropertyChanged itself, so only outside handlers react.
            PathMonitor.Instance.Register(null);
            if (PropertyChanged != null)
            {
                PropertyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Process a change of property.
        /// </summary>
        /// <param name="path">path of the changed property</param>
        public virtual void ProcessPropertyChange(IList path)
        {
        }

        /// <summary>
        /// EventHandler target of the creation of object
        /// </summary>
        /// <param name="sender">event-driven object</param>
        /// <param name="e">(Parameter)	Contains no event data.</param>
        private void SvgElement_CreatePropertyChanged(object sender, EventArgs e)
        {
            // The snapshot is added first so that undo can restore the state from before creation.
            // In the base class GetOperation returns null for OperationType_Create, so only the
            // snapshot is added unless a subclass overrides it.
            SvgOperation oper = GetOperation(SvgOperation.OperationType.OperationType_SnapShot);
            if (oper != null)
            {
                SvgOperation.m_lstOperations.Add(oper);
            }
            oper = GetOperation(SvgOperation.OperationType.OperationType_Create);
            if (oper != null)
            {
                SvgOperation.m_lstOperations.Add(oper);
            }
        }
        /// <summary>
        /// EventHandler target of the snapshot of object
        /// </summary>
        /// <param name="sender">event-driven object</param>
        /// <param name="e">(Parameter)	Contains no event data.</param>
        void SvgElement_SnapshotEvent(object sender, EventArgs e)
        {
            // GetOperation calls SvgEnd before it captures the attributes, so taking a snapshot
            // also finishes a pending edit.
            SvgOperation oper = GetOperation(SvgOperation.OperationType.OperationType_SnapShot);
            if (oper != null)
            {
                SvgOperation.m_lstOperations.Add(oper);
            }
        }

        /// <summary>
        /// EventHandler of the rotation of object
        /// </summary>
        /// <param name="sender">event-driven object</param>
        /// <param name="e">(Parameter)	Contains no event data.</param>
        void SvgElement_RotatePropertyChanged(object sender, EventArgs e)
        {
            // Adds nothing in the base class, because GetOperation builds only snapshot records
            // there.
            SvgOperation oper = GetOperation(SvgOperation.OperationType.OperationType_Rotate);
            if (oper != null)
            {
                SvgOperation.m_lstOperations.Add(oper);
            }
        }
        /// <summary>
        /// EventHandler of the stretch of object
        /// </summary>
        /// <param name="sender">event-driven object</param>
        /// <param name="e">(Parameter)	Contains no event data.</param>
        void SvgElement_StretchPropertyChanged(object sender, EventArgs e)
        {
            // Adds a record only when a GetOperation override returns one for
            // OperationType_Stretch.
            SvgOperation oper = GetOperation(SvgOperation.OperationType.OperationType_Stretch);
            if (oper != null)
            {
                SvgOperation.m_lstOperations.Add(oper);
            }
        }
        /// <summary>
        /// EventHandler of the movement of object
        /// </summary>
        /// <param name="sender">event-driven object</param>
        /// <param name="e">Parameter)	Contains no event data.</param>
        void SvgElement_MovePropertyChanged(object sender, EventArgs e)
        {
            // Adds a record only when a GetOperation override returns one for OperationType_Move.
            SvgOperation oper = GetOperation(SvgOperation.OperationType.OperationType_Move);
            if (oper != null)
            {
                SvgOperation.m_lstOperations.Add(oper);
            }
        }
		#endregion // end of region Delegate, Event Declarations.

		/// <summary>
		/// Numeric copies of the OrderOfShow and ShowMode attributes, kept in step by those
		/// property setters and by FinishEleAttr.
		/// </summary>
		public int m_nOrderOfShow = 0;
		public SpecialShowMode m_nSpecialShowMode = SpecialShowMode.Normal;

		/// <summary>
		/// Overlay switches read by DrawSelectedMark. The first chooses a solid red pivot cross
		/// over a half-transparent one. The second hides the handles, frame and pivot during
		/// embedded playback. The third turns the rotate handle red instead of green.
		/// </summary>
		public bool m_bShowRotateCenter = false;
		public bool m_bEmbeddedPlaying = false;
		public bool m_bRotateMove = false;


		/// <summary>
		/// If either IsTool or m_bIsTool2 is set, the element is left out of GetXML output.
		/// DrawSelectedMark switches to the reduced tool overlay only when both are set.
		/// </summary>
		private bool m_bIsTool = false;
        [Description("是否是工具")]
        [ReadOnly(true)]
        [DisplayName("是否是工具")]
        [CategoryAttribute("通用")]
        /// <summary>
        /// 获取或设置是否是工具
        /// </summary>
        public bool IsTool
        {
            get
            {
                return m_bIsTool;
            }
            set
            {
                m_bIsTool = value;
            }
        }
        /// <summary>
        /// 是否是工具（可以从工具箱拉出来修改属性的那种工具类型）
        /// </summary>
        public bool m_bIsTool2 = false;

		/// <summary>
        /// 是否是角度工具
		/// </summary>
        public bool m_bSvgProtractor = false;

        public bool m_bVisible = true;

        /// <summary>
        /// Tree links form a doubly linked sibling list under each parent, and each parent also
        /// points at its first and last child. The tree methods below keep all of these pointers
        /// consistent.
        /// </summary>
        protected SvgElement m_Parent;
        protected SvgElement m_Child;
        protected SvgElement m_LastChild;
        protected SvgElement m_Next;
        protected SvgElement m_Previous;

        /// <summary>
        /// The element name and value feed OpenXMLTag. m_bHasValue decides whether
        /// CloneAttributeList copies the value. m_arrayAttributes holds one SvgAttribute per
        /// registered type.
        /// </summary>
        protected SvgDoc m_doc;
        protected int m_nInternalId;
        public string m_strElementName;
        protected string m_strElementValue;
        protected bool m_bHasValue;
        protected SvgElementType m_ElementType;
        private ArrayList m_arrayAttributes;
        protected string m_strElementFriendName;

        public static float m_nXDiff = 0f;
        /// <summary>
        /// Shared by every element: a clone of the current culture's number format whose decimal
        /// separator each constructor sets to '$', so SetTransformData writes 12.5 as "12$50".
        /// </summary>
        public static NumberFormatInfo localFormatProvider = (NumberFormatInfo)NumberFormatInfo.CurrentInfo.Clone();

		#endregion

        #region Enumerations

        /// <summary>
        /// Position of a point relative to the element.
        /// </summary>
        public enum PointPosition
        {
            /// <summary>
            /// Hit results of SearchPoint; the base SearchPoint returns ppUndefined, ppSelect,
            /// ppRotate, ppScale, ppTargetLink, ppContextMenu, ppRotateCenter, ppRightBorder (7, a
            /// WE stretch for the callers) and ppBottomBorder (8, an NS stretch).
            /// </summary>
            ppUndefined = -1,
            ppSelect = 0,
            ppRotate = 1,
            ppScale = 2,
            ppTargetLink = 3,
            ppContextMenu = 4,
            ppRotateCenter = 5,
            ppRightBorder = 7,
            ppLeftBorder = 6,
            ppTopBorder = 9,
            ppBottomBorder = 8,
            ppArcRadius = 10,
            ppHotPoints = 11,
            ppHotRegions = 12,
            ppHotOtherRegions = 13
        }

        /// <summary>
        /// Special show mode of the element.
        /// </summary>
        public enum SpecialShowMode
        {
            /// <summary>
            /// Stored as the integer text of the SpecialShowMode attribute and cast back by
            /// ShowMode and FinishEleAttr.
            /// </summary>
            Normal = 0,
            Rotate = 1,
            FlyIn = 2,
            SlowShow = 3
        }

        /// <summary>
        /// Type of the element.
        /// </summary>
        public enum SvgElementType
        {
            /// <summary>
            /// Kept in m_ElementType. OpenXMLTag and FillAttributeList handle typeImage specially,
            /// and GetTagXml descends into children only for typeText and typeGroup.
            /// </summary>
            typeUnsupported = 0,
            typeSvg = 1,
            typeDesc = 2,
            typeText = 3,
            typeTSpan = 4,
            typeGroup = 5,
            typeTable = 6,
            typeRect = 7,
            typeCircle = 8,
            typeEllipse = 9,
            typeArc = 10,
            typeLine = 11,
            typePath = 12,
            typePolygon = 13,
            typeTrapezia = 14,
            typePolygline = 15,
            typeModePolyline = 16,
            typeImage = 17,
            typeCell = 18,
            typeRuler = 19,
            typeTriangle = 20,
            typeSolidPolyline = 21,
            typeLinearGradientPolyline = 22,
            typeTextureColorPolyline = 23,
            typeRedYellowBluePolyline = 24,
            typePie = 25,
            type_MathTool_Protractor = 26,
            // Types no element of this library has; their callers' branches wait for such elements.
            typeFlash = 27, typeMerge = 28, typeMovie = 29, typeWB = 30, typeLaserPointer = 31, typeHighlightPen = 32,
            typeEquation = 33, typeAceText = 34, typeAnnotation = 35, typeShapeCircle = 36, typeShapePolygon = 37,
            typePenLine = 38, typeBrushLine = 39, typePicture = 40
        }

        #endregion

        #region Properties

        /// <summary>
        /// Reads and writes the attribute list directly; an unset id reads back as an empty string,
        /// never as null.
        /// </summary>
        [Description("Standard XML attribute for assigning a unique name to an element.")]
        [Category("(Core)")]
        [Browsable(false)]
        /// <summary>
        /// Gets or sets the id of the element.
        /// </summary>
        public string Id
        {
            get
            {
                return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrCore_Id);
            }
            set
            {
                SetAttributeValue(SvgAttribute.SvgAttributeType.attrCore_Id, value);
            }
        }

        /// <summary>
        /// Raw transform text, normally produced by SetTransformData and parsed by
        /// ParseTransformData. Setting it here does not update the numeric rotation or translation
        /// fields.
        /// </summary>
        [Browsable(false)]
        [Category("(Specific)")]
        [Description("Transform of the element. A value of specify how to transform the element.")]
        /// <summary>
        /// Gets or sets the transform of the element.
        /// </summary>
        public string Transform
        {
            get
            {
                return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Transform);
            }
            set
            {
                SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Transform, value);
            }
        }

        /// <summary>
        /// Link path. A non-empty value makes DrawSelectedMark show the link icon and lets
        /// SearchPoint report ppTargetLink.
        /// </summary>
        [DisplayName("链接对象")]
        [Category("(链接对象)")]
        [Description("链接对象文件的路径")]
        /// <summary>
        /// 获取或设置链接对象
        /// </summary>
        public string Target
        {
            get
            {
                return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrXLink_Target);
            }
            set
            {
                SetAttributeValue(SvgAttribute.SvgAttributeType.attrXLink_Target, value);
            }
        }

        /// <summary>
        /// Voice clip path stored as an attribute. Start and stop times live in separate attributes
        /// reached through SetVoiceStart and SetVoiceStop.
        /// </summary>
        [DisplayName("链接声音")]
        [Category("(链接声音)")]
        [Description("链接声音文件的路径")]
        /// <summary>
        /// 获取或设置链接声音
        /// </summary>
        public string Voice
        {
            get
            {
                return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrXLink_Voice);
            }
            set
            {
                SetAttributeValue(SvgAttribute.SvgAttributeType.attrXLink_Voice, value);
            }
        }

        /// <summary>
        /// Keeps the flag and the lock attribute in step. Locking stores "1" and unlocking clears
        /// the value; FinishEleAttr reads it back as an integer, so a cleared value counts as
        /// unlocked.
        /// </summary>
        [Description("是否锁定")]
        [DisplayName("是否锁定")]
        [CategoryAttribute("通用")]
        /// <summary>
        /// 获取或设置是否锁定
        /// </summary>
        public bool IsLocked
        {
            get
            {
                return m_bLockFlag;
            }
            set
            {
                m_bLockFlag = value;
                if (m_bLockFlag)
                    SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Lock, "1");
                else
                    SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Lock, null);
            }
        }
        [DisplayNameAttribute("显示顺序")]
        [CategoryAttribute("显示")]
        [Description("显示顺序")]
        /// <summary>
        /// 获取或设置显示顺序
        /// </summary>
        public string OrderOfShow
        {
            get
            {
                return this.GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrProperty_OrderOfShow);
            }
            set
            {
                // Parsed first, so text such as "a" throws FormatException and leaves the attribute
                // and m_nOrderOfShow as they were.
                m_nOrderOfShow = int.Parse(value);
                this.SetAttributeValue(SvgAttribute.SvgAttributeType.attrProperty_OrderOfShow, value);
            }

        }
        [DisplayNameAttribute("显示模式")]
        [Description("显示模式")]
        [CategoryAttribute("显示")]
        /// <summary>
        /// 获取或设置显示模式
        /// </summary>
        public string ShowMode
        {
            get
            {
                return this.GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrProperty_SpecialShowMode);
            }
            set
            {
                // Parsed first, as the show order is. The integer is cast with no range check: "2"
                // gives FlyIn, while "9" is kept as an undefined enum value.
                m_nSpecialShowMode = (SpecialShowMode)int.Parse(value);
                this.SetAttributeValue(SvgAttribute.SvgAttributeType.attrProperty_SpecialShowMode, value);
            }
        }

        /// <summary>
        /// 是否是频闪灯效
        /// </summary>
        [Description("Show SpotLight")]
        [CategoryAttribute("Propery")]
        [Browsable(false)]
        public int ShowSpotLight
        {
            // The base constructor does not register attrPageShowSpotLight. Until a subclass adds
            // it with AddAttr, this reads 0 and the setter changes nothing.
            get
            {
                return GetAttributeIntValue(SvgAttribute.SvgAttributeType.attrPageShowSpotLight);
            }
            set
            {
                this.SetAttributeValue(SvgAttribute.SvgAttributeType.attrPageShowSpotLight, value);
            }
        }

        /// <summary>
        /// Same as ShowSpotLight: a subclass must add attrPageShowScreenShade before any value can
        /// be stored.
        /// </summary>
        [Description("Show ScreenShade")]
        [Browsable(false)]
        [CategoryAttribute("Propery")]
        /// <summary>
        /// 是否是屏幕遮罩
        /// </summary>
        public int ShowScreenShade
        {
            get
            {
                return this.GetAttributeIntValue(SvgAttribute.SvgAttributeType.attrPageShowScreenShade);
            }
            set
            {
                this.SetAttributeValue(SvgAttribute.SvgAttributeType.attrPageShowScreenShade, value);
            }
        }

        #endregion

        #region Element tree

        /// <summary>
        /// Reset all links of the element.
        /// </summary>
        public void initLink()
        {
            // Clears only this element's own pointers. Neighbours and the parent still point at
            // it, so use unlinkElement to detach it from a live tree.
            m_Parent = null;
            m_Child = null;
            m_LastChild = null;
            m_Previous = null;
            m_Next = null;
        }

        public SvgElement getParent()
        {
            return m_Parent;
        }

        /// <summary>
        /// Append this element as last child of the given element.
        /// </summary>
        public void setParent(SvgElement ele)
        {
            // Appends this element as the parent's last child. Null only clears the parent pointer
            // and leaves the sibling links as they are. Only links are written here, so call
            // unlinkElement first if the element sits elsewhere in a tree.
            if (ele == null)
            {
                m_Parent = null;
                return;
            }
            m_Parent = ele;
            // An empty parent has both child pointers null, so this element becomes its first and
            // last child at once.
            if (ele.m_Child == null)
            {
                ele.m_Child = this;
            }
            if (ele.m_LastChild == null)
            {
                ele.m_LastChild = this;
                return;
            }
            // Otherwise the element is chained after the current last child.
            ele.m_LastChild.m_Next = this;
            m_Previous = ele.m_LastChild;
            ele.m_LastChild = this;
        }

        public SvgElement getChild()
        {
            return m_Child;
        }

        /// <summary>
        /// Insert the given element as first child.
        /// </summary>
        public void setChild(SvgElement ele)
        {
            // Null detaches all children by clearing both child pointers; the children themselves
            // still name this element as their parent.
            if (ele == null)
            {
                m_Child = null;
                m_LastChild = null;
                return;
            }
            // Nothing happens if the element is already the first child; otherwise it is linked in
            // front of the old first child.
            if (ele.m_Parent == this && ele.m_Parent.getChild() == ele)
            {
                return;
            }
            ele.m_Parent = this;
            if (m_Child != null)
            {
                ele.m_Next = m_Child;
                m_Child.m_Previous = ele;
            }
            m_Child = ele;
            // The first insertion into an empty list also makes the element the last child.
            if (m_LastChild == null)
            {
                m_LastChild = ele;
            }
        }

        public SvgElement getLastChild()
        {
            return m_LastChild;
        }

        /// <summary>
        /// Append the given element as last child.
        /// </summary>
        public void setLastChild(SvgElement ele)
        {
            // Same null handling as setChild. An element that is already last is skipped;
            // otherwise it is chained after the old last child and its m_Next is cleared.
            if (ele == null)
            {
                m_Child = null;
                m_LastChild = null;
                return;
            }
            if (ele.m_Parent == this && ele.m_Parent.getLastChild() == ele)
            {
                return;
            }
            ele.m_Parent = this;
            if (m_LastChild != null)
            {
                m_LastChild.m_Next = ele;
                ele.m_Previous = m_LastChild;
                ele.m_Next = null;
            }
            m_LastChild = ele;
            if (m_Child == null)
            {
                m_Child = ele;
            }
        }

        public SvgElement getNext()
        {
            return m_Next;
        }

        /// <summary>
        /// Insert this element before the given element.
        /// </summary>
        public void setNext(SvgElement ele)
        {
            // Despite the name, this places this element immediately before ele, taking over ele's
            // parent and previous sibling. If ele was the first child, the parent's first-child
            // pointer moves to this element.
            if (ele == null)
            {
                return;
            }
            m_Parent = ele.m_Parent;
            m_Previous = ele.m_Previous;
            m_Next = ele;
            if (ele.m_Previous != null)
            {
                ele.m_Previous.m_Next = this;
            }
            else if (ele.m_Parent != null && ele.m_Parent.m_Child == ele)
            {
                ele.m_Parent.m_Child = this;
            }
            ele.m_Previous = this;
        }

        public SvgElement getPrevious()
        {
            return m_Previous;
        }

        /// <summary>
        /// Insert this element after the given element.
        /// </summary>
        public void setPrevious(SvgElement ele)
        {
            // Places this element immediately after ele, and moves the parent's last-child pointer
            // to it if ele was last. Null is ignored.
            if (ele == null)
            {
                return;
            }
            m_Parent = ele.m_Parent;
            m_Next = ele.m_Next;
            m_Previous = ele;
            if (ele.m_Next != null)
            {
                ele.m_Next.m_Previous = this;
            }
            ele.m_Next = this;
            if (ele.m_Parent != null && ele.m_Parent.m_LastChild == ele)
            {
                ele.m_Parent.m_LastChild = this;
            }
        }

        /// <summary>
        /// Remove the element from the tree.
        /// </summary>
        public void unlinkElement()
        {
            // Splices the element out of its sibling list and repairs the parent's first and last
            // pointers. Its own children stay attached, so the whole subtree moves with it.
            SvgElement parent = m_Parent;
            SvgElement next = m_Next;
            SvgElement previous = m_Previous;
            if (parent != null)
            {
                if (parent.m_Child == this)
                {
                    parent.m_Child = next;
                }
                if (parent.m_LastChild == this)
                {
                    parent.m_LastChild = previous;
                }
            }
            if (next != null)
            {
                next.m_Previous = previous;
            }
            if (previous != null)
            {
                previous.m_Next = next;
            }
            m_Parent = null;
            m_Previous = null;
            m_Next = null;
        }

        public int getInternalId()
        {
            return m_nInternalId;
        }

        public void setInternalId(int nId)
        {
            m_nInternalId = nId;
        }

        public string getElementFriendName()
        {
            return m_strElementFriendName;
        }

        public string getElementName()
        {
            return m_strElementName;
        }

        public string getElementValue()
        {
            return m_strElementValue;
        }

        public void setElementValue(string sValue)
        {
            m_strElementValue = sValue;
        }

        public bool HasValue()
        {
            return m_bHasValue;
        }

        public SvgElementType getElementType()
        {
            return m_ElementType;
        }

        #endregion

        #region XML and attributes

        /// <summary>
        /// Get the opening tag of the element with its attributes and value.
        /// </summary>
        public string OpenXMLTag()
        {
            // Writes the start tag and its attributes. For an image element the href is taken from
            // SvgImage.HRef instead of the stored attribute value.
            string sXML = "<" + m_strElementName;
            for (int i = 0; i < m_arrayAttributes.Count; i++)
            {
                SvgAttribute attr = (SvgAttribute)m_arrayAttributes[i];
                if (m_ElementType == SvgElementType.typeImage && attr.AttributeType == SvgAttribute.SvgAttributeType.attrXLink_HRef)
                {
                    sXML = sXML + " xlink:href=\"" + ((SvgImage)this).HRef + "\"";
                }
                else
                {
                    sXML += attr.GetXML();
                }
            }
            // An element with no value and no children closes itself. One with children leaves the
            // tag open so GetXML can append them.
            if (m_strElementValue == "")
            {
                if (m_Child == null)
                {
                    sXML += "/>\n";
                }
                else
                {
                    sXML += ">\n";
                }
            }
            else
            {
                // Text values follow '>' directly, with <, >, &, newline and space swapped for the
                // fixed characters U+00F0 to U+00F4, so markup characters never appear inside the
                // text. SetAttributeValue(string, string) maps the same five characters back.
                sXML += ">";
                char[] chars = m_strElementValue.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    if (chars[i] == '<')
                        chars[i] = '\u00F0';
                    if (chars[i] == '>')
                        chars[i] = '\u00F1';
                    if (chars[i] == '&')
                        chars[i] = '\u00F2';
                    if (chars[i] == '\n')
                        chars[i] = '\u00F3';
                    if (chars[i] == ' ')
                        chars[i] = '\u00F4';
                }
                sXML += new string(chars);
            }
            return sXML;
        }

        /// <summary>
        /// Get the closing tag of the element.
        /// </summary>
        public string CloseXMLTag()
        {
            // Mirrors the test in OpenXMLTag: a self-closed tag needs no end tag.
            if (m_strElementValue == "" && m_Child == null)
            {
                return "";
            }
            return "</" + m_strElementName + ">\n";
        }

        /// <summary>
        /// Get the XML of the element, its children and its following siblings.
        /// </summary>
        public string GetXML()
        {
            // Serializes this element, its whole subtree and then every following sibling, so
            // calling it on a first child writes the entire list. Tool elements are left out
            // together with their children, but their siblings are still written. Each sibling
            // adds one level of recursion.
            string sXML = "";
            try
            {
                if (!IsTool && !m_bIsTool2)
                {
                    sXML = OpenXMLTag();
                    if (m_Child != null)
                    {
                        string sChildXML = m_Child.GetXML();
                        sXML += sChildXML;
                    }
                    string sCloseXML = CloseXMLTag();
                    sXML += sCloseXML;
                }
            }
            catch (Exception ex)
            {
                // A failure shows the stack trace in a message box. Whatever text was already
                // built for this element is kept, and the following siblings are still written.
                MessageBox.Show(ex.StackTrace);
            }
            SvgElement next = m_Next;
            if (next != null)
            {
                sXML += next.GetXML();
            }
            return sXML;
        }

        /// <summary>
        /// Get the XML of the element alone, with children for text and group elements.
        /// </summary>
        public string GetTagXml()
        {
            // Writes only this element, without its following siblings and ignoring the tool
            // flags. Children are included only for text and group elements, each through its own
            // GetTagXml.
            string sXML = OpenXMLTag();
            if (getElementType() == SvgElementType.typeText || getElementType() == SvgElementType.typeGroup)
            {
                for (SvgElement child = getChild(); child != null; child = child.getNext())
                {
                    sXML += child.GetTagXml();
                }
            }
            sXML += CloseXMLTag();
            return sXML;
        }

        protected void AddAttr(SvgAttribute.SvgAttributeType type, object objValue)
        {
            // Appends without checking for duplicates. Lookups return the first match, so each
            // type should be added once, normally from a constructor.
            SvgAttribute attr = new SvgAttribute(type);
            attr.Value = objValue;
            m_arrayAttributes.Add(attr);
        }

        internal object GetAttributeValue(SvgAttribute.SvgAttributeType type)
        {
            // Linear search by type. Returns null both when the type was never added and when its
            // value is unset.
            for (int i = 0; i < m_arrayAttributes.Count; i++)
            {
                SvgAttribute attr = (SvgAttribute)m_arrayAttributes[i];
                if (attr.AttributeType == type)
                {
                    return attr.Value;
                }
            }
            return null;
        }

        internal string GetAttributeStringValue(SvgAttribute.SvgAttributeType type)
        {
            object objValue = GetAttributeValue(type);
            if (objValue != null)
            {
                return objValue.ToString();
            }
            return "";
        }

        internal int GetAttributeIntValue(SvgAttribute.SvgAttributeType type)
        {
            // A missing value and text that Convert.ToInt32 rejects both give 0: "12" gives 12,
            // "abc" gives 0.
            object objValue = GetAttributeValue(type);
            if (objValue != null)
            {
                int nValue = 0;
                try
                {
                    nValue = Convert.ToInt32(objValue.ToString());
                }
                catch
                {
                }
                return nValue;
            }
            return 0;
        }

        internal Color GetAttributeColorValue(SvgAttribute.SvgAttributeType type)
        {
            // Black is returned when the value is missing or is not a boxed Color.
            object objValue = GetAttributeValue(type);
            if (objValue != null)
            {
                Color color = Color.Black;
                try
                {
                    color = (Color)objValue;
                }
                catch
                {
                }
                return color;
            }
            return Color.Black;
        }

        internal bool SetAttributeValue(string strName, string strValue)
        {
            bool bReturn = false;
            // Matches by attribute name rather than by type. For names other than xlink:href, the
            // five characters written by OpenXMLTag are first mapped back to <, >, &, newline and
            // space.
            if (!strName.StartsWith("xlink:href"))
            {
                char[] chars = strValue.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    if (chars[i] == '\u00F0')
                        chars[i] = '<';
                    if (chars[i] == '\u00F1')
                        chars[i] = '>';
                    if (chars[i] == '\u00F2')
                        chars[i] = '&';
                    if (chars[i] == '\u00F3')
                        chars[i] = '\n';
                    if (chars[i] == '\u00F4')
                        chars[i] = ' ';
                }
                strValue = new string(chars);
            }
            // The stored value depends on the data type. String and href text is kept as is, enum
            // text becomes the index of the matching entry in AttributeEnumValues, and colour text
            // goes through String2Color.
            for (int i = 0; i < m_arrayAttributes.Count; i++)
            {
                SvgAttribute attr = (SvgAttribute)m_arrayAttributes[i];
                if (attr.Name == strName)
                {
                    switch (attr.AttributeDataType)
                    {
                        case SvgAttribute.SvgAttributeDataType.datatypeString:
                        case SvgAttribute.SvgAttributeDataType.datatypeHRef:
                            attr.Value = strValue;
                            break;
                        case SvgAttribute.SvgAttributeDataType.datatypeEnum:
                            // Text that matches no enum entry is stored as 0, the first entry; a
                            // match on the third entry stores 2.
                            int nValue = 0;
                            try
                            {
                                for (int j = 0; j < attr.AttributeEnumValues.Count; j++)
                                {
                                    if (strValue.Equals((string)attr.AttributeEnumValues[j]))
                                    {
                                        nValue = j;
                                        break;
                                    }
                                }
                            }
                            catch
                            {
                            }
                            attr.Value = nValue;
                            break;
                        case SvgAttribute.SvgAttributeDataType.datatypeColor:
                            // An empty colour string means transparent, not black.
                            if (strValue == "")
                            {
                                attr.Value = Color.Transparent;
                            }
                            else
                            {
                                Color color = attr.String2Color(strValue);
                                attr.Value = color;
                            }
                            break;
                    }
                    // Returns true once the name is found, even for data types the switch does not
                    // handle, which keep their old value. False means no attribute has that name,
                    // and nothing is added.
                    bReturn = true;
                    break;
                }
            }
            return bReturn;
        }

        internal bool SetAttributeValue(SvgAttribute.SvgAttributeType type, object objValue)
        {
            // Stores the object as is, with no conversion. Returns false and adds nothing when the
            // type was never registered.
            bool bReturn = false;
            for (int i = 0; i < m_arrayAttributes.Count; i++)
            {
                SvgAttribute attr = (SvgAttribute)m_arrayAttributes[i];
                if (attr.AttributeType == type)
                {
                    bReturn = true;
                    attr.Value = objValue;
                    break;
                }
            }
            return bReturn;
        }

        /// <summary>
        /// Fill lists with the sorted attribute types, names and values.
        /// </summary>
        public void FillAttributeList(ArrayList aType, ArrayList aName, ArrayList aValue)
        {
            // Sorts the element's own list in place, by attribute group and then by type, so
            // calling this also reorders later XML output.
            IComparer comparer = new CEleComparer();
            m_arrayAttributes.Sort(comparer);
            for (int i = 0; i < m_arrayAttributes.Count; i++)
            {
                SvgAttribute attr = (SvgAttribute)m_arrayAttributes[i];
                aType.Add(attr.AttributeType);
                aName.Add(attr.Name);
                // The image href is taken from SvgImage.HRef, matching what OpenXMLTag writes.
                if (m_ElementType == SvgElementType.typeImage && attr.AttributeType == SvgAttribute.SvgAttributeType.attrXLink_HRef)
                {
                    aValue.Add(((SvgImage)this).HRef);
                }
                else
                {
                    aValue.Add(attr.Value);
                }
            }
        }

        /// <summary>
        /// Copy the attributes of another element.
        /// </summary>
        public void CloneAttributeList(SvgElement eleToClone)
        {
            // Rebuilds this element's attribute list from the source's sorted types and values.
            // Attributes the source lacks are dropped, and the order follows the source's sort.
            ArrayList aType = new ArrayList();
            ArrayList aName = new ArrayList();
            ArrayList aValue = new ArrayList();
            eleToClone.FillAttributeList(aType, aName, aValue);
            m_arrayAttributes.Clear();
            for (int i = 0; i < aType.Count; i++)
            {
                AddAttr((SvgAttribute.SvgAttributeType)aType[i], aValue[i]);
            }
            // The element value is copied only when this element type carries a value.
            if (m_bHasValue)
            {
                m_strElementValue = eleToClone.m_strElementValue;
            }
        }

        #endregion

        #region Construction

        protected SvgElement(SvgDoc doc)
        {
            // Registers the common attributes every element supports, all unset. SetAttributeValue
            // and the properties above can store values only for types added here or by a subclass
            // through AddAttr.
            m_doc = doc;
            m_arrayAttributes = new ArrayList();
            AddAttr(SvgAttribute.SvgAttributeType.attrCore_Id, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Transform, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Lock, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrXLink_Target, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrXLink_Voice, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrXLink_Voice_StartTime, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrXLink_Voice_StopTime, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrProperty_OrderOfShow, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrProperty_SpecialShowMode, null);
            m_Parent = null;
            m_Child = null;
            m_Next = null;
            m_Previous = null;
            m_strElementName = "unsupported";
            m_strElementValue = "";
            m_bHasValue = false;
            m_ElementType = SvgElementType.typeUnsupported;
            m_bSelected = false;
            m_bSvgDragCopy = false;
            m_nSelPenWidth = 2f;
            m_nSelPenStyle = DashStyle.Dash;
            m_nRotateCircleHeight = 20f;
            m_nRotateCircleRadius = 6f;
            m_nLinkRectangleLen = 16f;
            m_nInitXPos = 0f;
            m_nInitYPos = 0f;
            m_nXCenter = 0f;
            m_nYCenter = 0f;
            m_nXCenter0 = 0f;
            m_nYCenter0 = 0f;
            m_bRotated = false;
            m_nRotateAngle = 0f;
            m_nXRotateCenter = 0f;
            m_nYRotateCenter = 0f;
            m_nRotateAngle0 = 0f;
            m_nXRotateCenter0 = 0f;
            m_nYRotateCenter0 = 0f;
            m_bTranslated = false;
            m_nXTranslateDist = 0f;
            m_nYTranslateDist = 0f;
            m_nXTranslateDist0 = 0f;
            m_nYTranslateDist0 = 0f;
            m_bScaled = false;
            m_nXScaleVal = 0f;
            m_nYScaleVal = 0f;
            m_bVisible = true;
            m_bLockFlag = false;
            m_bRotateMove = false;
            m_bIsTool = false;
            // Set through the properties so that both the attributes and the numeric fields start
            // at 0. This also lets FinishEleAttr parse them later without failing.
            OrderOfShow = "0";
            ShowMode = "0";
            // Changes the shared static format for all elements every time an element is built.
            localFormatProvider.NumberDecimalSeparator = "$";
            // The element listens to its own events, so the raise methods turn into undo records
            // without outside wiring.
            CreatePropertyChanged += new EventHandler(SvgElement_CreatePropertyChanged);
            MovePropertyChanged += new EventHandler(SvgElement_MovePropertyChanged);
            StretchPropertyChanged += new EventHandler(SvgElement_StretchPropertyChanged);
            RotatePropertyChanged += new EventHandler(SvgElement_RotatePropertyChanged);
            SnapshotEvent += new EventHandler(SvgElement_SnapshotEvent);
        }

        ~SvgElement()
        {
            m_Parent = null;
            m_Child = null;
            m_Next = null;
            m_Previous = null;
        }

        #endregion

        #region virtual method of link and voice


        /// <summary>
        /// Set link target of element.
        /// </summary>
        /// <param name="target">The target url of link</param>
        /// <returns></returns>
        public virtual bool SetLinkTarget(string target)
        {
            // Returns false only when the target attribute is missing, which the base constructor
            // prevents.
            return SetAttributeValue(SvgAttribute.SvgAttributeType.attrXLink_Target, target);
        }
        /// <summary>
        /// Get link target of element.
        /// </summary>
        /// <returns>The target url of link</returns>
        public virtual string GetLinkTarget()
        {
            return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrXLink_Target);
        }
        /// <summary>
        /// Set voice of element.
        /// </summary>
        /// <param name="voice">The voice url of link</param>
        /// <returns></returns>
        public virtual bool SetVoice(string voice)
        {
            return this.SetAttributeValue(SvgAttribute.SvgAttributeType.attrXLink_Voice, voice);
        }
        /// <summary>
        /// Get voice  of element.
        /// </summary>
        /// <returns>voice url of link </returns>
        public virtual string GetVoice()
        {
            return this.GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrXLink_Voice);
        }
        /// <summary>
        /// Set link voice begin timing of element.
        /// </summary>
        /// <param name="voice">The time begin voice.</param>
        /// <returns></returns>
        public virtual bool SetVoiceStart(string voice)
        {
            // Times are stored as plain text; no parsing or range check happens here.
            return this.SetAttributeValue(SvgAttribute.SvgAttributeType.attrXLink_Voice_StartTime, voice);
        }
        /// <summary>
        /// Get  link voice begin timing of element.
        /// </summary>
        /// <returns>time begin voice </returns>
        public virtual string GetVoiceStart()
        {
            return this.GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrXLink_Voice_StartTime);
        }
        /// <summary>
        /// Set  link voice stop timing of element.
        /// </summary>
        /// <param name="voice">The time stop voice</param>
        /// <returns></returns>
        public virtual bool SetVoiceStop(string voice)
        {
            return this.SetAttributeValue(SvgAttribute.SvgAttributeType.attrXLink_Voice_StopTime, voice);
        }
        /// <summary>
        /// Get  link voice stop timing  of element.
        /// </summary>
        /// <returns>time stop voice</returns>
        public virtual string GetVoiceStop()
        {
            return this.GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrXLink_Voice_StopTime);
        }
        #endregion

        #region Drawing and hit test

        /// <summary>
        /// Draw the shape of the element.
        /// </summary>
        /// <param name="g">graphics handle</param>
        public virtual void DrawShape(Graphics g)
        {
        }

        /// <summary>
        /// Draw the selection frame and handles of the element.
        /// </summary>
        /// <param name="g">graphics handle</param>
        /// <param name="bTransform">Whether to apply the element transform first.</param>
        public virtual void DrawSelectedMark(Graphics g, bool bTransform)
        {
            // Draws nothing for an unselected element.
            if (!m_bSelected)
                return;
            // With bTransform, the Graphics is set to the element's local frame. The steps are:
            // shift so the pivot is the origin, rotate by m_nRotateAngle, move back to the pivot's
            // world position, then add the translation. This matrix is the inverse of
            // TranslatePointToCenter, so the handles drawn here line up with SearchPoint.
            if (bTransform)
            {
                if (m_bRotated)
                {
                    g.TranslateTransform(m_nXCenter - m_nXRotateCenter, m_nYCenter - m_nYRotateCenter);
                    g.RotateTransform(m_nRotateAngle, MatrixOrder.Append);
                    g.TranslateTransform(m_nXRotateCenter, m_nYRotateCenter, MatrixOrder.Append);
                }
                else
                {
                    g.TranslateTransform(m_nXCenter, m_nYCenter);
                }
                if (m_bTranslated)
                {
                    g.TranslateTransform(m_nXTranslateDist, m_nYTranslateDist, MatrixOrder.Append);
                }
            }
            if (!m_bEmbeddedPlaying)
            {
                // The rotate handle is red while m_bRotateMove is set, and green otherwise.
                SolidBrush rotateBrush = new SolidBrush(m_bRotateMove ? Color.Red : Color.Green);
                g.FillEllipse(rotateBrush, m_rectMidtop);
                rotateBrush.Dispose();
            }
            // Tool elements with both flags get only the rotate handle and a stem down to the top
            // edge, plus the scale circle unless they are protractors. The transform is then reset
            // and nothing else is drawn.
            if (IsTool && m_bIsTool2)
            {
                Pen linePen = new Pen(Color.Black, 1f);
                g.DrawLine(linePen, m_rectMidtop.X + m_rectMidtop.Width / 2f, m_rectMidtop.Y + m_rectMidtop.Height, m_rectMidtop.X + m_rectMidtop.Width / 2f, -m_rectBounding.Height / 2f);
                linePen.Dispose();
                if (!m_bSvgProtractor)
                {
                    Pen scalePen = new Pen(Color.Black, 1f);
                    g.DrawEllipse(scalePen, m_rectRightbottom);
                    scalePen.Dispose();
                }
                g.ResetTransform();
                return;
            }
            if (!m_bEmbeddedPlaying)
            {
                // The link icon appears only when a target is set and the document has an icon
                // image loaded.
                if (Target != null && Target.Length > 0 && SvgDoc.imgLinkTarget != null)
                {
                    g.DrawImage(SvgDoc.imgLinkTarget, m_rectLink);
                }
                Pen centerPen;
                // Alpha 125 draws the pivot cross at about half opacity when the pivot is not
                // being shown explicitly.
                if (m_bShowRotateCenter)
                {
                    centerPen = new Pen(Color.Red, 2f);
                }
                else
                {
                    centerPen = new Pen(Color.FromArgb(125, Color.Red), 2f);
                }
                // The pivot is stored in world coordinates, so it is mapped into the local frame
                // before a 10-pixel cross is drawn on it.
                PointF ptCenter = new PointF(m_nXRotateCenter, m_nYRotateCenter);
                ptCenter = TranslatePointToCenter(ptCenter);
                g.DrawLine(centerPen, ptCenter.X - 5f, ptCenter.Y, ptCenter.X + 5f, ptCenter.Y);
                g.DrawLine(centerPen, ptCenter.X, ptCenter.Y - 5f, ptCenter.X, ptCenter.Y + 5f);
                centerPen.Dispose();
            }
            Pen pen = new Pen(Color.Black, 1f);
            float[] dashPattern = new float[2];
            if (!m_bSvgProtractor)
            {
                g.DrawEllipse(pen, m_rectRightbottom);
            }
            // Menu button next to the scale handle, drawn as a circle with its right half filled
            // blue. With the default radius of 6 it is a 10 by 10 square whose top sits 8 above
            // the top of the bounding box.
            Rectangle rectMenu = new Rectangle((int)m_rectRightbottom.Left + 2, -(int)m_rectBounding.Height / 2 - 8, (int)m_nRotateCircleRadius * 2 - 2, (int)m_nRotateCircleRadius * 2 - 2);
            SolidBrush menuBrush = new SolidBrush(Color.Blue);
            g.DrawEllipse(pen, rectMenu);
            g.FillPie(menuBrush, rectMenu, -90f, 180f);
            menuBrush.Dispose();
            // Dash pattern of 3 units on and 4 off for the frame.
            dashPattern[0] = 3f;
            dashPattern[1] = 4f;
            pen.DashPattern = dashPattern;
            pen.DashStyle = DashStyle.Custom;
            // The four frame corners and both ends of the rotate stem are mapped to device
            // coordinates. The frame is drawn after the transform is reset, so its dashes and
            // one-pixel width are neither rotated nor scaled.
            PointF[] ptfs = new PointF[6];
            Point[] pts = new Point[5];
            ptfs[0].X = m_rectBounding.X;
            ptfs[0].Y = m_rectBounding.Y;
            ptfs[1].X = m_rectBounding.X + m_rectBounding.Width;
            ptfs[1].Y = m_rectBounding.Y;
            ptfs[2].X = m_rectBounding.X + m_rectBounding.Width;
            ptfs[2].Y = m_rectBounding.Y + m_rectBounding.Height;
            ptfs[3].X = m_rectBounding.X;
            ptfs[3].Y = m_rectBounding.Y + m_rectBounding.Height;
            ptfs[4] = new PointF(0f, -m_rectBounding.Height / 2f);
            ptfs[5] = new PointF(0f, -m_rectBounding.Height / 2f - m_nRotateCircleHeight);
            using (Matrix mtx = g.Transform)
            {
                mtx.TransformPoints(ptfs);
            }
            for (int i = 0; i < 4; i++)
            {
                pts[i].X = (int)ptfs[i].X;
                pts[i].Y = (int)ptfs[i].Y;
            }
            // Repeating the first corner closes the polyline.
            pts[4] = pts[0];
            // The caller's Graphics is left with an identity transform and anti-aliasing switched
            // on.
            g.ResetTransform();
            g.SmoothingMode = SmoothingMode.AntiAlias;
            if (!m_bEmbeddedPlaying)
            {
                g.DrawLines(pen, pts);
                g.DrawLine(pen, (int)ptfs[4].X, (int)ptfs[4].Y, (int)ptfs[5].X, (int)ptfs[5].Y);
            }
            // This short tick from the top-right corner is drawn even during embedded playback.
            g.DrawLine(pen, (int)ptfs[1].X, (int)ptfs[1].Y, (int)ptfs[1].X + 4, (int)ptfs[1].Y);
            pen.Dispose();
        }

        /// <summary>
        /// Find where a point lies relative to the element.
        /// </summary>
        /// <param name="point">point to test</param>
        /// <returns>position of the point</returns>
        public virtual PointPosition SearchPoint(PointF point)
        {
            // Maps the point into the local frame, pulls it 3 units toward the origin on each
            // axis, and tests it against the bounding box grown by 10 on every side. For a 100 by
            // 60 box centered at the origin, the test box runs from (-60,-40) to (60,40); a local
            // point (62, 0) becomes (59, 0) and selects the element.
            PointPosition pos = PointPosition.ppUndefined;
            PointF pt = TranslatePointToCenter(point);
            pt.X = pt.X > 0f ? pt.X - 3f : pt.X + 3f;
            pt.Y = pt.Y > 0f ? pt.Y - 3f : pt.Y + 3f;
            RectangleF rect = m_rectBounding;
            rect.Inflate(10f, 10f);
            if (rect.Contains(pt))
            {
                pos = PointPosition.ppSelect;
            }
            // A locked element answers only menu and link hits. Later tests override earlier ones,
            // so a link hit wins over the menu, and both win over ppSelect.
            if (m_bLockFlag)
            {
                // The menu hit area is 18 by 20, starting 4 left of the scale handle and 8 above
                // the top of the box, so it is slightly larger than the drawn menu circle.
                RectangleF rectMenu = new RectangleF(m_rectRightbottom.Left - 4f, -m_rectBounding.Height / 2f - 8f, 18f, 20f);
                if (rectMenu.Contains(pt))
                {
                    pos = PointPosition.ppContextMenu;
                }
                if (m_rectLink.Contains(pt) && GetLinkTarget().Length > 0)
                {
                    pos = PointPosition.ppTargetLink;
                }
                return pos;
            }
            // For a selected element the handles are tested in a fixed order: rotate, scale, link,
            // menu, pivot, right border strip, bottom border strip. The link area is grown by 10 and counts only when a target is set, and
            // the first match replaces ppSelect.
            if (m_bSelected)
            {
                rect = m_rectLink;
                RectangleF rectMenu = new RectangleF(m_rectRightbottom.Left - 4f, -m_rectBounding.Height / 2f - 8f, 18f, 20f);
                rect.Inflate(10f, 10f);
                // The rotate and scale areas are widened so small handles are easier to grab; the
                // scale area grows by 4 on every side.
                RectangleF rectRotate = m_rectMidtop;
                RectangleF rectScale = m_rectRightbottom;
                RectangleF rectRight = m_rectBounding;
                RectangleF rectBottom = m_rectBounding;
                rectRotate.X -= 2f;
                rectRotate.Width += 4f;
                rectRotate.Height += 4f;
                rectScale.X -= 4f;
                rectScale.Y -= 4f;
                rectScale.Width += 8f;
                rectScale.Height += 8f;
                rectRight.X += rectRight.Width - 10f;
                rectRight.Y += 3f;
                rectRight.Width = 14f;
                rectRight.Height = rectRight.Height - 6f;
                rectBottom.X += 3f;
                rectBottom.Y += rectBottom.Height - 10f;
                rectBottom.Width = rectBottom.Width - 6f;
                rectBottom.Height = 12f;
                if (rectRotate.Contains(pt))
                {
                    pos = PointPosition.ppRotate;
                }
                else if (rectScale.Contains(pt))
                {
                    pos = PointPosition.ppScale;
                }
                else if (rect.Contains(pt) && GetLinkTarget().Length > 0)
                {
                    pos = PointPosition.ppTargetLink;
                }
                else if (rectMenu.Contains(pt))
                {
                    pos = PointPosition.ppContextMenu;
                }
                else if (Math.Abs(point.X - m_nXRotateCenter) < 8f && Math.Abs(point.Y - m_nYRotateCenter) < 8f)
                {
                    pos = PointPosition.ppRotateCenter;
                }
                else if (rectRight.Contains(pt))
                {
                    pos = PointPosition.ppRightBorder;
                }
                else if (rectBottom.Contains(pt))
                {
                    pos = PointPosition.ppBottomBorder;
                }
            }
            return pos;
        }

        /// <summary>
        /// Select the element if the point lies in its bounding rectangle.
        /// </summary>
        /// <param name="point">point to test</param>
        public virtual void CheckPoint(PointF point)
        {
            // Unlike SearchPoint, this uses the exact bounding box with no margin and no pull
            // toward the center, and it also clears the selection when the point misses.
            PointF pt = TranslatePointToCenter(point);
            m_bSelected = m_rectBounding.Contains(pt);
        }

        #endregion

        #region methods definition of  element manipulation

        #region things about pan01

        /// <summary>
        /// Move the element back to the origin, keeping its rotation center relative to it.
        /// </summary>
        /// <param name="bRotated">Whether to keep the rotation.</param>
        /// <returns>always TRUE</returns>
        public virtual bool SvgPanZero(bool bRotated)
        {
            // Moves the element so that its bounding box fits in the positive quadrant at any
            // angle, while keeping the pivot's offset from the center. ResetRotateCenter first
            // folds translation and rotation into a world center and puts the pivot on it, so the
            // saved pivot minus the new center is that offset.
            float xRotate = m_nXRotateCenter;
            float yRotate = m_nYRotateCenter;
            ResetRotateCenter();
            xRotate -= m_nXCenter;
            yRotate -= m_nYCenter;
            // Without bRotated the angle is dropped, so the element is placed upright.
            if (!bRotated)
            {
                m_nRotateAngle = 0f;
                m_bRotated = false;
            }
            if (m_bTranslated)
            {
                m_nXTranslateDist = 0f;
                m_nYTranslateDist = 0f;
                m_bTranslated = false;
            }
            // Half the bounding diagonal is the farthest any corner can reach from the center at
            // any angle. A 60 by 80 box has a diagonal of 100, so the center goes to (50, 50).
            float radius = (float)Math.Sqrt(m_rectBounding.Width * m_rectBounding.Width + m_rectBounding.Height * m_rectBounding.Height);
            radius /= 2f;
            m_nXRotateCenter = m_nXCenter = radius;
            m_nYRotateCenter = m_nYCenter = radius;
            // A throwaway 2 by 2 bitmap supplies a Graphics with an identity transform, which
            // SetRotateCenter appends to. SetRotateCenter then restores the saved pivot offset and
            // calls SvgEnd.
            Image img = new Bitmap(2, 2);
            Graphics g = Graphics.FromImage(img);
            SetRotateCenter(g, new PointF(xRotate + m_nXCenter, yRotate + m_nYCenter));
            g.Dispose();
            return true;
        }

        /// <summary>
        /// Pans a element to the absolute position.
        /// </summary>
        /// <param name="xPos">The new x position of the element.</param>
        /// <param name="yPos">The new y position of the element.</param>
        /// <returns>TRUE if the move is succeed, otherwise FALSE</returns>
        public virtual bool SvgPanABS(float xPos, float yPos)
        {
            // Both the current and the target position include the translation, so the delta moves
            // the visible center to (xPos, yPos). A center of 100 with translation 20 and a target
            // of 150 gives a delta of 30.
            float nDx = xPos - (m_bTranslated ? m_nXCenter + m_nXTranslateDist : m_nXCenter);
            float nDy = yPos - (m_bTranslated ? m_nYCenter + m_nYTranslateDist : m_nYCenter);
            SvgPan(nDx, nDy);
            return true;
        }

        /// <summary>
        /// Pans a element by a relative distance.
        /// </summary>
        /// <param name="nDx">The relative distance in the x direction</param>
        /// <param name="nDy">The relative distance in the y direction</param>
        /// <returns>  TRUE if the move is succeed, otherwise FALSE</returns>
        public virtual bool SvgPan(float nDx, float nDy)
        {
            if (m_bLockFlag)
                return false;
            // Center and pivot move together, so the rotation stays about the same point on the
            // element.
            m_nXCenter += nDx;
            m_nYCenter += nDy;
            m_nXRotateCenter += nDx;
            m_nYRotateCenter += nDy;
            return true;
        }

        /// <summary>
        /// Pans a element by a relative original distance.
        /// </summary>
        /// <param name="nDx">Distance in the x direction</param>
        /// <param name="nDy">Distance in the y direction</param>
        /// <returns> TRUE if the move is succeed, otherwise FALSE </returns>
        /// <notebook>  m_nXCenter0: Center of element coordinate value before pan  </notebook>
        public virtual bool SvgPan0(float nDx, float nDy)
        {
            if (m_bLockFlag)
                return false;
            // Offsets are applied to the baseline fields, not the live ones, so a drag can pass
            // its total distance from the start on every call without the steps adding up.
            m_nXCenter = m_nXCenter0 + nDx;
            m_nYCenter = m_nYCenter0 + nDy;
            m_nXRotateCenter = m_nXRotateCenter0 + nDx;
            m_nYRotateCenter = m_nYRotateCenter0 + nDy;
            return true;
        }

        /// <summary>
        /// Scale the element.
        /// </summary>
        /// <param name="scaleX"> the scale of x direction </param>
        /// <param name="scaleY"> the scale of y direction </param>
        /// <returns> TRUE if the scale is succeed, otherwise FALSE </returns>
        public virtual bool SvgScale(float scaleX, float scaleY)
        {
            return true;
        }

		#endregion // end of region about Pan.

		#region things about stretch02

		/// <summary>
		///  Get the bounding rectangle before stretch. 
		/// </summary>
		/// <param name="point"> point information in stretching </param>
		/// <returns>always TRUE</returns>
		public virtual bool SvgStretchInit(PointF point)
		{
			// The base version records nothing and accepts the call.
			return true;
		}

		/// <summary>
		///  stretch the element. 
		/// </summary>
		/// <param name="point">destination point </param>
		/// <returns> TRUE if the stretch is succeed, otherwise FALSE </returns>
		public virtual bool SvgStretch(System.Drawing.PointF point, System.Drawing.Graphics g)
		{
			// Only the lock check is done here.
			if (m_bLockFlag)
				return false;
			return true;
		}

		/// <summary>
		///  stretch the element. 
		/// </summary>
		/// <param name="point">destination point </param>
		/// <returns> TRUE if the stretch is succeed, otherwise FALSE </returns>
		public virtual bool SvgStretch(PointF point)
		{
			// The point is recorded before the lock check, so even a locked element keeps the last
			// stretch target that Replay would use.
			m_ptStretchCurrent = point;
			if (m_bLockFlag)
				return false;
			return true;
		}


		/// <summary>
		///  stretch the element based on the  width across. 
		/// </summary>
		/// <param name="point">destination point </param>
		/// <param name="g"> graphics handler </param>
		/// <returns> TRUE if the stretch is succeed, otherwise FALSE </returns>
		public virtual bool SvgWEStretch(PointF point, Graphics g)
		{
			// This method and the other width, height and baseline stretch methods below change
			// nothing in the base class and always return true.
			return true;
		}

        /// <summary>
        ///  stretch the element based on the point coordinate. 
        /// </summary>
        /// <param name="point">destination point </param>
        /// <returns> TRUE if the stretch is succeed, otherwise FALSE </returns>
		public virtual bool SvgWEStretch(PointF point)
		{
			return true;
		}


        /// <summary>
        /// stretch the element based on the height. 
        /// </summary>
        /// <param name="point">destination point</param>
        /// <param name="g">graphics handler</param>
        /// <returns> TRUE if the stretch is succeed, otherwise FALSE </returns>
		public virtual bool SvgNSStretch(PointF point, Graphics g)
		{
			return true;
		}

        /// <summary>
        /// stretch the element based on the orignal original distance. 
        /// </summary>
        /// <param name="point">destination point</param>
        /// <returns> TRUE if the stretch is succeed, otherwise FALSE </returns>
        /// <notebook> m_xfrom, m_yfrom: element coordinate value before stretch. </notebook>
		public virtual bool SvgNSStretch(PointF point)
		{
			return true;
		}

        /// <summary>
        /// Stretch the element orignally based on copy position. 
        /// </summary>
        /// <param name="dXref">distance in the x direction to stretch</param>
        /// <param name="dYref">distance in the y direction to stretch</param>
        /// <returns> TRUE if the stretch is succeed, otherwise FALSE </returns>
        /// <notebook> m_xfrom, m_yfrom: element coordinate value before stretch. </notebook>
		public virtual bool SvgStretch0(double dXref, double dYref)
		{
			return true;
		}

		#endregion // end of region stretch.

		#region things about rotate03

		/// <summary>
		/// rotate the element arround the rotation center point with two points information.
		/// </summary>
		/// <param name="ptPrev">prev-point</param>
		/// <param name="ptCur">cur-point</param>
		/// <returns>TRUE if the rotation is succeed, otherwise FALSE</returns>
		/// <notebook> Translate default point positions of the element to rotation coordinate system, then calculate cross-angle, then rotate.   </notebook>
		public virtual bool SvgPointRotate(PointF ptPrev, PointF ptCur)
		{
			if (m_bLockFlag)
				return false;
			// Both points are measured from the pivot and turned back by the same current angle,
			// which cancels out in the difference. Moving from (10, 0) to (0, 10) relative to the
			// pivot gives atan2 angles of 0 and 90, so the element turns by +90 degrees.
			PointF ptPrev2 = TranslatePointToRotateCenter(ptPrev);
			PointF ptCur2 = TranslatePointToRotateCenter(ptCur);
			double fAngle1 = 0;
			double fAngle2 = 0;
			fAngle1 = Math.Atan2(ptPrev2.Y, ptPrev2.X) * 180 / Math.PI;
			fAngle2 = Math.Atan2(ptCur2.Y, ptCur2.X) * 180 / Math.PI;
			// Crossing the ±180 line gives a jump of about 360: going from 179 to -179 yields
			// -358, which draws the same as +2. The angle is never wrapped, so m_nRotateAngle can
			// leave the -360 to 360 range.
			float fDiff = (float)(fAngle2 - fAngle1);
			m_nRotateAngle += fDiff;
			// Angles within ±0.1 snap to zero, and ResetRotate clears the rotation state.
			if (m_nRotateAngle < 0.1 && m_nRotateAngle > -0.1)
			{
				m_bRotated = false;
				ResetRotate();
			}
			else
			{
				m_bRotated = true;
			}
			return true;
		}

		/// <summary>
		/// Get the rotation angle of the rotate operation.
		/// </summary>
		/// <param name="ptPrev">prev-point</param>
		/// <param name="ptCur">cur-point</param>
		/// <returns> return the angle of rotation </returns>
		public virtual float GetSvgRotateAngle(PointF ptPrev, PointF ptCur)
		{
			// Same angle difference as SvgPointRotate, returned without changing the element.
			PointF ptPrev2 = TranslatePointToRotateCenter(ptPrev);
			PointF ptCur2 = TranslatePointToRotateCenter(ptCur);
			double fAngle1 = 0;
			double fAngle2 = 0;
			fAngle1 = Math.Atan2(ptPrev2.Y, ptPrev2.X) * 180 / Math.PI;
			fAngle2 = Math.Atan2(ptCur2.Y, ptCur2.X) * 180 / Math.PI;
			float fDiff = (float)(fAngle2 - fAngle1);
			return fDiff;
		}

		/// <summary>
		/// Get the change of distance to the element center between two points.
		/// </summary>
		/// <param name="ptPrev">prev-point</param>
		/// <param name="ptCur">cur-point</param>
		/// <returns>difference of the distances</returns>
		public virtual float GetSvgRotateDist(PointF ptPrev, PointF ptCur)
		{
			// Measured from the element center in its local frame, not from the pivot: moving from
			// (3, 4) to (6, 8) returns 10 - 5 = 5.
			PointF ptPrev2 = TranslatePointToCenter(ptPrev);
			PointF ptCur2 = TranslatePointToCenter(ptCur);
			float dist1 = (float)Math.Sqrt(ptCur2.X * ptCur2.X + ptCur2.Y * ptCur2.Y);
			float dist0 = (float)Math.Sqrt(ptPrev2.X * ptPrev2.X + ptPrev2.Y * ptPrev2.Y);
			return (dist1 - dist0);
		}

		/// <summary>
		/// Rotate the element to specialized original angle.
		/// </summary>
		/// <param name="angle">The specialized original angle</param>
		/// <returns> TRUE if the rotation is succeed, otherwise FALSE </returns>
		public virtual bool SvgRotateToAngle(float angle)
		{
			// Sets the angle outright and ignores the lock flag.
			m_nRotateAngle = angle;
			if (m_nRotateAngle < 0.1 && m_nRotateAngle > -0.1)
			{
				m_bRotated = false;
				ResetRotate();
			}
			else
			{
				m_bRotated = true;
			}
			return true;
		}

        /// <summary>
        /// rotate the element by an angle based m_nRotateAngle0 .
        /// </summary>
        /// <param name="nDiffAngle"> the angle to rotate </param>
        /// <returns> TRUE if the rotation is succeed, otherwise FALSE </returns>
        /// <notebook>  m_nRotateAngle0： m_nRotateAngle before rotate.  </notebook>
		public virtual bool SvgAngleRotate0(float nDiffAngle)
		{
			if (m_bLockFlag)
				return false;
			// Adds to the baseline angle rather than the live one, so repeated calls during one
			// drag replace each other instead of adding up.
			m_nRotateAngle = m_nRotateAngle0 + nDiffAngle;
			if (m_nRotateAngle < 0.1 && m_nRotateAngle > -0.1)
			{
				m_bRotated = false;
				ResetRotate();
			}
			else
			{
				m_bRotated = true;
			}
			return true;
		}

        /// <summary>
        /// rotate the element by an angle.
        /// </summary>
        /// <param name="nDiffAngle">the angle to rotate</param>
        /// <returns> TRUE if the rotation is succeed, otherwise FALSE </returns>
		public virtual bool SvgAngleRotate(float nDiffAngle)
		{
			if (m_bLockFlag)
				return false;
			// Accumulates onto the live angle, so each call turns the element further.
			m_nRotateAngle += nDiffAngle;
			if (m_nRotateAngle < 0.1 && m_nRotateAngle > -0.1)
			{
				m_bRotated = false;
				ResetRotate();
			}
			else
			{
				m_bRotated = true;
			}
			return true;
		}

        /// <summary>
        /// rotate the element based on rotate angle orignally .
        /// </summary>
        /// <param name="nDiffAngle">The angle to rotate</param>
        /// <returns> TRUE if the rotation is succeed, otherwise FALSE</returns>
        /// <notebook> m_nRotateAngle: element coordinate value before rotating. </notebook>
		public virtual bool SvgRotate0(float nDiffAngle)
		{
			// Same as SvgAngleRotate0, but without the lock check.
			m_nRotateAngle = m_nRotateAngle0 + nDiffAngle;
			if (m_nRotateAngle < 0.1 && m_nRotateAngle > -0.1)
			{
				m_bRotated = false;
				ResetRotate();
			}
			else
			{
				m_bRotated = true;
			}
			return true;
		}

		#endregion // end of region about rotate.

		#region opration of zoom, cancel copy, parse 04

		/// <summary>
		/// Finish  element attribute such as order, special filling mode, lock flag...
		/// </summary>
		public virtual void FinishEleAttr()
		{
			// The lock attribute is read as an integer, so a cleared or non-numeric value gives 0
			// and unlocks the element.
			string strLock = GetAttributeIntValue(SvgAttribute.SvgAttributeType.attrSpecific_Lock).ToString();
			if (strLock == "1")
			{
				m_bLockFlag = true;
			}
			else
			{
				m_bLockFlag = false;
			}
			// Rebuilds the numeric fields from the attribute text. int.Parse throws if either
			// attribute is empty or not a number; the constructor avoids this by starting both at
			// "0".
			m_nOrderOfShow = int.Parse(OrderOfShow);
			m_nSpecialShowMode = (SpecialShowMode)int.Parse(ShowMode);
		}


		/// <summary>
		/// Finish  svg operate end.
		/// </summary>
		/// <returns> TRUE if operation is end, otherwise FALSE </returns>
		public virtual bool SvgEnd()
		{
			return true;
		}

        /// <summary>
        /// cancel zoom of the element.
        /// </summary>
        /// <returns> TRUE if operation is end, otherwise FALSE </returns>
		public virtual bool SvgCancelEnd()
		{
			// Cancelling re-reads the attribute-backed fields, which undoes lock, order and
			// show-mode changes made only to the fields.
			FinishEleAttr();
			return true;
		}

		/// <summary>
		/// translate the point to center of coordinate system arround rotation point.
		/// </summary>
		/// <param name="pt">point to translate</param>
		/// <returns> translated  point </returns>
		public virtual PointF TranslatePointToCenterRun(PointF pt)
		{
			// Like TranslatePointToCenter, but ignores rotation and the pivot: the result is
			// simply the offset from the translated center.
			float xTmp = 0;
			float yTmp = 0;
			// Translate the trianlge matrix, m_nXCenter:Center of element coordinate value after pan
			float xDiff = pt.X - m_nXCenter;
			float yDiff = pt.Y - m_nYCenter;
			if (m_bTranslated)
			{
				xDiff -= m_nXTranslateDist;
				yDiff -= m_nYTranslateDist;
			}
			xTmp = xDiff;
			yTmp = yDiff;
			return new PointF(xTmp, yTmp);
		}
		/// <summary>
		/// translate the point to center of coordinate system arround rotation point.
		/// </summary>
		/// <param name="pt">point to translate</param>
		/// <returns> translated  point </returns>
		public virtual PointF TranslatePointToCenter(PointF pt)
		{
			// Maps a world point into the local frame of the bounding and handle rectangles,
			// inverting the drawing transform. Take center (100, 50), pivot (80, 50) and angle 90:
			// the world point (80, 70) is 20 below the pivot. Undoing the 90 degrees gives (20,
			// 0), and subtracting the center's offset (20, 0) from the pivot gives the local
			// origin (0, 0).
			float xTmp = 0;
			float yTmp = 0;
			// Translate the trianlge matrix, m_nXCenter:Center of element coordinate value after pan  
			float xDiff = pt.X - m_nXRotateCenter;
			float yDiff = pt.Y - m_nYRotateCenter;

			if (m_bTranslated)
			{
				xDiff -= m_nXTranslateDist;
				yDiff -= m_nYTranslateDist;
			}

			if (m_bRotated)
			{
				// These two lines turn the offset by minus m_nRotateAngle, which undoes the GDI+
				// RotateTransform.
				double x1 = xDiff * Math.Cos(m_nRotateAngle * Math.PI / 180.0) + yDiff * Math.Sin(m_nRotateAngle * Math.PI / 180.0);
				double y1 = yDiff * Math.Cos(m_nRotateAngle * Math.PI / 180.0) - xDiff * Math.Sin(m_nRotateAngle * Math.PI / 180.0);
				xTmp = (float)x1;
				yTmp = (float)y1;
				// Shifts from pivot-relative to center-relative coordinates.
				xTmp = xTmp - (m_nXCenter - m_nXRotateCenter);
				yTmp = yTmp - (m_nYCenter - m_nYRotateCenter);
			}
			else
			{
				xTmp = xDiff - (m_nXCenter - m_nXRotateCenter);
				yTmp = yDiff - (m_nYCenter - m_nYRotateCenter);
			}
			return new PointF(xTmp, yTmp);
		}

		/// <summary>
		/// translate the point to center of coordinate system arround initiation rotation point.
		/// </summary>
		/// <param name="pt">point to translate</param>
		/// <returns> translated  point </returns>

		public virtual PointF TranslatePointToCenterRaw(PointF pt)
		{
			// Same mapping, but using the baseline fields from the start of the current gesture;
			// the m_bRotated and m_bTranslated flags are still the live ones.
			float xTmp = 0;
			float yTmp = 0;
			float xDiff = pt.X - m_nXRotateCenter0;
			float yDiff = pt.Y - m_nYRotateCenter0;
			if (m_bTranslated)
			{
				xDiff -= m_nXTranslateDist0;
				yDiff -= m_nYTranslateDist0;
			}
			if (m_bRotated)
			{
				double x1 = xDiff * Math.Cos(m_nRotateAngle0 * Math.PI / 180.0) + yDiff * Math.Sin(m_nRotateAngle0 * Math.PI / 180.0);
				double y1 = yDiff * Math.Cos(m_nRotateAngle0 * Math.PI / 180.0) - xDiff * Math.Sin(m_nRotateAngle0 * Math.PI / 180.0);
				xTmp = (float)x1;
				yTmp = (float)y1;
				xTmp = xTmp - (m_nXCenter0 - m_nXRotateCenter0);
				yTmp = yTmp - (m_nYCenter0 - m_nYRotateCenter0);
			}
			else
			{
				xTmp = xDiff - (m_nXCenter0 - m_nXRotateCenter0);
				yTmp = yDiff - (m_nYCenter0 - m_nYRotateCenter0);
			}
			return new PointF(xTmp, yTmp);
		}

		/// <summary>
		/// Set rotation center of custom element.
		/// </summary>
		/// <param name="g">Graphics hander</param>
		/// <param name="pt">The rotation center</param>
		/// <param name="bCallSvgEnd">Whether call SvgEnd.</param>
		/// <notebook> If rotate angle is zero directly reset rotation center.
		/// Else calculate rotation center, then recalculate default element center. </notebook>
		public virtual void SetRotateCenter(Graphics g, PointF pt, bool bCallSvgEnd)
		{
			// Moves the pivot to pt without moving the element on screen. First it finds the world
			// position of the local origin with the drawing transform. That transform is appended
			// to g's current one, so g should start at identity; it is reset afterwards.
			PointF center = new PointF(0, 0);
			PointF[] pts = { new PointF(0, 0) };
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
			using (Matrix mtx = g.Transform)
			{
				mtx.TransformPoints(pts);
			}

			center = pts[0];
			g.ResetTransform();
			// Both the live and the baseline pivot become pt.
			m_nXRotateCenter = pt.X;
			m_nYRotateCenter = pt.Y;
			m_nXRotateCenter0 = pt.X;
			m_nYRotateCenter0 = pt.Y;
			float tmpX = 0;
			float tmpY = 0;
			// The new center is the world center turned back by the angle about the new pivot, so
			// drawing with the new pivot puts the element where it was. Unrotated, a center of
			// (100, 50) with translation (10, 0) becomes (110, 50).
			float x1 = center.X - m_nXRotateCenter;
			float y1 = center.Y - m_nYRotateCenter;
			if (m_bRotated)
			{
				double tmp1 = x1 * Math.Cos(m_nRotateAngle * Math.PI / 180.0) + y1 * Math.Sin(m_nRotateAngle * Math.PI / 180.0);
				double tmp2 = y1 * Math.Cos(m_nRotateAngle * Math.PI / 180.0) - x1 * Math.Sin(m_nRotateAngle * Math.PI / 180.0);
				tmpX = (float)tmp1;
				tmpY = (float)tmp2;
			}
			else
			{
				tmpX = x1;
				tmpY = y1;
			}
			tmpX += m_nXRotateCenter;
			tmpY += m_nYRotateCenter;
			// The translation has been folded into the center, so it is switched off.
			m_bTranslated = false;
			m_nXCenter = tmpX;
			m_nYCenter = tmpY;
			m_nXCenter0 = tmpX;
			m_nYCenter0 = tmpY;
			if (bCallSvgEnd)
			{
				SvgEnd();
			}
		}

		/// <summary>
		/// Shortcut that always finishes with SvgEnd.
		/// </summary>
		public virtual void SetRotateCenter(Graphics g, PointF pt)
		{
			SetRotateCenter(g, pt, true);
		}
		/// <summary>
		/// translate the point to center of coordinate system arround rotation point.
		/// </summary>
		/// <param name="pt">point to translate</param>
		/// <returns> translated  point </returns>
		public virtual PointF TranslatePointToRotateCenter(PointF pt)
		{
			// Offset from the pivot with the current rotation undone, with no shift to the center;
			// rotation angles are measured in this frame.
			float xTmp = 0;
			float yTmp = 0;
			// Translate the trianlge matrix, m_nXCenter:Center of element coordinate value after pan
			float xDiff = pt.X - m_nXRotateCenter;
			float yDiff = pt.Y - m_nYRotateCenter;
			if (m_bTranslated)
			{
				xDiff -= m_nXTranslateDist;
				yDiff -= m_nYTranslateDist;
			}
			if (m_bRotated)
			{
				double x1 = xDiff * Math.Cos(m_nRotateAngle * Math.PI / 180.0) + yDiff * Math.Sin(m_nRotateAngle * Math.PI / 180.0);
				double y1 = yDiff * Math.Cos(m_nRotateAngle * Math.PI / 180.0) - xDiff * Math.Sin(m_nRotateAngle * Math.PI / 180.0);
				xTmp = (float)x1;
				yTmp = (float)y1;
			}
			else
			{
				xTmp = xDiff;
				yTmp = yDiff;
			}
			return new PointF(xTmp, yTmp);
		}

		/// <summary>
		/// translate the point to center of coordinate system arround initiation rotation point.
		/// </summary>
		/// <param name="pt">point to translate</param>
		/// <returns> translated  point </returns>
		public virtual PointF TranslatePointToRotateCenter0(PointF pt)
		{
			// Baseline variant, using the values from the start of the current gesture.
			float xTmp = 0;
			float yTmp = 0;
			float xDiff = pt.X - m_nXRotateCenter0;
			float yDiff = pt.Y - m_nYRotateCenter0;
			if (m_bTranslated)
			{
				xDiff -= m_nXTranslateDist0;
				yDiff -= m_nYTranslateDist0;
			}
			if (m_bRotated)
			{
				double x1 = xDiff * Math.Cos(m_nRotateAngle0 * Math.PI / 180.0) + yDiff * Math.Sin(m_nRotateAngle0 * Math.PI / 180.0);
				double y1 = yDiff * Math.Cos(m_nRotateAngle0 * Math.PI / 180.0) - xDiff * Math.Sin(m_nRotateAngle0 * Math.PI / 180.0);
				xTmp = (float)x1;
				yTmp = (float)y1;
			}
			else
			{
				xTmp = xDiff - (m_nXCenter0 - m_nXRotateCenter0);
				yTmp = yDiff - (m_nYCenter0 - m_nYRotateCenter0);
			}
			return new PointF(xTmp, yTmp);
		}

		#endregion

		#region method about Modify attribute...

		/// <summary>
		/// Finish reset rotation center of the element.
		/// </summary>
		public void ResetRotateCenter()
		{
			// Computes the world position of the local origin with the same transform as
			// DrawSelectedMark, then makes it both the center and the pivot, live and baseline.
			// Unrotated, a center of (100, 50) with translation (10, 0) gives (110, 50). Rotated
			// 90 degrees with center (100, 50) and pivot (80, 50), the offset (20, 0) turns to (0,
			// 20) and the result is (80, 70).
			PointF[] pts = { new PointF(0, 0) };
			Image img = new Bitmap(2, 2);
			Graphics g = Graphics.FromImage(img);
			if (m_bRotated)
			{
				g.TranslateTransform(m_nXCenter - m_nXRotateCenter, m_nYCenter - m_nYRotateCenter);
				g.RotateTransform(m_nRotateAngle, MatrixOrder.Append);
				g.TranslateTransform(m_nXRotateCenter, m_nYRotateCenter, MatrixOrder.Append);
			}
			else
			{
				g.TranslateTransform(m_nXCenter, m_nYCenter);
			}
			if (m_bTranslated)
			{
				g.TranslateTransform(m_nXTranslateDist, m_nYTranslateDist, MatrixOrder.Append);
			}
			pts[0].X = pts[0].Y = 0;
			using (Matrix mtx = g.Transform)
			{
				mtx.TransformPoints(pts);
			}
			g.ResetTransform();
			g.Dispose();
			m_nXCenter = pts[0].X;
			m_nYCenter = pts[0].Y;
			m_nXCenter0 = pts[0].X;
			m_nYCenter0 = pts[0].Y;
			m_nXRotateCenter = pts[0].X;
			m_nYRotateCenter = pts[0].Y;
			m_nXRotateCenter0 = pts[0].X;
			m_nYRotateCenter0 = pts[0].Y;
			// The translation has been folded into the center, so it is switched off.
			m_bTranslated = false;
		}
		/// <summary>
		/// Reset rotate of the element change rotate angle to zero and reset rotation center.
		/// </summary>
		public virtual void ResetRotate()
		{
			// The flag is cleared before ResetRotateCenter so the center is computed unrotated, and
			// the translation is left out of it and switched back on, as it stays applied after the
			// center. Only the live pivot is restored afterwards, so the baseline pivot stays equal
			// to the center.
			m_nRotateAngle = 0;
			m_bRotated = false;
			bool bTranslated = m_bTranslated;
			m_bTranslated = false;
			float xx = m_nXRotateCenter;
			float yy = m_nYRotateCenter;
			ResetRotateCenter();
			m_bTranslated = bTranslated;
			m_nXRotateCenter = xx;
			m_nYRotateCenter = yy;
		}

		/// <summary>
		/// parse TransformData.
		/// </summary>
		/// <param name="sTransform">input string of transform information such as rotate angle and translated distance..</param>
		public virtual void ParseTransformData(string sTransform)
		{
			// Reads text such as "translate(10$00,5$00) rotate(30$00,100$00,50$00)", the form
			// SetTransformData writes. Empty text clears both translation and rotation.
			string strString = sTransform;
			strString = strString.Trim();
			if (strString.Length == 0)
			{
				m_bTranslated = false;
				m_nXTranslateDist = m_nXTranslateDist0 = 0;
				m_nYTranslateDist = m_nYTranslateDist0 = 0;
				ResetRotate();
				return;
			}
			bool bTranslateTag = false;
			bool bRotateTag = false;
			// Items are split on single spaces, so an item whose arguments contain spaces is
			// ignored. Each function needs a name before '(' and a ')' after it.
			foreach (string str in strString.Split(' '))
			{
				string sString = str.Trim();
				if (sString != "")
				{
					int nLeft = sString.IndexOf('(');
					int nRight = sString.IndexOf(')');

					if ((nLeft > 0) && (nRight > nLeft))
					{
						string xrString = sString.Substring(0, nLeft);
						xrString = xrString.Trim();

						string parString = sString.Substring(nLeft + 1, nRight - nLeft - 1);
						parString = parString.Trim();
						// A trailing comma is ensured so that every argument, including the last,
						// ends at a comma for the IndexOf steps.
						parString = parString.TrimEnd(new char[] { ',' });
						parString += ",";

						if (string.Compare(xrString, "rotate", true) == 0)
						{
							// Rotate takes the angle, pivot x and pivot y in that order. Missing
							// or empty arguments keep their previous values, and m_bRotated is set
							// even for an angle of 0.
							bRotateTag = true;
							m_bRotated = true;

							string parv = "";
							int n = parString.IndexOf(',');
							if (n >= 0)
							{
								parv = parString.Substring(0, n);
								parv = parv.Trim();
								if (parv.Length > 0)
								{
									m_nRotateAngle = SvgDoc.ParseFloat(parv, localFormatProvider);
									m_nRotateAngle0 = m_nRotateAngle;
								}
								parString = parString.Substring(n + 1, parString.Length - n - 1);
								n = parString.IndexOf(',');
								if (n >= 0)
								{
									parv = parString.Substring(0, n);
									parv = parv.Trim();
									if (parv.Length > 0)
									{
										m_nXRotateCenter = SvgDoc.ParseFloat(parv, localFormatProvider);
										m_nXRotateCenter0 = m_nXRotateCenter;
									}
									parString = parString.Substring(n + 1, parString.Length - n - 1);
									n = parString.IndexOf(',');
									if (n >= 0)
									{
										parv = parString.Substring(0, n);
										parv = parv.Trim();
										if (parv.Length > 0)
										{
											m_nYRotateCenter = SvgDoc.ParseFloat(parv, localFormatProvider);
											m_nYRotateCenter0 = m_nYRotateCenter;
										}
									}
								}
							}
						}
						else if (string.Compare(xrString, "translate", true) == 0)
						{
							// The live translation and its baseline, as rotate sets both.
							bTranslateTag = true;
							m_bTranslated = true;

							string parv = "";
							int n = parString.IndexOf(',');
							if (n >= 0)
							{
								parv = parString.Substring(0, n);
								parv = parv.Trim();
								if (parv.Length > 0)
								{
									m_nXTranslateDist = SvgDoc.ParseFloat(parv, localFormatProvider);
									m_nXTranslateDist0 = m_nXTranslateDist;
								}
								parString = parString.Substring(n + 1, parString.Length - n - 1);
								n = parString.IndexOf(',');
								if (n >= 0)
								{
									parv = parString.Substring(0, n);
									parv = parv.Trim();
									if (parv.Length > 0)
									{
										m_nYTranslateDist = SvgDoc.ParseFloat(parv, localFormatProvider);
										m_nYTranslateDist0 = m_nYTranslateDist;
									}
								}
							}
						}
					}
				}
			}
			// A function that was absent resets its part of the state, so the transform text fully
			// replaces any earlier rotation and translation.
			if (bRotateTag == false)
			{
				ResetRotate();
			}
			if (bTranslateTag == false)
			{
				m_bTranslated = false;
				m_nXTranslateDist = m_nXTranslateDist0 = 0;
				m_nYTranslateDist = m_nYTranslateDist0 = 0;
			}
		}

		/// <summary>
		/// Set TransformData from the rotate angle and translated distance.
		/// </summary>
		public virtual void SetTransformData()
		{
			// Writes the baseline values, not the live ones, with translate before rotate, each
			// with two decimals and the shared '$' separator. When neither flag is set, the
			// Transform attribute becomes an empty string.
			string strTransData = "";
			if (m_bTranslated)
			{
				strTransData += string.Format("translate({0},{1})  ", m_nXTranslateDist0.ToString("f2", SvgElement.localFormatProvider), m_nYTranslateDist0.ToString("f2", SvgElement.localFormatProvider));
			}
			if (m_bRotated)
			{
				strTransData += string.Format("rotate({0},{1},{2}) ", m_nRotateAngle0.ToString("f2", SvgElement.localFormatProvider), m_nXRotateCenter0.ToString("f2", SvgElement.localFormatProvider), m_nYRotateCenter0.ToString("f2", SvgElement.localFormatProvider));
			}
			strTransData = strTransData.Trim();
			this.Transform = strTransData;
		}

		#endregion // Modify attribute .. 

		#region Method about select, snapshot, redraw, undo..
        /// <summary>
        /// Finalize when an element is removed
        /// </summary>
        public virtual void Finialize()
        {
        }

        /// <summary>
        /// Get may be modified attribute of element.
        /// </summary>
        /// <returns></returns>
        public virtual string GetMayModifyAttribute()
        {
            // An empty string means a snapshot record carries no extra state for this element.
            return "";
        }

        /// <summary>
        /// Set may be modified attribute of element.
        /// </summary>
        /// <param name="attrs"></param>
        public virtual void SetMayModifyAttribute(string attrs)
        {
        }
        /// <summary>
        /// Get boundary information of element.
        /// </summary>
        /// <returns></returns>
        public virtual PathInfo GetPathInfo()
        {
            PathInfo pathInfo = new PathInfo(this);
            return pathInfo;
        }

		/// <summary>
		/// draw player icon for media element.
		/// </summary>
		/// <param name="g">graphics handle</param>
		public virtual void DrawReplay(Graphics g)
		{
		}

        /// <summary>
        /// Get may be modified attribute of custom element and current custom element is added to m_lstOperations.
        /// </summary>    
        /// <param name="type">Customized element operator type.</param>
        /// <returns>If current operator type equals OperationType_SnapShot return current custom element attribute, else null.</returns>
        public virtual SvgOperation GetOperation(SvgOperation.OperationType type)
        {
            // Only snapshot records are built in the base class. SvgEnd runs before the attributes
            // are captured, so the stored text reflects a finished edit.
            if (type == SvgOperation.OperationType.OperationType_SnapShot)
            {
                SvgOperationSnapshot oper1 = new SvgOperationSnapshot(type, this);
                SvgEnd();
                oper1.m_strAttributes = GetMayModifyAttribute();
                return oper1;
            }
            // Null for every other type, so the move, rotate, stretch and create handlers add
            // nothing unless a subclass returns a record.
            return null;
        }

        /// <summary>
        /// Replay may be modified attribute of the custom element
        /// </summary>
        /// <param name="panel">drawing panel</param>
        /// <param name="oper">operate of element</param>
        public virtual void Replay(Panel panel, SvgOperation oper)
        {
            // Applies a recorded operation. The record's class must match its type, or the cast
            // throws InvalidCastException.
            SvgOperation.OperationType type = oper.operationtype;
            switch (type)
            {
                case SvgOperation.OperationType.OperationType_SnapShot:
                    SvgOperationSnapshot oper1 = (SvgOperationSnapshot)oper;
                    SetMayModifyAttribute(oper1.m_strAttributes);
                    break;
                case SvgOperation.OperationType.OperationType_Move:
                    SvgOperationMove oper2 = (SvgOperationMove)oper;
                    // Replaying a move puts the pivot back on the center, dropping any separate
                    // pivot.
                    m_nXCenter = oper2.m_nXCenter;
                    m_nYCenter = oper2.m_nYCenter;
                    m_nXRotateCenter = m_nXCenter;
                    m_nYRotateCenter = m_nYCenter;
                    break;
                case SvgOperation.OperationType.OperationType_Rotate:
                    SvgOperationRotate oper3 = (SvgOperationRotate)oper;
                    // Only the angle is restored; m_bRotated is left as it is.
                    m_nRotateAngle = oper3.m_nRotateAngle;
                    break;
                case SvgOperation.OperationType.OperationType_Stretch:
                    SvgOperationStretch oper4 = (SvgOperationStretch)oper;
                    // A stretch is replayed by re-running SvgStretch on the saved point and
                    // finishing with SvgEnd.
                    m_ptStretchCurrent = oper4.point;
                    SvgStretch(m_ptStretchCurrent);
                    SvgEnd();
                    break;
                case SvgOperation.OperationType.OperationType_Create:
                    break;
            }
        }


		#endregion // End of region on select , snap ,undo ,redraw .. 

		#endregion

		#region Comparer Class 

		// Class to compare the Gid value.
		private class CEleComparer : IComparer
		{
			#region IComparer Members

			/// <summary>
			/// Orders attributes by group and then by type, both ascending; FillAttributeList uses
			/// it to fix the attribute order.
			/// </summary>
			int IComparer.Compare(object x, object y)
			{
				SvgAttribute attr1 = (SvgAttribute)x;
				SvgAttribute attr2 = (SvgAttribute)y;

				if (attr1.AttributeGroup == attr2.AttributeGroup)
				{
					if (attr1.AttributeType < attr2.AttributeType)
						return -1;
					return 1;
				}

				if (attr1.AttributeGroup < attr2.AttributeGroup)
					return -1;

				return 1;
			}

			#endregion
		}  // end class definition.
		#endregion
	}
}

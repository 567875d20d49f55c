/*
 * Shows a modal property dialog for one of three cases: a single drawn element, a group of
 * selected elements, or a page. Which case applies, and which tabs appear, depends on the
 * constructor that is called. For a single element, the constructor fills the controls from the
 * element and Load then selects its show order and effect. OK copies the slider and combo values
 * into fields that the caller reads through the getter methods after the dialog closes. Arrowheads
 * are written onto a line element only on OK, but the show order is written onto the element each
 * time the order combo changes.
 */
namespace TraceBook
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
    using SVGLib;

    public class PropertyDialog : System.Windows.Forms.Form
    {
        private System.Windows.Forms.TabPage tabPage_General;
        private System.Windows.Forms.TrackBar trackBar_BorderOpacity;
        private System.Windows.Forms.TrackBar trackBar_FillOpacity;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.CheckBox checkBox_StartArrow;
        private System.Windows.Forms.CheckBox checkBox_EndArrow;
        private System.Windows.Forms.Panel panel_Line;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.TabPage tabPage_Line;
        private System.Windows.Forms.TabPage tabPage_Rect;
        private System.Windows.Forms.Label label_BorderOpacity;
        private System.Windows.Forms.Label label_FillOpacity;
        private System.Windows.Forms.Label label_ShowOrder;
        private System.Windows.Forms.ComboBox comboBox_OrderOfShow;
        /// <summary>
        /// These are the results read by the getters. Only the OK handler overwrites them, so they
        /// stay 255 if the dialog is cancelled.
        /// </summary>
        private int m_nFillOpacity = 255;
        private int m_nBorderOpacity = 255;
        private SvgDoc m_svgDoc;
        private ArrayList m_arraySvgEle;
        /// <summary>
        /// The single element being edited. It is null in page and multi-selection modes, which is
        /// why the OK, Load and order-change handlers test it before use.
        /// </summary>
        private SvgElement m_svgEle;
        private System.Windows.Forms.ComboBox comboBox_SpecialShowMode;
        private System.Windows.Forms.Label label_SpecialShowMode;

        private int m_nOrderOfShow;
        private SvgElement.SpecialShowMode m_SpecialShowMode;
        private System.Windows.Forms.TabPage tabPage_Page;
        private System.Windows.Forms.CheckBox checkBox_ShowSpotLight;
        private System.Windows.Forms.CheckBox checkBox_ShowScreenShade;
        /// <summary>
        /// Set while one check-box handler unchecks the other box, so the handler fired by that
        /// change does nothing.
        /// </summary>
        private bool m_bTriggerBySelf;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Passing a null list selects page mode. In that mode the opacity arguments are read only
        /// as on/off flags for the page check boxes.
        /// </summary>
        public PropertyDialog(SvgDoc svgDoc, ArrayList  arraySvgEle, int fill_opacity, int  border_opacity)
        {
            InitializeComponent();

            if (arraySvgEle == null)
            {
                this.tabControl.Controls.Clear();
                this.tabControl.Controls.Add(this.tabPage_Page);
                // Each assignment fires the check-box handlers wired by InitializeComponent. With
                // fill_opacity 10 and border_opacity 20, screen shade is checked first, then
                // checking spotlight unchecks it, so only spotlight ends up on.
                if (fill_opacity > 0)
                {
                    checkBox_ShowScreenShade.Checked = true;
                }
                else
                {
                    checkBox_ShowScreenShade.Checked = false;
                }
                if (border_opacity > 0)
                {
                    checkBox_ShowSpotLight.Checked = true;
                }
                else
                {
                    checkBox_ShowSpotLight.Checked = false;
                }
                return ;
            }
            // From here on several elements are being edited. m_svgEle stays null, so neither the
            // order-change handler nor OK writes onto any element, and both sliders start at 255.
            m_svgDoc = svgDoc;
            m_arraySvgEle = arraySvgEle;
            this.tabControl.Controls.Clear();
            this.tabControl.Controls.Add(this.tabPage_General);
            int nCount = 1;
            SvgElement tmpEle;
            // Adds one order entry per top-level child of the document. With three children the
            // entries are the resource prefix followed by 1, 2 and 3, at indexes 0 to 2, and the
            // index, not the text, is what gets stored.
            for (tmpEle = ((SvgElement)m_svgDoc.GetSvgTopGroup()).getChild();
                tmpEle != null;
                tmpEle = tmpEle.getNext())
            {
                comboBox_OrderOfShow.Items.Add(MainForm.resource.GetString("book_property_order") + nCount.ToString());
                nCount++;
            }
            // Keep these items in this order. OK casts the selected index straight to
            // SpecialShowMode, and Load maps Normal, Rotate, FlyIn and Fade to indexes 0 to 3.
            comboBox_SpecialShowMode.Items.Add(MainForm.resource.GetString("book_property_effect_normal"));
            comboBox_SpecialShowMode.Items.Add(MainForm.resource.GetString("book_property_effect_rotate"));
            comboBox_SpecialShowMode.Items.Add(MainForm.resource.GetString("book_property_effect_flyin"));
            comboBox_SpecialShowMode.Items.Add(MainForm.resource.GetString("book_property_effect_fade"));
            label_SpecialShowMode.Visible = false;
            comboBox_SpecialShowMode.Visible = false;
            comboBox_SpecialShowMode.SelectedIndex = 0;
            // Selecting index 0 fires the order-change handler, which keeps the effect combo
            // hidden.
            comboBox_OrderOfShow.SelectedIndex = 0;
            trackBar_BorderOpacity.Value = 255;
            trackBar_FillOpacity.Value = 255;
        }

        /// <summary>
        /// Single-element mode shows the General tab, adds the Line tab only for polylines, and
        /// seeds the sliders from the passed opacities. The show order and effect are selected
        /// later, in Load.
        /// </summary>
        public PropertyDialog(SvgDoc svgDoc, SvgElement svgEle, int fill_opacity, int  border_opacity)
        {
            InitializeComponent();

            m_svgDoc = svgDoc;
            m_svgEle = svgEle;
            this.tabControl.Controls.Clear();
            this.tabControl.Controls.Add(this.tabPage_General);
            int nCount = 1;
            SvgElement tmpEle;
            for (tmpEle = ((SvgElement)m_svgDoc.GetSvgTopGroup()).getChild();
                tmpEle != null;
                tmpEle = tmpEle.getNext())
            {
                comboBox_OrderOfShow.Items.Add(MainForm.resource.GetString("book_property_order") + nCount.ToString());
                nCount++;
            }
            comboBox_SpecialShowMode.Items.Add(MainForm.resource.GetString("book_property_effect_normal"));
            comboBox_SpecialShowMode.Items.Add(MainForm.resource.GetString("book_property_effect_rotate"));
            comboBox_SpecialShowMode.Items.Add(MainForm.resource.GetString("book_property_effect_flyin"));
            comboBox_SpecialShowMode.Items.Add(MainForm.resource.GetString("book_property_effect_fade"));
            label_SpecialShowMode.Visible = false;
            comboBox_SpecialShowMode.Visible = false;

            SvgElement.SvgElementType eType = m_svgEle.getElementType();
            if (eType == SvgElement.SvgElementType.typeLine)
            {
                tabControl.Controls.Add(this.tabPage_Line);
                // The boxes start unchecked, so only ends of the arrow type are ticked. Any other
                // arrow type reads as no arrow and becomes NONE if OK is pressed.
                if (((SvgLine)m_svgEle).StartArrow == SvgAttribute.SvgLineArrowType.normal)
                {
                    checkBox_StartArrow.Checked = true;
                }
                if (((SvgLine)m_svgEle).EndArrow == SvgAttribute.SvgLineArrowType.normal)
                {
                    checkBox_EndArrow.Checked = true;
                }
            }
            else if (eType == SvgElement.SvgElementType.typeFlash || eType == SvgElement.SvgElementType.typeMovie)
            {
                // Flash and movie rectangles keep only the fill slider.
                trackBar_BorderOpacity.Visible = false;
                label_BorderOpacity.Visible = false;
            }
            // Both values must lie in 0 to 255, the sliders' range, or the TrackBar throws
            // ArgumentOutOfRangeException.
            trackBar_FillOpacity.Value = fill_opacity;
            trackBar_BorderOpacity.Value = border_opacity;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertyDialog));
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPage_General = new System.Windows.Forms.TabPage();
            this.comboBox_SpecialShowMode = new System.Windows.Forms.ComboBox();
            this.label_SpecialShowMode = new System.Windows.Forms.Label();
            this.comboBox_OrderOfShow = new System.Windows.Forms.ComboBox();
            this.label_ShowOrder = new System.Windows.Forms.Label();
            this.label_BorderOpacity = new System.Windows.Forms.Label();
            this.label_FillOpacity = new System.Windows.Forms.Label();
            this.trackBar_BorderOpacity = new System.Windows.Forms.TrackBar();
            this.trackBar_FillOpacity = new System.Windows.Forms.TrackBar();
            this.tabPage_Line = new System.Windows.Forms.TabPage();
            this.panel_Line = new System.Windows.Forms.Panel();
            this.checkBox_EndArrow = new System.Windows.Forms.CheckBox();
            this.checkBox_StartArrow = new System.Windows.Forms.CheckBox();
            this.tabPage_Rect = new System.Windows.Forms.TabPage();
            this.tabPage_Page = new System.Windows.Forms.TabPage();
            this.checkBox_ShowScreenShade = new System.Windows.Forms.CheckBox();
            this.checkBox_ShowSpotLight = new System.Windows.Forms.CheckBox();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_OK = new System.Windows.Forms.Button();
            this.tabControl.SuspendLayout();
            this.tabPage_General.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_BorderOpacity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_FillOpacity)).BeginInit();
            this.tabPage_Line.SuspendLayout();
            this.panel_Line.SuspendLayout();
            this.tabPage_Page.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPage_General);
            this.tabControl.Controls.Add(this.tabPage_Line);
            this.tabControl.Controls.Add(this.tabPage_Rect);
            this.tabControl.Controls.Add(this.tabPage_Page);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(442, 152);
            this.tabControl.TabIndex = 0;
            // 
            // tabPage_General
            // 
            this.tabPage_General.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tabPage_General.Controls.Add(this.comboBox_SpecialShowMode);
            this.tabPage_General.Controls.Add(this.label_SpecialShowMode);
            this.tabPage_General.Controls.Add(this.comboBox_OrderOfShow);
            this.tabPage_General.Controls.Add(this.label_ShowOrder);
            this.tabPage_General.Controls.Add(this.label_BorderOpacity);
            this.tabPage_General.Controls.Add(this.label_FillOpacity);
            this.tabPage_General.Controls.Add(this.trackBar_BorderOpacity);
            this.tabPage_General.Controls.Add(this.trackBar_FillOpacity);
            this.tabPage_General.Location = new System.Drawing.Point(4, 24);
            this.tabPage_General.Name = "tabPage_General";
            this.tabPage_General.Size = new System.Drawing.Size(434, 124);
            this.tabPage_General.TabIndex = 0;
            this.tabPage_General.Text = "通用属性";
            // 
            // comboBox_SpecialShowMode
            // 
            this.comboBox_SpecialShowMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_SpecialShowMode.Location = new System.Drawing.Point(328, 88);
            this.comboBox_SpecialShowMode.Name = "comboBox_SpecialShowMode";
            this.comboBox_SpecialShowMode.Size = new System.Drawing.Size(95, 23);
            this.comboBox_SpecialShowMode.TabIndex = 13;
            // 
            // label_SpecialShowMode
            // 
            this.label_SpecialShowMode.Location = new System.Drawing.Point(248, 89);
            this.label_SpecialShowMode.Name = "label_SpecialShowMode";
            this.label_SpecialShowMode.Size = new System.Drawing.Size(72, 23);
            this.label_SpecialShowMode.TabIndex = 12;
            this.label_SpecialShowMode.Text = "特效";
            this.label_SpecialShowMode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboBox_OrderOfShow
            // 
            this.comboBox_OrderOfShow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_OrderOfShow.Location = new System.Drawing.Point(145, 88);
            this.comboBox_OrderOfShow.Name = "comboBox_OrderOfShow";
            this.comboBox_OrderOfShow.Size = new System.Drawing.Size(95, 23);
            this.comboBox_OrderOfShow.TabIndex = 11;
            this.comboBox_OrderOfShow.SelectedIndexChanged += new System.EventHandler(this.comboBox_OrderOfShow_SelectedIndexChanged);
            // 
            // label_ShowOrder
            // 
            this.label_ShowOrder.Location = new System.Drawing.Point(12, 88);
            this.label_ShowOrder.Name = "label_ShowOrder";
            this.label_ShowOrder.Size = new System.Drawing.Size(126, 23);
            this.label_ShowOrder.TabIndex = 10;
            this.label_ShowOrder.Text = "显示顺序:";
            this.label_ShowOrder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label_BorderOpacity
            // 
            this.label_BorderOpacity.Location = new System.Drawing.Point(24, 48);
            this.label_BorderOpacity.Name = "label_BorderOpacity";
            this.label_BorderOpacity.Size = new System.Drawing.Size(112, 23);
            this.label_BorderOpacity.TabIndex = 8;
            this.label_BorderOpacity.Text = "边框透明度:";
            this.label_BorderOpacity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label_FillOpacity
            // 
            this.label_FillOpacity.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label_FillOpacity.Location = new System.Drawing.Point(24, 8);
            this.label_FillOpacity.Name = "label_FillOpacity";
            this.label_FillOpacity.Size = new System.Drawing.Size(112, 23);
            this.label_FillOpacity.TabIndex = 7;
            this.label_FillOpacity.Text = "填充透明度:";
            this.label_FillOpacity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // trackBar_BorderOpacity
            // 
            this.trackBar_BorderOpacity.LargeChange = 30;
            this.trackBar_BorderOpacity.Location = new System.Drawing.Point(136, 48);
            this.trackBar_BorderOpacity.Maximum = 255;
            this.trackBar_BorderOpacity.Name = "trackBar_BorderOpacity";
            this.trackBar_BorderOpacity.Size = new System.Drawing.Size(296, 45);
            this.trackBar_BorderOpacity.SmallChange = 10;
            this.trackBar_BorderOpacity.TabIndex = 9;
            this.trackBar_BorderOpacity.TickFrequency = 10;
            // 
            // trackBar_FillOpacity
            // 
            this.trackBar_FillOpacity.LargeChange = 30;
            this.trackBar_FillOpacity.Location = new System.Drawing.Point(136, 8);
            this.trackBar_FillOpacity.Maximum = 255;
            this.trackBar_FillOpacity.Name = "trackBar_FillOpacity";
            this.trackBar_FillOpacity.Size = new System.Drawing.Size(296, 45);
            this.trackBar_FillOpacity.SmallChange = 10;
            this.trackBar_FillOpacity.TabIndex = 6;
            this.trackBar_FillOpacity.TickFrequency = 10;
            // 
            // tabPage_Line
            // 
            this.tabPage_Line.Controls.Add(this.panel_Line);
            this.tabPage_Line.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Line.Name = "tabPage_Line";
            this.tabPage_Line.Size = new System.Drawing.Size(434, 126);
            this.tabPage_Line.TabIndex = 1;
            this.tabPage_Line.Text = "直线";
            // 
            // panel_Line
            // 
            this.panel_Line.Controls.Add(this.checkBox_EndArrow);
            this.panel_Line.Controls.Add(this.checkBox_StartArrow);
            this.panel_Line.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Line.Location = new System.Drawing.Point(0, 0);
            this.panel_Line.Name = "panel_Line";
            this.panel_Line.Size = new System.Drawing.Size(434, 126);
            this.panel_Line.TabIndex = 1;
            // 
            // checkBox_EndArrow
            // 
            this.checkBox_EndArrow.Location = new System.Drawing.Point(72, 64);
            this.checkBox_EndArrow.Name = "checkBox_EndArrow";
            this.checkBox_EndArrow.Size = new System.Drawing.Size(88, 32);
            this.checkBox_EndArrow.TabIndex = 1;
            this.checkBox_EndArrow.Text = "终止箭头";
            // 
            // checkBox_StartArrow
            // 
            this.checkBox_StartArrow.Location = new System.Drawing.Point(72, 24);
            this.checkBox_StartArrow.Name = "checkBox_StartArrow";
            this.checkBox_StartArrow.Size = new System.Drawing.Size(88, 32);
            this.checkBox_StartArrow.TabIndex = 0;
            this.checkBox_StartArrow.Text = "起始箭头";
            // 
            // tabPage_Rect
            // 
            this.tabPage_Rect.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Rect.Name = "tabPage_Rect";
            this.tabPage_Rect.Size = new System.Drawing.Size(434, 126);
            this.tabPage_Rect.TabIndex = 2;
            this.tabPage_Rect.Text = "矩形";
            // 
            // tabPage_Page
            // 
            this.tabPage_Page.Controls.Add(this.checkBox_ShowScreenShade);
            this.tabPage_Page.Controls.Add(this.checkBox_ShowSpotLight);
            this.tabPage_Page.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Page.Name = "tabPage_Page";
            this.tabPage_Page.Size = new System.Drawing.Size(434, 126);
            this.tabPage_Page.TabIndex = 3;
            this.tabPage_Page.Text = "页属性";
            // 
            // checkBox_ShowScreenShade
            // 
            this.checkBox_ShowScreenShade.Location = new System.Drawing.Point(72, 64);
            this.checkBox_ShowScreenShade.Name = "checkBox_ShowScreenShade";
            this.checkBox_ShowScreenShade.Size = new System.Drawing.Size(328, 24);
            this.checkBox_ShowScreenShade.TabIndex = 1;
            this.checkBox_ShowScreenShade.Text = "checkBox_ShowScreenShade";
            this.checkBox_ShowScreenShade.CheckedChanged += new System.EventHandler(this.checkBox_ShowScreenShade_CheckedChanged);
            // 
            // checkBox_ShowSpotLight
            // 
            this.checkBox_ShowSpotLight.Location = new System.Drawing.Point(72, 32);
            this.checkBox_ShowSpotLight.Name = "checkBox_ShowSpotLight";
            this.checkBox_ShowSpotLight.Size = new System.Drawing.Size(328, 24);
            this.checkBox_ShowSpotLight.TabIndex = 0;
            this.checkBox_ShowSpotLight.Text = "checkBox_ShowSpotLight";
            this.checkBox_ShowSpotLight.CheckedChanged += new System.EventHandler(this.checkBox_ShowSpotLight_CheckedChanged);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Location = new System.Drawing.Point(328, 152);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 13;
            this.button_Cancel.Text = "取消";
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(240, 152);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 12;
            this.button_OK.Text = "确定";
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // PropertyDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(442, 184);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.tabControl);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PropertyDialog";
            this.Text = "Property";
            this.Load += new System.EventHandler(this.PropertyDialog_Load);
            this.HandleCreated += new System.EventHandler(this.PropertyDialog_HandleCreated);
            this.tabControl.ResumeLayout(false);
            this.tabPage_General.ResumeLayout(false);
            this.tabPage_General.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_BorderOpacity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_FillOpacity)).EndInit();
            this.tabPage_Line.ResumeLayout(false);
            this.panel_Line.ResumeLayout(false);
            this.tabPage_Page.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Copies the control values into the result fields. For a hidden slider this is the value
        /// set in the constructor, unchanged.
        /// </summary>
        private void button_OK_Click(object sender, System.EventArgs e)
        {
            m_nFillOpacity = trackBar_FillOpacity.Value;
            m_nBorderOpacity = trackBar_BorderOpacity.Value;
            m_nOrderOfShow = comboBox_OrderOfShow.SelectedIndex;
            // An effect index of 2 becomes the enum member whose value is 2.
            m_SpecialShowMode = (SvgElement.SpecialShowMode)comboBox_SpecialShowMode.SelectedIndex;
            DialogResult = DialogResult.OK;
            // Arrowheads are applied to the element itself here, so unlike the show order they
            // change only when OK is pressed.
            if (m_svgEle != null
                && m_svgEle.getElementType() == SvgElement.SvgElementType.typeLine)
            {
                if (checkBox_StartArrow.Checked)
                {
                    ((SvgLine)m_svgEle).StartArrow = SvgAttribute.SvgLineArrowType.normal;
                }
                else
                {
                    ((SvgLine)m_svgEle).StartArrow = SvgAttribute.SvgLineArrowType.attribute_not_set;
                }
                if (checkBox_EndArrow.Checked)
                {
                    ((SvgLine)m_svgEle).EndArrow = SvgAttribute.SvgLineArrowType.normal;
                }
                else
                {
                    ((SvgLine)m_svgEle).EndArrow = SvgAttribute.SvgLineArrowType.attribute_not_set;
                }
            }
            Close();
        }

        private void button_Cancel_Click(object sender, System.EventArgs e)
        {
            // The result fields keep their initial values, but a show order chosen before
            // cancelling has already been written to the element.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Runs after the constructor, so both combos are already filled.
        /// </summary>
        private void PropertyDialog_Load(object sender, System.EventArgs e)
        {
            if (m_svgEle != null)
            {
                if (m_svgEle.OrderOfShow != null
                    && m_svgEle.OrderOfShow.Length > 0)
                {
                    // The stored order is the index string written by the order-change handler, so
                    // it must parse as an integer below the number of entries. Setting it fires
                    // that handler, which writes the same value back and shows the effect combo
                    // for any index above 0.
                    comboBox_OrderOfShow.SelectedIndex = System.Int32.Parse(m_svgEle.OrderOfShow);
                }
                else
                {
                    comboBox_OrderOfShow.SelectedIndex = 0;
                }
                if (m_svgEle.m_nSpecialShowMode == SvgElement.SpecialShowMode.Normal)
                {
                    comboBox_SpecialShowMode.SelectedIndex = 0;
                }
                else if (m_svgEle.m_nSpecialShowMode == SvgElement.SpecialShowMode.Rotate)
                {
                    comboBox_SpecialShowMode.SelectedIndex = 1;
                }
                else if (m_svgEle.m_nSpecialShowMode == SvgElement.SpecialShowMode.FlyIn)
                {
                    comboBox_SpecialShowMode.SelectedIndex = 2;
                }
                else if (m_svgEle.m_nSpecialShowMode == SvgElement.SpecialShowMode.SlowShow)
                {
                    comboBox_SpecialShowMode.SelectedIndex = 3;
                }
                // Rectangles and text elements hide both opacity sliders. Their constructor values
                // still reach the getters on OK.
                if ((m_svgEle.getElementType() == SvgElement.SvgElementType.typeRect)
                    || (m_svgEle.getElementType() == SvgElement.SvgElementType.typeText)
                    || (m_svgEle.getElementType() == SvgElement.SvgElementType.typeText)
                    || (m_svgEle.getElementType() == SvgElement.SvgElementType.typeText))
                {
                    label_FillOpacity.Visible = false;
                    label_BorderOpacity.Visible = false;
                    trackBar_FillOpacity.Visible = false;
                    trackBar_BorderOpacity.Visible = false;
                }
            }
        }

        public int GetFillOpacity()
        {
            return m_nFillOpacity;
        }

        public int GetBorderOpacity()
        {
            return m_nBorderOpacity;
        }

        /// <summary>
        /// Zero-based index into the order list, so the first entry returns 0. It is meaningful
        /// only after OK.
        /// </summary>
        public int GetOrderOfShow()
        {
            return m_nOrderOfShow;
        }

        public SvgElement.SpecialShowMode GetSpecialShowMode()
        {
            return m_SpecialShowMode;
        }

        private void panel_Rect_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
        
        }

        /// <summary>
        /// Replaces the built-in captions with strings from MainForm.resource each time the window
        /// handle is created, which happens before Load.
        /// </summary>
        private void PropertyDialog_HandleCreated(object sender, System.EventArgs e)
        {
            SwitchResource();
        }

        private void SwitchResource()
        {
            this.Text = MainForm.resource.GetString("book_property_title");
            this.button_OK.Text = MainForm.resource.GetString("book_voice_button_ok");
            this.button_Cancel.Text = MainForm.resource.GetString("book_voice_button_cancel");
            // tabPage_General
            this.tabPage_General.Text = MainForm.resource.GetString("book_property_tab_general");
            // tabPage_Line
            this.tabPage_Line.Text = MainForm.resource.GetString("book_property_tab_line");
            // tabPage_Rect
            this.tabPage_Rect.Text = MainForm.resource.GetString("book_property_tab_rect");
            // tabPage_General
            this.label_FillOpacity.Text = MainForm.resource.GetString("book_property_general_fillopacity");
            this.label_BorderOpacity.Text = MainForm.resource.GetString("book_property_general_borderopacity");
            this.checkBox_StartArrow.Text = MainForm.resource.GetString("book_property_line_startarrow");
            this.checkBox_EndArrow.Text = MainForm.resource.GetString("book_property_line_endarrow");
            // tabPage_Page
            this.tabPage_Page.Text = MainForm.resource.GetString("book_property_page");
            // checkBox_ShowSpotLight
            this.checkBox_ShowSpotLight.Text = MainForm.resource.GetString("book_property_page_showspotlight");
            // checkBox_ShowScreenShade
            this.checkBox_ShowScreenShade.Text = MainForm.resource.GetString("book_property_page_showscreenshade");
            this.label_ShowOrder.Text = MainForm.resource.GetString("book_property_orderofshow");
            this.label_SpecialShowMode.Text = MainForm.resource.GetString("book_property_specialshowmode");
        }

        private void comboBox_OrderOfShow_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // When one element is being edited, writes its order immediately, as the zero-based
            // index string that Load parses back.
            if (m_svgEle != null)
            {
                m_svgEle.OrderOfShow = comboBox_OrderOfShow.SelectedIndex.ToString();
            }
            // The first order position never shows the entrance-effect control; any later position
            // does.
            if (comboBox_OrderOfShow.SelectedIndex != 0)
            {
                label_SpecialShowMode.Visible = true;
                comboBox_SpecialShowMode.Visible = true;
            }
            else
            {
                label_SpecialShowMode.Visible = false;
                comboBox_SpecialShowMode.Visible = false;
            }
        }

        /// <summary>
        /// Returns 1 or 0 rather than a bool. Read it after the dialog closes in page mode.
        /// </summary>
        public int IsShowScreenShade()
        {
            if (checkBox_ShowScreenShade.Checked)
            {
                return 1;
            }
            return 0;
        }

        public int IsShowSpotLight()
        {
            if (this.checkBox_ShowSpotLight.Checked)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Only checking a box triggers action: checking one box unchecks the other, and unchecking
        /// is left alone, so at most one of the two effects is on.
        /// </summary>
        private void checkBox_ShowScreenShade_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!m_bTriggerBySelf)
            {
                if (checkBox_ShowScreenShade.Checked)
                {
                    m_bTriggerBySelf = true;
                    if (checkBox_ShowSpotLight.Checked)
                    {
                        checkBox_ShowSpotLight.Checked = false;
                    }
                    m_bTriggerBySelf = false;
                }
            }
        }

        /// <summary>
        /// Same rule as the screen-shade handler, with the two boxes swapped.
        /// </summary>
        private void checkBox_ShowSpotLight_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!m_bTriggerBySelf)
            {
                if (checkBox_ShowSpotLight.Checked)
                {
                    m_bTriggerBySelf = true;
                    if (checkBox_ShowScreenShade.Checked)
                    {
                        checkBox_ShowScreenShade.Checked = false;
                    }
                    m_bTriggerBySelf = false;
                }
            }
        }
    }
}

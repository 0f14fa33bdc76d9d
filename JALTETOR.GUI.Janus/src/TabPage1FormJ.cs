/*
 * Drives one tab page of a microscope GUI that controls a two-sided Janus diaphragm and shows a
 * magnification calibration state. BuildGUILayout loads toolbar images from embedded resources and
 * takes the diaphragm and magchanger from the global HAL. It shows the fix position, speed and
 * calibration controls only when their hardware is present or demo mode is on, and subscribes to
 * HAL and culture-change events. UpdateData polls the hardware, while the HAL events push changes
 * from the HAL thread; both paths end in the same Show methods, which set toolbar selections,
 * label texts and the slider. Press-and-hold buttons start a constant-speed movement on MouseDown
 * and stop it on MouseUp, using a speed chosen by the counter. In demo mode no HAL objects are
 * kept, and the slider buttons only move local demo values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using VelmeTro.QVGACompactGUI;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.WinCE.Interfaces.GUI;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.Embedded;
using VelmeTro.Embedded.Hal;
using static VelmeTro.Embedded.HardwareModel;


namespace JALTETOR.GUI.Janus
{
    /// <summary>
    /// Tab1Form ist der Hauptsteuerungsdialog der Anwendung
    /// </summary>
    public partial class TabPage1FormJ : LASSubControlClass, ITabPageForm
    {
        IMainForm _theMainForm = null;
        #region Eigenschaften von HAL
        /// <summary>
        /// Filled by InternalMapComponents. The diaphragm and magchanger stay null without a
        /// microscope and in demo mode, and the hardware paths below check them for null before
        /// use.
        /// </summary>
        EHALMicroscope _theMicroscope = null;
        JanusDiaphragm _theDiaphragm = null;
        Magchanger _theMagchanger = null;
        /// <summary>
        /// Middle position of the diaphragm, read only in UpdateDiaphragmWidth.
        /// CalcDiaphragmWidthLabelValue measures width as the distance from it, so the width
        /// display depends on that read having happened.
        /// </summary>
        DiaphragmValue _middle;

        /// <summary>
        /// Full scale of the slider in hardware mode. Position and width are scaled to -100..100,
        /// and BuildSlider sets the slider range to the same bounds.
        /// </summary>
        private readonly int _MaxDiaphragmSlider = 100;
        #endregion
        /// <summary>
        /// Movement speed passed to PosConstGapAsync and PosConstBarAsync, set only by
        /// SetDiaphragmSpeed from the counter step; the MouseDown handlers negate it to reverse
        /// direction.
        /// </summary>
        int _DiaphramgSpeed;

        //////////////////////////////
        // Resource manager stuff we need
        private string _sLabelDiaphragmFixPos;
        private string _sTextMagnificationCalibration;
        private string _sTextMagCalibrationCompare_equal;
        private string _sTextMagCalibrationCompare_bigger;
        private string _sTextMagCalibrationCompare_smaller;
        private string _sTextDiaphragmFixPosLeft;
        private string _sTextDiaphragmFixPosRight;
        private string _sTextDiaphragmFixPosSplit;
        private string _sTextDiaphragmFixPosMisch;
        private string _sLabelDiaphragmSpeed;
        private string _sLabelSplitLineWidth;
        private string _sLabelSplitLinePos;
        private string _sLabelMagnificationCalibration;
        /// <summary>
        /// Positions of the simulated diaphragm in demo mode. BuildSlider resets them to 0, and the
        /// MouseDown handlers keep them within the slider's Min and Max.
        /// </summary>
        private int _nDemoDiaphragmPos = 0;
        private int _nDemoDiaphragmWidth = 0;


        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="mainForm"></param>
        public TabPage1FormJ(IMainForm mainForm)
        {
            InitializeComponent();
            // The designer values suit the new style; for the old style some controls are moved,
            // resized and recoloured here.
            if (!CurrentStyleAssemblyName.IsNewStyle)
            {
                MagControlPanel.BackColor = CurrentStyleAssemblyName.PanelBackColor;//0.8.4 align color for new GUI

                labelDiaphragm.Location = new Point(10, 35);
                labelDiaphragm.ForeColor = CurrentStyleAssemblyName.LineBackColor;

                labelMagnificationCalibration.BackColor = CurrentStyleAssemblyName.PanelBackColor;//0.8.9

                DiaphragmToolbar.Location = new Point(226, 13);
                DiaphragmToolbar.Size = new Size(307, 70);
                SliderDiaphragm.Size = new Size(521, 70);
                CounterDiaphragmSpeed.Location = new Point(308, 271);

                MagControlPanel.Location = new Point(221, 385);


                labelDiaphragmSpeed.Location = new Point(316, 222);


                panel1.BackColor = CurrentStyleAssemblyName.LineBackColor;
                panel2.BackColor = CurrentStyleAssemblyName.LineBackColor;
            }
            // Applied for both styles: white for the new style and the panel colour for the old
            // style, so the final colour does not depend on the branch above.
            MagControlPanel.BackColor = (CurrentStyleAssemblyName.IsNewStyle) ? Color.White : CurrentStyleAssemblyName.PanelBackColor;
            this._theMainForm = mainForm;
        }

        /// <summary>
        /// Layout aufbauen
        /// </summary>
        public override void BuildGUILayout()
        {
            // All toolbar images are embedded resources of the assembly that defines
            // BRAVOZA2TextLinesButton. Their names are prefixed with the current style's assembly
            // name, so each style supplies its own image set.
            System.Reflection.Assembly assembly = typeof(BRAVOZA2TextLinesButton).Module.Assembly;

            // Must run before the Build methods below, because they show or hide controls
            // depending on whether the HAL objects were found.
            InternalMapComponents();
            #region MagchangerToolbar aufbauen
            MagControlPanel.ToolbarImageList.ImageSize = new Size(24, 24);
            MagControlPanel.NoOfButtons = 3;
            // Image list order is 0 green, 1 red, 2 grey; the indices assigned to the items below
            // refer to this order.
            Image zeichenkette1 = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".green_small.png"));
            MagControlPanel.ToolbarImageList.Images.Add(zeichenkette1);
            zeichenkette1 = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".red_small.png"));
            MagControlPanel.ToolbarImageList.Images.Add(zeichenkette1);
            zeichenkette1 = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".grey_small.png"));
            MagControlPanel.ToolbarImageList.Images.Add(zeichenkette1);

            // Every button is grey when not selected. The middle button turns green when selected
            // and the outer two turn red, so ShowMagCalibration marks equality green and a
            // deviation in either direction red.
            MagControlPanel.Items[0].ImageIndex = 2;
            MagControlPanel.Items[0].ImageIndexSelected = 1;
            MagControlPanel.Items[1].ImageIndex = 2;
            MagControlPanel.Items[1].ImageIndexSelected = 0;
            MagControlPanel.Items[2].ImageIndex = 2;
            MagControlPanel.Items[2].ImageIndexSelected = 1;
            #endregion

            #region Diaphragm-Slider aufbauen
            SliderDiaphragm.ToolbarImageList.ImageSize = new Size(CurrentStyleAssemblyName.IconSize, CurrentStyleAssemblyName.IconSize);
            // Images 0 and 1 are the right arrow and 2 and 3 the left arrow. The right arrow goes
            // on item 2 and the left arrow on item 0, matching the indices
            // SliderDiaphragm_MouseDown checks; item 1 gets no images here.
            zeichenkette1 = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Arrow_Right_BG.png"));
            SliderDiaphragm.ToolbarImageList.Images.Add(zeichenkette1);
            zeichenkette1 = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Arrow_Right_BG_a.png"));
            SliderDiaphragm.ToolbarImageList.Images.Add(zeichenkette1);

            SliderDiaphragm.Items[2].ImageIndex = 0;
            SliderDiaphragm.Items[2].ImageIndexSelected = 1;

            zeichenkette1 = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Arrow_Left_BG.png"));
            SliderDiaphragm.ToolbarImageList.Images.Add(zeichenkette1);
            zeichenkette1 = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Arrow_Left_BG_a.png"));
            SliderDiaphragm.ToolbarImageList.Images.Add(zeichenkette1);

            SliderDiaphragm.Items[0].ImageIndex = 2;
            SliderDiaphragm.Items[0].ImageIndexSelected = 3;
            #endregion

            #region SplitLine-WidthControl aufbauen
            SplitLineWidthToolbar.ToolbarImageList.ImageSize = new Size(CurrentStyleAssemblyName.IconSize, CurrentStyleAssemblyName.IconSize);
            SplitLineWidthToolbar.NoOfButtons = 2;
            // Item 0 is the minus button (images 0 and 1) and item 1 the plus button (images 2 and
            // 3), matching the indices SplitLineWidthToolbar_MouseDown checks.
            zeichenkette1 = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Minus_BG.png"));
            SplitLineWidthToolbar.ToolbarImageList.Images.Add(zeichenkette1);
            zeichenkette1 = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Minus_BG_a.png"));
            SplitLineWidthToolbar.ToolbarImageList.Images.Add(zeichenkette1);
            SplitLineWidthToolbar.Items[0].ImageIndex = 0;
            SplitLineWidthToolbar.Items[0].ImageIndexSelected = 1;

            zeichenkette1 = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Plus_BG.png"));
            SplitLineWidthToolbar.ToolbarImageList.Images.Add(zeichenkette1);
            zeichenkette1 = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Plus_BG_a.png"));
            SplitLineWidthToolbar.ToolbarImageList.Images.Add(zeichenkette1);
            SplitLineWidthToolbar.Items[1].ImageIndex = 2;
            SplitLineWidthToolbar.Items[1].ImageIndexSelected = 3;
            #endregion

            #region Diaphragm-FixPos aufbauen
            DiaphragmToolbar.ToolbarImageList.ImageSize = new Size(CurrentStyleAssemblyName.IconSize, CurrentStyleAssemblyName.IconSize);
            DiaphragmToolbar.NoOfButtons = 4;

            // Eight images in pairs of normal and selected: item 0 mix, item 1 split, item 2 left,
            // item 3 right. This item order is the button index that ConvertInttoFixPos turns into
            // a fixed position.
            zeichenkette1 = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Bridge_mix.png"));
            DiaphragmToolbar.ToolbarImageList.Images.Add(zeichenkette1);
            zeichenkette1 = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Bridge_mix_a.png"));
            DiaphragmToolbar.ToolbarImageList.Images.Add(zeichenkette1);
            zeichenkette1 = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Bridge_split.png"));
            DiaphragmToolbar.ToolbarImageList.Images.Add(zeichenkette1);
            zeichenkette1 = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Bridge_split_a.png"));
            DiaphragmToolbar.ToolbarImageList.Images.Add(zeichenkette1);
            zeichenkette1 = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Bridge_left.png"));
            DiaphragmToolbar.ToolbarImageList.Images.Add(zeichenkette1);
            zeichenkette1 = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Bridge_left_a.png"));
            DiaphragmToolbar.ToolbarImageList.Images.Add(zeichenkette1);
            zeichenkette1 = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Bridge_right.png"));
            DiaphragmToolbar.ToolbarImageList.Images.Add(zeichenkette1);
            zeichenkette1 = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Bridge_right_a.png"));
            DiaphragmToolbar.ToolbarImageList.Images.Add(zeichenkette1);

            DiaphragmToolbar.Items[0].ImageIndex = 0;
            DiaphragmToolbar.Items[0].ImageIndexSelected = 1;
            DiaphragmToolbar.Items[1].ImageIndex = 2;
            DiaphragmToolbar.Items[1].ImageIndexSelected = 3;
            DiaphragmToolbar.Items[2].ImageIndex = 4;
            DiaphragmToolbar.Items[2].ImageIndexSelected = 5;
            DiaphragmToolbar.Items[3].ImageIndex = 6;
            DiaphragmToolbar.Items[3].ImageIndexSelected = 7;
            #endregion
            // The first three Build methods hide their controls and show them again only if the
            // needed HAL object exists or demo mode is on.
            BuildDiaphragmSpeedControl();
            BuildMagCalibrationToolbar();
            BuildDiaphragmFixPosToolbar();
            BuildSlider();
            // Without a microscope and outside demo mode, no events are subscribed and no
            // localized strings are loaded, so the labels keep their designer texts.
            if (_theMicroscope != null || Global.DemoMode)
            {
                SubscribeEventhandlers();
                LoadLocalizedStrings();
                SetLocalizedStrings();
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public override void UpdateData()
        {
            // Polls the hardware. Each step returns at once if its HAL object is null, so nothing
            // changes before BuildGUILayout has mapped the components, or in demo mode.
            // UpdateDiaphragmWidth also refreshes _middle before scaling the width.
            UpdateDiaphragmFixPos();
            UpdateMagCalibration();
            UpdateDiaphragmWidth();
        }

        /// <summary>
        /// 
        /// </summary>
        private void InternalMapComponents()
        {
            // HAL-Objekte zuordnen:
            _theMicroscope = Global.theHAL.Microscope;

            // In demo mode the diaphragm and magchanger are not taken, which routes every control
            // into its demo or no-hardware branch.
            if (_theMicroscope != null && !Global.DemoMode)
            {
                _theDiaphragm = _theMicroscope.JanusDiaphragm;
                _theMagchanger = _theMicroscope.Magchanger;
            }
        }

        /// <summary>
        /// Eventhandler regisrieren
        /// </summary>
        private void SubscribeEventhandlers()
        {
            // Demo mode subscribes only the culture change event, since there are no HAL objects
            // to report changes.
            if (Global.DemoMode)
            {
                // zusätzliche Events:
                ResourceManager.Instance.CultureChanged +=
                    new EventHandler(this.Instance_CultureChanged);
                return;
            }
            // Eventhandler registrieren:

            // Events registrieren:
            ResourceManager.Instance.CultureChanged +=
                new EventHandler(this.Instance_CultureChanged);
            // HAL events are subscribed through the microscope, and only for components that were
            // found; their handlers are called on the HAL thread.
            if (_theDiaphragm != null)
            {
                this._theMicroscope.SubscribeJanusDiaphragmControlEvent(new JanusDiaphragmChanged(JanusDiaphragm_Changed));
                this._theMicroscope.SubscribeJanusDiaphragmFixPosControlEvent(new ControlChanged(JanusDiaphragmFixPos_Changed));
            }
            if (_theMagchanger != null)
            {
                _theMicroscope.SubscribeMagCalibrationControlEvent(new ControlChanged(MagCalibration_Changed));
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Instance_CultureChanged(object sender, System.EventArgs e)
        {
            // Reload first, then apply, so the labels get the strings of the new culture. The fix
            // position and calibration labels pick up the new strings only on their next update.
            LoadLocalizedStrings();
            SetLocalizedStrings();
        }


        /// <summary>
        /// 
        /// </summary>
        private void SetLocalizedStrings()
        {
            // Only the three static captions are set here; the fix position and calibration labels
            // also depend on the hardware state and are set by their Show methods.
            this.labelSplitLineWidthControl.Text =  _sLabelSplitLineWidth;
            this.labelSplitLinePosControl.Text =  _sLabelSplitLinePos;
            this.labelDiaphragmSpeed.Text = _sLabelDiaphragmSpeed;
        }



        /// <summary>
        /// 
        /// </summary>
        private void LoadLocalizedStrings()
        {
            // Caches all texts in fields, so the Show methods can build label texts without
            // looking them up each time.
            _sLabelDiaphragmFixPos = ResourceManager.Instance.GetString("TabPage1_LabelDiphragmFixPos");
            _sTextDiaphragmFixPosLeft = ResourceManager.Instance.GetString("TabPage1_LabelDiaphragmFixPosLeft");
            _sTextDiaphragmFixPosMisch = ResourceManager.Instance.GetString("TabPage1_LabelDiaphragmFixPosMisch");
            _sTextDiaphragmFixPosRight = ResourceManager.Instance.GetString("TabPage1_LabelDiaphragmFixPosRight");
            _sTextDiaphragmFixPosSplit = ResourceManager.Instance.GetString("TabPage1_LabelDiaphragmFixPosSplit");
            _sTextMagnificationCalibration = ResourceManager.Instance.GetString("TabPage1_LabelMagCali");
            _sTextMagCalibrationCompare_smaller = ResourceManager.Instance.GetString("TabPage1_LabelMagCali_smaller");
            _sTextMagCalibrationCompare_equal = ResourceManager.Instance.GetString("TabPage1_LabelMagCali_equal");
            _sTextMagCalibrationCompare_bigger = ResourceManager.Instance.GetString("TabPage1_LabelMagCali_bigger");
            _sLabelSplitLineWidth = ResourceManager.Instance.GetString("TabPage1_LabelSplitLineWidth");
            _sLabelSplitLinePos = ResourceManager.Instance.GetString("TabPage1_LabelSplitLinePos");
            _sLabelMagnificationCalibration = ResourceManager.Instance.GetString("TabPage1_LabelMagCalibration");
            _sLabelDiaphragmSpeed = ResourceManager.Instance.GetString("TabPage1_LabelDiaphragmSpeed");
        }



        /// <summary>
        /// Irisblende-Toolbar wird geklickt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DiaphragmToolbar_Click(object sender, System.EventArgs e)
        {

            // -1 means no button is selected; only real selections are passed on.
            int index = DiaphragmToolbar.SelectedButtonIndex;
            if(index > -1)
            {
                SetDiaphragmFixPos(index);
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="pos"></param>
        private void SetDiaphragmFixPos(int pos)
        {
            // Returns when no diaphragm exists, which is always the case in demo mode; the click
            // handler only passes indices of 0 or more.
            if (_theDiaphragm == null && pos>-1)
            {
                return;
            }
            // Only a motorized diaphragm is sent to a fixed position; with any other motorization
            // the click has no effect.
            if (_theDiaphragm.Motorization != MotorizationType.Motorized)
            {
                return;
            }

            JanusDiaphragmFixPos newPosition;
            // The button index becomes a fixed position. Undefined, the result for an unknown
            // index, is never sent to the hardware.
            newPosition = ConvertInttoFixPos(pos);
            if (newPosition != JanusDiaphragmFixPos.Undefined)
            {
                _theDiaphragm.SetFixPosDiaph(newPosition);
            }
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        static JanusDiaphragmFixPos ConvertInttoFixPos(int pos)
        {
            JanusDiaphragmFixPos newPosition;
            // Maps the DiaphragmToolbar button index to a fixed position: 0 (mix button) to
            // All_Out, 1 (split button) to All_In, 2 (left) to Left_In and 3 (right) to Right_In;
            // any other index gives Undefined.
            switch (pos)
            {
                case 0:// all out
                    newPosition = JanusDiaphragmFixPos.All_Out;
                    break;
                case 1:// Split In
                    newPosition = JanusDiaphragmFixPos.All_In;
                    break;
                case 2:// left in
                    newPosition = JanusDiaphragmFixPos.Left_In;
                    break;
                case 3:// right in
                    newPosition = JanusDiaphragmFixPos.Right_In;
                    break;
                default:
                    newPosition = JanusDiaphragmFixPos.Undefined;
                    break;
            }
            return newPosition;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="FixPos"></param>
        /// <returns></returns>
        static int ConvertFixPostoInt(JanusDiaphragmFixPos FixPos)
        {
            int nIndex;
            // Maps a fixed position to the Position value set on the toolbar items, not to the
            // button index: All_Out 4, All_In 3, Left_In 1, Right_In 2, otherwise -1. For example,
            // Left_In gives 1, which BuildDiaphragmFixPosToolbar assigned to item 2, the left
            // button.
            switch (FixPos)
            {
                case JanusDiaphragmFixPos.All_Out:
                    nIndex = 4;
                    break;
                case JanusDiaphragmFixPos.All_In:
                    nIndex = 3;
                    break;
                case JanusDiaphragmFixPos.Left_In:
                    nIndex = 1;
                    break;
                case JanusDiaphragmFixPos.Right_In:
                    nIndex = 2;
                    break;
                default:
                    nIndex = -1;
                    break;
            }
            return nIndex;
        }

        /// <summary>
        /// HAL-Event Fixpos-Control des Diaphragmas wurde verändert
        /// </summary>
        /// <param name="theUnit"></param>
        /// <param name="pos"></param>
        private void JanusDiaphragmFixPos_Changed(Unit theUnit, int pos)
        // called in HAL-Thread
        {
            // HAL changes are ignored while the page is not active.
            if (Activated)
            {
                // Hands the same handler and arguments to InvokeSelf. When InvokeSelf returns true
                // this call ends, and the display is only updated on a call where it returns
                // false.
                if (InvokeSelf(new ControlChanged(JanusDiaphragmFixPos_Changed), new object[] { theUnit, pos }))
                {
                    return;
                }
                ShowSelectedJanusFixPos(pos);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pos"></param>
        private void ShowSelectedJanusFixPos(int pos)
        {
            // pos is a Position value (1 left, 2 right, 3 split, 4 mix), not a button index. The
            // selection is cleared first, so a value that matches no item leaves no button
            // selected.
            int count = DiaphragmToolbar.Items.Count;
            DiaphragmToolbar.SelectedButtonIndex = -1;
            // The upper bound is inclusive because Position values run up to the item count of 4.
            // A value of 0 passes the check but matches no item.
            if (pos >= 0 && pos <= count)
            {
                for (int i = 0; i < count; i++)
                {
                    // Searches for the item whose Position equals pos. With the positions set in
                    // BuildDiaphragmFixPosToolbar, a value of 3 selects item 1, the split button.
                    if (DiaphragmToolbar.Items[i].Position == pos)
                    {
                        DiaphragmToolbar.SelectedButtonIndex = i;
                        // Setting i to count ends the loop after the first match.
                        i = count;
                    }
                }
            }
            else
            {
                DiaphragmToolbar.SelectedButtonIndex = -1;
            }
            // The label is updated for every value, including values that selected no button.
            ShowLabelDiaphragmFixPos(pos);
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="pos"></param>
        private void ShowLabelDiaphragmFixPos(int pos)
        {
            string sTextDiaphragmFixPos;
            // Uses the same Position numbering as the toolbar items; 0 and unknown values give no
            // suffix.
            switch (pos)
            {
                case 0:
                    sTextDiaphragmFixPos = string.Empty;
                    break;
                case 1:
                    sTextDiaphragmFixPos = _sTextDiaphragmFixPosLeft;
                    break;
                case 2:
                    sTextDiaphragmFixPos = _sTextDiaphragmFixPosRight;
                    break;
                case 3:
                    sTextDiaphragmFixPos = _sTextDiaphragmFixPosSplit;
                    break;
                case 4:
                    sTextDiaphragmFixPos = _sTextDiaphragmFixPosMisch;
                    break;
                default:
                    sTextDiaphragmFixPos = string.Empty;
                    break;
            }
            // With a suffix the label shows the caption, a colon and the state. Without one it
            // shows only the caption, for example after a failed read that gave -1.
            if (sTextDiaphragmFixPos.Length > 0)
            {
                this.labelDiaphragm.Text = _sLabelDiaphragmFixPos + ": " + sTextDiaphragmFixPos;
            }
            else
            {
                this.labelDiaphragm.Text = _sLabelDiaphragmFixPos;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private void BuildDiaphragmFixPosToolbar()
        {

            // Hidden by default and shown only when a diaphragm is present or demo mode is on.
            this.DiaphragmToolbar.Visible = false;
            this.labelDiaphragm.Visible = false;

            if (_theDiaphragm != null || Global.DemoMode)
            {
                // Sichtbarkeit 
                DiaphragmToolbar.NoOfButtons = 4;
                // Position values tie each button to the numbering of ConvertFixPostoInt and
                // ShowLabelDiaphragmFixPos: mix 4, split 3, left 1, right 2.
                DiaphragmToolbar.Items[0].Position = 4;
                DiaphragmToolbar.Items[1].Position = 3;
                DiaphragmToolbar.Items[2].Position = 1;
                DiaphragmToolbar.Items[3].Position = 2;
                this.DiaphragmToolbar.Visible = true;
                this.labelDiaphragm.Visible = true;
            }
        }


        /// <summary>
        /// Werte der Irisblende abfragen
        /// </summary>
        private void UpdateDiaphragmFixPos()
        {
            // Without a diaphragm, which includes demo mode, the toolbar keeps its current
            // selection.
            if (_theDiaphragm == null)
            {
                return;
            }
            int pos = -1;
            JanusDiaphragmFixPos currentFixedPos = JanusDiaphragmFixPos.Undefined;
            // On a communication failure the position stays Undefined, which converts to -1 and
            // clears both the toolbar selection and the label suffix.
            try {
                currentFixedPos = _theDiaphragm.GetFixPosDiaph();
            }
            catch (CommunicationException ex) {
                Global.Log.WriteLine(ex, "catch CommunicationException");
            }

            pos = ConvertFixPostoInt(currentFixedPos);
            ShowSelectedJanusFixPos(pos);

        }


        /// <summary>
        /// Mit Breite der geteilten Linie verkleinern
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SplitLineWidthToolbar_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Demo-Diaphragma-Werte verändern:
            if (Global.DemoMode)
            {

                // Demo mode: button 0 (minus) lowers and button 1 (plus) raises the simulated
                // width by one per press, bounded by the slider's Min and Max, which are -10..10
                // in demo mode.
                if (SplitLineWidthToolbar.SelectedButtonIndex == 0 && (_nDemoDiaphragmWidth > SliderDiaphragm.Min))
                    _nDemoDiaphragmWidth--;
                if (SplitLineWidthToolbar.SelectedButtonIndex == 1 && (_nDemoDiaphragmWidth < SliderDiaphragm.Max))
                    _nDemoDiaphragmWidth++;

                ShowDiaphragmSlider(_nDemoDiaphragmPos, _nDemoDiaphragmWidth);
            }
            // In demo mode the diaphragm is null, so nothing reaches the hardware.
            if (_theDiaphragm == null)
            {
                return;
            }
            // Geschwindigkeit setzen
            if (SplitLineWidthToolbar.SelectedButtonIndex == 0)
            {
                // Movement runs until SplitLineWidthToolbar_MouseUp calls StopMovingAsync. The
                // minus button sends the positive speed and the plus button the negative one.
                _theDiaphragm.PosConstGapAsync(_DiaphramgSpeed);
            }
            if (SplitLineWidthToolbar.SelectedButtonIndex == 1)
            {
                _theDiaphragm.PosConstGapAsync(-(_DiaphramgSpeed));
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SplitLineWidthToolbar_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (_theDiaphragm == null)
            {
                return;
            }
            // Stops the movement started in MouseDown, whichever button was pressed, and clears
            // the pressed button's selection.
            _theDiaphragm.StopMovingAsync();
            SplitLineWidthToolbar.SelectedButtonIndex = -1;
        }

        /// <summary>
        /// Mit Positionsbalken nach links schieben
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SliderDiaphragm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Demo-Diaphragma-Werte verändern:
            if (Global.DemoMode)
            {
                // Demo mode: item 0 (left arrow) lowers and item 2 (right arrow) raises the
                // simulated position by one, within the slider's Min and Max.
                if (SliderDiaphragm.SelectedButtonIndex == 0 && (_nDemoDiaphragmPos > SliderDiaphragm.Min))
                    _nDemoDiaphragmPos--;
                if (SliderDiaphragm.SelectedButtonIndex == 2 && (_nDemoDiaphragmPos < SliderDiaphragm.Max))
                    _nDemoDiaphragmPos++;

                ShowDiaphragmSlider(_nDemoDiaphragmPos, _nDemoDiaphragmWidth);
            }

            if (_theDiaphragm == null)
            {
                return;
            }
            if (SliderDiaphragm.SelectedButtonIndex == 0)
            {
                // The left arrow sends the positive speed and the right arrow the negative one to
                // PosConstBarAsync; the bar keeps moving until MouseUp stops it.
                _theDiaphragm.PosConstBarAsync(_DiaphramgSpeed);
            }
            if (SliderDiaphragm.SelectedButtonIndex == 2)
            {
                _theDiaphragm.PosConstBarAsync(-(_DiaphramgSpeed));
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SliderDiaphragm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (_theDiaphragm == null)
            {
                return;
            }
            // Same stop-and-deselect sequence as for the width toolbar.
            _theDiaphragm.StopMovingAsync();
            SliderDiaphragm.SelectedButtonIndex = -1;
        }

        /// <summary>
        /// HAL-Event Irisblende hat sich verändert
        /// </summary>
        /// <param name="theUnit"></param>
        /// <param name="pos"></param>
        private void JanusDiaphragm_Changed(Unit theUnit, DiaphragmValue pos)
        // called in HAL-Thread
        {
            if (Activated)
            {
                if (InvokeSelf(new JanusDiaphragmChanged(JanusDiaphragm_Changed), new object[] { theUnit, pos }))
                {
                    return;
                }
                // Converts the HAL value to slider units for both the bar position and its width
                // before redrawing.
                int posLabelValue = CalcDiaphragmPosLableValue(pos);
                int widthLabelValue = CalcDiaphragmWidthLabelValue(pos);
                ShowDiaphragmSlider(posLabelValue, widthLabelValue);
            }

        }

        
        /// <summary>
        /// Sets position and width on the slider and invalidates it so the new bar is drawn. Both
        /// the HAL paths and the demo handlers use it.
        /// </summary>
        private void ShowDiaphragmSlider(int pos, int width)
        {
            SliderDiaphragm.PositionSlidebar = pos;
            SliderDiaphragm.WidthSlideBar = width;
            this.SliderDiaphragm.Invalidate();
        }

        /// <summary>
        /// Scales the difference between the left and right blade values to ±_MaxDiaphragmSlider.
        /// The divider depends on the sign of the difference, so each direction is scaled by its
        /// own range.
        /// </summary>
        private int CalcDiaphragmPosLableValue(DiaphragmValue pos)
        {
            if (_theDiaphragm == null)
            {
                return 0;
            }
            int divider = 1;
            // Worked example: with Min (0, 0) and Max (1000, 1000), left 600 and right 200 give
            // posSum 400 and divider 1000 - 0 = 1000, so 400 / 1000 * 100 = 40. Left 200 and right
            // 600 give -400 with divider Max.Right - Min.Left = 1000, so the result is -40.
            int posSum = pos.LeftDiaphragm - pos.RightDiaphragm;

            if (posSum < 0)
            {
                divider = _theDiaphragm.Max.RightDiaphragm - _theDiaphragm.Min.LeftDiaphragm;
            }
            if (posSum > 0)
            {
                divider = _theDiaphragm.Max.LeftDiaphragm - _theDiaphragm.Min.RightDiaphragm;
            }

            // The divider also stays 1 when posSum is 0, which gives a result of 0.
            if (divider == 0)
            {
                divider = 1; // to prevent division by zero
            }
            float labelValue = ((float)posSum / (float)divider * _MaxDiaphragmSlider);
            // Math.Round rounds halfway values to the nearest even number, so 2.5 becomes 2.
            return Convert.ToInt32(Math.Round(labelValue));
        }


        /// <summary>
        /// Scales how far both blades are from _middle to ±_MaxDiaphragmSlider. A positive result
        /// means the blade values lie below the middle, a negative one above it.
        /// </summary>
        private int CalcDiaphragmWidthLabelValue(DiaphragmValue pos)
        {
            if (_theDiaphragm == null)
            {
                return 0;
            }
            int divider = 1;
            float labelValue = 0;
            int middleLeft = _middle.LeftDiaphragm;
            int middleRight = _middle.RightDiaphragm;
            // Worked example: middle (500, 500), Min (0, 0), Max (1000, 1000) and value (300, 400)
            // give widths 200 and 100, sum 300; divider 500 + 500 - 0 - 0 = 1000, so the result is
            // 30. A value of (700, 800) gives -500 with divider 1000 - 500 + 1000 - 500 = 1000, so
            // the result is -50.
            int widthLeft = middleLeft - pos.LeftDiaphragm;
            int widthRight = middleRight - pos.RightDiaphragm;
            int widthSum = widthLeft + widthRight;

            // Positive sums are scaled by the range from Min up to the middle; zero and negative
            // sums are scaled by the range from the middle up to Max.
            if (widthSum > 0)
            {
                divider = _middle.LeftDiaphragm +
                    _middle.RightDiaphragm -
                    _theDiaphragm.Min.LeftDiaphragm -
                    _theDiaphragm.Min.RightDiaphragm;
            }
            else
            {
                divider = _theDiaphragm.Max.LeftDiaphragm - _middle.LeftDiaphragm +
                    _theDiaphragm.Max.RightDiaphragm - _middle.RightDiaphragm;
            }

            if (divider == 0)
            {
                divider = 1; // to prevent division by zero
            }
            labelValue = ((float)widthSum / (float)divider * _MaxDiaphragmSlider);

            return Convert.ToInt32(Math.Round(labelValue));
        }

        


        /// <summary>
        /// Werte der Irisblende abfragen
        /// </summary>
        private void UpdateDiaphragmWidth()
        {
            if (_theDiaphragm == null)
            {
                return;
            }
            // Starts at (0, 0); if the reads below fail, the slider is computed from these zeros.
            DiaphragmValue current = new DiaphragmValue(0, 0); 
            try {
                // _middle is refreshed here on each update. If this read throws, _middle keeps its
                // previous value and Current is not read.
                _middle = _theDiaphragm.GetMiddlePosition; 
                current = _theDiaphragm.Current;
            }
            catch (CommunicationException ex) {
                Global.Log.WriteLine(ex, "catch CommunicationException");
            }

            int posLabelValue = CalcDiaphragmPosLableValue(current);
            int widthLabelValue = CalcDiaphragmWidthLabelValue(current);
            ShowDiaphragmSlider(posLabelValue, widthLabelValue);
        }

        /// <summary>
        /// 
        /// </summary>
        private void BuildSlider()
        {


            this.SliderDiaphragm.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;

            // Demo mode uses a range of -10..10, so each demo press of one step covers a tenth of
            // the half range; the demo values start at 0, the centre.
            if (Global.DemoMode)
            {
                _nDemoDiaphragmPos = 0;
                _nDemoDiaphragmWidth = 0;
                SliderDiaphragm.Min = -10;
                SliderDiaphragm.Max = 10;
                return;
            }


            // Hardware mode uses ±_MaxDiaphragmSlider, the same scale the Calc methods produce.
            SliderDiaphragm.Min = -_MaxDiaphragmSlider;
            SliderDiaphragm.Max = _MaxDiaphragmSlider;
        }
        /// <summary>
        /// HAL-Event Magcalibration Control des Diaphragmas hat sich verändert
        /// </summary>
        /// <param name="theUnit"></param>
        /// <param name="pos"></param>
        private void MagCalibration_Changed(Unit theUnit, int pos)
        // called in HAL-Thread
        {
            // Same pattern as JanusDiaphragmFixPos_Changed: ignored while the page is not active,
            // otherwise passed through InvokeSelf before the display is updated.
            if (Activated)
            {
                if (InvokeSelf(new ControlChanged(MagCalibration_Changed), new object[] { theUnit, pos }))
                {
                    return;
                }
                ShowMagCalibration(pos);
            }
        }

        /// <summary>
        /// Maps the calibration value to the display. The value 0 selects button 2 and appends "+",
        /// 1 selects the middle button with the plain caption, and 2 selects button 0 and appends
        /// "-".
        /// </summary>
        private void ShowMagCalibration(int pos)
        {
            int count = MagControlPanel.Items.Count;
            // Values outside 0..Items.Count-1, such as -1 after a failed read, clear the selection
            // and leave the label text unchanged.
            if (pos < count && pos >= 0)
            {
                switch (pos)
                {
                    // The mapping is mirrored, so the outer buttons light red and the middle one
                    // green, according to the images assigned in BuildGUILayout.
                    case 0:
                        MagControlPanel.SelectedButtonIndex = 2;

                        this.labelMagnificationCalibration.Text = this._sLabelMagnificationCalibration + "+";
                        break;
                    case 1:
                        MagControlPanel.SelectedButtonIndex = 1;
                        this.labelMagnificationCalibration.Text = this._sLabelMagnificationCalibration;
                        break;
                    case 2:
                        MagControlPanel.SelectedButtonIndex = 0;
                        this.labelMagnificationCalibration.Text = this._sLabelMagnificationCalibration + "-";
                        break;
                    default:
                        MagControlPanel.SelectedButtonIndex = -1;
                        this.labelMagnificationCalibration.Text = this._sLabelMagnificationCalibration;
                        break;
                }

            }
            else
            {
                MagControlPanel.SelectedButtonIndex = -1;
            }
        }




        /// <summary>
        /// 
        /// </summary>
        private void BuildMagCalibrationToolbar()
        {
            // The panel ignores mouse input, so it only displays the state set by
            // ShowMagCalibration.
            MagControlPanel.DisableMouseEvents = true;
            MagControlPanel.Visible = false;
            labelMagnificationCalibration.Visible = false;

            // Shown only when a magchanger exists or demo mode is on.
            if (_theMagchanger != null || Global.DemoMode)
            {
                MagControlPanel.Visible = true;
                labelMagnificationCalibration.Visible = true;
                MagControlPanel.Enabled = true;
            }
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="pos"></param>
        private void ShowLabelMagCalibration(int pos)
        {
            // Builds a text form of the state: pos 0, 1 and 2 give the bigger, equal and smaller
            // texts, and any other value gives no suffix.
            string sozoomCali;
            switch (pos)
            {
                case 0:
                    // Wert > Init
                    sozoomCali = _sTextMagCalibrationCompare_bigger;
                    break;
                case 1:
                    // Wert = Init
                    sozoomCali = _sTextMagCalibrationCompare_equal;
                    break;
                case 2:
                    // Wert < Init
                    sozoomCali = _sTextMagCalibrationCompare_smaller;
                    break;
                default:
                    sozoomCali = string.Empty;
                    break;
            }
            // Caption and suffix are joined without a separator.
            this.labelMagnificationCalibration.Text = _sTextMagnificationCalibration + sozoomCali;
        }

        /// <summary>
        /// 
        /// </summary>
        private void UpdateLabelMagCalibration()
        {
            // -1 stands for no magchanger or a failed read, and leads to an empty suffix.
            int pos = -1;

            if (_theMagchanger != null)
            {
                try {
                    pos = _theMagchanger.GetJanusMagCalibration();
                }
                catch (CommunicationException ex) {
                    Global.Log.WriteLine(ex, "catch CommunicationException");
                }
            }
            // Also runs without a magchanger, in which case the label shows only the caption.
            ShowLabelMagCalibration(pos);
        }
        /// <summary>
        /// 
        /// </summary>
        private void UpdateMagCalibration()
        {
            // Unlike UpdateLabelMagCalibration, this returns without touching the display when no
            // magchanger exists.
            if (_theMagchanger == null)
            {
                return;
            }
            // A failed read leaves -1, which ShowMagCalibration treats as out of range, so it
            // clears the selection.
            int pos = -1;
            try {
                pos = _theMagchanger.GetJanusMagCalibration();
            }
            catch (CommunicationException ex) {
                Global.Log.WriteLine(ex, "catch CommunicationException");
            }
            ShowMagCalibration(pos);
        }

        /// <summary>
        /// 
        /// </summary>
        private void BuildDiaphragmSpeedControl()
        {
            // Control ausblenden, wenn nicht vorhanden         
            this.labelDiaphragmSpeed.Visible = false;
            this.CounterDiaphragmSpeed.Visible = false;
            this.CounterDiaphragmSpeed.Enabled = false;
            // The label and counter become visible and enabled again only when a diaphragm exists
            // or demo mode is on.
            if (_theDiaphragm != null || Global.DemoMode)
            {
                // The range 1..5 replaces the designer's 0..5, and each of these values has its
                // own case in SetDiaphragmSpeed; the start value 3 maps to 3000000.
                CounterDiaphragmSpeed.DataMax = 5;
                CounterDiaphragmSpeed.DataMin = 1;
                CounterDiaphragmSpeed.DataValue = 3;
                // Sets _DiaphramgSpeed before any movement handler can use it. Without a diaphragm
                // it stays 0, but the movement handlers then return before reaching the hardware
                // calls.
                this.SetDiaphragmSpeed(CounterDiaphragmSpeed.DataValue);
                // Controls wieder sichtbar machen
                this.labelDiaphragmSpeed.Visible = true;
                this.CounterDiaphragmSpeed.Visible = true;
                this.CounterDiaphragmSpeed.Enabled = true;
            }
        }
        /// <summary>
        /// Both counter events re-read the counter value and map it to a speed, so the direction of
        /// the change does not matter here.
        /// </summary>
        private void bravozaCounterLargeButton1_DataValueDecreased(object sender, System.EventArgs e)
        {
            SetDiaphragmSpeed(this.CounterDiaphragmSpeed.DataValue);
        }

        private void bravozaCounterLargeButton1_DataValueIncreased(object sender, System.EventArgs e)
        {
            SetDiaphragmSpeed(this.CounterDiaphragmSpeed.DataValue);
        }

        /// <summary>
        /// Maps counter steps to speeds: 1 to 1000000, 2 to 2000000, 3 to 3000000, 4 to 3800000 and
        /// 5 to 5000000.
        /// </summary>
        private void SetDiaphragmSpeed(int value)
        {
            switch (value)
            {
                case 1:
                    _DiaphramgSpeed = 1000000;
                    break;
                case 2:
                    _DiaphramgSpeed = 2000000;
                    break;
                case 3:
                    _DiaphramgSpeed = 3000000;
                    break;
                case 4:
                    _DiaphramgSpeed = 3800000;
                    break;
                case 5:
                    _DiaphramgSpeed = 5000000;
                    break;
                // Any value outside 1..5 falls back to the speed of the start step 3.
                default:
                    _DiaphramgSpeed = 3000000;
                    break;
            }
        }




    }
}

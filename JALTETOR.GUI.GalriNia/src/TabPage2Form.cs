/*
 * Builds and drives a tab page where the user picks a microscope contrasting method and sees the
 * illumination shutters for the active light path. BuildGUILayout must run first: it maps hardware
 * units from Global.theHAL, creates the lower panels, builds one check button per supported method
 * (or fixed demo buttons when no microscope is mapped) and subscribes to hardware events. Button
 * clicks write the method to the hardware through SetCM. Hardware events and UpdateData read the
 * method back to check the matching button, mark the methods the current objective supports, and
 * choose which lower panel and shutter controls are visible. _activeSubcontrol holds the lower
 * panel currently shown, and SwitchSubControl is the only place that changes it.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.Embedded;
using VelmeTro.Embedded.Hal;
using static VelmeTro.Embedded.HardwareModel;
using System.Windows.Forms;
using System.ComponentModel;
using VelmeTro.QVGACompactGUI;
using VelmeTro.WinCE.HelperClasses;
using QVGACompactGUI = VelmeTro.QVGACompactGUI;

namespace JALTETOR.GUI.GalriNia
{
    /// <summary>
    /// Tab page for selecting the contrasting method and showing the shutters.
    /// </summary>
	public class TabPage2Form : LASSubControlClass, VelmeTro.WinCE.Interfaces.GUI.ITabPageForm
	{
        /// <summary>
        /// Lower panel used in the old style; in the new style it stays null and _FluoSubControl1
        /// takes its place.
        /// </summary>
        private TabPage2_SubControl1 _subStandardControl;
        /// <summary>
        /// Aperture panel, created hidden in BuildGUILayout; ShowSubControl3(int) shows it only for
        /// Fluo when the current cube reports emitter bands or an optic grid slider is present.
        /// </summary>
        private ILApertureDiaphragmControl _subIFWExMControl;
        private TabPage2_SubControl3 _subEFWControl;
        private DicFineAdjustmentControl _SubDicFineAdjustmentControl;

        /// <summary>
        /// The lower panel SwitchSubControl last showed and activated; ActivateSubControls and
        /// DeactivateSubControls forward to it, and SwitchSubControl returns early if asked for the
        /// same panel again.
        /// </summary>
        private LASSubControlClass _activeSubcontrol;
        private EHALMicroscope _theMicroscope;

        /// <summary>
        /// Created only in the new style, so every use outside the new-style branches is
        /// null-checked.
        /// </summary>
        private FluoSubControl1 _FluoSubControl1;

        /// <summary>
        /// The designer buttons TL, IL and Combi also serve as column anchors: getButtonLocation
        /// takes its X positions from them, so moving one moves its whole column of generated
        /// buttons.
        /// </summary>
        private BRAVOZASmallButton bravozaSmallButtonCombi;
        private BRAVOZASmallButton bravozaSmallButtonIL;
        private BRAVOZASmallButton bravozaSmallButtonTL;
        private BRAVOZASmallButton bravozaSmallButton4;
        private BRAVOZASmallButton bravozaSmallButton5;
        private BRAVOZASmallButton bravozaSmallButton6;
        private BRAVOZASmallButton bravozaSmallButton7;
        private Label labelTL;
        private Label labelIL;
        private Label labelCombi;


        /// <summary>
        /// Buttons currently standing for contrasting methods, each with its Method in Tag; in demo
        /// mode these are the designer buttons, otherwise the ones BuildCMButtonList generates.
        /// </summary>
        private readonly List<BRAVOZASmallButton> _allButtons = new List<BRAVOZASmallButton>();

        private TLILAxisSwitcher _theAxisSwitcher;
        private Nosepiece _theNosepiece;
        private ContrastingMethods _theMethods;
        private TLILLampSwitch _theLampSwitch;
        
        private ILTurret _theILTurret;
        private EXM _theExMan;
        private IFW _theIFW;
        private FIM _theFIM;
        private OpticGrid _theOpticGrid;
        /// <summary>
        /// Last known lamp axis; UpdateShutterLayout reads it to choose which shutter control to
        /// show, and BuildShutterLayout, UpdateData and LampSwitch_Changed set it.
        /// </summary>
        private Axis _activeAxis;

        /// <summary>
        /// Cached column captions; LoadLocalizedStrings fills them and SetLocalizedStrings copies
        /// them to the labels.
        /// </summary>
        string _sLabelTL = "";
        string _sLabelIL = "";
        string _sLabelCombi = "";
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton bravozaSmallButton8;
        private JALTETOR.GUI.GalriNia.Controls.ILMirrorHouseControl ilMirrorControl1;
        private JALTETOR.GUI.GalriNia.Controls.TLFilterControl tlFilterControl1;
        


		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        #region Constructor / destructor		    


        /// <summary>
        /// Constructor with argument
        /// </summary>
        /// <param name="mainForm">The mainForm containing this subcontrol</param>
        public TabPage2Form(VelmeTro.WinCE.Interfaces.GUI.IMainForm mainForm)
         {
            	
            // Does the same work as the parameterless constructor; mainForm is not stored.
            InitializeComponent();
            if(! QVGACompactGUI.CurrentStyleAssemblyName.IsNewStyle)
            {
                // In the old style the designer positions are replaced by the fixed ones in
                // AllignControls.
                this.AllignControls();
            }
            // Both shutter controls show only their shutter part on this page, whatever the
            // designer set.
            ilMirrorControl1.ShowShutterOnly = true;
            tlFilterControl1.ShowShutterOnly = true;
         }

        /// <summary>
  		/// Constructor
		/// </summary>
		public TabPage2Form()
		{
							
			InitializeComponent();
			if(! QVGACompactGUI.CurrentStyleAssemblyName.IsNewStyle)
			{
				this.AllignControls();
			}
            ilMirrorControl1.ShowShutterOnly = true;
            tlFilterControl1.ShowShutterOnly = true;
		}
        #endregion

        #region Overwritten methods
        public override void BuildGUILayout()
        {
            // Must run first: every later step checks _theMicroscope and the unit fields, which
            // stay null in demo mode or when the HAL has no microscope.
            this.InternalMapMicroscopeComponents();          

            // The extra panels are created and hidden here; SwitchSubControl later shows one of
            // them on demand.
            _subIFWExMControl = new ILApertureDiaphragmControl();
            _subIFWExMControl.Name = "subIFWExMControl";
             _subIFWExMControl.BuildGUILayout();
            // Each extra panel raises a return event, and OnReturnFromExtendedPanel puts the main
            // panel back.
            _subIFWExMControl.OnReturnFromExtended +=new EventHandler(this.OnReturnFromExtendedPanel);
			_subIFWExMControl.Visible = false;

            _SubDicFineAdjustmentControl = new DicFineAdjustmentControl();
            _SubDicFineAdjustmentControl.BuildGUILayout();
            _SubDicFineAdjustmentControl.ReturnFromExtended +=new EventHandler(this.OnReturnFromExtendedPanel);
			_SubDicFineAdjustmentControl.Visible = false;

            // The new style uses _FluoSubControl1 as main panel, the old style
            // _subStandardControl; only the chosen one is created.
            if ( QVGACompactGUI.CurrentStyleAssemblyName.IsNewStyle)
            {
                _FluoSubControl1 = new FluoSubControl1();
                _FluoSubControl1.BuildGUILayout();
                _FluoSubControl1.ReturnFromExtended += new EventHandler(this.OnReturnFromExtendedPanel);
                _FluoSubControl1.Visible = true;
                this.Controls.Add(this._FluoSubControl1);
            }
            else
            {
                this._subStandardControl = new TabPage2_SubControl1();
                this._subStandardControl.BuildGUILayout();
                this._subStandardControl.Visible = true;
                this.Controls.Add(this._subStandardControl);
            }
            
            this.Controls.Add(this._subIFWExMControl);
            this.Controls.Add(this._subEFWControl);
            this.Controls.Add(this._SubDicFineAdjustmentControl);
            // _activeSubcontrol is still null here, so this switch always goes through and
            // activates the main panel.
            if ( QVGACompactGUI.CurrentStyleAssemblyName.IsNewStyle)
            {
                SwitchSubControl(this._FluoSubControl1, "");
            }
            else
            {
                SwitchSubControl(this._subStandardControl, "");
            }
            
            // With hardware, the buttons come from the supported method list; without it, the
            // designer buttons get fixed methods for demo display.
            if (this._theMicroscope != null)
            {

                if (this._theMethods != null)
                {
                    // Without a methods unit no buttons are built, and _allButtons stays empty.
                    this.BuildCMButtonList();
                }

                this.BuildShutterLayout();
                this.SubscribeEventhandlers();
            }
            else
            {
                // Each designer button gets the Method that ContrastMethodButton_Click will cast
                // back from Tag.
                this.bravozaSmallButtonCombi.Tag = Method.FLUO_DIC;
                this.bravozaSmallButtonIL.Tag = Method.Fluo;
                this.bravozaSmallButtonTL.Tag = Method.TL_BF;
                this.bravozaSmallButton4.Tag = Method.TL_POL;
                this.bravozaSmallButton5.Tag = Method.TL_PH;
                this.bravozaSmallButton6.Tag = Method.ILFluorescenceSingleFilter;
                this.bravozaSmallButton7.Tag = Method.TL_DIC;
				this.bravozaSmallButton8.Tag = Method.TL_DF;

                this._allButtons.Add(this.bravozaSmallButtonCombi);
                this._allButtons.Add(this.bravozaSmallButtonIL);
                this._allButtons.Add(this.bravozaSmallButtonTL);
                this._allButtons.Add(this.bravozaSmallButton4);
                this._allButtons.Add(this.bravozaSmallButton5);
                this._allButtons.Add(this.bravozaSmallButton6);
                this._allButtons.Add(this.bravozaSmallButton7);
				this._allButtons.Add(this.bravozaSmallButton8);
				

                // The designer creates these buttons hidden, so they appear only here.
                this.ShowAllCMButtons(true);
            }
            // Loaded after the buttons so the column labels carry the current culture's texts.
            LoadLocalizedStrings();
            SetLocalizedStrings();
            this.ilMirrorControl1.BuildGUILayout();
            // Kept behind the method buttons, which overlap the shutter area in the designer
            // layout.
            this.ilMirrorControl1.SendToBack();
            this.tlFilterControl1.BuildGUILayout();
            
        }


        public override void UpdateData()
        {
            // In demo mode no hardware is read and the page keeps its demo state.
            if (Global.DemoMode)
            {
                return;
            }

            // The method is refreshed before the lamp because UpdateShutterLayout reads both the
            // current method and _activeAxis.
            this.UpdateCM();
            this._activeAxis = this.GetCurrentLamp();
            this.UpdateShutterLayout();

        }

        /// <summary>
        /// Only the shown lower panel is activated, while both shutter controls are activated here;
        /// UpdateShutterLayout may later deactivate the one that is hidden.
        /// </summary>
        protected override void ActivateSubControls()
        {
            if (this._activeSubcontrol != null)
            {
                this._activeSubcontrol.Activate();
            }

            this.ilMirrorControl1.Activate();
            this.tlFilterControl1.Activate();

        }

        protected override void DeactivateSubControls()
        {
            if (this._activeSubcontrol != null)
            {
                this._activeSubcontrol.Deactivate();
            }
            this.ilMirrorControl1.Deactivate();
            this.tlFilterControl1.Deactivate();
        }
        #endregion

        #region Initialization



        /// <summary>
        /// Copies each unit reference once so later code can test for a missing unit by null; in
        /// demo mode all of them stay null.
        /// </summary>
        private void InternalMapMicroscopeComponents()
		{
			if (Global.DemoMode) 
			{
				return;			
			}

			this._theMicroscope = Global.theHAL.Microscope;
			if (this._theMicroscope != null)
			{
				this._theMethods = _theMicroscope.Methods;
				this._theNosepiece = _theMicroscope.Nosepiece;
				this._theAxisSwitcher = _theMicroscope.AxisSwitcher;
				this._theLampSwitch = _theMicroscope.LampSwitch;
                this._theILTurret = _theMicroscope.ILTurret;
                this._theExMan = _theMicroscope.ExM;
                this._theFIM = _theMicroscope.FIM;
                this._theIFW = _theMicroscope.IFW;
                this._theOpticGrid = _theMicroscope.OpticGrid;
            }
		}
		
		/// <summary>
		/// Subscribe all eventhandler which are part of this class. Events are generated by the HAL
		/// </summary>
		private void SubscribeEventhandlers()
		{
			// Demo mode subscribes only to culture changes, so labels still follow the language
			// without hardware events.
			if (Global.DemoMode) 
			{
				ResourceManager.Instance.CultureChanged +=new EventHandler(Instance_CultureChanged);
				return;			
			}

            ResourceManager.Instance.CultureChanged += new EventHandler(Instance_CultureChanged);
            
            if (this._theMicroscope != null)
            {
                if (_theMethods != null)
                {
                    // Method changes update the checked button and panels; a configuration change
                    // rebuilds the whole button list.
                    this._theMicroscope.SubscribeMethodsEvent(new ContrastingMethodChanged(this.ContrastMethod_Changed));
                    this._theMicroscope.SubscribeMethodsConfigEvent(new ContrastingMethodConfigChanged(this.ContrastMethod_ConfigChanged));

                }

                if (_theNosepiece != null)
                {
                    this._theMicroscope.SubscribeNosepieceControlEvent(new ControlChanged(this.Nosepiece_Changed));
                }

                if (_theLampSwitch != null)
                {
                    this._theMicroscope.SubscribeLampSwitchControlEvent(new ControlChanged(this.LampSwitch_Changed));

                }

                if (_theILTurret != null)
                {
                    this._theMicroscope.SubscribeILTurretControlEvent(new ControlChanged(this.ILTurret_Changed));
                    this._theMicroscope.SubscribeILTurretConfigChangedEvent(new ControlChanged(ILTurret_ConfigurationChanged));
                }

                this._theMicroscope.SubscribeEXMControlEvent(new ControlChanged(this.ExMan_Changed));
                this._theMicroscope.SubscribeFIMControlEvent(new ControlChanged(this.FIM_Changed));
                this._theMicroscope.SubscribeIFWControlEvent(new ControlChanged(this.IFW_Changed));


                // The control event and the slider event both go to OpticGrid_Changed.
                this._theMicroscope.SubscribeOpticGridControlEvent(new ControlChanged(this.OpticGrid_Changed));

                if (_theOpticGrid != null)
                {
                    this._theMicroscope.SubscribeOpticGridSliderChanged(new ControlChanged(this.OpticGrid_Changed));
                }
            }
        }

        #endregion

        #region Local Methods


        /// <summary>
        /// Pushes the cached texts to the labels; LoadLocalizedStrings must run before it.
        /// </summary>
        private void SetLocalizedStrings()
        {
            this.labelTL.Text = _sLabelTL;
            this.labelIL.Text = _sLabelIL;
            this.labelCombi.Text = _sLabelCombi;
        }
        /// <summary>
        /// Reads the three column captions for the current culture from the shared ResourceManager.
        /// </summary>
        private void LoadLocalizedStrings()
        {
            _sLabelTL = ResourceManager.Instance.GetString("General_Transmitted");
            _sLabelIL = ResourceManager.Instance.GetString("General_Reflected");
            _sLabelCombi = ResourceManager.Instance.GetString("General_Combi");
        }
        
		/// <summary>
		/// Shows or hides every button in _allButtons; designer buttons not in the list keep their
		/// own visibility.
		/// </summary>
		private void ShowAllCMButtons(  bool bState )
		{
			int			iMaxCount;
			BRAVOZASmallButton aButton;
			
			iMaxCount = this._allButtons.Count;
			
			for(int i=0; i < iMaxCount; i++)
			{
				aButton = (BRAVOZASmallButton)this._allButtons[i];
				aButton.Visible = bState;
			}
		}
		
		/// <summary>
		/// Clears the check on every method button so that only one can be checked after a click.
		/// </summary>
		private void UncheckAllCMButtons()
		{
			int			iMaxCount;
			BRAVOZASmallButton aButton;
			
			iMaxCount = this._allButtons.Count;
			
			for(int i=0; i < iMaxCount; i++)
			{
				aButton = (BRAVOZASmallButton)this._allButtons[i];
				if (aButton.Checked == true)
				{
					aButton.Checked = false;
				}
			}
		}


        /// <summary>
        /// Rebuilds the method buttons from the hardware's supported list, grouped into TL, IL and
        /// Combi columns by method number.
        /// </summary>
        private void BuildCMButtonList()
        {
            int iListCount = 0;
            int i = 0;
            int iPos = -1;
            int iTLCount = 0;
            int iILCount = 0;
            int iCombiCount = 0;
            Method theMethod;
            VelmeTro.Embedded.Objective curObjective = null;
            BRAVOZASmallButton aButton;

            try
            {
                // remove CM buttons
                foreach (BRAVOZASmallButton _curButton in this._allButtons)
                {
                    if (this.Controls.Contains(_curButton))
                    {
                        this.Controls.Remove(_curButton);
                    }

                    _curButton.Dispose();

                }

                this._allButtons.Clear();



                // Nosepiece positions are 1-based; a position of 0 or less gives no objective, and
                // SetValidMarker then leaves the markers unchanged.
                if (_theNosepiece != null)
                {
                    iPos = _theNosepiece.Current;
                    if (iPos > 0)
                    {
                        curObjective = this._theNosepiece.Objectives[iPos - 1];
                    }
                }

                iListCount = _theMethods.Supported.Count;
                if (iListCount > 0)
                {
                    for (i = 0; i < iListCount; i++)
                    {
                        theMethod = this._theMethods.Supported[i].Value;

                        // The counters are passed by reference so each new button in a column
                        // lands one row below the previous one.
                        aButton = this.CreateContrastMethodeButton(theMethod, ref iTLCount, ref iILCount, ref iCombiCount);
                        if (aButton != null)
                        {
                            this.Controls.Add(aButton);
                            this._allButtons.Add(aButton);
                            this.SetValidMarker(aButton, curObjective);
                            // Brought to the front so the buttons stay above the shutter controls,
                            // which are sent to the back.
                            aButton.BringToFront();
                        }
                    }
                }

                this.ShowAllCMButtons(true);
            }

            catch (VelmeTro.Embedded.CommunicationException loCommEx)
            {
                Global.Log.WriteLine( loCommEx, "catch CommunicationException" );
            }
        }

        /// <summary>
        /// Returns null for a method with no column, so the caller adds only buttons that have a
        /// place.
        /// </summary>
        private BRAVOZASmallButton CreateContrastMethodeButton(Method theMethod, ref int iTLCount, ref int iILCount, ref int iCombiCount)
        {

            BRAVOZASmallButton newButton = null;
            Point theLocation = new Point(0, 0);
            ButtonMethode btnMethod = getButtonMethodeType(theMethod);

            if (btnMethod != ButtonMethode.None)
            {
                newButton = new BRAVOZASmallButton();
                switch (btnMethod)
                {
                    case (ButtonMethode.Combi):
                        // The location uses the new button's default height, because Size is set
                        // only further down.
                        theLocation = getButtonLocation(ButtonMethode.Combi, iCombiCount, newButton.Height);
                        iCombiCount++;
                        break;
                    case (ButtonMethode.IL):
                        theLocation = getButtonLocation(ButtonMethode.IL, iILCount, newButton.Height);
                        iILCount++;
                        break;
                    case (ButtonMethode.TL):
                        theLocation = getButtonLocation(ButtonMethode.TL, iTLCount, newButton.Height);
                        iTLCount++;
                        break;
                }

                // Generated buttons use a fixed colour and size rather than the style's colour
                // scheme used by the designer buttons.
                newButton.BackColor = Color.FromArgb(165, 166, 161);
                newButton.ButtonType = ButtonType.CheckButton;
                newButton.Checked = false;
                newButton.ImageList = Library.ObjPropertiesImageList;
                newButton.iLeftImageIndex = -1;
                newButton.iRightImageIndex = -1;
                newButton.Location = theLocation;
                newButton.Size = new System.Drawing.Size(83, 26);
                newButton.Text = GetCMDisplayName(theMethod);
                newButton.Visible = true;
                newButton.Click += new EventHandler(this.ContrastMethodButton_Click);
                newButton.Tag = theMethod;
                // This method gets a disabled button with a fixed caption instead of its derived
                // name.
                if (theMethod == Method.TLPlAm)
                {
                    newButton.Enabled = false;
                    newButton.Text = "EXPERT";
                }
            }

            return newButton;
        }

        /// <summary>
        /// Picks the column from the method's numeric value: 100–199 give TL, 200–299 give IL, 300
        /// and above give Combi, and anything below 100 gives None; for example a value of 215
        /// gives IL.
        /// </summary>
        private ButtonMethode getButtonMethodeType(Method theMethod)
        {
            if (((int)theMethod >= 100) && ((int)theMethod < 200))
            {
                return ButtonMethode.TL;
            }
            else if (((int)theMethod >= 200) && ((int)theMethod < 300))
            {
                return ButtonMethode.IL;
            }
            else if ((int)theMethod >= 300)
            {
                return ButtonMethode.Combi;
            }
            return ButtonMethode.None;
        }

        /// <summary>
        /// Stacks buttons below the column label: y = count × height + label height + 4. If the
        /// height were 26 and the label 26 high, the third TL button (count 2) would sit at y = 52
        /// + 26 + 4 = 82.
        /// </summary>
        private Point getButtonLocation(ButtonMethode buttonType, int methodeCount, int buttonHeight)
        {
            int posX = 0;
            int posY = 0;
            int dist = 4;

            switch (buttonType)
            {
                case (ButtonMethode.Combi):
                    posX = this.bravozaSmallButtonCombi.Location.X;
                    if (methodeCount > 0)
                    {
                        dist = 4;
                    }
                    posY = (methodeCount * buttonHeight) + labelCombi.Height + dist;
                    break;
                case (ButtonMethode.IL):
                    posX = this.bravozaSmallButtonIL.Location.X;
                    if (methodeCount > 0)
                    {
                        dist = 4;
                    }
                    posY = (methodeCount * buttonHeight) + labelIL.Height + dist;
                    break;
                case (ButtonMethode.TL):
                    posX = this.bravozaSmallButtonTL.Location.X;
                    if (methodeCount > 0)
                    {
                        dist = 4;
                    }
                    posY = (methodeCount * buttonHeight) + labelTL.Height + dist;
                    break;
            }

            return new Point(posX, posY);

        }

        
        /// <summary>
        /// Sets the right-hand image index to 0 when the objective lists the button's method and to
        /// -1 otherwise; a null objective leaves the marker as it is.
        /// </summary>
        private void SetValidMarker(BRAVOZASmallButton theButton, Objective curObjective)
        {
            if (curObjective != null)
            {
                Method theMethod = (Method)theButton.Tag;

                if (curObjective.Methods.Find(theMethod) != null)
                {
                    theButton.iRightImageIndex = 0;
                }
                else
                {
                    theButton.iRightImageIndex = -1;
                }
            }

        }



        /// <summary>
        /// Refreshes the support marker on every method button for one objective; does nothing
        /// without a nosepiece or objective.
        /// </summary>
        private void ValidateAllCMForObjective(Objective curObjective)
        {
            if ((this._theNosepiece != null) && (curObjective != null))
            {
                int iMaxCount = this._allButtons.Count;

                for (int i = 0; i < iMaxCount; i++)
                {
                    BRAVOZASmallButton theButton = (BRAVOZASmallButton)this._allButtons[i];

                    this.SetValidMarker(theButton, curObjective);
                }
            }
        }

        /// <summary>
        /// Removes the first three characters from names starting with TL or IL, so TL_POL shows as
        /// POL; other names get underscores turned into dashes, so FLUO_DIC shows as FLUO-DIC.
        /// </summary>
        private string GetCMDisplayName(Method theMethod)
        {
            string sMethodName = theMethod.ToString();
            string sReturn = sMethodName;

            if (sMethodName.StartsWith("TL"))
            {
                sReturn = sMethodName.Remove(0, 3);
                return sReturn;
            }

            if (sMethodName.StartsWith("IL"))
            {
                sReturn = sMethodName.Remove(0, 3);
                return sReturn;
            }

            sReturn = sMethodName.Replace("_", "-");

            return sReturn;

        }

        /// <summary>
        /// Hide subcontrols of this GUI-UserControl
        /// </summary>
        private void RemoveAllSubControls()
        {
            // Walks the child controls from last to first and hides every panel whose direct base
            // type is LASSubControlClass.
            int iMinCount = 0;
            int iMaxCount = this.Controls.Count - 1;


            for (int i = iMaxCount; i >= iMinCount; i--)
            {

                // Names starting with il or tl exclude the two shutter controls, so only lower
                // panels are hidden and deactivated.
                if ((this.Controls[i].GetType().BaseType.ToString() == "VelmeTro.WinCE.QVGACompactGUI.LASSubControlClass") && (!this.Controls[i].Name.StartsWith("il")) && (!this.Controls[i].Name.StartsWith("tl")))
                {

                    if (this.Controls[i].Visible == true)
                    {
                        this.Controls[i].Visible = false;
                    }
                    ((LASSubControlClass)this.Controls[i]).Deactivate();

                }
            }
        }

        /// <summary>
        /// Hides all lower panels, then shows, brings forward and activates the given one.
        /// </summary>
        private void SwitchSubControl(LASSubControlClass _subControl, string sCaption)
        {
            // A null panel or the panel that is already active leaves the page unchanged, so
            // repeated calls do not re-activate it.
            if ((_subControl == null)
                    || (this._activeSubcontrol == _subControl))
            {
                return;
            }

            RemoveAllSubControls();
            _subControl.Caption = sCaption;

            // Index 0 puts the panel in front of the other children.
            this.Controls.SetChildIndex(_subControl, 0);
            // It is then placed so its bottom edge meets this page's Bottom; for example Bottom
            // 480 and a panel height of 200 give y 280.
            _subControl.Visible = true;

            // position subcontrol bottom aligned
            _subControl.Location = new Point(0, this.Bottom - _subControl.Height);

            this._activeSubcontrol = _subControl;
            this._activeSubcontrol.Activate();

        }

        /// <summary>
        /// Writes the chosen method to the hardware; without a methods unit the click only changes
        /// the buttons.
        /// </summary>
        private void SetCM(VelmeTro.Embedded.HardwareModel.Method method)
        {
            if (_theMethods == null)
            {
                return;
            }


            try
            {
                _theMethods.Current = method;
            }

            catch (VelmeTro.Embedded.CommunicationException loCommEx)
            {
                // After a failed write the buttons are re-read from the hardware, so the checked
                // button matches the real method again.
                Global.Log.WriteLine(loCommEx, "catch CommunicationException");
                // display the current state (restore old)
                this.UpdateCM();
            }
        }

        /// <summary>
        /// Checks every button whose Tag equals the method and unchecks the rest; with no match, no
        /// button ends up checked.
        /// </summary>
        private void ShowCM(Method theMethod)
        {

            int iMaxCount = this._allButtons.Count;

            for (int i = 0; i < iMaxCount; i++)
            {
                if ((Method)((BRAVOZASmallButton)this._allButtons[i]).Tag == theMethod)
                {
                    this._allButtons[i].Checked = true;
                }
                else
                {
                    if (this._allButtons[i].Checked == true)
                    {
                        this._allButtons[i].Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the method from the hardware and updates the checked button, the objective markers
        /// and the lower panel.
        /// </summary>
        private void UpdateCM()
        {
            if (_theMethods == null)
            {
                return;
            }


            try
            {
                Method theMethod = this._theMethods.Current;
                this.ShowCM(theMethod);

                if (_theNosepiece != null)
                {
                    int iNPos = _theNosepiece.Current;
                    if (iNPos > 0)
                    {
                        Objective curObjective = this._theNosepiece.Objectives[iNPos - 1];
                        this.ValidateAllCMForObjective(curObjective);
                    }
                }

                // toggleFluoMenus false means a Fluo method opens the panel chosen by
                // ShowSubControl3(0) and never toggles back.
                this.ShowSubControl3(theMethod, false);
            }

            catch (VelmeTro.Embedded.CommunicationException loCommEx)
            {
                Global.Log.WriteLine(loCommEx, "catch CommunicationException");
            }

        }


        /// <summary>
        /// Returns the lamp switch position as an Axis, and falls back to TL when there is no lamp
        /// switch, the position is negative or reading fails.
        /// </summary>
        private Axis GetCurrentLamp()
        {

            int result = -1;
            try
            {
                if (_theLampSwitch != null)
                {
                    result = _theLampSwitch.CurrentLamp;
                }

                if (result > -1)
                {
                    return (Axis)result;
                }
                else
                {
                    return Axis.TL;
                }
            }
            catch (VelmeTro.Embedded.CommunicationException loCommEx)
            {
                Global.Log.WriteLine(loCommEx, "catch CommunicationException");
                return Axis.TL;
            }
        }

        /// <summary>
        /// Combi methods are shown with both shutter controls at once.
        /// </summary>
        private bool IsCombiMethod(Method theMethod)
        {
            // 300 and above are combimethods
            if ((int)theMethod >= 300)
            {
                return true;
            }
            return false;

        }
        /// <summary>
        /// Takes the starting axis from the axis switcher, not the lamp switch, and lays out the
        /// shutters once; without an axis switcher _activeAxis keeps its default.
        /// </summary>
        private void BuildShutterLayout()
        {


            if (this._theAxisSwitcher != null)
            {

                if (Global.DemoMode == false)
                {
                    // The switcher position is cast straight to Axis, so its numbers must match
                    // the Axis values.
                    this._activeAxis = (Axis)this._theAxisSwitcher.Current;
                    this.UpdateShutterLayout();
                }
            }
        }


        /// <summary>
        /// Chooses which shutter control is visible and which shutter type each one shows, from the
        /// current method and _activeAxis.
        /// </summary>
        private void UpdateShutterLayout()
        {

            if (this._theMicroscope == null)
            {
                return;
            }

            // If reading the method fails, m keeps FLUO_DIC and the layout is chosen as for that
            // method.
            Method m = Method.FLUO_DIC;
            try
            {
                m = this._theMicroscope.Methods.Current;
            }

            catch (VelmeTro.Embedded.CommunicationException loCommEx)
            {
                Global.Log.WriteLine(loCommEx, "catch CommunicationException");
            }


            // A combi method shows both controls; IL or UV shows only the IL mirror control; TL
            // shows only the TL filter control; any other axis leaves visibility as it was.
            if (this.IsCombiMethod(m))
            {

                this.ilMirrorControl1.Visible = true;
                this.ilMirrorControl1.Activate();
                this.tlFilterControl1.Visible = true;
                this.tlFilterControl1.Activate();

            }
            else if (_activeAxis == Axis.IL || _activeAxis == Axis.UV) //illumination shown
            {

                this.tlFilterControl1.Visible = false;
                this.tlFilterControl1.Deactivate();

                this.ilMirrorControl1.Visible = true;
                this.ilMirrorControl1.Activate();

            }
            else if (_activeAxis == Axis.TL) //transmitted shown
            {

                this.ilMirrorControl1.Visible = false;
                this.ilMirrorControl1.Deactivate();

                this.tlFilterControl1.Visible = true;
                this.tlFilterControl1.Activate();
            }

            // The TL control switches to dark-field shutters only for TLILDF.
            if (m == Method.TLILDF) // Shutters for dark field are special ...
            {
                        this.tlFilterControl1.ShutterType = ShutterType.DarkField;
            }
            else
            {
                this.tlFilterControl1.ShutterType = ShutterType.TransmittedLight;
            }

            // The IL control switches to dark-field shutters only for IL_DF.
            if (m == Method.IL_DF)
            {
                this.ilMirrorControl1.ShutterType = ShutterType.DarkField;
            }
            else
            {
                this.ilMirrorControl1.ShutterType = ShutterType.IllumTL;
            }

        }

        /// <summary>
		/// Show or hide the subcontrol3 depending on the application mode
        /// The SubControl3 allows to enter and control the advanced mode of the ILLUMINATION SHUTTER, ExM and EFW
		/// </summary>
		/// <param name="mode">0=SubControl Standard; 1=SubControl IFW; 2=SubControl ExM</param>
		private void ShowSubControl3_OLD(int mode)
		{
			if (this._theILTurret == null)
			{
				return;	
			}

			ILTurretCube theCube;

            try
            {
                switch (mode)
                {
                    case (0):
                        theCube = this._theILTurret.Cubes[this._theILTurret.Current - 1];
                        this.SwitchSubControl(this._subStandardControl, theCube.Name);

                        break;
                    case (1):
                    case (2):
                        theCube = this._theILTurret.Cubes[this._theILTurret.Current - 1];
                        this.SwitchSubControl(this._subIFWExMControl, theCube.Name);
                        break;
                }
            }

            catch (VelmeTro.Embedded.CommunicationException loCommEx)
            {
                Global.Log.WriteLine(loCommEx, "catch CommunicationException");
            }
		}

		/// <summary>
		/// Show or hide the subcontrol3 depending on the application mode
		/// </summary>
		private void UpdateIFWExM()
		{
			int mode;
			try
			{
				if (_theFIM != null)
				{
					mode = this._theFIM.GetExtMode();
				}
				else if (_theIFW != null)
				{
					mode = this._theIFW.GetExtMode();
				}
				else
				{
					return;
				}
			}

            catch (VelmeTro.Embedded.CommunicationException loCommEx)
            {
                Global.Log.WriteLine(loCommEx, "catch CommunicationException");
				return;
            }

			this.ShowSubControl3(mode);
		}

        /// <summary>
        /// Modes 0 to 2 are all treated alike: the aperture panel opens for Fluo when the current
        /// cube has emitter bands or an optic grid slider is present; otherwise, and for any other
        /// mode, the main panel is shown.
        /// </summary>
        private void ShowSubControl3(int mode)
        {
            if (this._theILTurret == null)
            {
                return;
            }

            // Any mode outside 0 to 2 goes straight to the main panel.
            if ((mode >= 0) && (mode <= 2))
            {
                ILTurretCube theTurretCube = null;
                string theBands = "-";
                bool hasSlider = false;

                //IFW or ExM is set

                //get current cube
                try
                {
                    // Turret positions are 1-based and checked against the cube count, so an empty
                    // or out-of-range position leaves theTurretCube null.
                    int iCTPos = this._theILTurret.Current;
                    if ((iCTPos > 0) && (iCTPos <= _theILTurret.Cubes.Count))
                    {
                        theTurretCube = this._theILTurret.Cubes[iCTPos - 1];
                    }
                }
                catch (VelmeTro.Embedded.CommunicationException loCommEx)
                {
                    Global.Log.WriteLine(loCommEx, "catch CommunicationException");
                    return;
                }



                //get bands
                if ((theTurretCube != null) && (this._theMicroscope.Microscope.StandType != StandType.IX3)) //bands cannot be decide with IX3 now
                {
                    // theBands stays "-" when there is no cube, on an IX3 stand, or when reading
                    // fails; then only the slider test can open the aperture panel.
                    try
                    {
                        theBands = theTurretCube.EmmitterBands;
                    }
                    catch (VelmeTro.Embedded.CommunicationException loCommEx)
                    {
                        Global.Log.WriteLine(loCommEx, "catch CommunicationException");
                    }
                }

                //if there is an opticgrid slider,then assume it is used at UV and it is not configured
                //(otherwise it should have been configured as ILFluorescenceSingleFilter method which combines opticgrid and filters)
                if ((_theOpticGrid != null) && (_theOpticGrid.GetOpticGridSlider()) && (theTurretCube != null) && (_theMethods.Current == Method.Fluo))
                {
                    // hasSlider is set only with a cube present, so the Name read below is never
                    // made on a null cube.
                    hasSlider = true;
                }



                // && binds tighter than ||, so this reads (cube and bands and Fluo) or hasSlider.
                if ((theTurretCube != null) && (theBands != "-") && (_theMethods.Current == Method.Fluo) || hasSlider)
                {

                    SwitchSubControl(this._subIFWExMControl, theTurretCube.Name);
                    if (this._FluoSubControl1 != null)
                    {
                        this._FluoSubControl1.Visible = false;
                    }
                }
                else //fluotab
                {
                    // The main panel depends on the style; the Fluo panel is hidden in the old
                    // style in case it exists.
                    if (QVGACompactGUI.CurrentStyleAssemblyName.IsNewStyle)
                    {
                        this.SwitchSubControl(this._FluoSubControl1, "");
                        if (this._FluoSubControl1 != null)
                        {
                            this._FluoSubControl1.Visible = true;
                        }
                    }
                    else
                    {
                        this.SwitchSubControl(this._subStandardControl, "");
                        if (this._FluoSubControl1 != null)
                        {
                            this._FluoSubControl1.Visible = false;
                        }
                    }

                }
            }
            else //Fluotab
            {
                // Same main-panel choice as above, for modes outside 0 to 2.
                if (QVGACompactGUI.CurrentStyleAssemblyName.IsNewStyle)
                {
                    this.SwitchSubControl(this._FluoSubControl1, "");
                    if (this._FluoSubControl1 != null)
                    {
                        this._FluoSubControl1.Visible = true;
                    }
                }
                else
                {
                    this.SwitchSubControl(this._subStandardControl, "");
                    if (this._FluoSubControl1 != null)
                    {
                        this._FluoSubControl1.Visible = false;
                    }
                }
            }
        }
            #region New WinCE84 controls
        /// <summary>
        /// Old-style layout: fixed positions for labels, buttons and shutter controls, then z-order
        /// so every button sits above both shutter controls.
        /// </summary>
        private void AllignControls()
        {
            this.labelTL.Location = new System.Drawing.Point(19, 0);
            this.labelIL.Location = new System.Drawing.Point(192, 0);
            this.labelCombi.Location = new System.Drawing.Point(366, 0);
            this.bravozaSmallButtonTL.Location = new System.Drawing.Point(11, 40);
            this.bravozaSmallButtonIL.Location = new System.Drawing.Point(185, 40);
            this.bravozaSmallButtonCombi.Location = new System.Drawing.Point(359, 40);
            this.bravozaSmallButton4.Location = new System.Drawing.Point(11, 94);
            this.bravozaSmallButton5.Location = new System.Drawing.Point(11, 148);
            this.bravozaSmallButton6.Location = new System.Drawing.Point(185, 94);
            this.bravozaSmallButton7.Location = new System.Drawing.Point(11, 202);
            this.bravozaSmallButton8.Location = new System.Drawing.Point(11, 256);
            this.ilMirrorControl1.Location = new System.Drawing.Point(8, 267);
            this.ilMirrorControl1.Size = new System.Drawing.Size(234, 106);
            this.ilMirrorControl1.SendToBack();
            this.tlFilterControl1.Location = new System.Drawing.Point(315, 264);
            this.tlFilterControl1.Size = new System.Drawing.Size(235, 108);
            this.tlFilterControl1.SendToBack();
            this.bravozaSmallButton8.BringToFront();
            this.bravozaSmallButton7.BringToFront();
            this.bravozaSmallButton6.BringToFront();
            this.bravozaSmallButton5.BringToFront();
            this.bravozaSmallButton4.BringToFront();
            this.bravozaSmallButtonCombi.BringToFront();
            this.bravozaSmallButtonIL.BringToFront();
            this.bravozaSmallButtonTL.BringToFront();
        }
        #endregion
        #endregion

        #region Event handling
        /// <summary>
        /// Re-reads and applies the column captions when the UI culture changes.
        /// </summary>
        private void Instance_CultureChanged(object sender, EventArgs e)
        {
            LoadLocalizedStrings();
            SetLocalizedStrings();
        }

        /// <summary>
        /// Callback method for event which occurs when a sub control has finished
        /// </summary>
        private void OnReturnFromExtendedPanel(object sender, EventArgs e)
        {
            // Panels may raise this event off the UI thread, so the call is re-sent to the UI
            // thread before any control is touched.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(this.OnReturnFromExtendedPanel), new object[] { sender, e });
                return;
            }
            // Master needs to show the panel
            RemoveAllSubControls();
            // Returns to the style's main panel after the extra panel closes.
            if (QVGACompactGUI.CurrentStyleAssemblyName.IsNewStyle)
            {
                this.SwitchSubControl(this._FluoSubControl1, "");
            }
            else
            {
                this.SwitchSubControl(this._subStandardControl, "");
            }

        }

        /// <summary>
        /// Callback for event "ILTurretChanged" send by the _theILTurret
        /// </summary>
        private void ILTurret_Changed(VelmeTro.Embedded.Unit unit, int value)
        {
            // Turret callbacks do nothing while the page is not activated or in demo mode.
            if (!this.Activated) return;

            if (Global.DemoMode)
            {
                return;
            }

            if (this.InvokeRequired)
            {
                this.Invoke(new ControlChanged(ILTurret_Changed), new object[] { unit, value });
                return;
            }


            try
            {
                // Without an IFW and an ExM there is no aperture panel to choose, so turret
                // changes are ignored.
                if ((_theIFW == null) && (_theExMan == null))
                {
                    return;
                }

                // A valid position under Fluo re-evaluates the panel for the new cube.
                if ((value > 0) && (this._theMethods.Current == Method.Fluo))
                {
                    this.ShowSubControl3(0);
                }
            }
            catch (VelmeTro.Embedded.CommunicationException ex)
            {
                Global.Log.WriteLine(ex, "catch CommunicationException");
            }
            }

        /// <summary>
        /// Same as ILTurret_Changed, but reads the turret position from the unit itself instead of
        /// the event value.
        /// </summary>
        private void ILTurret_ConfigurationChanged(VelmeTro.Embedded.Unit unit, int value)
        {
            if (!this.Activated) return;

            if (Global.DemoMode)
            {
                return;
            }

            if (this.InvokeRequired)
            {
                this.Invoke(new ControlChanged(ILTurret_ConfigurationChanged), new object[] { unit, value });
                return;
            }
            try
            {
                if ((_theIFW == null) && (_theExMan == null))
                {
                    return;
                }

				if ((_theILTurret.Current > 0) && (this._theMethods.Current == Method.Fluo))
                {
                    this.ShowSubControl3(0);
                }
            }
            catch (VelmeTro.Embedded.CommunicationException ex)
            {
                Global.Log.WriteLine(ex, "catch CommunicationException");
            }
                 }

        /// <summary>
        /// Handles a method button click: checks only the clicked button, sends the method to the
        /// hardware and updates the lower panel.
        /// </summary>
        private void ContrastMethodButton_Click(object sender, System.EventArgs e)
        {
            // Mouse input stays blocked for the whole click handling, so a second click cannot
            // start while the method is being set.
            using (UIControl.DisableAllMouseEvents())
            {
                BRAVOZASmallButton aButton = (BRAVOZASmallButton)sender;
                Method curMethod;

                // Unchecking all first keeps exactly one button checked after the click.
                this.UncheckAllCMButtons();

                // force a check for demo mode
                if (Global.DemoMode == true)
                {
                    aButton.Checked = true;
                }

                curMethod = (Method)aButton.Tag;
                aButton.Checked = true;

                // The hardware is set before the panel switch; toggleFluoMenus true lets a repeat
                // Fluo click leave the aperture panel.
                this.SetCM(curMethod);
                this.ShowSubControl3(curMethod, true);
            }
        }

        /// <summary>
        /// Chooses the lower panel for a method; toggleFluoMenus is true only for user clicks.
        /// </summary>
        private void ShowSubControl3(Method method, bool toggleFluoMenus)
        {
            switch (method)
            {
                case (Method.TL_DIC):
                case (Method.IL_DIC):
                    // DIC methods open the DIC fine adjustment panel unless it is already shown.
                    if (_SubDicFineAdjustmentControl.Visible == false)
                    {
                        this.SwitchSubControl(this._SubDicFineAdjustmentControl, "");
                        if (this._FluoSubControl1 != null)
                        {
                            this._FluoSubControl1.Visible = false;
                        }
                    }
                    break;
                // FLUO_DIC toggles: when the DIC panel is shown it goes back to the main panel,
                // otherwise the DIC panel opens.
                case (Method.FLUO_DIC):
                    if (this._SubDicFineAdjustmentControl.Visible == true)
                    {
                        if (QVGACompactGUI.CurrentStyleAssemblyName.IsNewStyle)
                        {
                            this.SwitchSubControl(this._FluoSubControl1, "");
                            if (this._FluoSubControl1 != null)
                            {
                                this._FluoSubControl1.Visible = true;
                            }
                        }
                        else
                        {
                            this.SwitchSubControl(this._subStandardControl, "");
                        }

                    }
                    else
                    {
                        this.SwitchSubControl(this._SubDicFineAdjustmentControl, "");
                        if (this._FluoSubControl1 != null)
                        {
                            this._FluoSubControl1.Visible = false;
                        }
                    }

                    break;
                case (Method.Fluo):

                        // For Fluo, a click while the aperture panel is active returns to the main
                        // panel; otherwise, and for hardware updates, ShowSubControl3(0) decides.
                        if ((this._subIFWExMControl.Activated == false) || (toggleFluoMenus == false))
                        {
                           // should show Reflector or Apertur view for method Fluorescence
                           ShowSubControl3(0);
                        }
                        else
                        {
                            if (QVGACompactGUI.CurrentStyleAssemblyName.IsNewStyle)
                            {
                                this.SwitchSubControl(this._FluoSubControl1, "");
                                if (this._FluoSubControl1 != null)
                                {
                                    this._FluoSubControl1.Visible = true;
                                }
                            }
                            else
                            {
                                this.SwitchSubControl(this._subStandardControl, "");
                            }
                        }

                    break;
                    // Every other method shows the style's main panel if it is not already active.
                    default:
                    if (QVGACompactGUI.CurrentStyleAssemblyName.IsNewStyle)
                    {
                        if (this._activeSubcontrol != this._FluoSubControl1)
                        {
                            this.SwitchSubControl(this._FluoSubControl1, "");
                            if (this._FluoSubControl1 != null)
                            {
                                this._FluoSubControl1.Visible = true;
                            }
                        }
                    }
                    else
                    {
                        if (this._activeSubcontrol != this._subStandardControl)
                        {
                            this.SwitchSubControl(this._subStandardControl, "");
                        }
                    }
                    break;
            }
        }
		/// <summary>
		/// Keeps the page in line with a method change on the hardware: shutters, checked button,
		/// then lower panel.
		/// </summary>
		private void ContrastMethod_Changed(VelmeTro.Embedded.Unit theUnit, Method theMethod)
        {
            if (!Activated)
            {
                return;
            }

            if (this.InvokeRequired)
            {
                this.Invoke(new ContrastingMethodChanged(ContrastMethod_Changed), new object[] { theUnit, theMethod });
                return;
            }

			this.UpdateShutterLayout();
            this.ShowCM(theMethod);
			this.ShowSubControl3(theMethod, false);
        }

        /// <summary>
        /// Runs even while the page is not activated, so the button list is rebuilt for any
        /// configuration change.
        /// </summary>
        private void ContrastMethod_ConfigChanged(VelmeTro.Embedded.Unit theUnit)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new ContrastingMethodConfigChanged(ContrastMethod_ConfigChanged), new object[] { theUnit });
                return;
            }

            // The list is rebuilt first so UpdateCM can check the right button among the new ones.
            this.BuildCMButtonList();
            this.UpdateCM();
        }

        /// <summary>
        /// Refreshes the support markers for the new objective; positions are 1-based and 0 or less
        /// is ignored.
        /// </summary>
        private void Nosepiece_Changed(VelmeTro.Embedded.Unit theUnit, int iValue)
        {
            if (!Activated)
            {
                return;
            }

            if (this.InvokeRequired)
            {
                this.Invoke(new ControlChanged(Nosepiece_Changed), new object[] { theUnit, iValue });
                return;

            }

            if (iValue > 0)
            {
                Objective curObjective = this._theNosepiece.Objectives[iValue - 1];
                this.ValidateAllCMForObjective(curObjective);

            }
        }

        /// <summary>
        /// A lamp position of -1 or less is ignored; any other value becomes the active axis and
        /// relays the shutters.
        /// </summary>
        private void LampSwitch_Changed(VelmeTro.Embedded.Unit theUnit, int iValue)
        {
            if (!Activated)
            {
                return;
            }

            if (this.InvokeRequired)
            {
                this.Invoke(new ControlChanged(LampSwitch_Changed), new object[] { theUnit, iValue });
                return;

            }


            if (iValue > -1)
            {
                this._activeAxis = (Axis)iValue;
                this.UpdateShutterLayout();
            }
        }

        /// <summary>
        /// Callback for event as result of reading the position of the FIM
        /// </summary>
        /// <param name="u">unit</param>
        /// <param name="pos">position read</param>
        private void FIM_Changed(VelmeTro.Embedded.Unit u, int pos)
        {
            // While the aperture panel is active, position updates leave the panels as they are.
            if (!this.Activated || this._subIFWExMControl.Activated)
                return;

            if (this.InvokeRequired)
            {
                this.Invoke(new ControlChanged(FIM_Changed), new object[] { u, pos });
                return;
            }

            // ShowSubControl3 treats modes 0, 1 and 2 the same, so only the panel choice for the
            // current cube matters.
            this.ShowSubControl3(0); // use mode 0
        }

        /// <summary>
        /// Callback for event as result of reading the position of the IFW
        /// </summary>
        /// <param name="u">unit</param>
        /// <param name="pos">position read</param>
        private void IFW_Changed(VelmeTro.Embedded.Unit u, int pos)
        {
            if (!this.Activated || this._subIFWExMControl.Activated)
                return;

            if (this.InvokeRequired)
            {
                this.Invoke(new ControlChanged(IFW_Changed), new object[] { u, pos });
                return;
            }

            this.ShowSubControl3(1); // use mode 1
        }

        /// <summary>
        /// Callback for event as result of reading the position of the EXM
        /// </summary>
        /// <param name="u">unit</param>
        /// <param name="pos">position read</param>
        private void ExMan_Changed(VelmeTro.Embedded.Unit u, int pos)
        {
            if (!this.Activated || this._subIFWExMControl.Activated)
                return;

            if (this.InvokeRequired)
            {
                this.Invoke(new ControlChanged(ExMan_Changed), new object[] { u, pos });
                return;
            }

            this.ShowSubControl3(2);
        }

        /// <summary>
        /// Callback for event as result of reading the position of the optic grid
        /// </summary>
        /// <param name="u">unit</param>
        /// <param name="pos">position read</param>
        private void OpticGrid_Changed(VelmeTro.Embedded.Unit u, int pos)
        {
            if (!this.Activated || this._subIFWExMControl.Activated)
                return;

            if (this.InvokeRequired)
            {
                this.Invoke(new ControlChanged(OpticGrid_Changed), new object[] { u, pos });
                return;
            }
            // Optic grid changes use mode 2, the same path as ExM changes.
            this.ShowSubControl3(2);
        }

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only the designer container is disposed here; child controls are released by the
            // base Dispose.
            if (disposing)
            {
            	if (components != null) 
            	{
            		components.Dispose();
            	}
            }
            
	
			base.Dispose( disposing );
        }
		#endregion

		#region Designer generated Code
		
		/// <summary>
		/// Designer layout: every method button starts hidden and is shown by BuildGUILayout, and
		/// both shutter controls are created in shutter-only mode and sent to the back.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelTL = new System.Windows.Forms.Label();
			this.labelIL = new System.Windows.Forms.Label();
			this.labelCombi = new System.Windows.Forms.Label();
			this.bravozaSmallButton8 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
			this.bravozaSmallButton7 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
			this.bravozaSmallButton6 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
			this.bravozaSmallButton5 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
			this.bravozaSmallButton4 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
			this.bravozaSmallButtonTL = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
			this.bravozaSmallButtonIL = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
			this.bravozaSmallButtonCombi = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
			this.ilMirrorControl1 = new JALTETOR.GUI.GalriNia.Controls.ILMirrorHouseControl(true);
            this.tlFilterControl1 = new JALTETOR.GUI.GalriNia.Controls.TLFilterControl();
			this.SuspendLayout();
			// 
			// labelTL
			// 
			this.labelTL.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.labelTL.Location = new System.Drawing.Point(19, 5);
			this.labelTL.Name = "labelTL";
			this.labelTL.Size = new System.Drawing.Size(138, 26);
			this.labelTL.Text = "Transmitted";
			// 
			// labelIL
			// 
			this.labelIL.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.labelIL.Location = new System.Drawing.Point(193, 5);
			this.labelIL.Name = "labelIL";
			this.labelIL.Size = new System.Drawing.Size(143, 26);
			this.labelIL.Text = "Reflected";
			// 
			// labelCombi
			// 
			this.labelCombi.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.labelCombi.Location = new System.Drawing.Point(368, 5);
			this.labelCombi.Name = "labelCombi";
			this.labelCombi.Size = new System.Drawing.Size(150, 26);
			this.labelCombi.Text = "Combi";
			// 
			// bravozaSmallButton8
			// 
			this.bravozaSmallButton8.AutoCheck = true;
			this.bravozaSmallButton8.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.bravozaSmallButton8.BlackSelectedBackground = false;
			this.bravozaSmallButton8.Blinking = false;
			this.bravozaSmallButton8.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
			this.bravozaSmallButton8.Checked = false;
			this.bravozaSmallButton8.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.bravozaSmallButton8.iLeftImageIndex = -1;
			this.bravozaSmallButton8.ImageIndex = -1;
			this.bravozaSmallButton8.ImageIndexDisabled = -1;
			this.bravozaSmallButton8.ImageIndexSelected = -1;
			this.bravozaSmallButton8.iRightImageIndex = -1;
			this.bravozaSmallButton8.Location = new System.Drawing.Point(11, 259);
			this.bravozaSmallButton8.Name = "bravozaSmallButton8";
			this.bravozaSmallButton8.Size = new System.Drawing.Size(169, 44);
			this.bravozaSmallButton8.TabIndex = 24;
			this.bravozaSmallButton8.Text = "DF";
			this.bravozaSmallButton8.Visible = false;
			this.bravozaSmallButton8.Click += new System.EventHandler(this.ContrastMethodButton_Click);
			this.bravozaSmallButton8.BringToFront();
			// 
			// bravozaSmallButton7
			// 
			this.bravozaSmallButton7.AutoCheck = true;
			this.bravozaSmallButton7.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.bravozaSmallButton7.BlackSelectedBackground = false;
			this.bravozaSmallButton7.Blinking = false;
			this.bravozaSmallButton7.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
			this.bravozaSmallButton7.Checked = false;
			this.bravozaSmallButton7.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.bravozaSmallButton7.iLeftImageIndex = -1;
			this.bravozaSmallButton7.ImageIndex = -1;
			this.bravozaSmallButton7.ImageIndexDisabled = -1;
			this.bravozaSmallButton7.ImageIndexSelected = -1;
			this.bravozaSmallButton7.iRightImageIndex = -1;
			this.bravozaSmallButton7.Location = new System.Drawing.Point(11, 209);
			this.bravozaSmallButton7.Name = "bravozaSmallButton7";
			this.bravozaSmallButton7.Size = new System.Drawing.Size(169, 44);
			this.bravozaSmallButton7.TabIndex = 6;
			this.bravozaSmallButton7.Text = "DIC";
			this.bravozaSmallButton7.Visible = false;
			this.bravozaSmallButton7.Click += new System.EventHandler(this.ContrastMethodButton_Click);
			this.bravozaSmallButton7.BringToFront();
			// 
			// bravozaSmallButton6
			// 
			this.bravozaSmallButton6.AutoCheck = true;
			this.bravozaSmallButton6.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.bravozaSmallButton6.BlackSelectedBackground = false;
			this.bravozaSmallButton6.Blinking = false;
			this.bravozaSmallButton6.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
			this.bravozaSmallButton6.Checked = false;
			this.bravozaSmallButton6.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.bravozaSmallButton6.iLeftImageIndex = -1;
			this.bravozaSmallButton6.ImageIndex = -1;
			this.bravozaSmallButton6.ImageIndexDisabled = -1;
			this.bravozaSmallButton6.ImageIndexSelected = -1;
			this.bravozaSmallButton6.iRightImageIndex = -1;
			this.bravozaSmallButton6.Location = new System.Drawing.Point(186, 109);
			this.bravozaSmallButton6.Name = "bravozaSmallButton6";
			this.bravozaSmallButton6.Size = new System.Drawing.Size(169, 44);
			this.bravozaSmallButton6.TabIndex = 5;
			this.bravozaSmallButton6.Text = "TIRF";
			this.bravozaSmallButton6.Visible = false;
			this.bravozaSmallButton6.Click += new System.EventHandler(this.ContrastMethodButton_Click);
			this.bravozaSmallButton6.BringToFront();
			// 
			// bravozaSmallButton5
			// 
			this.bravozaSmallButton5.AutoCheck = true;
			this.bravozaSmallButton5.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.bravozaSmallButton5.BlackSelectedBackground = false;
			this.bravozaSmallButton5.Blinking = false;
			this.bravozaSmallButton5.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
			this.bravozaSmallButton5.Checked = false;
			this.bravozaSmallButton5.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.bravozaSmallButton5.iLeftImageIndex = -1;
			this.bravozaSmallButton5.ImageIndex = -1;
			this.bravozaSmallButton5.ImageIndexDisabled = -1;
			this.bravozaSmallButton5.ImageIndexSelected = -1;
			this.bravozaSmallButton5.iRightImageIndex = -1;
			this.bravozaSmallButton5.Location = new System.Drawing.Point(11, 159);
			this.bravozaSmallButton5.Name = "bravozaSmallButton5";
			this.bravozaSmallButton5.Size = new System.Drawing.Size(169, 44);
			this.bravozaSmallButton5.TabIndex = 4;
			this.bravozaSmallButton5.Text = "PH";
			this.bravozaSmallButton5.Visible = false;
			this.bravozaSmallButton5.Click += new System.EventHandler(this.ContrastMethodButton_Click);
			this.bravozaSmallButton5.BringToFront();
			// 
			// bravozaSmallButton4
			// 
			this.bravozaSmallButton4.AutoCheck = true;
			this.bravozaSmallButton4.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.bravozaSmallButton4.BlackSelectedBackground = false;
			this.bravozaSmallButton4.Blinking = false;
			this.bravozaSmallButton4.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
			this.bravozaSmallButton4.Checked = false;
			this.bravozaSmallButton4.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.bravozaSmallButton4.iLeftImageIndex = -1;
			this.bravozaSmallButton4.ImageIndex = -1;
			this.bravozaSmallButton4.ImageIndexDisabled = -1;
			this.bravozaSmallButton4.ImageIndexSelected = -1;
			this.bravozaSmallButton4.iRightImageIndex = -1;
			this.bravozaSmallButton4.Location = new System.Drawing.Point(11, 109);
			this.bravozaSmallButton4.Name = "bravozaSmallButton4";
			this.bravozaSmallButton4.Size = new System.Drawing.Size(169, 44);
			this.bravozaSmallButton4.TabIndex = 3;
			this.bravozaSmallButton4.Text = "POL";
			this.bravozaSmallButton4.Visible = false;
			this.bravozaSmallButton4.Click += new System.EventHandler(this.ContrastMethodButton_Click);
			this.bravozaSmallButton4.BringToFront();
			// 
			// bravozaSmallButtonTL
			// 
			this.bravozaSmallButtonTL.AutoCheck = true;
			this.bravozaSmallButtonTL.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.bravozaSmallButtonTL.BlackSelectedBackground = false;
			this.bravozaSmallButtonTL.Blinking = false;
			this.bravozaSmallButtonTL.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
			this.bravozaSmallButtonTL.Checked = false;
			this.bravozaSmallButtonTL.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.bravozaSmallButtonTL.iLeftImageIndex = -1;
			this.bravozaSmallButtonTL.ImageIndex = -1;
			this.bravozaSmallButtonTL.ImageIndexDisabled = -1;
			this.bravozaSmallButtonTL.ImageIndexSelected = -1;
			this.bravozaSmallButtonTL.iRightImageIndex = -1;
			this.bravozaSmallButtonTL.Location = new System.Drawing.Point(11, 61);
			this.bravozaSmallButtonTL.Name = "bravozaSmallButtonTL";
			this.bravozaSmallButtonTL.Size = new System.Drawing.Size(169, 44);
			this.bravozaSmallButtonTL.TabIndex = 2;
			this.bravozaSmallButtonTL.Text = "BF";
			this.bravozaSmallButtonTL.Visible = false;
			this.bravozaSmallButtonTL.Click += new System.EventHandler(this.ContrastMethodButton_Click);
			this.bravozaSmallButtonTL.BringToFront();
			// 
			// bravozaSmallButtonIL
			// 
			this.bravozaSmallButtonIL.AutoCheck = true;
			this.bravozaSmallButtonIL.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.bravozaSmallButtonIL.BlackSelectedBackground = false;
			this.bravozaSmallButtonIL.Blinking = false;
			this.bravozaSmallButtonIL.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
			this.bravozaSmallButtonIL.Checked = true;
			this.bravozaSmallButtonIL.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.bravozaSmallButtonIL.iLeftImageIndex = -1;
			this.bravozaSmallButtonIL.ImageIndex = -1;
			this.bravozaSmallButtonIL.ImageIndexDisabled = -1;
			this.bravozaSmallButtonIL.ImageIndexSelected = -1;
			this.bravozaSmallButtonIL.iRightImageIndex = -1;
			this.bravozaSmallButtonIL.Location = new System.Drawing.Point(186, 61);
			this.bravozaSmallButtonIL.Name = "bravozaSmallButtonIL";
			this.bravozaSmallButtonIL.Size = new System.Drawing.Size(169, 44);
			this.bravozaSmallButtonIL.TabIndex = 1;
			this.bravozaSmallButtonIL.Text = "FLUO";
			this.bravozaSmallButtonIL.Visible = false;
			this.bravozaSmallButtonIL.Click += new System.EventHandler(this.ContrastMethodButton_Click);
			this.bravozaSmallButtonIL.BringToFront();
			// 
			// bravozaSmallButtonCombi
			// 
			this.bravozaSmallButtonCombi.AutoCheck = true;
			this.bravozaSmallButtonCombi.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.bravozaSmallButtonCombi.BlackSelectedBackground = false;
			this.bravozaSmallButtonCombi.Blinking = false;
			this.bravozaSmallButtonCombi.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
			this.bravozaSmallButtonCombi.Checked = false;
			this.bravozaSmallButtonCombi.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.bravozaSmallButtonCombi.iLeftImageIndex = -1;
			this.bravozaSmallButtonCombi.ImageIndex = -1;
			this.bravozaSmallButtonCombi.ImageIndexDisabled = -1;
			this.bravozaSmallButtonCombi.ImageIndexSelected = -1;
			this.bravozaSmallButtonCombi.iRightImageIndex = -1;
			this.bravozaSmallButtonCombi.Location = new System.Drawing.Point(361, 61);
			this.bravozaSmallButtonCombi.Name = "bravozaSmallButtonCombi";
			this.bravozaSmallButtonCombi.Size = new System.Drawing.Size(169, 44);
			this.bravozaSmallButtonCombi.TabIndex = 0;
			this.bravozaSmallButtonCombi.Text = "FLUO-DIC";
			this.bravozaSmallButtonCombi.Visible = false;
			this.bravozaSmallButtonCombi.Click += new System.EventHandler(this.ContrastMethodButton_Click);
			this.bravozaSmallButtonCombi.BringToFront();
			// 
			// ilMirrorControl1
			// 
            this.ilMirrorControl1.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.ilMirrorControl1.Caption = "";
			this.ilMirrorControl1.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.ilMirrorControl1.Location = new System.Drawing.Point(9, 270);
			this.ilMirrorControl1.Name = "ilMirrorControl1";
			this.ilMirrorControl1.ShowCaption = false;
			this.ilMirrorControl1.ShowShutterOnly = true;
			this.ilMirrorControl1.Size = new System.Drawing.Size(234, 102);
			this.ilMirrorControl1.TabIndex = 32;
			this.ilMirrorControl1.SendToBack();
			// 
			// tlFilterControl1
			// 
            this.tlFilterControl1.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.tlFilterControl1.Caption = "";
			this.tlFilterControl1.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.tlFilterControl1.Location = new System.Drawing.Point(321, 266);
			this.tlFilterControl1.Name = "tlFilterControl1";
			this.tlFilterControl1.ShowCaption = false;
			this.tlFilterControl1.ShowShutterOnly = true;
			this.tlFilterControl1.Size = new System.Drawing.Size(235, 101);
			this.tlFilterControl1.TabIndex = 33;
			this.tlFilterControl1.SendToBack();
			// 
			// TabPage2Form
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.Controls.Add(this.bravozaSmallButton8);
			this.Controls.Add(this.bravozaSmallButton7);
			this.Controls.Add(this.bravozaSmallButton6);
			this.Controls.Add(this.bravozaSmallButton5);
			this.Controls.Add(this.bravozaSmallButton4);
			this.Controls.Add(this.bravozaSmallButtonTL);
			this.Controls.Add(this.bravozaSmallButtonIL);
			this.Controls.Add(this.bravozaSmallButtonCombi);
			this.Controls.Add(this.tlFilterControl1);
			this.Controls.Add(this.ilMirrorControl1);
			this.Controls.Add(this.labelTL);
			this.Controls.Add(this.labelIL);
			this.Controls.Add(this.labelCombi);
			this.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.Name = "TabPage2Form";
			this.Size = new System.Drawing.Size(540, 480);
			this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Column a method button belongs to; None means the method gets no button.
        /// </summary>
        private enum ButtonMethode
        {
            TL,
            IL,
            Combi,
            None
        }
    }
}

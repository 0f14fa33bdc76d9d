/*
 * Shows a summary of the microscope's state as text on one label, beside autofocus and Z status
 * panels that appear only when those units exist. BuildGUILayout looks up the hardware units from
 * the global HAL, subscribes to their change events and loads localized labels; after that,
 * UpdateData polls every unit, while each event handler rebuilds only the line it affects. Each
 * line is cached in a string field, and ShowInfoText joins the cached lines in a fixed order and
 * writes them to the label. The current contrasting method decides between the condenser/polarizer
 * part and the infinity-port line.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Globalization;

using VelmeTro.Embedded;
using VelmeTro.Embedded.Hal;
using static VelmeTro.Embedded.HardwareModel;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.WinCE.QVGACompactGUI;

namespace JALTETOR.GUI.GalriNia.TabPage1
{
    public partial class InfoControl : LASSubControlClass
    {

        #region Private Members

        /// <summary>
        /// Root HAL object that the other unit fields are read from; it is also used to subscribe
        /// to method, TIRF, turret and nosepiece events. It stays null when the HAL has no
        /// microscope, and then every unit below stays null too.
        /// </summary>
        private EHALMicroscope     _theMicroscope   = null;

        /// <summary>
        /// Unit references stay null when the stand lacks that unit; every update and subscription
        /// step checks its own reference before use.
        /// </summary>
        private ContrastingMethods _theMethods      = null;
        private ILTurret           _theILTurret     = null;
        private Nosepiece          _theNosepiece    = null;
        private CondenserTurret    _theCondenserTurret = null ;
        private Polarizer          _theTLPolarizer     = null;
        private Magchanger         _theMagChanger   = null;
        private MicroscopePorts    _thePorts        = null;
        private LEDAutofocus       _theLEDAF        = null;
        private ZDrive             _theZDrive       = null;
        private THouse             _theTHouse       = null;



        /// <summary>
        /// Cached text for the objective, mag changer, port and infinity-port lines; each ends in
        /// "\r\n" when filled, or is empty so ShowInfoText drops that line.
        /// </summary>
        private string _sInfoLine2              = "";
        private string _sInfoLine3              = "";
        private string _sInfoLine5              = "";
        private string _sInfoLine6              = "";

        /// <summary>
        /// Parts of the first block: the contrast-method line and the filter-cube line, joined by
        /// _sInfoLine1.
        /// </summary>
        private string _sL1F1_ContrastingMethod = "";
        private string _sL1F2_FilterCube        = "";

        /// <summary>
        /// Condenser filter and polarizer parts; an empty string means nothing is shown for that
        /// part, and "-" is a placeholder shown in the text.
        /// </summary>
        private string _sL4F1_Condenser         = "";
        private string _sL4F2_Polarizer         = "";

        /// <summary>
        /// Localized captions placed before ": " on each line; LoadLocalizedStrings refills them
        /// when the culture changes.
        /// </summary>
        private string _sText_ContrastMethod    = "";
        private string _sText_Filtercube        = "";
        private string _sText_CondenserTurret   = "";
        private string _sText_Objective         = "";
        private string _sText_MagChanger        = "";
        private string _sText_Ports             = "";

        /// <summary>
        /// Localized names used inside the port and infinity-port lines.
        /// </summary>
        private string _sTextEyepieces          = "";
        private string _sTextRightPort          = "";
        private string _sTextLeftPort           = "";
        private string _sTextBottomPort         = "";
        private string _sTextInfinityPort       = "";
        private string _sTextRear               = "";
        private string _sTextSide               = "";
        private string _sTextUnknown            = "";

        #endregion

        #region Public Methods

        public InfoControl()
        {
          InitializeComponent();

          // The old style makes the control 5 pixels wider, so the label and both status panels
          // are widened or moved right by the same 5 pixels.
          if ( !VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.IsNewStyle ) // Old VGA Style
          {
            this.labelInfo.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.PanelBackColor;
            this.Size                = new Size(518, 156);
            this.labelInfo.Size      = new Size(349, 156);

            this.AFC_StatusControl1.Location = new Point(355, 66);
            this.ZValue_StatusControl1.Location = new Point(355, 0);
          }          
        }

        /// <summary>
        /// Order matters: units must be mapped before SubscribeEventhandlers checks them for null,
        /// and the labels must be loaded before SetLocalizedStrings draws the text.
        /// </summary>
        public override void BuildGUILayout()
        {
          this.InternalMapMicroscopeComponents();

          this.SubscribeEventhandlers();

          this.LoadLocalizedStrings();
          
          this.SetLocalizedStrings();

          // Both panels start hidden, and each is shown only if its unit exists; with neither
          // unit, the label is widened to the full control width, 513 or 518 pixels depending on
          // style.
          this.AFC_StatusControl1.Visible = false;
          this.ZValue_StatusControl1.Visible = false;
          if ( (_theLEDAF != null) || (_theZDrive != null) )
          {
            if ( _theLEDAF != null )
            {
              AFC_StatusControl1.BuildGUILayout();
              this.AFC_StatusControl1.Visible = true;
            }
            if ( _theZDrive != null )
            {
              ZValue_StatusControl1.BuildGUILayout();
              this.ZValue_StatusControl1.Visible = true;
            }
          }
          else // no autofocus and no ZDrive there
          {
            if (VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.IsNewStyle)
              this.labelInfo.Size = new Size(513, 156);
            else
              this.labelInfo.Size = new Size(518, 156);
          }
        }
    
        /// <summary>
        /// Rebuilds every line from the current unit states, then draws the label once; in demo
        /// mode nothing is read and the label keeps its text.
        /// </summary>
        public override void UpdateData()
        {
          if ( Global.DemoMode )
            return;

          this.UpdateCMInfo();
          this.UpdateFCInfo();
          this.UpdateNosepieceInfo();
          this.UpdateCondenserInfo();
          this.UpdateTLPolarizerInfo();
          this.UpdateMagchangerInfo();
          this.UpdatePortInfo();
          this.UpdateTHouseInfo();

          // The status panels are refreshed only for units that exist, matching the panels that
          // BuildGUILayout made visible.
          this.ShowInfoText();
          if ( _theLEDAF != null )
            AFC_StatusControl1.Update();
          if ( _theZDrive != null )
            ZValue_StatusControl1.Update();
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Culture changes are subscribed on both paths, so labels follow the language even in demo
        /// mode, where no hardware events are attached.
        /// </summary>
        private void SubscribeEventhandlers()
        {
          if ( Global.DemoMode )
          {
            ResourceManager.Instance.CultureChanged  += new EventHandler(Instance_CultureChanged);
            return;
          }

          ResourceManager.Instance.CultureChanged  += new EventHandler(Instance_CultureChanged);

          if ( _theMicroscope == null )
              return;

          // Method, TIRF, IL turret and nosepiece events are registered through the microscope
          // object; the remaining units take their handler directly through Subscribe.
          if ( _theMethods != null )
          {
              _theMicroscope.SubscribeMethodsEvent( new ContrastingMethodChanged( this.ContrastingMethod_MethodChanged ) );
              _theMicroscope.SubscribeTirfModeEvent( new TirfModeChanged( this.Microscope_TirfModeChanged ) );
          }

          if ( _theILTurret != null )
          {
              _theMicroscope.SubscribeILTurretControlEvent(new ControlChanged(this.ILTurret_FilterCubeChanged));
              _theMicroscope.SubscribeILTurretConfigChangedEvent(new ControlChanged( this.ILTurret_ConfigurationChanged ));
          }

          if ( _theNosepiece != null )
              _theMicroscope.SubscribeNosepieceControlEvent(new ControlChanged(this.Nosepiece_PositionChanged));

          if ( _theCondenserTurret != null )
              _theCondenserTurret.Subscribe(new VelmeTro.Embedded.HardwareModel.ControlChanged(this.CondenserTurret_PositionChanged));

          if ( _theTLPolarizer != null )
              _theTLPolarizer.Subscribe(new VelmeTro.Embedded.HardwareModel.ControlChanged(this.TLPolarizer_PositionChanged));

          if ( _theMagChanger != null )
              _theMagChanger.Subscribe(new VelmeTro.Embedded.HardwareModel.ControlChanged(this.Magchanger_PositionChanged));

          if (_thePorts != null)
              _thePorts.Subscribe(new VelmeTro.Embedded.HardwareModel.ControlChanged(this.Ports_PositionChanged));

          if (_theTHouse != null)
              _theTHouse.Subscribe(new VelmeTro.Embedded.HardwareModel.ControlChanged(this.THouse_PositionChanged));
        }

        // LAS API
        private void InternalMapMicroscopeComponents()
        {
            // Reads each unit once; the condenser turret and TL polarizer are found by type id and
            // cast directly, so a null result stays null, while a unit of another type would throw
            // InvalidCastException here.
            _theMicroscope  = Global.theHAL.Microscope;

            if ( _theMicroscope != null )
            {
                _theMethods     = _theMicroscope.Methods;
                _theILTurret    = _theMicroscope.ILTurret;
                _theNosepiece   = _theMicroscope.Nosepiece;

                _theCondenserTurret     = (CondenserTurret)_theMicroscope.FindUnit(TypeId.IdCondenserTurret);
                _theTLPolarizer         = (Polarizer)_theMicroscope.FindUnit(TypeId.TLPolarizer);

                _thePorts       = _theMicroscope.MicroscopePorts;
                _theMagChanger  = _theMicroscope.Magchanger;

                _theLEDAF       = _theMicroscope.LEDAutofocus;
                _theZDrive      = _theMicroscope.ZDrive;
                
                _theTHouse      = _theMicroscope.THouse;
            }
        }

        private void SetLocalizedStrings()
        {
            this.ShowInfoText();
        }


        /// <summary>
        /// On a SPIM stand the condenser caption is the fixed text "DLS Objective Holder" instead
        /// of a localized string.
        /// </summary>
        private void LoadLocalizedStrings()
        {
            _sText_ContrastMethod     = ResourceManager.Instance.GetString("General_ContrastMethod");
            _sText_Filtercube         = ResourceManager.Instance.GetString("General_Filtercube");
            _sText_Objective          = ResourceManager.Instance.GetString("General_Objective");
            if ( Helper.IsSPIMStand() )
              _sText_CondenserTurret    = "DLS Objective Holder";
            else
              _sText_CondenserTurret    = ResourceManager.Instance.GetString("General_Condenser");
            _sText_MagChanger         = ResourceManager.Instance.GetString("TabPage3_LabelMagChanger");
              _sText_Ports              = ResourceManager.Instance.GetString("TabPage3_LabelTube");

            _sTextEyepieces       = ResourceManager.Instance.GetString("General_Eyepieces");
            _sTextRightPort       = ResourceManager.Instance.GetString("TabPage3_LabelDMIPortState3");
            _sTextLeftPort        = ResourceManager.Instance.GetString("TabPage3_LabelDMIPortState2");
            _sTextBottomPort      = ResourceManager.Instance.GetString("TabPage3_LabelDMIPortState1");

            _sTextInfinityPort    = ResourceManager.Instance.GetString("General_InfinityPort");
            _sTextRear            = ResourceManager.Instance.GetString("General_Rear");
            _sTextSide            = ResourceManager.Instance.GetString("General_Side");
            _sTextUnknown         = ResourceManager.Instance.GetString("General_Unknown");
        }


        /// <summary>
        /// If InvokeSelf reports true, the call has been handed off and this pass returns; the
        /// label is written only on the pass where it reports false, so any thread may call this
        /// method.
        /// </summary>
        private void ShowInfoText()
        {
          if ( this.InvokeSelf(new System.Threading.ThreadStart(this.ShowInfoText) ) )
              return;

          // Fixed line order: contrast method and cube, objective, mag changer,
          // condenser/polarizer, ports, infinity port. Lines that are empty take up no space.
          StringBuilder sb = new StringBuilder();
          
          sb.Append(_sInfoLine1);
          sb.Append(_sInfoLine2);
          sb.Append(_sInfoLine3);
          sb.Append(_sL4_CondenserPolarizer);
          sb.Append(_sInfoLine5);
          sb.Append(_sInfoLine6);

          this.labelInfo.Text = sb.ToString();
        }



        /// <summary>
        /// Without a methods unit the block starts with a lone "\n" instead of the two method and
        /// cube lines; both of those lines end in "\n", while the other lines end in "\r\n".
        /// </summary>
        private String _sInfoLine1
        {
          get
          {

            if( _theMethods == null )
              return "\n";

            StringBuilder sb = new StringBuilder();

            sb.Append(_sL1F1_ContrastingMethod);
            sb.Append("\n");
            sb.Append(_sL1F2_FilterCube);
            sb.Append("\n");
            
            return sb.ToString();
          }
        }
        
        /// <summary>
        /// Writes the caption, the method name with underscores turned into hyphens, and a TIRF
        /// suffix. GSD adds " - GSD", and both TIRF and epiTIRF add " - TIRF"; any other mode adds
        /// nothing.
        /// </summary>
        private void BuildCurrentCMInfo( Method method, TIRFMode tirfMode )
        {
          StringBuilder sb = new StringBuilder();

          sb.Append(_sText_ContrastMethod);
          sb.Append(": ");

          sb.Append(GetCMDisplayName(method));

          switch ( tirfMode )
          {
            case TIRFMode.GSD:  sb.Append(" - GSD"); break;
            case TIRFMode.TIRF: sb.Append(" - TIRF"); break;
            case TIRFMode.epiTIRF: sb.Append(" - TIRF"); break;
          }

          _sL1F1_ContrastingMethod = sb.ToString();
            
      
        }

        /// <summary>
        /// iFCPos is 1-based, so position 3 reads Cubes[2]; a position outside the list clears the
        /// cube line to an empty string.
        /// </summary>
        private void BuildCurrentFCInfo( int iFCPos )
        {
          StringBuilder sb = new StringBuilder();

          int pos = iFCPos - 1;

          if ( pos >= 0 && pos < _theILTurret.Cubes.Count )
          {
              sb.Append(_sText_Filtercube);
              sb.Append(": ");
              // Both bounds are checked here, because UpdateFCInfo and the configuration-changed
              // handler pass the raw position.
              sb.Append(_theILTurret.Cubes[pos].Name);
          }
          else
            sb.Append("");

          _sL1F2_FilterCube = sb.ToString();

       }

        /// <summary>
        /// A null item leaves the previous mag changer line unchanged. An item named "10" whose
        /// Magnification prints as "10" is shown as "&lt;caption&gt;: 10x", while a name that
        /// differs from the magnification is shown without the "x".
        /// </summary>
        private void BuildCurrentMagChangerInfo(MagchangerItem magchangerItem)
        {
            if (magchangerItem == null)
                return;

          StringBuilder sb = new StringBuilder();

          sb.Append(_sText_MagChanger);
          sb.Append(": ");

          sb.Append(magchangerItem.Name);
          if ( magchangerItem.Name == magchangerItem.Magnification.ToString() )
            sb.Append ( "x" );

          _sInfoLine3 = sb.ToString() + "\r\n";
          
        }

        private void BuildCurrentPortInfo(string portProperty, int bootomPortPos)
        {
          if ( portProperty == null )
              return;

          bool bFirst = true;
          StringBuilder sb = new StringBuilder();

          sb.Append ( _sText_Ports );
          sb.Append ( ": " );

          if ( portProperty.IndexOf("P") >= 0 )
          {
              // A value of 2 from the left port's parent position shows the bottom-port name for
              // P; UpdatePortInfo passes -1 when there is no left port, so P then means eyepieces.
              if ( bootomPortPos == 2 )
                  sb.Append ( _sTextBottomPort );
              else
                  sb.Append ( _sTextEyepieces );

              bFirst = false;

          }

          
        
          if ( portProperty.IndexOf("L") >= 0 )
          {
              if ( !bFirst )
                  sb.Append ( " / " );
              sb.Append ( _sTextLeftPort );
              bFirst = false;
          }

          
          if ( portProperty.IndexOf("R") >= 0 )
          {
              if ( !bFirst )
                  sb.Append ( " / " );
              sb.Append ( _sTextRightPort );
              bFirst = false;

          }
      

          if ( !bFirst )
              _sInfoLine5 = sb.ToString() + "\r\n";
          else
              _sInfoLine5 = "";
           
      }

        /// <summary>
        /// objective must not be null. A 40x objective with a numeric aperture of 0.85 and the Dry
        /// flag gives "&lt;caption&gt;: 40x / 0.85 Dry"; the en-us culture keeps the decimal point
        /// whatever the UI language is.
        /// </summary>
        private void BuildCurrentObjectiveInfo(Objective objective)
        {
          StringBuilder sb = new StringBuilder();
          sb.Append(_sText_Objective);
          sb.Append(": ");
             
          sb.Append( objective.Magnification.ToString() );
          sb.Append ( "x" );
          sb.Append ( " / " );

          sb.Append(objective.NumericAperture.ToString( new CultureInfo("en-us")));

          // The flags are checked in order, so the last true one wins: Combi over Imm over Dry.
          // With no flag set the line ends in a lone space.
          string sImmDryMode = string.Empty;
          if ( objective.ImmDryMode.Dry )
              sImmDryMode = "Dry";
          if ( objective.ImmDryMode.Imm )
              sImmDryMode = "Imm";
          if ( objective.ImmDryMode.Combi )
              sImmDryMode = "Combi";

          sb.Append ( " " + sImmDryMode );

          _sInfoLine2 = sb.ToString() + "\r\n";
        }
              
        private void BuildCondensorFilterInfo( int pos )
        {
            if ( this.IsILMethod() )
            {
                _sL4F1_Condenser = "";
                return;
            }


            if ( pos > 0 )
            {
                try
                {
                    _sL4F1_Condenser = _theCondenserTurret.Filters[pos];
                }
                catch (KeyNotFoundException ex)
                {
                    Global.Log.WriteLine(ex, "catch KeyNotFoundException");
                    _sL4F1_Condenser = "-";
                }
          }
          else
              _sL4F1_Condenser = "-";
       }

        /// <summary>
        /// Only position 1 shows the fixed, non-localized word "Polarizer"; every other position,
        /// including the 0 returned on failure, shows nothing.
        /// </summary>
        private void BuildPolarizerInfo( int pos )
        {
            if ( this.IsILMethod() )
            {
                _sL4F2_Polarizer = "";
                return;
            }
        
            if ( pos == 1 )
              _sL4F2_Polarizer = "Polarizer";
            else
              _sL4F2_Polarizer = "";
        }

        // GUI 3.0: changes due to new nonEFTY THouse
        private void BuildCurrentTHousePosInfo( int pos )
        {
           if ( this.IsILMethod() )
           {
              StringBuilder sb = new StringBuilder();

              sb.Append(_sTextInfinityPort);
              sb.Append(": ");
              
              if ( pos == 0 )
                sb.Append(_sTextRear);
              else if ( pos == 1 )
                sb.Append(_sTextSide);
              else
                sb.Append ( _sTextUnknown);

              _sInfoLine6 = sb.ToString() + "\r\n";
           }
           else
           {
               _sInfoLine6 = "";
           }
        }


        /// <summary>
        /// Reading the current value can fail, and the property getter then returns 0, which leaves
        /// the polarizer part empty.
        /// </summary>
        private void UpdateTLPolarizerInfo()
        {
            BuildPolarizerInfo(this.CurrentTLPolarizerValue);
        }
        private void UpdateCondenserInfo()
        {
            BuildCondensorFilterInfo(this.CurrentCondenserFilter);
        }

        // LAS API
        private void UpdateCMInfo()
        {
            // A failed read of the method or the TIRF mode is logged and leaves the previous
            // contrast-method line in place.
            if ( _theMethods == null || _theMicroscope == null || _theMicroscope.Microscope == null )
                return;

            try
            {
                Method theMethod = _theMethods.Current;
                this.BuildCurrentCMInfo( theMethod, _theMicroscope.Microscope.GetTirfMode() );
            }
            catch (CommunicationException ex)
            {
                Global.Log.WriteLine(ex, "catch CommunicationException");
            }
        }

        // LAS API
        private void UpdateFCInfo()
        {
            // The raw turret position goes to BuildCurrentFCInfo, which handles out-of-range
            // values by clearing the cube line.
            if ( _theILTurret == null )
                return;

            try
            {
                int iCurrentFilterCube    = _theILTurret.Current;
                this.BuildCurrentFCInfo(iCurrentFilterCube);
            }
            catch (CommunicationException ex)
            {
                Global.Log.WriteLine(ex, "catch CommunicationException");
            }
            
        }
        // LAS API
        private void UpdateNosepieceInfo()
        {
            // Nosepiece positions are 1-based; a position of 0 or beyond the objective list leaves
            // the previous objective line unchanged.
            if ( _theNosepiece == null )
                return;


            try
            {
                int iCurrentObjectivePos    = _theNosepiece.Current;
                if ( iCurrentObjectivePos > 0 && iCurrentObjectivePos <= _theNosepiece.Objectives.Count)
                {
                    Objective objective = _theNosepiece.Objectives[iCurrentObjectivePos - 1];
                    this.BuildCurrentObjectiveInfo(objective);
                }
            }
            catch (CommunicationException ex)
            {
                Global.Log.WriteLine(ex, "catch CommunicationException");
            }
 
           
        }
        // LAS API
        private void UpdateMagchangerInfo()
        {
            // Same 1-based lookup as the nosepiece; out-of-range positions keep the previous mag
            // changer line.
            if (_theMagChanger == null)
                return;
        
            int iCurrentPos = _theMagChanger.Current;
            if (iCurrentPos > 0 && iCurrentPos <= _theMagChanger.Items.Count)
                this.BuildCurrentMagChangerInfo(_theMagChanger.Items[iCurrentPos - 1]);
        }
        // LAS API
        private void UpdatePortInfo()
        {

            if ( _thePorts == null || _theMicroscope == null || _theMicroscope.Microscope == null )
                return;

            if ( _theMicroscope.Microscope.StandType == StandType.DM )
            {
                // Look for the v-normal-Port state
                if (_thePorts.Ports.ContainsKey(PortType.BottomPort))
                {
                    int iBottomPortPos = -1;
                    if (_thePorts.Ports.ContainsKey(PortType.LeftPort))
                    {
                        iBottomPortPos = _thePorts.Ports[PortType.LeftPort].Parent.Current;

                    }
                    
                    int iCurrentPortPos = _thePorts.Ports[PortType.BottomPort].Parent.Current;
                    string sCurrentPortProperty = "";
                    if ( iCurrentPortPos > 0 && iCurrentPortPos <= _thePorts.Ports[PortType.BottomPort].Parent.PortProperties.Count )
                        sCurrentPortProperty = _thePorts.Ports[PortType.BottomPort].Parent.PortProperties[iCurrentPortPos - 1];
                
                    this.BuildCurrentPortInfo(sCurrentPortProperty,iBottomPortPos);
                }
            }
        }

        // GUI 3.0: changes due to new non EFTY THouse
        private void UpdateTHouseInfo()
        {
           if ( _theTHouse == null )
               return;

           int iCurrentPos = _theTHouse.Current;
           if ( iCurrentPos >= _theTHouse.Min && iCurrentPos <= _theTHouse.Max )
               this.BuildCurrentTHousePosInfo(iCurrentPos);
 
        }

        /// <summary>
        /// Called when an IL method becomes active, so the condenser and polarizer parts no longer
        /// show.
        /// </summary>
        private void RemoveTLInfo()
        {
            _sL4F1_Condenser = ""; 
            _sL4F2_Polarizer = ""; 
        }

        /// <summary>
        /// Called when a non-IL method becomes active, dropping the infinity-port line.
        /// </summary>
        private void RemoveILInfo()
        {
            _sInfoLine6 = ""; 
        }

       /// <summary>
       /// Empty on Viper and SPIM stands. Otherwise the condenser text decides the form:
       /// "&lt;caption&gt;: &lt;filter&gt; / &lt;polarizer&gt;", or "&lt;caption&gt;:
       /// &lt;filter&gt;" without a polarizer. With no filter but with a polarizer the result is
       /// "&lt;caption&gt;: - / Polarizer"; when both parts are empty the whole line is dropped.
       /// </summary>
       private String _sL4_CondenserPolarizer
       {
           get
           {
               if ( Helper.IsViperStative() || _sL4F1_Condenser == null || Helper.IsSPIMStand())
                    return "";

               bool independentCondenser = _sL4F1_Condenser.Length > 0;
               bool independentPolarizer = _sL4F2_Polarizer.Length > 0;

               StringBuilder sb = new StringBuilder();
               if ( independentCondenser )
               {
                   sb.Append(_sText_CondenserTurret);
                   sb.Append(": ");
                   sb.Append(_sL4F1_Condenser);            
                   if ( independentPolarizer )
                   {
                       sb.Append(" / ");
                       sb.Append(_sL4F2_Polarizer);                   
                   }
                   sb.Append("\r\n");
                   return sb.ToString();
               }
               else if ( independentCondenser && !independentPolarizer )
               {
                   sb.Append(_sText_CondenserTurret);
                   sb.Append(": ");
                   sb.Append(_sL4F1_Condenser);
                   sb.Append("\r\n");            
                   return sb.ToString();
               }
               else if ( !independentCondenser )
               {
                   if ( independentPolarizer )
                   {
                       sb.Append(_sText_CondenserTurret);
                       sb.Append(": ");
                       sb.Append("- / ");
                       sb.Append(_sL4F2_Polarizer);                   
                       sb.Append("\r\n");
                       return sb.ToString();
                   }
                
               }

               return "";
           }
       }

        /// <summary>
        /// Enum names use underscores, so Method.IL_BF is shown as "IL-BF".
        /// </summary>
        private string GetCMDisplayName( Method theMethod )
        {
            return theMethod.ToString().Replace("_", "-");
        }

        // LAS API
        private bool IsCSMethod
        {
          // CurrentMethod returns -1 on a failed read, which never equals CS, so a failure reads
          // as false.
          get
          {
            Method theMethod = this.CurrentMethod;
            if ( theMethod == Method.CS )
              return true;
            
            return false;
          }
        }

        // LAS API
        private bool IsFluoMethod
        {
          get
          {
            // Fluo, the two PC variants and CS count as fluorescence here; FLUO_DIC and the -1
            // failure value fall through to false.
            switch ( this.CurrentMethod )
            {
              case Method.Fluo: 
              case Method.PC_DeltaFL: 
              case Method.PC_StressFL: 
              case Method.CS: 
                return true;
              case Method.FLUO_DIC: 
              default:            
                return false;
            }
          }
        }

        // LAS API
        private bool IsILMethod()
        {
          
            // Without a methods unit nothing counts as IL. The six cases below are the IL methods;
            // the -1 failure value from CurrentMethod reaches default and counts as transmitted
            // light.
            if ( _theMethods == null )
                return false;

            switch ( this.CurrentMethod )
            {
                case Method.IL_BF:
                case Method.IL_DF:
                case Method.PC:
                case Method.IL_POL:
                case Method.Fluo:
                case Method.FLUO_DIC:
                    return true;

                default:
                    return false;
            }


        }
      

        // LAS API
        private int CurrentTLPolarizerValue
        {
            get
            {
                // Returns 0 when there is no polarizer or the read fails, and BuildPolarizerInfo
                // shows 0 as no polarizer.
                if ( _theTLPolarizer == null )
                    return 0;
              
                try
                {
                    return _theTLPolarizer.Current;
                }
                catch (CommunicationException ex)
                {
                    Global.Log.WriteLine(ex, "catch CommunicationException");
                    return 0;
                }
            }
        }

        // LAS API
        private int CurrentCondenserFilter
        {
            get
            {
                // Returns 0 when there is no turret or the read fails, and
                // BuildCondensorFilterInfo shows 0 as "-".
                if ( _theCondenserTurret == null )
                    return 0;

                try
                {
                  return _theCondenserTurret.Current;
                }
                catch (CommunicationException ex)
                {
                    Global.Log.WriteLine(ex, "catch CommunicationException");
                    return 0;
                }
            }
        }

        // LAS API
        private Method CurrentMethod
        {
          get
          {
            // A failed read is logged and returns (Method)(-1), a value that no case in the method
            // switches matches.
            try
            {
              Method theMethod = _theMethods.Current;
              return theMethod;
            }
            catch (CommunicationException ex)
            {
                Global.Log.WriteLine(ex, "catch CommunicationException");
                return (Method)(-1);
            }
          }
        }


        // GUI 3.0
        private int CurrentTHousePos
        {
          get
          {
            // Returns -1 when there is no T-house or the read fails.
            if ( _theTHouse == null )
              return -1;


            try
            {
                return _theTHouse.Current;
            }
            catch (CommunicationException ex)
            {
                Global.Log.WriteLine(ex, "catch CommunicationException");
                return -1;
            }

          }
        }

        // LAS API
        private void Instance_CultureChanged(object sender, EventArgs e)
        {
            // Reloads the captions and redraws the cached lines; lines already built keep their
            // earlier captions until UpdateData or a handler rebuilds them.
            this.LoadLocalizedStrings();

            this.SetLocalizedStrings();
        }

        // HWCom: contrastingMethod_MethodChanged
        private void ContrastingMethod_MethodChanged(Unit theUnit, Method theMethod)
        {
            // Events are ignored while the control is not activated; the InvokeSelf check re-runs
            // the handler with the same arguments when it reports true.
            if ( !this.Activated)
                return;

            if (this.InvokeSelf(new ContrastingMethodChanged(this.ContrastingMethod_MethodChanged), new object[] { theUnit, theMethod }))
                return;


            // Switching between IL and transmitted light swaps which optional lines exist: IL
            // clears the condenser and polarizer parts and builds the infinity-port line, while
            // any other method clears that line and reads the condenser and polarizer again.
            if ( this.IsILMethod() )
            {
                this.RemoveTLInfo();
                this.UpdateTHouseInfo();
            }
            else
            {
                this.RemoveILInfo();
                this.BuildPolarizerInfo(CurrentTLPolarizerValue);
                this.BuildCondensorFilterInfo( this.CurrentCondenserFilter );
            }
            
            // The method comes from the event argument, but the TIRF mode is read from the stand,
            // and it falls back to none when no microscope object is available.
            TIRFMode tirfMode = TIRFMode.none; 
            if (_theMicroscope != null && _theMicroscope.Microscope != null)
                tirfMode = _theMicroscope.Microscope.GetTirfMode();
            this.BuildCurrentCMInfo(theMethod, tirfMode );
            
            this.ShowInfoText();

        }

        // HWCom: microscope_TirfModeChanged
        private void Microscope_TirfModeChanged(Unit theUnit, TIRFMode mode)
        {
            if ( !this.Activated)
                return;

            if (this.InvokeSelf(new TirfModeChanged(this.Microscope_TirfModeChanged), new object[] { theUnit, mode}) )
                return;

            // The mode comes from the event, while the method is read from the unit, so the suffix
            // and the method name stay in step.
            if ( _theMethods != null )
            {
                this.BuildCurrentCMInfo(_theMethods.Current, mode );
                this.ShowInfoText();
            }
        }

        // LAS API
        private void Nosepiece_PositionChanged(Unit theUnit, Int32 iValue)
        {
            if (!this.Activated)
                return;

            if (this.InvokeSelf(new ControlChanged(this.Nosepiece_PositionChanged), new object[] { theUnit, iValue }))
                return;

            // iValue is the 1-based objective position, checked against the list before indexing.
            if ( iValue > 0 && iValue <= _theNosepiece.Objectives.Count)
            {
                Objective objective = _theNosepiece.Objectives[iValue - 1 ];
                this.BuildCurrentObjectiveInfo(objective);
                this.ShowInfoText();
            }
        }

        // LAS API
        private void Magchanger_PositionChanged(Unit theUnit, Int32 iValue)
        {
            // Unlike the nosepiece handler, this one also returns when no mag changer is mapped,
            // before any indexing.
            if ( !this.Activated || _theMagChanger == null )
                return;

            if (this.InvokeSelf(new ControlChanged(this.Magchanger_PositionChanged), new object[] { theUnit, iValue }))
                return;

            if ( iValue > 0 && iValue <= _theMagChanger.Items.Count)
            {
                this.BuildCurrentMagChangerInfo(_theMagChanger.Items[iValue - 1]);
                this.ShowInfoText();
            }
        }
        
        // LAS API
        private void Ports_PositionChanged(Unit theUnit, Int32 iValue)
        {
            if ( !this.Activated || _thePorts == null )
                return;

            if (this.InvokeSelf(new ControlChanged(this.Ports_PositionChanged), new object[] { theUnit, iValue }))
                return;

            // iValue is not used; UpdatePortInfo reads all port positions again, since the line
            // depends on both the bottom-port and left-port units.
            this.UpdatePortInfo();
            this.ShowInfoText();
        }

        // LAS API
        private void ILTurret_FilterCubeChanged(Unit theUnit, Int32 iValue)
        {
            if ( !this.Activated)
                return;
            if (this.InvokeSelf(new ControlChanged(this.ILTurret_FilterCubeChanged), new object[] { theUnit, iValue }))
                return;

            // iValue is 1-based and passed as-is, since BuildCurrentFCInfo subtracts 1 itself.
            if ( iValue > 0 && iValue <= _theILTurret.Cubes.Count )
            {
                this.BuildCurrentFCInfo(iValue);
                this.ShowInfoText();
            }
        }

        // LAS API
        private void ILTurret_ConfigurationChanged(Unit theUnit, Int32 iValue)
        {
            // The current position is read again rather than taken from iValue, so the cube name
            // comes from the turret's present cube list.
            if ( !this.Activated)
                return;

            if (this.InvokeSelf(new ControlChanged(this.ILTurret_ConfigurationChanged), new object[] { theUnit, iValue }))
                return;

            // Passes the raw position on to BuildCurrentFCInfo, which checks that the position
            // is within the cube list.
            this.BuildCurrentFCInfo(_theILTurret.Current);
            this.ShowInfoText();
        }

        // HWCom
        private void CondenserTurret_PositionChanged(Unit u, int pos)
        {
          // There is no InvokeSelf check here; ShowInfoText makes its own check before it writes
          // the label. pos goes straight to the filter lookup as its key.
          if ( !this.Activated)
            return;

          this.BuildCondensorFilterInfo ( pos );
          this.ShowInfoText();
        }
            
        // HWCom
        private void TLPolarizer_PositionChanged(Unit u, int pos)
        {
          // pos 1 shows the polarizer word; any other value clears that part.
          if ( !this.Activated)
            return;

          this.BuildPolarizerInfo ( pos );
          this.ShowInfoText();
        }


        // HWCom / GUI 3.0: changes due to new non EFTY THouse
        private void THouse_PositionChanged(Unit u, int pos)
        {
           if ( !this.Activated)
            return;
 
           // Any position is passed on, so one outside 0 and 1 shows the unknown name during IL
           // methods.
           this.BuildCurrentTHousePosInfo ( pos );
           this.ShowInfoText();

        }
        #endregion  Private Methods


    }
}

/*
 * Shows and drives one touch-screen page of a microscope controller: the objective nosepiece
 * buttons, the tube or port state toolbar, the magnification changer toolbar and a total
 * magnification readout. BuildGUILayout must run first, because it loads the icon lists, maps the
 * hardware units from Global.theHAL, trims the objective buttons and builds the toolbars; with no
 * microscope it fills fixed demo content instead. After that, UpdateData polls the units, and
 * subscribed hardware events update the same controls. Clicks write positions back to the units.
 * Three cached magnification factors are shared and multiplied by CalcTM, and several lists must
 * stay aligned index by index with the toolbar buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using VelmeTro.Embedded;
using VelmeTro.Embedded.Hal;
using static VelmeTro.Embedded.HardwareModel;
using VelmeTro.QVGACompactGUI;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.WinCE.Interfaces.GUI;
using VelmeTro.WinCE.QVGACompactGUI;

namespace JALTETOR.GUI.GalriNia
{
    public class TabPage3Form : LASSubControlClass, ITabPageForm
    {
        #region Member_Variables

        /// <summary>
        /// Objective buttons in nosepiece order, so list index equals nosepiece position minus one.
        /// BuildObjectiveButtons removes the buttons above the nosepiece maximum, so afterwards
        /// Count equals the number of positions and every index-based lookup relies on that match.
        /// </summary>
        private readonly List<BRAVOZATinyButton> _allObjectiveButtons = new List<BRAVOZATinyButton>();
        private readonly IMainForm _theMainForm;

        /// <summary>
        /// Display names of the ports, in the same order as _sPorts, because GetPorts appends to
        /// both lists together. _iTMPortIndex selects one entry for the total magnification label.
        /// </summary>
        private readonly ArrayList _alTMDisplayTexts = new ArrayList();

        /// <summary>
        /// Index into _allObjectiveButtons of the button blinking while it waits for a second
        /// click, or -1 when none blinks.
        /// </summary>
        private int _iBlinkButtonIndex = -1;

        double portMag = 1;

        private int _iDMIPortIndex = 1;

        /// <summary>
        /// Set to 21 in BuildGUILayout, the number of normal tube icons. The selected icons follow
        /// at this offset and the "_d" icons at twice it, so the value must change whenever an icon
        /// is added to or removed from a block.
        /// </summary>
        private int _iMaxStandardPortstateIcons = -1;

        /// <summary>
        /// Highest leading port number found in any Visual port state string.
        /// GetNoOfValidPortstates only ever raises it.
        /// </summary>
        private int _iMaxUsedPortNo = -1;

        /// <summary>
        /// Number of ports the rotate button cycles through. While it is zero or less, UpdateTM
        /// returns without touching the labels.
        /// </summary>
        private int _iTMDisplayTextsMax;

        /// <summary>
        /// Index into _sPorts and _alTMDisplayTexts of the port whose total magnification is shown.
        /// It starts at 0 and wraps back to 0 after the last port.
        /// </summary>
        private int _iTMPortIndex;

        /// <summary>
        /// Counts the port units written by the last SetPortState call. ShowPortstate skips one
        /// refresh when the count is 2 and resets it to 0.
        /// </summary>
        private int _iUnitIndex;

        /// <summary>
        /// Hardware references filled by InternalMapMicroscopeComponents; each stays null when the
        /// stand lacks that unit.
        /// </summary>
        private EHALMicroscope _theMicroscope;

        private Nosepiece _theNosepiece;

        private ContrastingMethods _theCM; 
        
        /// <summary>
        /// The changer the magnification toolbar shows and sets. It prefers the tube changer over
        /// the port changer, and lblMagChanger_Click toggles between them.
        /// </summary>
        private Magchanger _activeMagChanger = null;

        private Magchanger _theMagChanger;

        private PortMagchanger _thePortMagChanger;

        private MicroscopePorts _thePorts;

        /// <summary>
        /// True while an objective button blinks after a turret immersion or dry change was
        /// requested, until the next click or nosepiece move.
        /// </summary>
        private bool _bBlinking;
        /// <summary>
        /// Magnification of the objective in place. ReadObjectiveMag sets it, CalcTM multiplies it,
        /// and the demo path sets it to 100.
        /// </summary>
        private double _dObjMag = 1.0; // current objective magnification
        /// <summary>
        /// Factor of the tube magnification changer at its current position. It is reset to 1.0
        /// whenever the position cannot be read or mapped.
        /// </summary>
        private double _dMagChgMag = 1.0;
        /// <summary>
        /// Factor of the port magnification changer. Like the tube factor, it is reset to 1.0
        /// before each read.
        /// </summary>
        private double _dPortMgChgMag = 1.0;
        /// <summary>
        /// Set in BuildPortStateToolbarDMI when a TopPort exists and never cleared here. It picks
        /// the top-port icons and the two-name "P" labels in BuildTubeLabel.
        /// </summary>
        private bool _validTopPort;
        /// <summary>
        /// Set by BuildObjectiveButtons when any objective is immersion or combi. BuildImmDryButton
        /// reads it, so the objective buttons must be built first.
        /// </summary>
        private bool _bIsImmObjectiveAvailable;
        private bool _ShowTMDMI_first = true;

        private BRAVOZALabel lblMagChanger;
        private IContainer components;
        private Label label1;
        private BRAVOZATinyButton Objective1Button;
        private BRAVOZATinyButton Objective2Button;
        private BRAVOZATinyButton Objective3Button;
        private BRAVOZATinyButton Objective4Button;
        private BRAVOZATinyButton Objective5Button;
        private BRAVOZATinyButton Objective6Button;
        private BRAVOZATinyButton Objective7Button;
        private Label labelTMPortDisplayText;
        private BRAVOZAHorizontalToolbar MagChangerToolbar;
        private BRAVOZAHorizontalToolbar TubeToolbar;
        private Label labelTMPortDisplayMag;
        private Panel panel1;
        private Panel panel2;
        private Label lblPort;
        private Panel panel3;
        private BRAVOZAPanel panel4;
        private BRAVOZAMiniButton bravozaMiniButtonRotatePortInfo;
        private Label label2;
        /// <summary>
        /// One display text per tube toolbar button, appended in button order. ShowPortstate shows
        /// the entry at the selected button index, so appends must stay in step with button
        /// creation.
        /// </summary>
        private List<string> _listPortstateInfo;
        private BRAVOZAMiniButton MiniButtonImmDry = null;
        /// <summary>
        /// Side-port state strings copied by ReadSidePortProperties, parallel to
        /// _sSidePortPositions.
        /// </summary>
        private List<string> _sSidePortProperties;
        /// <summary>
        /// Port keys such as "TubePort" or "DOC-TOP", compared by the switch statements in the
        /// magnification helpers. GetPorts fills it.
        /// </summary>
        private List<string> _sPorts;
        /// <summary>
        /// Hardware position for each entry of _sSidePortProperties, stored as the toolbar item
        /// Position.
        /// </summary>
        private List<Int32> _sSidePortPositions;
        private FixList<double> _allmag;

        //localized strings
        private string _sTextChanging = "";
        private string _sTextImmersion = "";
        private string _sTextDry = "";
        private string _sLabelImmDry = "";
        private string _sLabelTube = "";
        private string _sLabelMagChanger = "";
        private string _sLabelPortState_1 = "";
        private string _sLabelPortState_2 = "";
        private string _sLabelPortState_3 = "";
        private string _sLabelPortState_4 = "";
        private string _sLabelDokuState_1 = "";
        private string _sLabelDokuState_2 = "";
        private string _sLabelDokuState_3 = "";
        private string _sLabelDokuState_4 = "";
        private string _sLabelTM = "";
        private string _sTextEyepieces = "";
        private string _sTextCamera = "";
        private string _sTextBottomPort = "";
        private string _sTextLeftPort = "";
        private string _sTextRightPort = "";
        private string _sTextDokuPort = "";
        private string _sTextTopPort = "";
        #endregion

        /// <summary>
        /// Creates the controls and, for the old style, moves them. Hardware mapping and toolbar
        /// content wait for BuildGUILayout.
        /// </summary>
        public TabPage3Form(IMainForm mainForm)
        {
            // Must come first, because the old-style block below changes controls that only exist
            // after this call.
            InitializeComponent();

            // The old style overrides the designer positions, sizes and colors with its own
            // layout. The new style keeps the values set in InitializeComponent.
            if (!CurrentStyleAssemblyName.IsNewStyle)
            {
                //Size
                this.panel4.Size = new Size(516, 82);
                //Location
                this.panel4.Location = new Point(12, 10);
                //Color
                bravozaMiniButtonRotatePortInfo.BackColor = CurrentStyleAssemblyName.PanelBackColor;
                //Location
                bravozaMiniButtonRotatePortInfo.Location = new Point(11, 5);


                //Size
                panel1.Size = new Size(516,2);
                //Location
                panel1.Location = new Point(12, 104);
                //Color
                panel1.BackColor = CurrentStyleAssemblyName.LineBackColor;

                //Size
                panel2.Size = new Size(516, 2);
                //Location
                panel2.Location = new Point(12,282);
                //Color
                panel2.BackColor = CurrentStyleAssemblyName.LineBackColor;

                //Size
                panel3.Size = new Size(516, 2);
                //Location
                panel3.Location = new Point(12, 396);
                //Color
                panel3.BackColor = CurrentStyleAssemblyName.LineBackColor;
                
                //Color
                label2.BackColor = CurrentStyleAssemblyName.PanelBackColor;

                //Color
                labelTMPortDisplayText.BackColor = CurrentStyleAssemblyName.PanelBackColor;

                 //Color
                labelTMPortDisplayMag.BackColor = CurrentStyleAssemblyName.PanelBackColor;

                //Location
                label1.Location = new Point(22, 116);

                //Location
                lblPort.Location = new Point(21, 293);

                //---------------------------Tray Obejctives--------------------------//

                //Location
                Objective1Button.Location = new Point(15, 157);

                //Location
                Objective2Button.Location = new Point(145, 157);

                //Location
                Objective3Button.Location = new Point(275, 157);

                //Location
                Objective4Button.Location = new Point(405, 157);

                //Location
                Objective5Button.Location = new Point(15, 219);

                //Location
                Objective6Button.Location = new Point(145, 219);

                //Location
                Objective7Button.Location = new Point(275, 219);

                //---------------------------Tube--------------------------//

                //Size
                TubeToolbar.Size = new Size(520, 70);

                //Location
                TubeToolbar.Location = new Point(15, 319);

                //---------------------------Magin Changer--------------------------//

                //Size
                MagChangerToolbar.Size = new Size(229, 70);

                //Location
                MagChangerToolbar.Location = new Point(301, 403);

                //---------------------------bravozaLabelImmDry--------------------------//

                //Location
                MiniButtonImmDry.Location = new Point(15, 403);


                //Size
                labelTMPortDisplayText.Size = new Size(285, 28);

                //Size
                label2.Size = new Size(285, 28);

                //Location
                labelTMPortDisplayMag.Location = new Point(378, 43);

            }

            // Kept only so the demo build can check it before assigning the objective image lists.
            _theMainForm = mainForm;
        }

        //**********************************************************************
        //* Method      InitLayout
        //*
        //* Purpose     Build GUI via code
        //*
        //* Parameters  none
        //* Returns     none
        //**********************************************************************
        public override void BuildGUILayout()
        {
            // Counter that numbers the objective buttons from 1 up in the loop below.
            int iPortIndx = 0;
            string sImageName;

            // All icons are read as embedded resources from the assembly that defines
            // BRAVOZA2TextLinesButton, each name prefixed with the current style assembly name.
            Assembly _executingAssembly = typeof (BRAVOZA2TextLinesButton).Module.Assembly;


            // The order of adding fixes the mapping from list index to nosepiece position, so
            // Objective1Button must stay first.
            _allObjectiveButtons.Add(Objective1Button);
            _allObjectiveButtons.Add(Objective2Button);
            _allObjectiveButtons.Add(Objective3Button);
            _allObjectiveButtons.Add(Objective4Button);
            _allObjectiveButtons.Add(Objective5Button);
            _allObjectiveButtons.Add(Objective6Button);
            _allObjectiveButtons.Add(Objective7Button);

            // label result index with the button index
            foreach (BRAVOZATinyButton objButton in _allObjectiveButtons)
            {
                // Tag holds the 1-based nosepiece position, which ObjectiveButton_Click casts back
                // to int. The number written to Text is a placeholder that the objective
                // magnification overwrites later.
                ++iPortIndx;
                objButton.Tag = iPortIndx;
                objButton.Text = iPortIndx.ToString();
            }

            // list with info about the assigned port
            _listPortstateInfo = new List<string>();

            // port-state image list
            TubeToolbar.ToolbarImageList = new ImageList();
            // Every tube icon uses the square icon size of the current style.
            TubeToolbar.ToolbarImageList.ImageSize = new Size(CurrentStyleAssemblyName.IconSize, CurrentStyleAssemblyName.IconSize);

            #region "Immersion <-> Dry image list"

            // immersion <-> dry image list
            MiniButtonImmDry.ImageList = new ImageList();
            MiniButtonImmDry.ImageList.ImageSize = new Size(CurrentStyleAssemblyName.IconSize, CurrentStyleAssemblyName.IconSize);

            // Image 0 is the normal immersion/dry icon and image 1 the selected one, matching
            // ImageIndex and ImageIndexSelected set below.
            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".ImmDryChange.png";
            var bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            MiniButtonImmDry.ImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".ImmDryChange_Selected.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            MiniButtonImmDry.ImageList.Images.Add(bmp);

            MiniButtonImmDry.ImageIndex = 0;
            MiniButtonImmDry.ImageIndexSelected = 1;


            #endregion

            #region "Set Port image list; Port 1 Standard"
            /* NORMAL ICONS */
            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".eyeonly.png";    // 0
            // The order of these Add calls defines the indexes that BuildTubeToolbarIcon and the
            // DEMO code use. Normal icons take 0 to 20, for example 0 eyeonly, 3 Camera_Down_BG,
            // 12 the second Camera_Up_Eye_BG and 20 X_Prism.
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".eye_cam.png"; // 1
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".camonly.png";    // 2
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Down_BG.png"; // 3
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Left_BG.png"; //4
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Right_BG.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Behind_Eye_BG.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Left_Down_BG.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Right_Down_BG.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Up_Eye_BG.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Up_Left_Eye_BG.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Up_Right_Eye_BG.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Up_Eye_BG.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Behind_Eye_BG.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Left_Eye_Up_BG.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Right_Eye_Up_BG.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Tube_Camera_Back_BG.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Tube_Camera_Back_Eye_BG.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Tube_Camera_Up_BG.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Tube_Camera_Up_Eye_BG.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".X_Prism.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            // Example of the three blocks: tube icon 5 is drawn at 5 when encoded, at 5 + 21 = 26
            // when selected, and at 5 + 42 = 47 when no port unit is encoded.
            _iMaxStandardPortstateIcons = 21;  // count of all above definitions

            /* SELECTED ICONS */
            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".eyeonly_selected.png"; // 21
            // The selected block starts at 21 and must keep exactly the order of the normal block
            // above.
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".eye_cam_selected.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".camonly_selected.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Down_BG_a.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Left_BG_a.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Right_BG_a.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Behind_Eye_BG_a.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Left_Down_BG_a.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Right_Down_BG_a.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Up_Eye_BG_a.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Up_Left_Eye_BG_a.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Up_Right_Eye_BG_a.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Up_Eye_BG_a.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Behind_Eye_BG_a.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Left_Eye_Up_BG_a.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Right_Eye_Up_BG_a.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Tube_Camera_Back_BG_a.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Tube_Camera_Back_Eye_BG_a.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Tube_Camera_Up_BG_a.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Tube_Camera_Up_Eye_BG_a.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".X_Prism_a.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            #endregion

            #region "New Icons"
            /*NEW ICONS*/
            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Tube_Eye_BG_d_new.png";
            // The third block starts at 42 in the same order. BuildTubeToolbarIcon uses it when
            // none of the port units is encoded.
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Tube_Both_BG_d_new.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Tube_Camera_BG_d_new.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Down_BG_d.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Left_BG_d.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Right_BG_d.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Behind_Eye_BG_d.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Left_Down_BG_d_new.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Right_Down_BG_d.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Up_Eye_BG_d.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Up_Left_Eye_BG_d.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Up_Right_Eye_BG_d.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Up_Eye_BG_d.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Behind_Eye_BG_d.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Left_Eye_Up_BG_d.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Camera_Right_Eye_Up_BG_d.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Tube_Camera_Back_BG_d_new.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Tube_Camera_Back_Eye_BG_d_new.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Tube_Camera_Up_BG_d_new.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".Tube_Camera_Up_Eye_BG_d_new.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".X_Prism_d.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            TubeToolbar.ToolbarImageList.Images.Add(bmp);

            #endregion

            // Map Microscope Components
            InternalMapMicroscopeComponents();

          
            // load localized strings
            LoadLocalizedStrings();

          
            // set localized string for GUI components
            SetLocalizedStrings();

            // Mapping ran before the string loading, because LoadLocalizedStrings picks the
            // changer label by comparing _activeMagChanger. A null microscope means no HAL
            // microscope exists, and the demo content is built instead.
            if (_theMicroscope != null)
            {
                // Runs before anything that indexes _allObjectiveButtons, because it removes the
                // buttons beyond the nosepiece maximum.
                BuildObjectiveButtons();

                // DMI stands describe their ports with side-port strings such as "R,100". Other
                // stands use Visual port strings such as "1,100;", so each needs its own toolbar
                // builder.
                if (_theMicroscope.Microscope.StandType == StandType.Dmi)
                {
                    BuildPortStateToolbarDMI();
                }
                else
                {
                    BuildPortStateToolbar();
                }

                // Assign port objects
                GetPorts();

                // Reads the current changer position, so it must run after the components are
                // mapped.
                BuildMagchangerToolbar();

                // subscribe for events
                SubscribeEventhandlers();

                // Depends on _bIsImmObjectiveAvailable, which BuildObjectiveButtons set above.
                BuildImmDryButton();
            }
            else
            {
                // Demo content: a fixed 100x objective value, preset button texts and port lists.
                // UpdateData and the rotate button return at once in demo mode.
                _dObjMag = 100.0;
                DEMO_BuildObjectiveButtons();
                DEMO_BuildToolbars();
                DEMO_BuildPortTMTextList();
            }

            #region "Build Rotate Port Info Button"

            // port-state image list
            bravozaMiniButtonRotatePortInfo.ImageList = new ImageList();
            bravozaMiniButtonRotatePortInfo.ImageList.ImageSize = new Size(CurrentStyleAssemblyName.IconSize, CurrentStyleAssemblyName.IconSize);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".MiniButton_RotateIcon.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            bravozaMiniButtonRotatePortInfo.ImageList.Images.Add(bmp);

            sImageName = CurrentStyleAssemblyName.CurrentAssemblyName + ".MiniButton_RotateIcon_selected.png";
            bmp = new Bitmap(_executingAssembly.GetManifestResourceStream(sImageName));
            bravozaMiniButtonRotatePortInfo.ImageList.Images.Add(bmp);

            bravozaMiniButtonRotatePortInfo.ImageIndex = 0;
            bravozaMiniButtonRotatePortInfo.ImageIndexSelected = 1;

            #endregion

            // Taken once here when ports exist.
            if (_thePorts != null)
            {
                _allmag = _thePorts.AllPortMag;
            }
        }

        //**********************************************************************
        //* Method      UpdateData
        //*
        //* Purpose     update the data & view of the tab page
        //*
        //*
        //* Parameters  
        //* Returns     n/a
        //**********************************************************************
        public override void UpdateData()
        {
            // In demo mode no hardware is read, so the preset demo content stays on screen.
            if (Global.DemoMode)
            {
                return;
            }

            // Polls each unit in turn. UpdateMagchangerData already calls UpdateTM, so the total
            // is recomputed twice per cycle.
            UpdateNosepieceStatus();
            UpdatePortState();
            UpdateMagchangerData();
            UpdateTM();
        }

        #region Private methods

        private void InternalMapMicroscopeComponents()
        {
            // Every reference below comes from this one microscope object. If it is null, all of
            // them keep their previous values, which is null when the page is first built.
            _theMicroscope = Global.theHAL.Microscope;

            if (_theMicroscope != null)
            {
                _theNosepiece = _theMicroscope.Nosepiece;

                _theCM = _theMicroscope.Methods;

                _thePorts = _theMicroscope.MicroscopePorts;

                _theMagChanger = _theMicroscope.Magchanger;

                _thePortMagChanger = _theMicroscope.PortMagchanger;

                // The tube changer wins when both exist. With neither, _activeMagChanger is not
                // assigned and stays null.
                if (_theMagChanger != null)
                {
                    _activeMagChanger = _theMagChanger;
                }
                else if (_thePortMagChanger != null)
                {
                    _activeMagChanger = _thePortMagChanger;
                }

            }
        }

        /// <summary>
        /// Subscribes event handlers (most likely from the HAL component).
        /// </summary>
        private void SubscribeEventhandlers()
        {
            // In demo mode only culture changes are followed, because no hardware units are
            // mapped.
            if(Global.DemoMode)
            {
                ResourceManager.Instance.CultureChanged +=Instance_CultureChanged;
                 return;
            }
           

            ResourceManager.Instance.CultureChanged += Instance_CultureChanged;

            if (_theMicroscope != null)
            {
                // nosepiece events
                if (_theNosepiece != null)
                {
                    // Position changes go to OnControlNosepieceChanged and immersion/dry changes
                    // to NosepieceImmDryModeChanged.
                    _theMicroscope.SubscribeNosepieceControlEvent(OnControlNosepieceChanged);
                    _theMicroscope.Nosepiece.SubscribeNosepieceImmDryMode(NosepieceImmDryModeChanged);
                }

                // contrast method
                if (_theCM != null)
                {
                    _theMicroscope.SubscribeMethodsEvent(OnCMChanged);
                }

                if (_thePorts != null)
                {
                    _thePorts.Subscribe(OnPortPosChanged);
                }

               
                // Both changers report to the same handler, which tells them apart by comparing
                // the unit reference. That is why each is subscribed even when it is not the
                // active one.
                if (_activeMagChanger != null)
                {
                    if (_theMagChanger != null)
                    {
                        _theMicroscope.SubscribeMagchangerControlEvent(OnPortMagchangerControlChanged);
                    }
                    if (_thePortMagChanger != null)
                    {
                        _theMicroscope.SubscribePortMagchangerControlEvent(OnPortMagchangerControlChanged);
                    }
                }
            }
        }

        /// <summary>
        /// Localizes the display strings of the controls.
        /// </summary>
        private void SetLocalizedStrings()
        {
            // Copies the already loaded texts onto the three labels, so LoadLocalizedStrings must
            // run first.
            lblPort.Text = _sLabelTube;
            lblMagChanger.Text = _sLabelMagChanger;
            label2.Text = _sLabelTM;
        }

        /// <summary>
        /// Loads the strings from the resource manager.
        /// </summary>
        private void LoadLocalizedStrings()
        {
            _sLabelImmDry = ResourceManager.Instance.GetString("TabPage3_LabelImmDry");
            _sTextChanging = ResourceManager.Instance.GetString("TabPage3_TextChanging");
            _sTextImmersion = ResourceManager.Instance.GetString("TabPage3_TextImmersion");
            _sTextDry = ResourceManager.Instance.GetString("TabPage3_TextDry");

            _sLabelTube = ResourceManager.Instance.GetString("TabPage3_LabelTube");
            // With both changers null the two references are equal, so the tube changer text is
            // chosen.
            if (_activeMagChanger == _theMagChanger)
            {
                _sLabelMagChanger = ResourceManager.Instance.GetString("TabPage3_LabelMagChanger");
            }
            else
            {
                _sLabelMagChanger = ResourceManager.Instance.GetString("TabPage3_LabelPortMagChanger");
            }

            // Labels longer than 14 characters get 13-point text, others 16-point. For example, a
            // 15-character label is drawn at 13 points, which keeps long translations on one line
            // of the label.
            int iFontSize = 0;
            Font _currentFont = lblMagChanger.Font;

            // If the label text is to long for one line, reduce the font size
            if (_sLabelMagChanger.Length > 14)
            {
                iFontSize = 13;
            }
            else
            {
                iFontSize = 16;
            }

            lblMagChanger.Font = new Font(_currentFont.Name, iFontSize, _currentFont.Style);

            _sLabelPortState_1 = ResourceManager.Instance.GetString("TabPage3_LabelPortState1");
            _sLabelPortState_2 = ResourceManager.Instance.GetString("TabPage3_LabelPortState3");
            _sLabelPortState_3 = ResourceManager.Instance.GetString("TabPage3_LabelPortState2");
            _sLabelPortState_4 = ResourceManager.Instance.GetString("TabPage3_LabelPortState4");
            _sLabelDokuState_1 = ResourceManager.Instance.GetString("TabPage3_LabelDokuState1");
            _sLabelDokuState_2 = ResourceManager.Instance.GetString("TabPage3_LabelDokuState2");
            _sLabelDokuState_3 = ResourceManager.Instance.GetString("TabPage3_LabelDokuState3");
            _sLabelDokuState_4 = ResourceManager.Instance.GetString("TabPage3_LabelDokuState4");
            _sLabelTM = ResourceManager.Instance.GetString("TabPage3_LabelTM");
            _sTextEyepieces = ResourceManager.Instance.GetString("General_Eyepieces");
            _sTextCamera = ResourceManager.Instance.GetString("General_Camera");
            // Names for the DMI ports, shown on the total magnification label next to the port
            // magnification.
            _sTextRightPort = ResourceManager.Instance.GetString("TabPage3_LabelDMIPortState3");
            _sTextLeftPort = ResourceManager.Instance.GetString("TabPage3_LabelDMIPortState2");
            _sTextBottomPort = ResourceManager.Instance.GetString("TabPage3_LabelDMIPortState1");
            _sTextDokuPort = ResourceManager.Instance.GetString("TabPage3_LabelDokuPort");
            _sTextTopPort = ResourceManager.Instance.GetString("TabPage3_LabelDMIPortState5");
        }

        #region Update Nosepiece Status MS

        /// <summary>
        /// Updates the nosepiece status.
        /// </summary>
        private void UpdateNosepieceStatus()
        {
            if (_theNosepiece != null)
            {
                // -1 stands for no readable position. Manual nosepieces keep it, so
                // ShowNosepiecePosition changes nothing and ReadObjectiveMag keeps the last
                // magnification.
                int iCurrentPos = -1;
                try
                {
                    if (_theNosepiece.Motorization == MotorizationType.Encoded
                        || _theNosepiece.Motorization == MotorizationType.Motorized)
                    {
                        iCurrentPos = _theNosepiece.Control.Current;
                    }

                    // The order matters only for display. The checked button, the objective
                    // factor, the mode text and the method markers are all refreshed from one
                    // position read.
                    ShowNosepiecePosition(iCurrentPos);
                    ReadObjectiveMag(iCurrentPos);
                    ShowNosepieceMode();

                    // The method markers on the buttons are checked again against the contrast
                    // method that is active now.
                    if (_theCM != null)
                    {
                        Method theMethod = _theCM.Current;
                        ValidateObjectiveCMMarker(theMethod);
                    }
                }
                catch (CommunicationException ce)
                {
                    Global.Log.WriteLine(ce, "catch CommunicationException");
                    return;
                }
            }
        }

        private void ShowNosepieceMode()
        {
            try
            {
                // Any mode other than Dry, including Combi, shows the immersion text.
                if (_theNosepiece.ImmDryMode == ImmDryMode.Dry)
                {
                    label1.Text = _sLabelImmDry + _sTextDry;
                }
                else
                {
                    label1.Text = _sLabelImmDry + _sTextImmersion;
                }
            }
            catch (CommunicationException ce)
            {
                Global.Log.WriteLine(ce, "catch CommunicationException");
                return;
            }
        }

        #endregion

        #region Update MagChanger Status MS

        /// <summary>
        /// Updates the mag changers status.
        /// </summary>
        private void UpdateMagchangerData()
        {
            try
            {
                if (_activeMagChanger != null)
                {
                    // The toolbar selection follows the active changer, but both factors are read
                    // below, because the total uses both whichever one is shown.
                    ShowMagchangerPosition(_activeMagChanger.Current);
                }
                if (_theMagChanger != null)
                {
                    ReadMagChangerMag(_theMagChanger.Current);
                }
                if (_thePortMagChanger != null)
                {
                    ReadPortMagChangerMag(_thePortMagChanger.Current);
                }

                UpdateTM();
            }
            catch (CommunicationException ce)
            {
                Global.Log.WriteLine(ce, "catch CommunicationException");
                return;
            }
        }

        #endregion

        #region Update Port_ State MS

        /// <summary>
        /// Updates the total magnification display.
        /// </summary>
        private void UpdateTM()
        {

            // Returns when no port list exists or the index is negative. The labels then keep
            // their previous text.
            if ((_iTMDisplayTextsMax <= 0) || (_iTMPortIndex <= -1))
            {
                return;
            }

            double dTMMag = 1.0;

            // Reads the positions again from the units instead of trusting the cached factors, so
            // a missed event cannot leave an old value in the product.
            if (_theMagChanger != null)
            {
                ReadMagChangerMag(_theMagChanger.Current);
            }
            if (_thePortMagChanger != null)
            {
                ReadPortMagChangerMag(_thePortMagChanger.Current);
            }
            if (_theNosepiece != null)
            {
                ReadObjectiveMag(_theNosepiece.Current);
            }

            // Product of the three factors. The port selection decides which changer factors
            // apply.
            dTMMag = CalcTM();

            // Guards against an index that is out of range after the port list was rebuilt
            // shorter.
            if ((_iTMPortIndex >= 0) && (_iTMPortIndex < _alTMDisplayTexts.Count))
            {
                labelTMPortDisplayText.Text = _alTMDisplayTexts[_iTMPortIndex].ToString();
            }

            // Two decimals, with any decimal comma replaced by a dot so every culture shows the
            // same form. For example, 63 x 1.25 x 1.0 gives "78.75x".
            labelTMPortDisplayMag.Text = (dTMMag.ToString("f2") + "x").Replace(",", ".");
        }

        /// <summary>
        /// Updates the port state.
        /// </summary>
        private void UpdatePortState()
        {
            if (_thePorts == null)
            {
                return;
            }

            // The state is shown only when at least one Visual, SidePort or BottomPort unit is
            // encoded or motorized. With manual units only, the label and selection are left as
            // they are.
            bool bShowPortState = false;

            if (_thePorts.Ports.ContainsKey(PortType.Visual))
            {
                if (_thePorts.Ports[PortType.Visual].Parent.Motorization == MotorizationType.Encoded
                    || _thePorts.Ports[PortType.Visual].Parent.Motorization == MotorizationType.Motorized)
                {
                    bShowPortState = true;
                }
            }
            if (_thePorts.Ports.ContainsKey(PortType.SidePort)) 
            {
                if (_thePorts.Ports[PortType.SidePort].Parent.Motorization == MotorizationType.Encoded
                    || _thePorts.Ports[PortType.SidePort].Parent.Motorization == MotorizationType.Motorized)
                {
                    bShowPortState = true;
                }
            }
            if (_thePorts.Ports.ContainsKey(PortType.BottomPort))
            {
                if (_thePorts.Ports[PortType.BottomPort].Parent.Motorization == MotorizationType.Encoded
                    || _thePorts.Ports[PortType.BottomPort].Parent.Motorization == MotorizationType.Motorized)
                {
                    bShowPortState = true;
                }
            }
            if (bShowPortState)
            {
                ShowPortstate();
            }
        }

        #endregion

        #region Helper functions

        private double CalcTM()
        {
            // For example, a 40x objective with a 1.6 changer on a port whose factor is 1.0 gives
            // 40 x 1.6 x 1.0 = 64.
            double tm = 1.0; //Total Magnification
            tm *= _dObjMag;
            tm *= getMagChangerMagnification();
            tm *= getPortMagChangerMagnification();

            return tm;
        }

        private double getMagChangerMagnification()
        {
            double mgMag = 1.0; // Magnification of the Manually Magchanger
            //If we have a Tube Magnification Changer we want to consider his mag only at the tube port.
            //If we have a Side Port Changer we want also consider his mag only if we look throught these port.
            if (_activeMagChanger != null && _activeMagChanger.Name.Contains("TUBE-MAGCHANGER"))
            {
                if (_iTMPortIndex > -1)
                {
                    // _iTMPortIndex must be inside _sPorts here. GetPorts and the rotate button
                    // keep it below _iTMDisplayTextsMax, which is the count of _sPorts.
                    switch (_sPorts[_iTMPortIndex])
                    {
                        case "TubePort":
                            mgMag *= _dMagChgMag;

                            break;

                        case "TopPort":
                            mgMag *= _dMagChgMag;
                            break;
                        default:
                            mgMag = 1.0;
                            break;
                    }
                }
            }
            else
            {
                mgMag *= _dMagChgMag;
            }

            return mgMag;
        }

        private double getPortMagChangerMagnification()
        {
            // Starts at 1.0, so a port with no matching key adds no factor. Only DOC-TOP and
            // TopPort also multiply in the port changer factor.
            double dPortMagChgMag = 1.0;
             // der Zwischenmagnifikation des Portmagnifiers
            bool bConsiderPortMagChgMag = false;
             // Wenn unser Modul ein Tube Port Módul ist, dann brauchen wir das nicht zu berücksichtigen
            try
            {
                if (_iTMPortIndex > -1)
                {
                    // The keys are the ones GetPorts adds, so a renamed key must change in both
                    // places. For example, TopPort with port magnification 1.0 and port changer
                    // factor 1.5 gives 1.5.
                    switch (_sPorts[_iTMPortIndex])
                    {
                        case "TubePort":
                            if (_thePorts.Ports.ContainsKey(PortType.Visual))
                            {
                                dPortMagChgMag = _thePorts.Ports[PortType.Visual].PortMagnification;
                            }
                            break;

                        case "DOC-TOP":
                            if (_thePorts.Ports.ContainsKey(PortType.DocTop))
                            {
                                dPortMagChgMag = _thePorts.Ports[PortType.DocTop].PortMagnification;
                            }
                            bConsiderPortMagChgMag = true;
                            break;

                        case "BottomPort":
                            if (_thePorts.Ports.ContainsKey(PortType.BottomPort))
                            {
                                dPortMagChgMag = _thePorts.Ports[PortType.BottomPort].PortMagnification;
                            }
                            break;

                        case "RightPort":
                            if (_thePorts.Ports.ContainsKey(PortType.RightPort))
                            {
                                dPortMagChgMag = _thePorts.Ports[PortType.RightPort].PortMagnification;
                            }
                            break;

                        case "LeftPort":
                            if (_thePorts.Ports.ContainsKey(PortType.LeftPort))
                            {
                                dPortMagChgMag = _thePorts.Ports[PortType.LeftPort].PortMagnification;
                            }
                            break;
                        case "DOC-REAR":
                            if (_thePorts.Ports.ContainsKey(PortType.DocRear))
                            {
                                dPortMagChgMag = _thePorts.Ports[PortType.DocRear].PortMagnification;
                            }
                            break;

                        case "TopPort":
                            if (_thePorts.Ports.ContainsKey(PortType.TopPort))
                            {
                                dPortMagChgMag = _thePorts.Ports[PortType.TopPort].PortMagnification;
                            }
                            bConsiderPortMagChgMag = true;
                            break;
                    } // switch

                    if (bConsiderPortMagChgMag && _thePortMagChanger != null)
                    {
                        dPortMagChgMag *= _dPortMgChgMag;
                    }
                } // iTMPortIndex

            }
            catch (Exception ce)
            {
                Global.Log.WriteLine(ce, "catch CommunicationException");
                return 1.0;
            }

            return dPortMagChgMag;
        }


        private void ReadMagChangerMag(int iPosition)
        {
            // Reset first, so every early return below leaves a neutral factor instead of the
            // value from the previous position.
            _dMagChgMag = 1.0;

            if (_theMagChanger == null)
            {
                return;
            }

            if ((iPosition < _theMagChanger.Min) || (iPosition > _theMagChanger.Max))
            {
                return;
            }

            // Positions count from Min. For example, Min 1 and position 3 give item index 2.
            int iIndex = iPosition - _theMagChanger.Min;

            if ((iIndex < 0) || (iIndex >= _theMagChanger.Items.Count))
            {
                return;
            }

            try
            {
                _dMagChgMag = _theMagChanger.Items[iIndex].Magnification.ToDouble();
            }
            catch (CommunicationException ce)
            {
                Global.Log.WriteLine(ce, "catch CommunicationException");
            }
        }

        private void ReadPortMagChangerMag(int iPosition)
        {
            // Same mapping as ReadMagChangerMag, applied to the port changer. It resets to 1.0 on
            // any position outside the range.
            _dPortMgChgMag = 1.0;

            if (_thePortMagChanger == null)
            {
                return;
            }

            if ((iPosition < _thePortMagChanger.Min) || (iPosition > _thePortMagChanger.Max))
            {
                return;
            }

            int iIndex = iPosition - _thePortMagChanger.Min;

            if ((iIndex < 0) || (iIndex >= _thePortMagChanger.Items.Count))
            {
                return;
            }

            try
            {
                _dPortMgChgMag = _thePortMagChanger.Items[iIndex].Magnification.ToDouble();
            }
            catch (CommunicationException ce)
            {
                Global.Log.WriteLine(ce, "catch CommunicationException");
            }
        }

        private void ReadObjectiveMag(int iObjPosition)
        {
            try
            {
                if (_theNosepiece != null)
                {
                    // Nosepiece positions are 1-based, so position 3 reads Objectives[2]. Zero or
                    // negative positions leave _dObjMag unchanged rather than resetting it.
                    if (iObjPosition > 0)
                    {
                        int iIndex = iObjPosition - 1;

                        _dObjMag = _theNosepiece.Objectives[iIndex].Magnification.ToDouble();
                    }
                }
            }
            catch (CommunicationException ce)
            {
                Global.Log.WriteLine(ce, "catch CommunicationException");
                // After a communication failure the objective factor becomes neutral.
                _dObjMag = 1.0;
            }
        }

        /// <summary>
        /// Shows the nosepiece position.
        /// </summary>
        /// <param name="iCurrentPos">The current POS.</param>
        private void ShowNosepiecePosition(int iCurrentPos)
        {
            try
            {
                // Acts only for positions from 1 up to the nosepiece maximum that also have a
                // button. For example, position 3 checks Objective3Button.
                if (iCurrentPos > 0)
                {
                    if (iCurrentPos <= _theNosepiece.Control.Max)
                    {
                        int iIndex = iCurrentPos - 1;
                        if (iIndex > -1 && iIndex < _allObjectiveButtons.Count)
                        {
                            // If the button is already checked nothing is repainted, so the
                            // periodic poll does not flicker.
                            if (_allObjectiveButtons[iIndex].Checked == false)
                            {
                                UncheckAllObjectiveButtons();

                                _allObjectiveButtons[iIndex].Checked = true;
                            }
                        }
                    }
                }
            }
            catch (CommunicationException ce)
            {
                Global.Log.WriteLine(ce, "catch CommunicationException");
                return;
            }
        }

        /// <summary>
        /// Builds the objective buttons.
        /// </summary>
        private void BuildObjectiveButtons()
        {
            BRAVOZATinyButton _currentTinyButton = null;
            // UNDEF is used when no contrast method unit exists. The marker step below is then
            // skipped anyway, because it checks _theCM.
            Method cCurrentMethod = Method.UNDEF;

            try
            {
                if (_theCM != null)
                {
                    cCurrentMethod = _theCM.Current;
                }

                if (_theNosepiece != null)
                {
                    // number of nosepiece positions
                    int iMaxCount = _theNosepiece.Control.Max;

                    // Works only when there are no more positions than the seven buttons;
                    // otherwise the buttons keep their defaults.
                    if (iMaxCount <= _allObjectiveButtons.Count)
                    {
                        // Counts down so that RemoveAt does not shift the buttons still to be
                        // visited. For example, with Max 5, buttons 7 and 6 are hidden and
                        // removed, and 5 through 1 are filled.
                        for (int iPos = _allObjectiveButtons.Count; iPos > 0; iPos--)
                        {
                            _currentTinyButton = _allObjectiveButtons[iPos - 1];
                            //immobjectives
                            _currentTinyButton.ImageList = Library.ObjPropertiesImageList;
                            if (iPos > iMaxCount)
                            {
                                _currentTinyButton.Visible = false;
                                _allObjectiveButtons.RemoveAt(iPos - 1);
                            }
                            else
                            {
                                _currentTinyButton.Visible = true;
                                // The button caption is the objective magnification text read from
                                // the nosepiece.
                                _currentTinyButton.Text = _theNosepiece.Objectives[iPos - 1].Magnification.ToString();

                                // An empty, blank or "-" magnification marks an empty position,
                                // which gets a disabled button. Only Encoded nosepieces enable
                                // buttons; Motorized ones stay disabled here.
                                if (_currentTinyButton.Text != "" && _currentTinyButton.Text != " " && _currentTinyButton.Text != "-")
                                {
                                    if (_theNosepiece.Motorization == MotorizationType.Encoded)
                                    {
                                        _currentTinyButton.Enabled = true;
                                    }
                                    else
                                    {
                                        _currentTinyButton.Enabled = false;
                                    }
                                }
                                else
                                {
                                    _currentTinyButton.Enabled = false;
                                }

                                if (_currentTinyButton.Text != "" && _currentTinyButton.Text != " " && _currentTinyButton.Text != "-")
                                {
                                    // The left marker comes from the objective property image
                                    // list: combi uses 2, or 5 when disabled, and immersion uses
                                    // 1, or 4 when disabled. Dry objectives keep the default.
                                    if (_theNosepiece.Objectives[iPos - 1].ImmDryMode.Combi)
                                    {
                                        if (_currentTinyButton.Enabled)
                                        {   // Immersion-Combi
                                            _currentTinyButton.iLeftImageIndex = 2;
                                        }
                                        else
                                        {   // Immersion-Combi disabled
                                            _currentTinyButton.iLeftImageIndex = 5;
                                        }
                                        _bIsImmObjectiveAvailable = true;
                                    }
                                    else
                                    {
                                        if (_theNosepiece.Objectives[iPos - 1].ImmDryMode.Imm)
                                        {
                                            if (_currentTinyButton.Enabled)
                                            {   // Immersion
                                                _currentTinyButton.iLeftImageIndex = 1;
                                            }

                                            else
                                            {   // Immersion disabled
                                                _currentTinyButton.iLeftImageIndex = 4;
                                            }

                                            _bIsImmObjectiveAvailable = true;
                                        }
                                    }
                                }

                                if (_theCM != null)
                                {
                                    // Right marker 0 means the objective lists the current
                                    // contrast method; -1 hides the marker.
                                    if ((_theNosepiece.Objectives[iPos - 1].Methods.Find(cCurrentMethod) != null)
                                        )
                                    {
                                        _currentTinyButton.iRightImageIndex = 0;
                                    }
                                    else
                                    {
                                        _currentTinyButton.iRightImageIndex = -1;
                                    }
                                } // if theCM
                            }
                        } // for iPos
                    }
                }
            }
            catch (CommunicationException ce)
            {
                Global.Log.WriteLine(ce, "catch CommunicationException");
            }
        }

        /// <summary>
        /// Builds the port state toolbar.
        /// </summary>
        private void BuildPortStateToolbar()
        {
            int iPortState = 0;
            int iMaxPortstate = 0;
            string sPortstate = "";

            try
            {
                // Without a Visual port there is nothing to show, so a fixed text replaces the
                // label and the toolbar is hidden.
                if (_thePorts == null || !_thePorts.Ports.ContainsKey(PortType.Visual))
                {
                    lblPort.Text = "Tube: not configured";
                    TubeToolbar.Visible = false;
                }
                else
                {
                    // A return of -1 after a communication error or 0 states both take the hidden,
                    // disabled branch.
                    iMaxPortstate = GetNoOfValidPortstates();
                    if (iMaxPortstate < 1)
                    {
                        TubeToolbar.Visible = false;
                        TubeToolbar.NoOfButtons = 2;
                        TubeToolbar.SelectedButtonIndex = -1;
                        TubeToolbar.Enabled = false;
                    }
                    else
                    {
                        TubeToolbar.Enabled = true;

                        TubeToolbar.NoOfButtons = iMaxPortstate;

                        // Build toolbar
                        for (iPortState = 0; iPortState < iMaxPortstate; iPortState++)
                        {
                            int iPosition = iPortState + 1;
                            string sIndex = iPortState.ToString();

                            // Build Icons
                            sPortstate = _thePorts.Ports[PortType.Visual].Parent.PortProperties[iPortState];

                            switch (sPortstate)
                            {
                                // For example, "1,100;" gets image 0, Position set to the 1-based
                                // state number and Position2 set to 1.
                                case "1,100;":
                                    BuildTubeToolbarIcon(iPortState, 0, iPosition, 1);
                                    _listPortstateInfo.Add(_sLabelPortState_1);
                                    break;

                                case "1,50;2,50;":
                                // With a rear documentation port present, the shared state uses
                                // image 19 instead of 1.
                                case "1,100;2,100;":
                                    // there was no port at 3,
                                    if (!_thePorts.Ports.ContainsKey(PortType.DocRear))
                                    {
                                        BuildTubeToolbarIcon(iPortState, 1, iPosition, 1);
                                    }
                                    else
                                    {
                                        BuildTubeToolbarIcon(iPortState, 19, iPosition, 1);
                                    }
                                    _listPortstateInfo.Add(_sLabelPortState_2);
                                    break;

                                case "2,100;":
                                    if (_thePorts.Ports.ContainsKey(PortType.DocRear))
                                    {
                                        BuildTubeToolbarIcon(iPortState, 18, iPosition, 1);
                                    }
                                    else
                                    {
                                        BuildTubeToolbarIcon(iPortState, 2, iPosition, 1);
                                    }
                                    _listPortstateInfo.Add(_sLabelPortState_3);
                                    break;

                                case "3,100;":
                                    // Fixed Position 3 and Position2 2 make this button match when
                                    // ShowSelectedButton compares the Visual and DocRear
                                    // positions.
                                    BuildTubeToolbarIcon(iPortState, 16, 3, 2);
                                    _listPortstateInfo.Add(_sLabelDokuState_1);
                                    break;

                                case "1,50;3,50;":
                                    BuildTubeToolbarIcon(iPortState, 17, 2, 2);
                                    _listPortstateInfo.Add(_sLabelDokuState_2);
                                    break;

                                case "2,50;3,50;":
                                    BuildTubeToolbarIcon(iPortState, 7, iPosition, 1);
                                    _listPortstateInfo.Add(_sLabelDokuState_3);
                                    break;

                                case "1,50;2,25;3,25;":
                                    BuildTubeToolbarIcon(iPortState, 10, iPosition, 1);
                                    _listPortstateInfo.Add(_sLabelDokuState_4);
                                    break;

                                default:
                                    TubeToolbar.Items[iPortState].Text = sIndex;
                                    break;
                            }
                        } // for icounter

                        // Encoded stands with a rear documentation port get the extra buttons that
                        // AddDokuPortIcons appends after these.
                        if (_thePorts.Ports.ContainsKey(PortType.DocRear))
                        {
                            if (_thePorts.Ports[PortType.Visual].Parent.Motorization == MotorizationType.Encoded)
                            {
                                AddDokuPortIcons();
                            }
                        }

                        // A motorized Visual unit only displays its state. A unit of both kinds
                        // can be set from the toolbar only when the DocRear unit is encoded, and
                        // otherwise the selection is cleared.
                        if (_thePorts.Ports[PortType.Visual].Parent.Motorization == MotorizationType.Motorized)
                        {
                            TubeToolbar.Enabled = false;
                        }
                        else if (_thePorts.Ports[PortType.Visual].Parent.Motorization == MotorizationType.BothKinds)
                        {
                            if (_thePorts.Ports.ContainsKey(PortType.DocRear))
                            {
                                if (_thePorts.Ports[PortType.DocRear].Parent.Motorization == MotorizationType.Encoded)
                                {
                                    TubeToolbar.Enabled = true;
                                }
                                else
                                {
                                    TubeToolbar.Enabled = false;
                                    TubeToolbar.SelectedButtonIndex = -1;
                                }
                            }
                            else
                            {
                                TubeToolbar.Enabled = false;
                                TubeToolbar.SelectedButtonIndex = -1;
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                Global.Log.WriteLine(ex, "catch Exception");
                return;
            }
        }

        /// <summary>
        /// Update the toolbar for sidePorts
        /// </summary>
        private void BuildPortStateToolbarDMI()
        {
            // iCount walks the side-port states and iPortIndex walks the toolbar buttons. The two
            // drift apart because some states get two buttons and some get none.
            int iCount = 0;
            int iPortIndex = 0;
            int iSidePorts = 0;    // number of Ls,Ps,Rs
            int iMaxPortstate = 0; // number of side port states
            int iNoOfButtons = 0;  // total number of portState buttons
            // Position2 values: 1 marks a side or eyepiece button and 2 a bottom-port button.
            // BuildTubeLabel uses them to choose the port names.
            const int sideButton = 1;
            const int bottomPort = 2;
            bool bBottomPortExists = false;
            bool bHasSideportAndBottomport = false;

            if (_thePorts == null)
            {
                lblPort.Text = "Tube - not configured";
                TubeToolbar.Visible = false;
                return;
            }

            // Only an encoded side port can be set from the toolbar.
            if (_thePorts.Ports.ContainsKey(PortType.SidePort) && _thePorts.Ports[PortType.SidePort].Parent.Motorization != MotorizationType.Encoded)
            {
                TubeToolbar.Enabled = false;
            }

            // Clear the port state display text before we rebuild the icons
            _listPortstateInfo.Clear();

            // Builds fresh lists of state strings and positions. Both stay empty when no side port
            // exists.
            ReadSidePortProperties();

            iMaxPortstate = _sSidePortProperties.Count;

            // Counts the states that include a "P" share, since these are the ones that gain or
            // lose a button.
            for (iCount = 0; iCount < iMaxPortstate; iCount++)
            {
                if (_sSidePortProperties[iCount].IndexOf('P') >= 0) ++iSidePorts;
            }

            // bBottomPortExists comes from the Visual port and bHasSideportAndBottomport from
            // BottomPort, so each flag follows the unit it is read from.
            if (_thePorts.Ports.ContainsKey(PortType.Visual)) bBottomPortExists = true;
            if (_thePorts.Ports.ContainsKey(PortType.BottomPort)) bHasSideportAndBottomport = true;
            if (_thePorts.Ports.ContainsKey(PortType.TopPort)) _validTopPort = true;

            
            // For example, 4 states with 2 "P" states give 4 + 2 = 6 buttons when Visual and
            // BottomPort exist, 4 - 2 = 2 when neither exists, and 4 when only BottomPort exists.
            iNoOfButtons = iMaxPortstate;
            if (!bBottomPortExists)
            {
                iNoOfButtons -= iSidePorts;
            }
            if (bHasSideportAndBottomport)
            {
                iNoOfButtons += iSidePorts;
            }
		
            TubeToolbar.NoOfButtons = iNoOfButtons;
		
            //Icons for Ports with sidePort
            if (_thePorts.Ports.ContainsKey(PortType.SidePort))
            {
                // Both indexes advance every pass. Inside, an extra ++iPortIndex adds a second
                // button and --iPortIndex gives the slot back when a state gets no button.
                for (iCount = 0; iCount < iMaxPortstate; iPortIndex++, iCount++)
                {
                    string s = _sSidePortProperties[iCount];

                    // Pure right or left states get one side button with image 5 or 4.
                    if (s.Equals("R,100"))
                    {
                        BuildTubeLabel(iPortIndex, _sSidePortProperties[iCount], sideButton);
                        BuildTubeToolbarIcon(iPortIndex, 5, _sSidePortPositions[iCount], sideButton);
                    }
                    else if (s.Equals("L,100"))
                    {
                        BuildTubeLabel(iPortIndex, _sSidePortProperties[iCount], sideButton);
                        BuildTubeToolbarIcon(iPortIndex, 4, _sSidePortPositions[iCount], sideButton);
                    }
                    else
                    {
                    #region "No Icon - Per"

                        // With a bottom port, "P,100" gets an eyepiece button when Visual exists
                        // (image 12 with a top port, else 0), followed by a bottom button with
                        // image 3.
                        if (bHasSideportAndBottomport && s.Equals("P,100"))
                        {
                            //1st button
                            if (bBottomPortExists)
                            {
                                BuildTubeLabel(iPortIndex, _sSidePortProperties[iCount], sideButton);
                                if (_validTopPort)
                                {
                                    BuildTubeToolbarIcon(iPortIndex, 12, _sSidePortPositions[iCount], sideButton);
                                }
                                else
                                { 
                                    BuildTubeToolbarIcon(iPortIndex, 0, _sSidePortPositions[iCount], sideButton);
                                }
                                ++iPortIndex;
                            }

                            //2nd button
                            BuildTubeLabel(iPortIndex, _sSidePortProperties[iCount], bottomPort);
                            BuildTubeToolbarIcon(iPortIndex, 3, _sSidePortPositions[iCount], bottomPort);
                        }
                        else if (!bHasSideportAndBottomport && s.Equals("P,100"))
                        {
                            if (bBottomPortExists)
                            {
                                BuildTubeLabel(iPortIndex, _sSidePortProperties[iCount], sideButton);
                                
                                if (_validTopPort)
                                {
                                    BuildTubeToolbarIcon(iPortIndex, 12, _sSidePortPositions[iCount], sideButton);
                                }
                                else
                                {
                                    BuildTubeToolbarIcon(iPortIndex, 0, _sSidePortPositions[iCount], sideButton);
                                }
                            }
                            else
                            {
                                // No Visual port means no eyepiece button, so the decrement
                                // cancels the loop increment and the next state reuses this slot.
                                --iPortIndex;
                            }
                        }
                    #endregion
                    #region "No Icon - RLP50,RLP80"

                        else if (bHasSideportAndBottomport && (s.Equals("R,80;P,20") || s.Equals("R,50;P,50")))
                        {
                            //1st button
                            BuildTubeLabel(iPortIndex, _sSidePortProperties[iCount], bottomPort);
                            BuildTubeToolbarIcon(iPortIndex, 8, _sSidePortPositions[iCount], bottomPort);


                            //2nd button if a tube port exists
                            if (bBottomPortExists)
                            {
                                ++iPortIndex;
                                BuildTubeLabel(iPortIndex, _sSidePortProperties[iCount], sideButton);
                                if (_validTopPort)
                                {
                                    BuildTubeToolbarIcon(iPortIndex, 11, _sSidePortPositions[iCount], sideButton);
                                }
                                else
                                {
                                    BuildTubeToolbarIcon(iPortIndex, 15, _sSidePortPositions[iCount], sideButton);
                                }
                            }
                        }
                        else if (!bHasSideportAndBottomport && (s.Equals("R,80;P,20") || s.Equals("R,50;P,50")))
                        {
                            // if no tube port exists, then no need to display the state
                            if (bBottomPortExists)
                            {
                                BuildTubeLabel(iPortIndex, _sSidePortProperties[iCount], sideButton);
                                if (_validTopPort)
                                {
                                    BuildTubeToolbarIcon(iPortIndex, 11, _sSidePortPositions[iCount], sideButton);
                                }
                                else
                                {
                                    BuildTubeToolbarIcon(iPortIndex, 15, _sSidePortPositions[iCount], sideButton);
                                }
                            }
                            else
                            {
                                --iPortIndex;
                            }
                        }
                    #endregion
                    #region "No Icon - LPD80,LPD50"

                        else if (bHasSideportAndBottomport && (s.Equals("P,100;L,630nm") || s.Equals("P,100;L,560nm") || s.Equals("L,80;P,20") || s.Equals("L,50;P,50")))
                        {
                            //1st button
                            BuildTubeLabel(iPortIndex, _sSidePortProperties[iCount], bottomPort);
                            BuildTubeToolbarIcon(iPortIndex, 7, _sSidePortPositions[iCount], bottomPort);

                            //2nd button if a ub port exists
                            if (bBottomPortExists)
                            {
                                ++iPortIndex;
                                BuildTubeLabel(iPortIndex, _sSidePortProperties[iCount], sideButton);
                                if (_validTopPort)
                                {
                                    BuildTubeToolbarIcon(iPortIndex, 10, _sSidePortPositions[iCount], sideButton);
                                }
                                else
                                {
                                    BuildTubeToolbarIcon(iPortIndex, 14, _sSidePortPositions[iCount], sideButton);
                                }
                            }
                        }
                        else if (!bHasSideportAndBottomport && (s.Equals("P,100;L,630nm") || s.Equals("P,100;L,560nm") || s.Equals("L,80;P,20") || s.Equals("L,50;P,50")))
                        {
                            if (bBottomPortExists)
                            {
                                BuildTubeLabel(iPortIndex, _sSidePortProperties[iCount], sideButton);
                                if (_validTopPort)
                                {
                                    BuildTubeToolbarIcon(iPortIndex, 10, _sSidePortPositions[iCount], sideButton);
                                }
                                else
                                {
                                    BuildTubeToolbarIcon(iPortIndex, 14, _sSidePortPositions[iCount], sideButton);
                                }
                            }
                            else
                            {
                                --iPortIndex;
                            }
                        }
                    #endregion
                    #region "Fluoro cube change"
                        else if (s.IndexOf("nm") != s.LastIndexOf("nm"))
                        {
                            BuildTubeLabel(iPortIndex, _sSidePortProperties[iCount], sideButton);
                            BuildTubeToolbarIcon(iPortIndex, 20, _sSidePortPositions[iCount], sideButton);
                        }
                    #endregion
                    }
                } // for
            } // If doc prism
		
            //Icons for Ports with Absolut Port State
            if (!_thePorts.Ports.ContainsKey(PortType.SidePort))
            {
                // Without a side port but with a bottom port, the buttons get Position -1, which
                // iSidePorts is reused to carry. NoOfButtons grows by one per button, since no
                // side-port states were counted.
                if (bHasSideportAndBottomport)
                {
                    iSidePorts = -1;

                    if (bBottomPortExists)
                    {
                        TubeToolbar.NoOfButtons += 1;
                        BuildTubeLabel(iPortIndex, "P,100;", sideButton);
                        if (_validTopPort)
                        {
                            BuildTubeToolbarIcon(iPortIndex, 12, iSidePorts, sideButton);
                        }
                        else
                        {
                            BuildTubeToolbarIcon(iPortIndex, 0, iSidePorts, sideButton);
                        }
                        ++iPortIndex;
                    }
                    
                    TubeToolbar.NoOfButtons += 1;
                    BuildTubeLabel(iPortIndex, "P,100;", bottomPort);
                    BuildTubeToolbarIcon(iPortIndex, 3, iSidePorts, bottomPort);
                }
            }
		
            // Icon for Ports without SidePort & without bottomPort
            if ((!_thePorts.Ports.ContainsKey(PortType.SidePort)) && (!bHasSideportAndBottomport))
            {
                iSidePorts =  -1 ;
                if (bBottomPortExists && _sSidePortProperties.Count < iCount)
                {
                    BuildTubeLabel(iPortIndex, _sSidePortProperties[iCount], sideButton);
                    if (_validTopPort)
                    {
                        BuildTubeToolbarIcon(iPortIndex, 12, iSidePorts, sideButton);
                    }
                    else
                    {
                        BuildTubeToolbarIcon(iPortIndex, 0, iSidePorts, sideButton);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the tube toolbar icon.
        /// </summary>
        /// <param name="idx"> </param>
        /// <param name="imageIndex">Index of the image.</param>
        /// <param name="sidePortpos">The side portpos.</param>
        /// <param name="bottomPortPos">The bottom port pos.</param>
        private void BuildTubeToolbarIcon(int idx, int imageIndex, int sidePortpos, int bottomPortPos)
        {
            // A single encoded unit among Visual, DocRear, SidePort and BottomPort is enough to
            // use the normal icons; otherwise the "_d" block is used.
            var bptEncoded = false;

            if (_thePorts.Ports.ContainsKey(PortType.Visual))
            {
                if (_thePorts.Ports[PortType.Visual].Parent.Motorization == MotorizationType.Encoded)
                {
                    bptEncoded = true;
                }
            }
            if (_thePorts.Ports.ContainsKey(PortType.DocRear))
            {
                if (_thePorts.Ports[PortType.DocRear].Parent.Motorization == MotorizationType.Encoded)
                {
                    bptEncoded = true;
                }
            }
            if (_thePorts.Ports.ContainsKey(PortType.SidePort))
            {
                if (_thePorts.Ports[PortType.SidePort].Parent.Motorization == MotorizationType.Encoded)
                {
                    bptEncoded = true;
                }
            }
            if (_thePorts.Ports.ContainsKey(PortType.BottomPort))
            {
                if (_thePorts.Ports[PortType.BottomPort].Parent.Motorization == MotorizationType.Encoded)
                {
                    bptEncoded = true;
                }
            }

            // Build Icons
            ToolbarItem tbi = TubeToolbar.Items[idx];

           
            // For example, image 12 shows as 12 when encoded or as 54 otherwise, and always as 33
            // when selected.
            if (imageIndex > -1)
            {
                if (bptEncoded)
                {
                    tbi.ImageIndex = imageIndex;
                }
                else
                {
                    tbi.ImageIndex = imageIndex + (_iMaxStandardPortstateIcons * 2);
                }
                tbi.ImageIndexSelected = imageIndex + _iMaxStandardPortstateIcons;
            }
            else
            {
                // A negative index shows a question mark instead of an icon.
                tbi.Text = "?";
            }
            // These two values are what ShowSelectedButton compares and what the toolbar click
            // writes to the hardware.
            tbi.Position = sidePortpos;
            tbi.Position2 = bottomPortPos;
        }

        /// <summary>
        /// Builds the tube label.
        /// </summary>
        /// <param name="idx">IDX</param>
        /// <param name="propertie">The propertie.</param>
        /// <param name="bootomPortPos">The bootom port pos.</param>

        private void BuildTubeLabel(int idx, string propertie, int bootomPortPos)
        {
            // Holds up to three port names, because a "P" side button with a top port yields two
            // names.
            int iMax = 0;
            int iCounter = 0;
            var sb = new StringBuilder();
            string[] sReturn = new string[3];

            // Splitting on both separators gives alternating parts. For example, "R,80;P,20"
            // becomes R, 80, P, 20, so the shares sit at indexes 1 and 3.
            var sStrArr = propertie.Split(',', ';');
            iMax = sStrArr.Length;
            for (int i = 0; i < iMax; i++)
            {
                // Letters become localized port names and number parts are skipped. "P" names the
                // bottom port for a bottom button; for a side button it names the eyepiece port,
                // plus the top port when one exists.
                switch (sStrArr[i])
                {
                    case "R":
                        {
                            sReturn[iCounter] = ResourceManager.Instance.GetString("TabPage3_LabelDMIPortState3");
                            ++iCounter;
                            break;
                        }
                    case "P":
                        {
                            if (bootomPortPos == 1)
                            {
                                if (_validTopPort)
                                {
                                    sReturn[iCounter] = ResourceManager.Instance.GetString("TabPage3_LabelDMIPortState4");
                                    ++iCounter;
                                    sReturn[iCounter] = ResourceManager.Instance.GetString("TabPage3_LabelDMIPortState5");
                                }
                                else
                                {
                                    sReturn[iCounter] = ResourceManager.Instance.GetString("TabPage3_LabelDMIPortState4");
                                }
                            }
                            else
                            {
                                sReturn[iCounter] = ResourceManager.Instance.GetString("TabPage3_LabelDMIPortState1");
                            }
                            ++iCounter;
                            break;
                        }
                    case "L":
                        {
                            sReturn[iCounter] = ResourceManager.Instance.GetString("TabPage3_LabelDMIPortState2");
                            ++iCounter;
                            break;
                        }
                }
            } // for

            // The number of names picks the format. For example, "R,100" gives "<right name>
            // 100%", and "R,80;P,20" without a top port gives "<right name> 80% / <eyepiece name>
            // 20%".
            switch (iCounter)
            {
                case 1:
                    _listPortstateInfo.Add(sReturn[0] + " " + sStrArr[1] + "%");
                    break;

                case 2:
                    sb.Append(sReturn[0] + " ");
                    sb.Append(sStrArr[1]);
                    if (sStrArr[1].Contains("nm"))
                    { sb.Append(" / "); }
                    else
                    { sb.Append("% / "); }
                    sb.Append(sReturn[1] + " ");
                    if (propertie.IndexOf("nm") >= 0)
                    {
                        sb.Append(sStrArr[3]);
                    }
                    else
                    {
                        // With a top port, "P,100" yields two names but only two parts, so the
                        // first share is repeated: "<eyepiece> 100% / <top> 100%".
                        if (_validTopPort)
                        {
                            sb.Append(sStrArr[1] + "%");
                        }
                        else
                        {
                            sb.Append(sStrArr[3] + "%");
                        }
                    }
                    _listPortstateInfo.Add(sb.ToString());
                    break;

                case 3:
                    // For example, "L,80;P,20" with a top port gives "<left> 80% / <eyepiece> &&
                    // <top> 20%". A wavelength string puts the paired names first and ends with
                    // the wavelength part.
                    if (propertie.IndexOf("nm") >= 0)
                    {
                        sb.Append(sReturn[0] + " && ");
                        sb.Append(sReturn[1] + " "); 
                        sb.Append(sStrArr[1] + "% / ");
                        sb.Append(sReturn[2] + " ");
                        sb.Append(sStrArr[3]);
                    }
                    else
                    {
                        sb.Append(sReturn[0] + " ");
                        sb.Append(sStrArr[1] + "% / ");
                        sb.Append(sReturn[1] + " && ");
                        sb.Append(sReturn[2] + " ");
                        sb.Append(sStrArr[3] + "%");
                    }
                    _listPortstateInfo.Add(sb.ToString());
                    break;
            } // switch 

        }

        /// <summary>
        /// Add Doku Port Icons in Addition
        /// </summary>
        private void AddDokuPortIcons()
        {
            int iCounter;
            int iNoOfPorts;
            int iDokuPortNo = 0;
            int iPortIndex = 0;

            // One pass over every Visual state, even though only two state strings add a button.
            if (_thePorts.Ports.ContainsKey(PortType.Visual))
            {
                iPortIndex = _thePorts.Ports[PortType.Visual].Parent.PortProperties.Count;
            }

            // New buttons go after the existing ones. For example, with 3 buttons the first extra
            // button gets index 3 and the second index 4.
            iNoOfPorts = TubeToolbar.NoOfButtons;

            for (iCounter = 0; iCounter < iPortIndex; iCounter++)
            {
                  // Get the positions ot the doku ports
                int iPosition = iNoOfPorts + iDokuPortNo;

                string sPortstate = _thePorts.Ports[PortType.Visual].Parent.PortProperties[iCounter];
              

                switch (sPortstate)
                {
                    case "1,50;2,50;":
                        // The button count grows before the icon is set, so index iPosition exists
                        // when BuildTubeToolbarIcon reads it. Position 2 or 3 with Position2 2
                        // matches the DocRear check in ShowPortstate.
                        TubeToolbar.NoOfButtons += 1;
                        BuildTubeToolbarIcon(iPosition, 17, 2, 2);
                        _listPortstateInfo.Add(_sLabelDokuState_2);
                        iDokuPortNo++;
                        break;

                    case "2,100;":
                        TubeToolbar.NoOfButtons += 1;
                        BuildTubeToolbarIcon(iPosition, 16, 3, 2);
                        _listPortstateInfo.Add(_sLabelDokuState_1);
                        iDokuPortNo++;
                        break;
                } // switch 
            } // for 

        }

        /// <summary>
        /// Builds the magchanger toolbar.
        /// </summary>
        private void BuildMagchangerToolbar()
        {
            // Hidden first, so every early return leaves the changer controls hidden.
            MagChangerToolbar.Visible = false;
            lblMagChanger.Visible = false;

            // There could be a active magchanger on the Andromeda-Stand, but in this case we dont show it.
            if (_theMicroscope.Microscope.StandType == StandType.Andromeda)
            {
                return;
            }

            if (_activeMagChanger != null)
            {
                // Positions run from 1 to Max, and item i - 1 describes position i.
                int iMax = _activeMagChanger.Max;

                int iMagChngPos;
                try
                {
                    // A failed read leaves the controls hidden, because nothing can be selected
                    // yet.
                    iMagChngPos = _activeMagChanger.Current;
                }
                catch (CommunicationException ce)
                {
                    Global.Log.WriteLine(ce, "catch CommunicationException");
                    return;
                }

                if (iMax >= 1)
                {
                    MagChangerToolbar.NoOfButtons = 0;
                    // Items named "-" get no button, so the toolbar index and the position can
                    // differ. For example, items "1", "-", "1.6" give button 0 at position 1 and
                    // button 1 at position 3.
                    for (int i = 1; i <= iMax; i++)
                    {
                        if (_activeMagChanger.Items[i - 1].Name != "-")
                        {
                            int iToolbarIndex = ++MagChangerToolbar.NoOfButtons;
                            MagChangerToolbar.Items[iToolbarIndex - 1].Text = _activeMagChanger.Items[i - 1].Name;
                            MagChangerToolbar.Items[iToolbarIndex - 1].Position = i;
                        }
                    }

                    ShowMagchangerPosition(iMagChngPos);
                    MagChangerToolbar.Visible = true;
                    lblMagChanger.Visible = true;

                  
                    // A motorized tube changer is only displayed and cannot be set here.
                    if ((_theMagChanger != null) && (_theMagChanger.Motorization == MotorizationType.Motorized))
                    {
                        MagChangerToolbar.Enabled = false;
                        MagChangerToolbar.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// builds the immersion and dry button
        /// </summary>
        private void BuildImmDryButton()
        {
            // Hidden and disabled unless a motorized nosepiece sits on the one stand name checked
            // below and at least one immersion objective exists.
            MiniButtonImmDry.Visible = false;
            MiniButtonImmDry.Enabled = false;

            if (_theNosepiece != null && _theNosepiece.Motorization == MotorizationType.Motorized
                && _theMicroscope.Microscope != null && _theMicroscope.Microscope.Name == "DM5500B"
                && _bIsImmObjectiveAvailable)
            {
                MiniButtonImmDry.Enabled = true;
                MiniButtonImmDry.Visible = true;
            }
        }
        //Build Port TM Text List
        private void DEMO_BuildPortTMTextList()
        {
            // Fixed demo texts. _iTMDisplayTextsMax is 3, but UpdateTM and the rotate button
            // return early in demo mode.
            _alTMDisplayTexts.Clear();

            _alTMDisplayTexts.Add("Eyepieces:");
            _alTMDisplayTexts.Add("top Docu-Port:");
            _alTMDisplayTexts.Add("rear Docu-Port:");
            _iTMDisplayTextsMax = _alTMDisplayTexts.Count;

            _sPorts = new List<string>();
            _sPorts.Add("VISUAL");
            _sPorts.Add("DOC-TOP");
        
        }

        private void DEMO_BuildObjectiveButtons()
        {
            // Preset captions and markers that mimic a fitted nosepiece; nothing here reads
            // hardware.
            if (_theMainForm != null)
            {
                // immersion
                Objective1Button.ImageList = Library.ObjPropertiesImageList;
                Objective2Button.ImageList = Library.ObjPropertiesImageList;
                Objective3Button.ImageList = Library.ObjPropertiesImageList;
                Objective4Button.ImageList = Library.ObjPropertiesImageList;
                Objective5Button.ImageList = Library.ObjPropertiesImageList;
                Objective6Button.ImageList = Library.ObjPropertiesImageList;
                Objective7Button.ImageList = Library.ObjPropertiesImageList;
            }

            Objective1Button.Text = "1.6";
            Objective2Button.Text = "5";
            Objective3Button.Text = "10";
            Objective4Button.Text = "20";
            Objective5Button.Text = "40";
            Objective6Button.Text = "63";
            Objective7Button.Text = "100";

            Objective4Button.iLeftImageIndex = 2;
            Objective5Button.iLeftImageIndex = 2;
            Objective7Button.iLeftImageIndex = 1;
            Objective6Button.iLeftImageIndex = 1;

            Objective1Button.iRightImageIndex = 0;
            Objective2Button.iRightImageIndex = 0;
            Objective3Button.iRightImageIndex = 0;
            Objective4Button.iRightImageIndex = 0;
            Objective5Button.iRightImageIndex = 0;
        }


        private void DEMO_BuildToolbars()
        {
            // Demo toolbars use the first three normal icons, with their selected images 21 places
            // further on.
            MagChangerToolbar.Items[0].Text = "1";
            MagChangerToolbar.Items[1].Text = "1.25";
            MagChangerToolbar.Items[2].Text = "1.6";
            MagChangerToolbar.Enabled = true;

            TubeToolbar.Items[0].ImageIndex = 0;
            TubeToolbar.Items[1].ImageIndex = 1;
            TubeToolbar.Items[2].ImageIndex = 2;

            // The selected images are offset by the normal icon count, which BuildGUILayout set
            // before this runs.
            TubeToolbar.Items[0].ImageIndexSelected = _iMaxStandardPortstateIcons;
            TubeToolbar.Items[1].ImageIndexSelected = 1 + _iMaxStandardPortstateIcons;
            TubeToolbar.Items[2].ImageIndexSelected = 2 + _iMaxStandardPortstateIcons;

            TubeToolbar.Enabled = true;
            TubeToolbar.NoOfButtons = 3;
        }

        /// <summary>
        /// Uncheck all buttons.
        /// </summary>
        private void UncheckAllObjectiveButtons()
        {
            int iCounter = 0;
            int iMax = 0;

            // Only buttons that change are refreshed, so buttons already unchecked are not
            // redrawn.
            iMax = _allObjectiveButtons.Count;
            for (iCounter = 0; iCounter < iMax; iCounter++)
            {
                if (_allObjectiveButtons[iCounter].Checked)
                {
                    _allObjectiveButtons[iCounter].Checked = false;
                    _allObjectiveButtons[iCounter].Refresh();
                }
            }
        }

        /// <summary>
        /// Gets the no of valid portstates.
        /// </summary>
        /// <returns>
        /// Number of valid portstates.
        /// </returns>
        private int GetNoOfValidPortstates()
        {
            // Counts the non-empty state strings and, along the way, raises _iMaxUsedPortNo.
            int iCounter = 0;
            string sPortstate = "";

            try
            {
                if (_thePorts.Ports.ContainsKey(PortType.Visual))
                {
                    int iMax = _thePorts.Ports[PortType.Visual].Parent.PortProperties.Count;

                    int iPortstate;
                    for (iPortstate = 0; iPortstate < iMax; iPortstate++)
                    {
                        sPortstate = _thePorts.Ports[PortType.Visual].Parent.PortProperties[iPortstate];
                        if (sPortstate.Length > 0)
                        {
                            int iUsedPortNo = ExtractMaxUsedPortNo(sPortstate);
                            if (iUsedPortNo > _iMaxUsedPortNo)
                            {
                                _iMaxUsedPortNo = iUsedPortNo;
                            }

                            iCounter++;
                        }
                    }
                }
            }
            catch (CommunicationException ce)
            {
                Global.Log.WriteLine(ce, "catch CommunicationException");
                // -1 makes the caller hide and disable the tube toolbar.
                return -1;
            }

            // Units that are not encoded use the unit maximum as the state count instead of the
            // strings counted.
            if (_thePorts.Ports.ContainsKey(PortType.Visual))
            {
                if (_thePorts.Ports[PortType.Visual].Parent.Motorization != MotorizationType.Encoded)
                {
                    iCounter = _thePorts.Ports[PortType.Visual].Parent.Max;
                }
            }

            return iCounter;
        }

        /// <summary>
        /// Extracts the max used port no.
        /// </summary>
        /// <param name="sPortState">State of the port.</param>
        /// <returns>
        /// The Max used port Nr
        /// </returns>
        private int ExtractMaxUsedPortNo(string sPortState)
        {
            int iMaxUsage = -1;
            int iUsage = -1;
            int iCounter = -1;
            int iMax = -1;
            string sPortStates = "";
            string sTmps;

            // Takes the number before each comma and keeps the largest. For example,
            // "1,50;2,25;3,25;" gives 3. A non-numeric part makes int.Parse throw a
            // FormatException, which goes back to the caller.
            string[] sTmp = sPortState.Split(';');
            iMax = sTmp.Length;
            if (iMax > 0)
            {
                for (iCounter = 0; iCounter < iMax; iCounter++)
                {
                    sPortStates = sTmp[iCounter];
                    if (sPortStates != "")
                    {
                        string[] sKey = sPortStates.Split(',');
                        if (sKey.Length > 0)
                        {
                            sTmps = sKey[0];
                            iUsage = int.Parse(sTmps);
                            if (iUsage > iMaxUsage)
                            {
                                iMaxUsage = iUsage;
                            }
                        }
                    }
                }
            }

            return iMaxUsage;
        }

        /// <summary>
        /// Validate objective button to visualize if the current CM is supported by the objective.
        /// Task notifications: 3175110
        /// </summary>
        /// <param name="theMethod"></param>
        private void ValidateObjectiveCMMarker(Method theMethod)
        {
            // Counts down over the buttons that are left, using the same index for the objectives,
            // so it relies on the trimming done in BuildObjectiveButtons.
            BRAVOZATinyButton _currentTinyButton = null;

            try
            {
                int iMax = 0;
                iMax = _allObjectiveButtons.Count;

                for (int i = iMax; i > 0; i--)
                {
                    _currentTinyButton = _allObjectiveButtons[i - 1];
                    if (_theNosepiece != null)
                    {
                        if (_theNosepiece.Objectives[i - 1].Methods.Find(theMethod) != null)
                        {
                            _currentTinyButton.iRightImageIndex = 0;
                        }
                        else
                        {
                            _currentTinyButton.iRightImageIndex = -1;
                        }
                    }
                }
            }
            catch (CommunicationException ce)
            {
                Global.Log.WriteLine(ce, "catch CommunicationException");
                return;
            }
        }

        /// <summary>
        /// Shows the selected button.
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="pos2"></param>
        /// <returns></returns>
        private int ShowSelectedButton(int pos, int pos2)
        {
            // With pos2 -1 only Position is compared; otherwise both values must match. The first
            // match becomes the selection. No match returns -1 and leaves the selection as it was.
            int iIndex = -1;
            int iCounter = 0;
            int iMax = 0;

            iMax = TubeToolbar.Items.Count;
            if (pos2 == -1)   
            {
                for (iCounter = 0; iCounter < iMax; iCounter++)
                {
                    if (TubeToolbar.Items[iCounter].Position == pos)
                    {
                        TubeToolbar.SelectedButtonIndex = iCounter;
                        return iCounter;
                        
                    }
                }
            }
            else
            {
                for (iCounter = 0; iCounter < iMax; iCounter++)
                {
                    if (TubeToolbar.Items[iCounter].Position == pos && TubeToolbar.Items[iCounter].Position2==pos2)
                    {
                        TubeToolbar.SelectedButtonIndex = iCounter;
                        return iCounter;
                    }
                }
            
            }



            return iIndex;
        }

        /// <summary>
        /// Shows the port position.
        /// </summary>
        private void ShowPortstate()
        {
            // Two blocks: DM-family stands use the Visual and DocRear units, and DMI stands use
            // the side and bottom ports. Each block keeps the last index it found for the label.
            if (_theMicroscope == null || _thePorts == null) { return; }

            int iPortStates = -1;
            int iPortStatesIndex = -1;

            try
            {
                if (_theMicroscope.Microscope.StandType == StandType.DM
                    || _theMicroscope.Microscope.StandType == StandType.Andromeda
                    || _theMicroscope.Microscope.StandType == StandType.Fluo
                    || _theMicroscope.Microscope.StandType == StandType.Applicare
                    )
                {
                    // With the Visual unit alone, the toolbar looks up the button whose Position
                    // equals the current state.
                    if (_thePorts.Ports.ContainsKey(PortType.Visual) && !_thePorts.Ports.ContainsKey(PortType.DocRear))
                    {
                        iPortStates = _thePorts.Ports[PortType.Visual].Parent.Current;

                        iPortStatesIndex = TubeToolbar.Items.FindPosition(iPortStates);

                        TubeToolbar.SelectedButtonIndex = iPortStatesIndex;
                    }

                    // DM
                    if (_thePorts.Ports.ContainsKey(PortType.Visual) && _thePorts.Ports.ContainsKey(PortType.DocRear))
                    {
                        // After SetPortState wrote two units, one refresh is skipped and the
                        // counter is cleared, so the label keeps its text for that call.
                        if (_iUnitIndex == 2)
                        {
                            _iUnitIndex = 0;
                            return;
                        }
                        int iPos = _thePorts.Ports[PortType.Visual].Parent.Current;
                        int iPos2 = _thePorts.Ports[PortType.DocRear].Parent.Current;
                        iPortStatesIndex = ShowSelectedButton(iPos, iPos2);
                    }
                }
            }
            catch (CommunicationException ce)
            {
                Global.Log.WriteLine(ce, "catch CommunicationException");
            }

            try
            {
                if (_theMicroscope.Microscope.StandType == StandType.Dmi)
                {
                    if (_thePorts.Ports.ContainsKey(PortType.BottomPort) && (_thePorts.Ports.ContainsKey(PortType.SidePort)))
                    {
                        // The side unit position is matched together with the bottom unit
                        // position. A pure "R,100" or "L,100" state at that position is matched by
                        // position alone. For example, side position 2 with "R,100" calls
                        // ShowSelectedButton(2, -1).
                        int iBottomPortPos = _thePorts.Ports[PortType.SidePort].Parent.Current;
                        int iPoBottValue = _thePorts.Ports[PortType.BottomPort].Parent.Current;
                        List<string> pSSPProp = _thePorts.Ports[PortType.SidePort].Parent.PortProperties;
                        if (iBottomPortPos > 1 && iBottomPortPos <= pSSPProp.Count)
                        {
                            if (pSSPProp[iBottomPortPos - 1] == "R,100" || pSSPProp[iBottomPortPos - 1] == "L,100")
                            {
                                iPoBottValue = -1;
                            }
                        }
                        iPortStatesIndex = ShowSelectedButton(iBottomPortPos, iPoBottValue);
                    }

                    if (!(_thePorts.Ports.ContainsKey(PortType.BottomPort)) && (_thePorts.Ports.ContainsKey(PortType.SidePort)))
                    {
                        int iBottomPortPos = _thePorts.Ports[PortType.SidePort].Parent.Current;
                        iPortStatesIndex = ShowSelectedButton(iBottomPortPos, -1);
                    }
                    if ((_thePorts.Ports.ContainsKey(PortType.BottomPort)) && !(_thePorts.Ports.ContainsKey(PortType.SidePort)))
                    {
                        int iBottomPortPos = _thePorts.Ports[PortType.BottomPort].Parent.Current;
                        // Position -1 with the bottom value as Position2 matches the buttons that
                        // BuildPortStateToolbarDMI built with Position -1 for stands without a
                        // side port.
                        iPortStatesIndex = ShowSelectedButton(-1, iBottomPortPos);
                    }
                }
            }
            catch (CommunicationException ce)
            {
                Global.Log.WriteLine(ce, "catch CommunicationException");
            }

            // The label always starts with the tube text. The state text is added only when the
            // found index has an entry in _listPortstateInfo.
            StringBuilder sb = new StringBuilder();
            sb.Append(_sLabelTube);
            sb.Append(": ");

            if (iPortStatesIndex > -1)
            {
                if (iPortStatesIndex < _listPortstateInfo.Count)
                {
                    sb.Append(_listPortstateInfo[iPortStatesIndex]);
                }
            }

            lblPort.Text = sb.ToString();


        }

        /// <summary>
        /// Sets the state of the port.
        /// </summary>
        /// <param name="iPosition">The position.</param>
        /// <param name="iPort">The port.</param>
        private void SetPortState(int iPosition, int iPort)
        {


            try
            {
                // Reset before counting, so _iUnitIndex reflects only the writes of this call.
                _iUnitIndex = 0;

                if ((iPosition > 0) && _theMicroscope != null)              
                {
                    
                    // On non-DMI stands the Visual unit is written only when its position differs.
                    if (_thePorts.Ports.ContainsKey(PortType.Visual) && _theMicroscope.Microscope.StandType != StandType.Dmi)
                    {
                        if (_thePorts.Ports[PortType.Visual].Parent.Current != iPosition)
                        {
                            _thePorts.Ports[PortType.Visual].Parent.Current = iPosition;
                            _iUnitIndex++;
                        }
                    }

                    // The side port is written even when already there, and counts as a write.
                    if (_thePorts.Ports.ContainsKey(PortType.SidePort))
                    {
                            _thePorts.Ports[PortType.SidePort].Parent.Current = iPosition;
                            _iUnitIndex++;
                    }
                    
                }

                // A positive second position goes to the bottom port and to the rear documentation
                // unit, each only when it differs. For example, changing both Visual and DocRear
                // gives a count of 2, which makes ShowPortstate skip once.
                if (iPort > 0)
                {
                    if (_thePorts.Ports.ContainsKey(PortType.BottomPort)
                    && _thePorts.Ports[PortType.BottomPort].Parent.Current != iPort)
                    {
                        _thePorts.Ports[PortType.BottomPort].Parent.Current = iPort;
                        _iUnitIndex++;
                    }

                    if (_thePorts.Ports.ContainsKey(PortType.DocRear)
                    && _thePorts.Ports[PortType.DocRear].Parent.Current != iPort)
                    {
                        _thePorts.Ports[PortType.DocRear].Parent.Current = iPort;
                        _iUnitIndex++;
                    }
                }
            }
            catch (CommunicationException e)
            {
                // After a failed write the display is refreshed from the units. It is refreshed
                // again below on every path.
                Global.Log.WriteLine(e, "catch CommunicationException");
                UpdatePortState();
            }

            UpdatePortState();
        }

        /// <summary>
        /// Sets the magchanger.
        /// </summary>
        /// <param name="index">The index.</param>
        private void SetMagChangerByIndex(int index)
        {
            try
            {   // index is toolbar-index
                // Position is lens position
                if ((_activeMagChanger != null) && index < MagChangerToolbar.Items.Count)
                {
                    _activeMagChanger.Current = MagChangerToolbar.Items[index].Position;
                }
            }
            catch (CommunicationException e)
            {
                Global.Log.WriteLine(e, "catch CommunicationException");
            }

            UpdateMagchangerData();
        }

        
        /// <summary>
        /// Changes the immersion/dry mode of the turret if the new objective needs the other mode.
        /// </summary>
        /// <param name="newObjective">New objective.</param>
        private bool ChangeTurretMode(Objective newObjective)
        {
            try
            {
                // Returns true only when a mode write was issued, which makes the caller blink the
                // button. Combi objectives and turrets already in a suitable mode return false.
                if (newObjective.ImmDryMode.Combi)
                {
                    // we does not support changing the mode of objectives
                    return false;
                }
                if (_theNosepiece.ImmDryMode == ImmDryMode.Dry && newObjective.ImmDryMode.Imm)
                {
                    _theNosepiece.ImmDryMode = ImmDryMode.Imm;

                    label1.Text = _sLabelImmDry + _sTextChanging;

                    return true;
                }
                else if (_theNosepiece.ImmDryMode == ImmDryMode.Imm && newObjective.ImmDryMode.Dry)
                {
                    _theNosepiece.ImmDryMode = ImmDryMode.Dry;
                    label1.Text = _sLabelImmDry + _sTextChanging;

                    return true;
                }
            }
            catch (CommunicationException ce)
            {
                Global.Log.WriteLine(ce, "catch CommunicationException");
                return false;
            }

            return false;
        }

        /// <summary>
        /// Starts the objective button blinking.
        /// </summary>
        /// <param name="iButtonIndex">Index of the button.</param>
        private void StartObjectiveButtonBlinking(int iButtonIndex)
        {
            // Only one button blinks at a time; a second start is ignored until it stops.
            if (!_bBlinking)
            {
                _iBlinkButtonIndex = iButtonIndex;
                _allObjectiveButtons[iButtonIndex].Blinking = true;

                _bBlinking = true;
            }
        }

        /// <summary>
        /// Stops the objective button blinking.
        /// </summary>
        private void StopObjectiveButtonBlinking()
        {
            // Clears blinking on every button rather than only the recorded one.
            if (_bBlinking)
            {
                foreach (BRAVOZATinyButton btn in _allObjectiveButtons)
                {
                    btn.Blinking = false;
                }

                _bBlinking = false;

                _iBlinkButtonIndex = -1;
            }
        }
      
        private void UpdateMagChangerView()
        {
            // Picks the label text for the newly active changer, then rebuilds the toolbar so the
            // buttons show that changer's items. Called only with a non-null _activeMagChanger.
            if (_activeMagChanger == _theMagChanger)
            {
                _sLabelMagChanger = ResourceManager.Instance.GetString("TabPage3_LabelMagChanger");
            }
            else
            {
                _sLabelMagChanger = ResourceManager.Instance.GetString("TabPage3_LabelPortMagChanger");
            }

            BuildMagchangerToolbar();
            SetLocalizedStrings();
            UpdatePortState();
            ShowMagchangerPosition(_activeMagChanger.Current);
        }

        // Task notifications: 3175110
        private void Instance_CultureChanged(object sender, EventArgs e)
        {
            // Reloads all texts and rebuilds the port toolbar and port lists, because the
            // per-button state texts and the port names are built from localized strings.
            LoadLocalizedStrings();

            SetLocalizedStrings();

            // working with these already built tollbars
            if (_theMicroscope.Microscope.StandType == StandType.Dmi)
            {
                BuildPortStateToolbarDMI();
            }
            else
            {
                BuildPortStateToolbar();
            }
            GetPorts();

            UpdatePortState();
            UpdateTM();
        }

        /// <summary>
        /// Handles the Click event of the objective buttons. It changes the nosepiece position;
        /// if the new objective needs another immersion/dry mode, the mode is changed first
        /// and the button blinks until it is clicked again.
        /// </summary>
        private void ObjectiveButton_Click(object sender, EventArgs e)
        {
            // Mouse input stays off until this block ends, so a second click cannot start during
            // the hardware writes.
            using (UIControl.DisableAllMouseEvents())
            {
                // All buttons are unchecked first. The checked state comes back through
                // ShowNosepiecePosition when the nosepiece reports its position.
                UncheckAllObjectiveButtons();

                BRAVOZATinyButton _selectedButton = (BRAVOZATinyButton) sender;
                try
                {
                    if ((_theMicroscope != null) && (_theNosepiece != null))
                    {
                        //Position des Nosepiece
                        int iClickedPosition = (int)_selectedButton.Tag;
                        int iIndex = iClickedPosition - 1;
                        // If manual control is not allowed, the button of the current position is
                        // checked again and nothing moves.
                        if (_theNosepiece.IsManualControlEnabled)
                        {
                            // No mode change needed: blinking stops and an encoded nosepiece moves
                            // at once. Mode change issued: the first click starts blinking, and a
                            // click while blinking stops it and moves.
                            if (!ChangeTurretMode(_theNosepiece.Objectives[iIndex]))
                            {
                                if (_bBlinking)
                                {
                                    StopObjectiveButtonBlinking();
                                }
                                    if (_theNosepiece.Motorization == MotorizationType.Encoded)
                                    {
                                        _theNosepiece.Control.Current = iClickedPosition;
                                    }
                            }
                            else
                            {                               
                                if (!_bBlinking)
                                {
                                    StartObjectiveButtonBlinking(iIndex);
                                }
                                else // nosepiece already blinking => all Modes equal => go & restore
                                {
                                    StopObjectiveButtonBlinking();
                                    if(_theNosepiece.Motorization==MotorizationType.Encoded)
                                    {
                                        _theNosepiece.Control.Current=iClickedPosition;
                                    }
                                }
                            }
                        }
                        else
                        {
                            EnableObjectiveButton( _theNosepiece.Control.Current -1);
                        }
                    }
                }
                catch (CommunicationException ce)
                {
                    // On failure the clicked button is unchecked and the current position's button
                    // is checked again.
                    _selectedButton.Checked = false;
                    EnableObjectiveButton(_theNosepiece.Control.Current - 1);

                    Global.Log.WriteLine(ce, "catch CommunicationException");
                }
            }
        }

        private void EnableObjectiveButton(int index)
        {
            // Indexes outside the button list, such as -1 for position 0, are ignored.
            if (index > -1 && index < _allObjectiveButtons.Count)
            {
                _allObjectiveButtons[index].Checked = true;
            }
        }

        /// <summary>
        /// Handles the Click event of the bravozaMiniButtonRotatePortInfo control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void bravozaMiniButtonRotatePortInfo_Click(object sender, EventArgs e)
        {
            if (Global.DemoMode)
            {
                return;
            }

            // Cycles through the ports and wraps. For example, with 3 ports the index goes 0, 1,
            // 2, 0.
            if (_iTMPortIndex < (_iTMDisplayTextsMax - 1))
            {
                ++_iTMPortIndex;
            }
            else
            {
                _iTMPortIndex = 0;
            }

            UpdateTM();
        }

        /// <summary>
        /// Handles the Click event of the MagChangerToolbar control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MagChangerToolbar_Click(object sender, EventArgs e)
        {
            // -1 means no button is selected, and then nothing is written.
            int iIndex = MagChangerToolbar.SelectedButtonIndex;
            if (iIndex > -1)
            {
                SetMagChangerByIndex(iIndex);
            }
        }

        /// <summary>
        /// Handles the Click event of the MiniButtonImmDry control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MiniButtonImmDry_Click(object sender, EventArgs e)
        {
            if (_theNosepiece == null)
            {
                return;
            }
            // Writes combi mode and toggles the button blinking on each click.
            _theNosepiece.ImmDryMode = ImmDryMode.Combi;

            if (MiniButtonImmDry.Blinking)
            {
                MiniButtonImmDry.Blinking = false;
            }
            else
            {
                MiniButtonImmDry.Blinking = true;
            }
        }

        /// <summary>
        /// Handles the Click event of the bravozaHorizontalToolbar2 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void bravozaHorizontalToolbar2_Click(object sender, EventArgs e)
        // port-state toolbar has been clicked, now update SW & FW
        {
            // The selected button carries the positions set by BuildTubeToolbarIcon, which go
            // straight to SetPortState.
            int iIndex = TubeToolbar.SelectedButtonIndex;

            if (iIndex > -1)
            {
                int iPosition = TubeToolbar.Items[iIndex].Position;
                int iPosition2 = TubeToolbar.Items[iIndex].Position2;

                SetPortState(iPosition, iPosition2);
            }
        }

        #region Event handles form HAL componentes

        /// <summary>
        /// Nosepieces the imm dry mode changed.
        /// </summary>
        /// <param name="u">The u.</param>
        /// <param name="value">The value.</param>
        private void NosepieceImmDryModeChanged(Unit u, ImmDryMode value)
        {
            // Events arriving while the page is not activated are dropped. The next UpdateData
            // poll brings the display up to date.
            if (Activated == false)
            {
                return;
            }

            // When InvokeSelf returns true the handler returns at once; otherwise it goes on to
            // update the controls in this call.
            if (InvokeSelf(new NosepieceImmDryModeChanged(NosepieceImmDryModeChanged), u, value))
            {
                return;
            }

            ShowNosepieceMode();
        }

        /// <summary>
        /// controls the changes of the nosepiece
        /// </summary>
        /// <param name="theUnit">The unit.</param>
        /// <param name="iValue">The new value.</param>
        private void OnControlNosepieceChanged(Unit theUnit, int iValue)
        {
            try
            {
                // Shows the reported position, ends any pending blink, then refreshes the mode
                // text and the objective factor before the total.
                if (Activated)
                    {
                    if (InvokeSelf(new ControlChanged(OnControlNosepieceChanged), theUnit, iValue))
                    {
                        return;
                    }

                    // Update state and not the settings
                    ShowNosepiecePosition(iValue);

                    if (_bBlinking)
                    {
                        StopObjectiveButtonBlinking();
                    }

                    ShowNosepieceMode();
                    ReadObjectiveMag(iValue);
                
                    UpdateTM();
                }
            }
            catch (CommunicationException ce)
            {
                Global.Log.WriteLine(ce, "catch CommunicationException");
            }
        }

        // Task notifications: 3175110
        /// <summary>
        /// controls the changes of the contrast method.
        /// </summary>
        /// <param name="theUnit">The unit.</param>
        /// /// <param name="theMethod">The method.</param>
        private void OnCMChanged(Unit theUnit, Method theMethod)
        {
            // Only the method markers on the objective buttons depend on the contrast method.
            if (Activated)
            {
                if (InvokeSelf(new ContrastingMethodChanged(OnCMChanged), theUnit, theMethod))
                {
                    return;
                }

                ValidateObjectiveCMMarker(theMethod);
            }
        }

        /// <summary>
        /// Called when [control tube ports changed].
        /// </summary>
        /// <param name="theUnit">The unit.</param>
        /// <param name="iValue">The value.</param>
        private void OnTubePortsControlChanged(Unit theUnit, int iValue)
        {
            if (Activated)
            {
                if (InvokeSelf(new ControlChanged(OnTubePortsControlChanged), theUnit, iValue))
                {
                    return;
                }
                ShowPortstate();
            }
        }

        private void OnPortPosChanged(Unit theUnit, Int32 pos)
        {
            // Every port movement redraws the selection and the label from the units.
            if (Activated)
            {
                if (InvokeSelf(new ControlChanged(OnPortPosChanged), theUnit, pos))
                {
                    return;
                }
                ShowPortstate();
            }
        }

        private void OnPortMagchangerControlChanged(Unit theUnit, int iValue)
        {
            if (Activated)
            {
                if (InvokeSelf(new ControlChanged(OnPortMagchangerControlChanged), theUnit, iValue))
                {
                    return;
                }

                // Compares references, so one event can both move the toolbar selection, when it
                // comes from the active changer, and update that changer's factor.
                if (theUnit == _activeMagChanger)
                {
                    ShowMagchangerPosition(iValue);
                }
                if (theUnit == _theMagChanger)
                {
                    ReadMagChangerMag(iValue);
                }
                if (theUnit == _thePortMagChanger)
                {
                    ReadPortMagChangerMag(iValue);
                }

                UpdateTM();
            }
        }

        private void ShowMagchangerPosition(int nValue)
        {
            // Matches the stored position, not the index. Every item is checked, so the last
            // matching item becomes selected. No match leaves the old selection.
            for (int i = 0; MagChangerToolbar.Items.Count > i; i++)
            {
                // valued position is in toolbar item
                if (nValue == MagChangerToolbar.Items[i].Position)
                // positions are different by a possible empty lens
                {
                    MagChangerToolbar.SelectedButtonIndex = i;
                }
            }
        }

        #endregion

        #region EventHandler

        private void lblMagChanger_Click(object sender, EventArgs e)
        {
            // Switches only when the other changer exists; otherwise the view is still rebuilt for
            // the same changer.
            if (_activeMagChanger != null)
            {
                // switch activeMagChanger
                if (_activeMagChanger == _theMagChanger && (_thePortMagChanger != null))
                {
                    _activeMagChanger = _thePortMagChanger;
                }
                else if (_activeMagChanger == _thePortMagChanger && (_theMagChanger != null))
                {
                    _activeMagChanger = _theMagChanger;
                }

                // refresh View
                UpdateMagChangerView();
            }
        }

        #endregion
        #region MS: Port Adjustments
        /// <summary>
        /// Dateien werden eingelesen um viele if-Statement im BuildPortStateToolbarDMI zu vermeiden.
        /// </summary>
        private void ReadSidePortProperties()
        {
            try
            {
                // New lists on every call, so a rebuild never keeps old entries. They stay empty
                // when the microscope or side port is missing.
                _sSidePortProperties = new List<string>();
                _sSidePortPositions = new List<int>();

                if (_theMicroscope != null && _thePorts.Ports.ContainsKey(PortType.SidePort))
                {
                    int iMax = _thePorts.Ports[PortType.SidePort].Parent.PortProperties.Count;

                    for (int i = 0; i < iMax; i++)
                    {
                        _sSidePortProperties.Add(_thePorts.Ports[PortType.SidePort].Parent.PortProperties[i]);
                        _sSidePortPositions.Add(_thePorts.Ports[PortType.SidePort].Parent.PortPositions[i]);
                    }
                }
            }
            catch (CommunicationException ce)
            {
                Global.Log.WriteLine(ce, "catch CommunicationException");
            }
        }
        /// <summary>
        /// Dateien werden eingelesen um viele if-Statement im ShowTMCurrentPortStateLabel zu vermeiden.
        /// </summary>
        private void GetPorts()
        {

            // The fixed order here decides the order in which the rotate button cycles through the
            // ports, and each key must match the switch cases in the magnification helpers.
            if (_theMicroscope == null || _thePorts == null) { return; }
            _sPorts = new List<string>();
            _alTMDisplayTexts.Clear();

            try
            {
                if (_thePorts.Ports.ContainsKey(PortType.DocTop))
                {
                    _sPorts.Add("DOC-TOP");
                    _alTMDisplayTexts.Add(_sTextCamera);
                }
                if (_thePorts.Ports.ContainsKey(PortType.DocRear))
                {
                    _sPorts.Add("DOC-REAR");
                    _alTMDisplayTexts.Add(_sTextDokuPort);
                }
                if (_thePorts.Ports.ContainsKey(PortType.Visual))
                {
                    _sPorts.Add("TubePort");
                    _alTMDisplayTexts.Add(_sTextEyepieces);
                }
                if (_thePorts.Ports.ContainsKey(PortType.BottomPort))
                {
                    _sPorts.Add("BottomPort");
                    _alTMDisplayTexts.Add(_sTextBottomPort);
                }
                if (_thePorts.Ports.ContainsKey(PortType.LeftPort))
                {
                    _sPorts.Add("LeftPort");
                    _alTMDisplayTexts.Add(_sTextLeftPort);
                }
                if (_thePorts.Ports.ContainsKey(PortType.RightPort))
                {
                    _sPorts.Add("RightPort");
                    _alTMDisplayTexts.Add(_sTextRightPort);
                }
                if (_thePorts.Ports.ContainsKey(PortType.TopPort))
                {
                    _sPorts.Add("TopPort");
                    _alTMDisplayTexts.Add(_sTextTopPort);
                }

                // The count of _sPorts, which always equals _alTMDisplayTexts because both lists
                // are appended together.
                _iTMDisplayTextsMax = _sPorts.Count;
            }
            catch (CommunicationException ce)
            {
                Global.Log.WriteLine(ce, "catch CommunicationException");
            }
        }
        #endregion

        #endregion

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Disposes the component container only when called with disposing true, then hands
            // over to the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control with its designer defaults. Captions such as "1.25" or "Port:" and
        /// the initial check on Objective3Button are placeholders until BuildGUILayout and the
        /// updates overwrite them.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.labelTMPortDisplayText = new Label();
            this.lblMagChanger = new BRAVOZALabel();
            this.MagChangerToolbar = new BRAVOZAHorizontalToolbar();
            this.Objective7Button = new BRAVOZATinyButton();
            this.Objective6Button = new BRAVOZATinyButton();
            this.Objective5Button = new BRAVOZATinyButton();
            this.Objective4Button = new BRAVOZATinyButton();
            this.Objective3Button = new BRAVOZATinyButton();
            this.Objective2Button = new BRAVOZATinyButton();
            this.Objective1Button = new BRAVOZATinyButton();
            this.TubeToolbar = new BRAVOZAHorizontalToolbar();
            this.labelTMPortDisplayMag = new Label();
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.lblPort = new Label();
            this.panel3 = new Panel();
            this.panel4 = new BRAVOZAPanel();
            this.label2 = new Label();
            this.bravozaMiniButtonRotatePortInfo = new BRAVOZAMiniButton(true);
            this.MiniButtonImmDry = new BRAVOZAMiniButton();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new Font("Tahoma", 16F, FontStyle.Regular);
            this.label1.Location = new Point(15, 110);
            this.label1.Name = "label1";
            this.label1.Size = new Size(506, 28);
            this.label1.Text = "Objective Nosepiece - Mode: Dry";
            // 
            // labelTMPortDisplayText
            // 
            this.labelTMPortDisplayText.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.labelTMPortDisplayText.Font = new Font("Tahoma", 16F, FontStyle.Regular);
            this.labelTMPortDisplayText.Location = new Point(93, 43);
            this.labelTMPortDisplayText.Name = "labelTMPortDisplayText";
            this.labelTMPortDisplayText.Size = new Size(249, 28);
            this.labelTMPortDisplayText.Text = "Port:";
            this.labelTMPortDisplayText.TextAlign = ContentAlignment.TopRight;
            // 
            // lblMagChanger
            // 
            this.lblMagChanger.Font = new Font("Tahoma", 16F, FontStyle.Regular);
            this.lblMagChanger.LargeRoundings = false;
            this.lblMagChanger.Location = new Point(92, 413);
            this.lblMagChanger.Name = "lblMagChanger";
            this.lblMagChanger.Size = new Size(206, 57);
            this.lblMagChanger.TextAlignHorizontal = StringAlignment.Far;
            this.lblMagChanger.TextAlignVertical = StringAlignment.Center;
            this.lblMagChanger.Click += new EventHandler(this.lblMagChanger_Click);
            // 
            // MagChangerToolbar
            // 
            this.MagChangerToolbar.AllowAllOff = false;
            this.MagChangerToolbar.AutoSize = false;
            this.MagChangerToolbar.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.MagChangerToolbar.ButtonAllignment = HorizontalAlignment.Left;
            this.MagChangerToolbar.EnableRGBLine = false;
            this.MagChangerToolbar.Location = new Point(304, 410);
            this.MagChangerToolbar.Name = "MagChangerToolbar";
            this.MagChangerToolbar.NoOfButtons = 3;
            this.MagChangerToolbar.SelectedButtonIndex = -1;
            this.MagChangerToolbar.Size = new Size(226, 57);
            this.MagChangerToolbar.TabIndex = 9;
            this.MagChangerToolbar.Click += new EventHandler(this.MagChangerToolbar_Click);
            // 
            // Objective7Button
            // 
            this.Objective7Button.AutoCheck = true;
            this.Objective7Button.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.Objective7Button.BlackSelectedBackground = false;
            this.Objective7Button.Blinking = false;
            this.Objective7Button.ButtonType = ButtonType.CheckButton;
            this.Objective7Button.Checked = false;
            this.Objective7Button.iLeftImageIndex = -1;
            this.Objective7Button.ImageIndex = -1;
            this.Objective7Button.ImageIndexDisabled = -1;
            this.Objective7Button.ImageIndexSelected = -1;
            this.Objective7Button.ImageList = null;
            this.Objective7Button.iRightImageIndex = -1;
            this.Objective7Button.Location = new Point(274, 206);
            this.Objective7Button.Name = "Objective7Button";
            this.Objective7Button.Size = new Size(121, 44);
            this.Objective7Button.TabIndex = 7;
            this.Objective7Button.Text = "100";
            this.Objective7Button.Click += new EventHandler(this.ObjectiveButton_Click);
            // 
            // Objective6Button
            // 
            this.Objective6Button.AutoCheck = true;
            this.Objective6Button.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.Objective6Button.BlackSelectedBackground = false;
            this.Objective6Button.Blinking = false;
            this.Objective6Button.ButtonType = ButtonType.CheckButton;
            this.Objective6Button.Checked = false;
            this.Objective6Button.iLeftImageIndex = -1;
            this.Objective6Button.ImageIndex = -1;
            this.Objective6Button.ImageIndexDisabled = -1;
            this.Objective6Button.ImageIndexSelected = -1;
            this.Objective6Button.ImageList = null;
            this.Objective6Button.iRightImageIndex = -1;
            this.Objective6Button.Location = new Point(141, 206);
            this.Objective6Button.Name = "Objective6Button";
            this.Objective6Button.Size = new Size(121, 44);
            this.Objective6Button.TabIndex = 6;
            this.Objective6Button.Text = "63";
            this.Objective6Button.Click += new EventHandler(this.ObjectiveButton_Click);
            // 
            // Objective5Button
            // 
            this.Objective5Button.AutoCheck = true;
            this.Objective5Button.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.Objective5Button.BlackSelectedBackground = false;
            this.Objective5Button.Blinking = false;
            this.Objective5Button.ButtonType = ButtonType.CheckButton;
            this.Objective5Button.Checked = false;
            this.Objective5Button.iLeftImageIndex = -1;
            this.Objective5Button.ImageIndex = -1;
            this.Objective5Button.ImageIndexDisabled = -1;
            this.Objective5Button.ImageIndexSelected = -1;
            this.Objective5Button.ImageList = null;
            this.Objective5Button.iRightImageIndex = -1;
            this.Objective5Button.Location = new Point(8, 206);
            this.Objective5Button.Name = "Objective5Button";
            this.Objective5Button.Size = new Size(121, 44);
            this.Objective5Button.TabIndex = 5;
            this.Objective5Button.Text = "40";
            this.Objective5Button.Click += new EventHandler(this.ObjectiveButton_Click);
            // 
            // Objective4Button
            // 
            this.Objective4Button.AutoCheck = true;
            this.Objective4Button.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.Objective4Button.BlackSelectedBackground = false;
            this.Objective4Button.Blinking = false;
            this.Objective4Button.ButtonType = ButtonType.CheckButton;
            this.Objective4Button.Checked = false;
            this.Objective4Button.iLeftImageIndex = -1;
            this.Objective4Button.ImageIndex = -1;
            this.Objective4Button.ImageIndexDisabled = -1;
            this.Objective4Button.ImageIndexSelected = -1;
            this.Objective4Button.ImageList = null;
            this.Objective4Button.iRightImageIndex = -1;
            this.Objective4Button.Location = new Point(406, 156);
            this.Objective4Button.Name = "Objective4Button";
            this.Objective4Button.Size = new Size(121, 44);
            this.Objective4Button.TabIndex = 4;
            this.Objective4Button.Text = "20";
            this.Objective4Button.Click += new EventHandler(this.ObjectiveButton_Click);
            // 
            // Objective3Button
            // 
            this.Objective3Button.AutoCheck = true;
            this.Objective3Button.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.Objective3Button.BlackSelectedBackground = false;
            this.Objective3Button.Blinking = false;
            this.Objective3Button.ButtonType = ButtonType.CheckButton;
            this.Objective3Button.Checked = true;
            this.Objective3Button.iLeftImageIndex = -1;
            this.Objective3Button.ImageIndex = -1;
            this.Objective3Button.ImageIndexDisabled = -1;
            this.Objective3Button.ImageIndexSelected = -1;
            this.Objective3Button.ImageList = null;
            this.Objective3Button.iRightImageIndex = -1;
            this.Objective3Button.Location = new Point(274, 156);
            this.Objective3Button.Name = "Objective3Button";
            this.Objective3Button.Size = new Size(121, 44);
            this.Objective3Button.TabIndex = 3;
            this.Objective3Button.Text = "10";
            this.Objective3Button.Click += new EventHandler(this.ObjectiveButton_Click);
            // 
            // Objective2Button
            // 
            this.Objective2Button.AutoCheck = true;
            this.Objective2Button.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.Objective2Button.BlackSelectedBackground = false;
            this.Objective2Button.Blinking = false;
            this.Objective2Button.ButtonType = ButtonType.CheckButton;
            this.Objective2Button.Checked = false;
            this.Objective2Button.iLeftImageIndex = -1;
            this.Objective2Button.ImageIndex = -1;
            this.Objective2Button.ImageIndexDisabled = -1;
            this.Objective2Button.ImageIndexSelected = -1;
            this.Objective2Button.ImageList = null;
            this.Objective2Button.iRightImageIndex = -1;
            this.Objective2Button.Location = new Point(141, 156);
            this.Objective2Button.Name = "Objective2Button";
            this.Objective2Button.Size = new Size(121, 44);
            this.Objective2Button.TabIndex = 2;
            this.Objective2Button.Text = "5";
            this.Objective2Button.Click += new EventHandler(this.ObjectiveButton_Click);
            // 
            // Objective1Button
            // 
            this.Objective1Button.AutoCheck = true;
            this.Objective1Button.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.Objective1Button.BlackSelectedBackground = false;
            this.Objective1Button.Blinking = false;
            this.Objective1Button.ButtonType = ButtonType.CheckButton;
            this.Objective1Button.Checked = false;
            this.Objective1Button.iLeftImageIndex = -1;
            this.Objective1Button.ImageIndex = -1;
            this.Objective1Button.ImageIndexDisabled = -1;
            this.Objective1Button.ImageIndexSelected = -1;
            this.Objective1Button.ImageList = null;
            this.Objective1Button.iRightImageIndex = -1;
            this.Objective1Button.Location = new Point(8, 156);
            this.Objective1Button.Name = "Objective1Button";
            this.Objective1Button.Size = new Size(121, 44);
            this.Objective1Button.TabIndex = 1;
            this.Objective1Button.Text = "1.25";
            this.Objective1Button.Click += new EventHandler(this.ObjectiveButton_Click);
            // 
            // TubeToolbar
            // 
            this.TubeToolbar.AllowAllOff = false;
            this.TubeToolbar.AutoSize = false;
            this.TubeToolbar.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.TubeToolbar.ButtonAllignment = HorizontalAlignment.Left;
            this.TubeToolbar.EnableRGBLine = false;
            this.TubeToolbar.Location = new Point(8, 319);
            this.TubeToolbar.Name = "TubeToolbar";
            this.TubeToolbar.NoOfButtons = 7;
            this.TubeToolbar.SelectedButtonIndex = -1;
            this.TubeToolbar.Size = new Size(520, 67);
            this.TubeToolbar.TabIndex = 12;
            this.TubeToolbar.Text = "bravozaHorizontalToolbar2";
            this.TubeToolbar.Click += new EventHandler(this.bravozaHorizontalToolbar2_Click);
            // 
            // labelTMPortDisplayMag
            // 
            this.labelTMPortDisplayMag.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.labelTMPortDisplayMag.Font = new Font("Tahoma", 16F, FontStyle.Regular);
            this.labelTMPortDisplayMag.Location = new Point(340, 43);
            this.labelTMPortDisplayMag.Name = "labelTMPortDisplayMag";
            this.labelTMPortDisplayMag.Size = new Size(104, 28);
            this.labelTMPortDisplayMag.Text = "1x";
            this.labelTMPortDisplayMag.TextAlign = ContentAlignment.TopRight;
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.Black;
            this.panel1.Location = new Point(11, 100);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(514, 2);
            // 
            // panel2
            // 
            this.panel2.BackColor = Color.Black;
            this.panel2.Location = new Point(11, 265);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(514, 2);
            // 
            // lblPort
            // 
            this.lblPort.Font = new Font("Tahoma", 16F, FontStyle.Regular);
            this.lblPort.Location = new Point(14, 277);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new Size(508, 28);
            this.lblPort.Text = "Tube";
            // 
            // panel3
            // 
            this.panel3.BackColor = Color.Black;
            this.panel3.Location = new Point(11, 392);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(514, 2);
            // 
            // panel4
            // 
            this.panel4.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.panel4.Controls.Add(this.label2);
            this.panel4.Controls.Add(this.bravozaMiniButtonRotatePortInfo);
            this.panel4.Controls.Add(this.labelTMPortDisplayMag);
            this.panel4.Controls.Add(this.labelTMPortDisplayText);
            this.panel4.ImageAlignment = eAlignment.Left;
            this.panel4.ImageOrientation = eOrientation.Verical;
            this.panel4.LargeRoundings = true;
            this.panel4.Location = new Point(11, 14);
            this.panel4.Name = "panel4";
            this.panel4.NoOfPanelItems = 0;
            this.panel4.Size = new Size(514, 77);
            // 
            // label2
            // 
            this.label2.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.label2.Font = new Font("Tahoma", 16F, FontStyle.Regular);
            this.label2.Location = new Point(93, 11);
            this.label2.Name = "label2";
            this.label2.Size = new Size(351, 32);
            this.label2.Text = "Total Magnification on";
            this.label2.TextAlign = ContentAlignment.TopRight;
            // 
            // bravozaMiniButtonRotatePortInfo
            // 
            this.bravozaMiniButtonRotatePortInfo.AutoCheck = true;
            this.bravozaMiniButtonRotatePortInfo.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.bravozaMiniButtonRotatePortInfo.BlackSelectedBackground = false;
            this.bravozaMiniButtonRotatePortInfo.Blinking = false;
            this.bravozaMiniButtonRotatePortInfo.ButtonType = ButtonType.PushButton;
            this.bravozaMiniButtonRotatePortInfo.Checked = false;
            this.bravozaMiniButtonRotatePortInfo.ImageIndex = -1;
            this.bravozaMiniButtonRotatePortInfo.ImageIndexDisabled = -1;
            this.bravozaMiniButtonRotatePortInfo.ImageIndexSelected = -1;
            this.bravozaMiniButtonRotatePortInfo.ImageList = null;
            this.bravozaMiniButtonRotatePortInfo.Location = new Point(8, 8);
            this.bravozaMiniButtonRotatePortInfo.Name = "bravozaMiniButtonRotatePortInfo";
            this.bravozaMiniButtonRotatePortInfo.Size = new Size(78, 60);
            this.bravozaMiniButtonRotatePortInfo.TabIndex = 15;
            this.bravozaMiniButtonRotatePortInfo.Click += new EventHandler(this.bravozaMiniButtonRotatePortInfo_Click);
            // 
            // MiniButtonImmDry
            // 
            this.MiniButtonImmDry.AutoCheck = true;
            this.MiniButtonImmDry.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.MiniButtonImmDry.BlackSelectedBackground = false;
            this.MiniButtonImmDry.Blinking = false;
            this.MiniButtonImmDry.ButtonType = ButtonType.PushButton;
            this.MiniButtonImmDry.Checked = false;
            this.MiniButtonImmDry.ImageIndex = -1;
            this.MiniButtonImmDry.ImageIndexDisabled = -1;
            this.MiniButtonImmDry.ImageIndexSelected = -1;
            this.MiniButtonImmDry.ImageList = null;
            this.MiniButtonImmDry.Location = new Point(8, 410);
            this.MiniButtonImmDry.Name = "MiniButtonImmDry";
            this.MiniButtonImmDry.Size = new Size(78, 60);
            this.MiniButtonImmDry.TabIndex = 18;
            this.MiniButtonImmDry.Click += new EventHandler(this.MiniButtonImmDry_Click);
            // 
            // TabPage3Form
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.Controls.Add(this.MiniButtonImmDry);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.lblPort);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.TubeToolbar);
            this.Controls.Add(this.lblMagChanger);
            this.Controls.Add(this.MagChangerToolbar);
            this.Controls.Add(this.Objective7Button);
            this.Controls.Add(this.Objective6Button);
            this.Controls.Add(this.Objective5Button);
            this.Controls.Add(this.Objective4Button);
            this.Controls.Add(this.Objective3Button);
            this.Controls.Add(this.Objective2Button);
            this.Controls.Add(this.Objective1Button);
            this.Controls.Add(this.label1);
            this.Name = "TabPage3Form";
            this.Size = new Size(540, 480);
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

#region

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

#endregion

namespace JALTETOR.GUI.Janus
{
    public class TabPage2FormJ : LASSubControlClass, ITabPageForm
    {
        #region ## Member variables, properties, local subclasses

        // -- Magchanger --
        private string _sLabelMagchanger;
        private string _sLabelNosepieceLeft;

        // -- Nosepiece --
        private string _sLabelNosepieceRight;
        private ArrayList _TMPortText = new ArrayList();
        private List<double> _TMPortMagnification = new List<double>();
        private EHALMicroscope _theMicroscope;
        private Magchanger _theMagchanger;
        private NosepieceJanus _theNosepieceRight;
        private NosepieceJanus _theNosepieceLeft;
        private MicroscopePorts _thePorts;
        private Lamp _theLampLeft;
        private Lamp _theLampRight;
        private IMainForm _theMainForm;
        private List<double> _NosepieceMagnificationLeft;
        private List<double> _NosepieceMagnificationRight;
        private bool _NosepieceMagnificationDifferent;
        private int _TMPortIndex;
        private int _TMPortIndexMax;
        private string _sTextEyepieces;
        private string _sTextCamera;
        private string _sTextLeft;
        private string _sTextRight;
        private double _MagChangerMagnification;

        // -- Light --
        private string _sLabelIntensityFineText;
        private string _sLabelIntensityCoarseText;
        private string _sLabelIntensityText;
        private bool _IsDecoderSet;
        private Simultanfunction _theSimultanfunction;
        private string _sLabelTMPanel;

        #endregion
        
        #region Constructor
        
        /// <summary>
        /// Constructor of the class
        /// </summary>
        public TabPage2FormJ(IMainForm mainForm)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Do not set the back color if the style is a New Style
            if (!CurrentStyleAssemblyName.IsNewStyle)
            {
                labelTMPanelText.BackColor = CurrentStyleAssemblyName.PanelBackColor;
                labelTMPortDisplayText.BackColor = CurrentStyleAssemblyName.PanelBackColor;
                labelTMPortDisplayMag.BackColor = CurrentStyleAssemblyName.PanelBackColor;

                InfoPanel.Size = new Size(512, 80);
                InfoPanel.Location = new Point(14, 147);
                RotatePortInfoMiniButton.BackColor = CurrentStyleAssemblyName.PanelBackColor;
                RotatePortInfoMiniButton.Location = new Point(10, 5);
                LightControlLeft.Location = new Point(19, 64);
                LightControlRight.Location = new Point(297, 64);
                NosepieceButtonRight.Location = new Point(366, 298);
                labelNosepieceLeft.Location = new Point(56, 257);
                labelNosepieceRight.Location = new Point(373, 257);
                panel1.Size = new Size(520, 2);
                panel1.Location = new Point(10, 129);
                panel1.BackColor = CurrentStyleAssemblyName.LineBackColor;
                panel2.Size = new Size(520, 2);
                panel2.Location = new Point(10, 243);
                panel2.BackColor = CurrentStyleAssemblyName.LineBackColor;
                panel3.Size = new Size(520, 2);
                panel3.BackColor = CurrentStyleAssemblyName.LineBackColor;
                panel3.Location = new Point(10, 363);

                labelMagchangerToolbar.Location = new Point(90, 408);
                MagChangerToolbarJ.Size = new Size(226, 70);
                MagChangerToolbarJ.Location = new Point(375, 388);
            }
            _theMainForm = mainForm;
            
        }
        #endregion

        /// <summary>
        /// Build the GUI layout
        /// </summary>
        public override void BuildGUILayout()
        {
            // for loading icons
            Assembly assembly = typeof(BRAVOZA2TextLinesButton).Module.Assembly;

            InternalMapComponents();

            // Magchanger
            BuildMagchangerToolbar();            
                       
            // Nosepiece
            BuildNosepieceButtons();            

            if (_theMicroscope != null || Global.DemoMode)
            {
                SubscribeEventhandlers();
                LoadLocalizedStrings();
                SetLocalizedStrings();
                SetMagWarningIconLocation();
                HideMagWarningIcon();
            }

            if(Global.DemoMode)
            {
                ShowMagWarnigIcon();
            }
            

            // Magnification Panel
            RotatePortInfoMiniButton.ImageList = new ImageList();
            RotatePortInfoMiniButton.ImageList.ImageSize = new Size(CurrentStyleAssemblyName.IconSize, CurrentStyleAssemblyName.IconSize);
            Image image = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".MiniButton_RotateIcon.png"));
            RotatePortInfoMiniButton.ImageList.Images.Add(image);

            image = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".MiniButton_RotateIcon_selected.png"));
            RotatePortInfoMiniButton.ImageList.Images.Add(image);

            RotatePortInfoMiniButton.ImageIndex = 0;
            RotatePortInfoMiniButton.ImageIndexSelected = 1;            

            // Light
            // Left
            // Icon sizes for the new and old style. Icons differ in size
            if (CurrentStyleAssemblyName.IsNewStyle)
            {
                LightControlLeft.UserImageList.ImageSize = new Size(64, 25);
            }
            else
            {
                LightControlLeft.UserImageList.ImageSize = new Size(70, 32);
            }

            // Coarse
            image = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".buttonicon_coarse_big.png"));
            LightControlLeft.UserImageList.Images.Add(image);

            // Fine
            image = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".buttonicon_fine_big.png"));
            LightControlLeft.UserImageList.Images.Add(image);

            // Coarse red
            image = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".buttonicon_coarse_red_big.png"));
            LightControlLeft.UserImageList.Images.Add(image);

            // Fine red
            image = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".buttonicon_fine_red_big.png"));
            LightControlLeft.UserImageList.Images.Add(image);

            // Right
            // Icon sizes for the new and old style. Icons differ in size
            if (CurrentStyleAssemblyName.IsNewStyle)
            {
                LightControlRight.UserImageList.ImageSize = new Size(64, 25);
            }
            else
            {
                LightControlRight.UserImageList.ImageSize = new Size(70, 32);
            }

            // Coarse
            image = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".buttonicon_coarse_big.png"));
            LightControlRight.UserImageList.Images.Add(image);

            // Fine
            image = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".buttonicon_fine_big.png"));
            LightControlRight.UserImageList.Images.Add(image);

            // Coarse red
            image = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".buttonicon_coarse_red_big.png"));
            LightControlRight.UserImageList.Images.Add(image);

            // Fine red
            image = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".buttonicon_fine_red_big.png"));
            LightControlRight.UserImageList.Images.Add(image);
        }

        /// <summary>
        /// Update the data
        /// </summary>
        public override void UpdateData()
        {
            UpdateNosepieces();
            UpdateMagchanger();
            UpdateMagnificationPanel();
            UpdateLamp();
        }
        
        /// <summary>
        /// Instantiate the local instances
        /// to access them.
        /// </summary>
        private void InternalMapComponents()
        {
            _theMicroscope = Global.theHAL.Microscope;

            if (_theMicroscope == null)
            {
                return;
            }

            _theMagchanger = _theMicroscope.Magchanger;
            _theNosepieceLeft = _theMicroscope.NosepieceLeft;
            _theNosepieceRight = _theMicroscope.NosepieceRight;
            _thePorts = _theMicroscope.MicroscopePorts;
            _theLampLeft = _theMicroscope.Lamp;
            _theLampRight = _theMicroscope.LampRight;
            _theSimultanfunction = _theMicroscope.Simultanfunction;
        }

        #region Event handler / delegates

        /// <summary>
        /// Culture has been changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Instance_CultureChanged(object sender, EventArgs e)
        {
            LoadLocalizedStrings();
            SetLocalizedStrings();
        }        

        // -- SubscribeUnits --

        /// <summary>
        /// Event handlers
        /// </summary>
        private void SubscribeEventhandlers()
        {
            if (Global.DemoMode)
            {
                ResourceManager.Instance.CultureChanged += new EventHandler(Instance_CultureChanged);
                return;
            }
            ResourceManager.Instance.CultureChanged += new EventHandler(Instance_CultureChanged);
            // -- Magchanger --
            if (_theMagchanger != null)
            {
                _theMicroscope.SubscribeMagchangerControlEvent(new ControlChanged(Magchanger_Changed));
            }

            // -- Nosepiece --
            if (_theNosepieceLeft != null)
            {
                _theMicroscope.SubscribeNosepieceLeftControlEvent(new ControlChanged(NosepieceLeft_Changed));
                _theMicroscope.SubscribeNosePieceLeftStepModeControlEvent(new ControlChanged(NosepieceLeftStepSize_Changed));
            }

            if (_theNosepieceRight != null)
            {
                _theMicroscope.SubscribeNosepieceRightControlEvent(new ControlChanged(NosepieceRight_Changed));
            }

            _theMicroscope.SubscribeNosePieceRightStepModeControlEvent(new ControlChanged(NosepieceRightStepSize_Changed));

            if (_theMicroscope != null)
            {
                _theMicroscope.SelectedSyncModusChanged += Microscope_SelectedSyncModusChanged;
            }

            // -- Lamp --
            if (_theLampLeft != null)
            {
                _theMicroscope.SubscribeLampControlEvent(new ControlChanged(LampIntensityLeft_Changed));
                _theMicroscope.SubscribeLampReducedDurabillityLeftControlEvent(new ControlChanged(LampReducedDurabillityLeft_Changed));
            }

            if (_theLampRight != null)
            {
                _theMicroscope.SubscribeLampRightControlEvent(new ControlChanged(LampIntensityRight_Changed));
                _theMicroscope.SubscribeLampReducedDurabillityRightControlEvent(new ControlChanged(LampReducedDurabillityRight_Changed));
            }
        }

        #endregion

        /// <summary>
        /// Set localized strings to GUI elements
        /// </summary>
        private void SetLocalizedStrings()
        {
            //Magchanger
            labelMagchangerToolbar.Text = _sLabelMagchanger;

            //Nosepiece
            labelNosepieceRight.Text = _sLabelNosepieceRight;
            labelNosepieceLeft.Text = _sLabelNosepieceLeft;

            //Magnificaltion panel            
            labelTMPanelText.Text = _sLabelTMPanel;
        }

        /// <summary>
        /// Load localized strings
        /// </summary>
        private void LoadLocalizedStrings()
        {
            //Magchanger
            _sLabelMagchanger = ResourceManager.Instance.GetString("TabPage2_LabelMagChanger");

            //Nosepiece
            _sLabelNosepieceLeft = ResourceManager.Instance.GetString("TabPage2_LabelNosepieceLeft");
            _sLabelNosepieceRight = ResourceManager.Instance.GetString("TabPage2_LabelNosepieceRight");

            //Magnification panel
            _sTextEyepieces = ResourceManager.Instance.GetString("General_Eyepieces");
            _sTextCamera = ResourceManager.Instance.GetString("General_Camera");
            _sTextLeft = ResourceManager.Instance.GetString("General_Left");
            _sTextRight = ResourceManager.Instance.GetString("General_Right");
                       //Light
            _sLabelIntensityText = ResourceManager.Instance.GetString("TabPage2_UserControl1_IntensityText");
            _sLabelIntensityFineText = ResourceManager.Instance.GetString("TabPage2_UserControl1_IntensityFineText");
            _sLabelIntensityCoarseText = ResourceManager.Instance.GetString("TabPage2_UserControl1_IntensityCoarseText");
            _sLabelTMPanel = ResourceManager.Instance.GetString("TabPage2_LabelTM");
        }
        #region Magchanger

        /// <summary>
        /// Set the Magchanger value if the user clicks on one of the buttons
        /// </summary>
        /// <param name="pos">New position</param>
        private void SetMagchanger(int pos)
        {
            try
            {
                if (_theMagchanger != null)
                {
                    _theMagchanger.Current = pos;
                }
            }
            catch (CommunicationException ex)
            {
                Global.Log.WriteLine(ex, "catch CommunicationException");
            }
        }

        /// <summary>
        /// Show the selected value 
        /// </summary>
        /// <param name="pos">value of the magchanger</param>
        private void ShowSelectedMagchangerValue(int pos)
        {
            MagChangerToolbarJ.SelectedButtonIndex=-1;
            int iBtns = MagChangerToolbarJ.Items.Count;
            if (pos < iBtns & pos > -1)
            {
                MagChangerToolbarJ.SelectedButtonIndex = pos;
            }
            else
            {
                MagChangerToolbarJ.SelectedButtonIndex = -1;
            }
        }

        /// <summary>
        /// Event handler if the Magchanger has changed
        /// </summary>
        /// <param name="theUnit"></param>
        /// <param name="pos"></param>
        private void Magchanger_Changed(Unit theUnit, int pos)
        {
            if (Activated)
            {
                if (InvokeSelf(new ControlChanged(Magchanger_Changed), theUnit, pos))
                {
                    return;
                }
                ShowSelectedMagchangerValue(pos);
                ReadMagchangerMagnification(pos);
                UpdateTM(_TMPortIndex);
            }
        }

        private void ReadMagchangerMagnification(int pos)
        {
            if (_theMagchanger == null)
            {
                return;
            }
            if ((pos >= 0) && (pos < _theMagchanger.Items.Count))
            {
                try
                {
                    _MagChangerMagnification = _theMagchanger.Items[pos].Magnification.ToDouble();
                }
                catch (CommunicationException ex)
                {
                    Global.Log.WriteLine(ex, "catch CommunicationException");
                }
            }
        }

        private void BuildMagchangerToolbar()
        {
            MagChangerToolbarJ.Visible = false;
            labelMagchangerToolbar.Visible = false;            
            
            try
            {

                if (_theMagchanger == null)
                {
                    return;
                }
                // Number of Items/Magchanger
                int iBtns = _theMagchanger.Max + 1;
                
                if (iBtns >= 1)
                {
                    MagChangerToolbarJ.NoOfButtons = iBtns;
                    for(int i = 0; i < iBtns; i++)
                    {
                        MagChangerToolbarJ.Items[i].Text = _theMagchanger.Items[i].Name;
                    }
                    MagChangerToolbarJ.Visible = true;
                    labelMagchangerToolbar.Visible = true;
                }
            }
            catch (CommunicationException ex)
            {
                Global.Log.WriteLine(ex, "catch CommunicationException");
            }
        }

        // -- Events of the magchanger GUI elements --

        /// <summary>
        /// Magchanger 1 has been clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MagChangerToolbarJ_Click(object sender, EventArgs e)
        {
            int iPos = MagChangerToolbarJ.SelectedButtonIndex;
            if(iPos > -1)
            {
                SetMagchanger(iPos);
            }
        }
       
        /// <summary>
        /// Update the magchanger
        /// </summary>
        private void UpdateMagchanger()
        {
            if (_theMagchanger == null)
            {
                return;
            }

            int pos = -1;
            try
            {
                pos = _theMagchanger.Current;
            }
            catch (CommunicationException ex)
            {
                Global.Log.WriteLine(ex, "catch CommunicationException");
            }
            
            ShowSelectedMagchangerValue(pos);
            ReadMagchangerMagnification(pos);
        }

        #endregion        

        #region Nosepiece

        /// <summary>
        /// Event handler if the right nosepiece has been changed
        /// </summary>
        /// <param name="theUnit"></param>
        /// <param name="pos"></param>
        private void NosepieceRight_Changed(Unit theUnit, int pos)
        {
            if (Activated)
            {
                if ( InvokeSelf( new ControlChanged( NosepieceRight_Changed ), theUnit, pos ) )
                {
                    return;
                }
                ShowSelectedObjective(pos, "Right");
                CompareNosepieceMagnification();
                UpdateMagnificationPanel();
            }
        }

        private void NosepieceLeft_Changed(Unit theUnit, int pos)
        {
            if (Activated)
            {
                if (InvokeSelf(new ControlChanged(NosepieceLeft_Changed), theUnit, pos))
                {
                    return;
                }
                ShowSelectedObjective(pos, "Left");
                CompareNosepieceMagnification();
                UpdateMagnificationPanel();
            }
        }

        /// <summary>
        /// Show the selected objective
        /// </summary>
        /// <param name="pos"></param>
        private void ShowSelectedObjective(int pos, string Nosepiece)
        {
                        
            int maxPos, minPos;

            switch (Nosepiece)
            {
                case "Left":
                    maxPos = _theNosepieceLeft.Max;
                    minPos = _theNosepieceLeft.Min;
                    if (pos >= minPos && pos <= maxPos)
                    {
                        NosepieceButtonLeft.Text = _NosepieceMagnificationLeft[pos-1].ToString();
                    }
                    else
                    {
                        NosepieceButtonLeft.Text = "?";
                    }
                    break;

                case "Right":
                    maxPos = _theNosepieceRight.Max;
                    minPos = _theNosepieceRight.Min;
                    if (pos >= minPos && pos <= maxPos)
                    {
                        NosepieceButtonRight.Text = _NosepieceMagnificationRight[pos-1].ToString();
                    }
                    else
                    {
                        NosepieceButtonRight.Text = "?";
                    }

                    break;

                default:
                    NosepieceButtonLeft.Text = "?";
                    NosepieceButtonRight.Text = "?";
                    break;
            }
        }

        private void UpdateNosepieces()
        {
            int pos = -1;

            if (_theNosepieceLeft != null)
            {
                try
                {
                    pos = _theNosepieceLeft.Current;
                }
                catch (CommunicationException ex)
                {
                    Global.Log.WriteLine(ex, "catch CommunicationException");
                }
                ShowSelectedObjective(pos, "Left");
            }

            if (_theNosepieceRight != null)
            {
                pos = -1;
                try
                {
                    pos = _theNosepieceRight.Current;
                }
                catch (CommunicationException ex)
                {
                    Global.Log.WriteLine(ex, "catch CommunicationException");
                }
                ShowSelectedObjective(pos, "Right");
            }
            CompareNosepieceMagnification();
        }

        private void BuildNosepieceButtons()
        {
            int pos = -1;
            if (Global.DemoMode)
            {
                _NosepieceMagnificationLeft = new List<double>();
                _NosepieceMagnificationLeft.Add(1);
                _NosepieceMagnificationLeft.Add(10);
                _NosepieceMagnificationLeft.Add(30);
                NosepieceButtonLeft.Visible = true;
                labelNosepieceLeft.Visible = true;

                _NosepieceMagnificationRight = new List<double>();
                _NosepieceMagnificationRight.Add(1);
                _NosepieceMagnificationRight.Add(10);
                _NosepieceMagnificationRight.Add(25);
                NosepieceButtonRight.Visible = true;
                labelNosepieceRight.Visible = true;
                return;
            }

            ReadNosepiecemagnificationLeft();
            ReadNosepiecemagnificationRight();  
          

            NosepieceButtonLeft.Visible = false;
            labelNosepieceLeft.Visible = false;
            NosepieceButtonLeft.Checked = false;
            NosepieceButtonRight.Visible = false;
            labelNosepieceRight.Visible = false;
            NosepieceButtonRight.Checked = false;
            if (_theNosepieceLeft != null)
            {
                NosepieceButtonLeft.Visible = true;
                labelNosepieceLeft.Visible = true;

                try
                {
                    pos = _theNosepieceLeft.Current;
                }
                catch (CommunicationException ex)
                {
                    Global.Log.WriteLine(ex, "catch CommunicationException");
                }
                ShowSelectedObjective(pos, "Left");
            }

            if (_theNosepieceRight != null)
            {
                NosepieceButtonRight.Visible = true;
                labelNosepieceRight.Visible = true;
                try
                {
                    pos = _theNosepieceRight.Current;
                }catch(CommunicationException ex)
                {
                    Global.Log.WriteLine(ex, "catch CommunicationException");
                }
                ShowSelectedObjective(pos, "Right");
            }
        }

        private void ReadNosepiecemagnificationRight()
        {
            if (_theNosepieceRight == null)
            {
                return;
            }
            _NosepieceMagnificationRight = new List<double>();
                        
            var objectiveCount = _theNosepieceRight.ObjecrivesJanus.Count;
            try
            {
                for (int i = 0; i < objectiveCount; i++)
                {
                    _NosepieceMagnificationRight.Add(_theNosepieceRight.ObjecrivesJanus[i].Magnification.ToDouble());
                }
            }
            catch(CommunicationException ex)
            {
                Global.Log.WriteLine(ex, "catch CommunicationException");
            }
        }

        private void CompareNosepieceMagnification()
        {
            if (_theNosepieceLeft == null || _theNosepieceRight == null)
            {
                return;
            }
            double MagRight = -1;
            double MagLeft = -1;

            try
            {
                int nPosLeft = _theNosepieceLeft.Current;
                if ((_NosepieceMagnificationLeft.Count >= nPosLeft) && (nPosLeft > 0))
                {
                    MagLeft = _NosepieceMagnificationLeft[nPosLeft - 1];
                }

                int nPosRight = _theNosepieceRight.Current;
                if ((_NosepieceMagnificationRight.Count >= nPosRight) && (nPosRight > 0))
                {
                    MagRight = _NosepieceMagnificationRight[nPosRight - 1];
                }
            }
            catch (CommunicationException ex)
            {
                Global.Log.WriteLine(ex, "catch CommunicationException");
            }

            if (MagRight == -1 || MagLeft == -1)
            {
                return;
            }
            if (MagLeft != MagRight)
            {
                ShowMagWarnigIcon();
                _NosepieceMagnificationDifferent = true;
            }
            else
            {
                HideMagWarningIcon();
                _NosepieceMagnificationDifferent = false;
            }
        }

        private void SetMagWarningIconLocation()
        {
            int nObjectiveLeftRight = NosepieceButtonLeft.Right;
            int nObjectiveRightLeft = NosepieceButtonRight.Left;

            int nWhiteSpace = (nObjectiveRightLeft - nObjectiveLeftRight);            
            int nXpos = NosepieceButtonLeft.Right + (nWhiteSpace / 2) - bravozaWarningButton1.Width / 2;

            int nYpos = CurrentStyleAssemblyName.IsNewStyle ? NosepieceButtonLeft.Top - NosepieceButtonLeft.Height / 2 + bravozaWarningButton1.Height / 2 
                                                            : NosepieceButtonLeft.Top - NosepieceButtonLeft.Height / 2 + bravozaWarningButton1.Height;
            bravozaWarningButton1.Location = new Point(nXpos, nYpos);

            line1.Location = new Point(bravozaWarningButton1.Left - line1.Size.Width, bravozaWarningButton1.Top + bravozaWarningButton1.Height / 2);
            line2.Location = new Point(bravozaWarningButton1.Right, bravozaWarningButton1.Top + bravozaWarningButton1.Height / 2);

        }

        private void HideMagWarningIcon()
        {
            bravozaWarningButton1.Visible = false;
            line1.Visible = false;
            line2.Visible = false;
        }

        private void ShowMagWarnigIcon()
        {
            bravozaWarningButton1.Visible = true;
            line1.Visible = true;
            line2.Visible = true;
        }

        private void ReadNosepiecemagnificationLeft()
        { 
            if(_theNosepieceLeft == null)
            {
                return;
            }
            _NosepieceMagnificationLeft = new List<double>();

            var objectiveCount = _theNosepieceLeft.ObjecrivesJanus.Count;
            try
            {
                for (int i = 0; i < objectiveCount; i++)
                {
                    _NosepieceMagnificationLeft.Add(_theNosepieceLeft.ObjecrivesJanus[i].Magnification.ToDouble());
                }
            }
            catch (CommunicationException ex)
            {
                Global.Log.WriteLine(ex, "catch CommunicationException");
            }
        }

        
        private void NosepieceButtonLeft_Click(object sender, EventArgs e)
        {
            NosepieceButtonLeft.Checked = false;
        }

        private void NosepieceButtonRight_Click(object sender, EventArgs e)
        {
            NosepieceButtonRight.Checked = false;
        }

        private void NosepieceLeftStepSize_Changed(Unit theUnit, int pos)
        {
            if (!_IsDecoderSet)
            {
                if (InvokeSelf(new ControlChanged(NosepieceLeftStepSize_Changed), theUnit, pos))
                {
                    return;
                }


                if (_theSimultanfunction != null)
                {
                    _theSimultanfunction.ConfigureDecoders = _theMicroscope.SelectedSyncModus;
                    _IsDecoderSet = true;
                }
            }
            else
            {
                _IsDecoderSet = false;
            }
        }

        
        private void NosepieceRightStepSize_Changed(Unit theUnit, int pos)
        {
            if (!_IsDecoderSet)
            {
                if (InvokeSelf(new ControlChanged(NosepieceRightStepSize_Changed), theUnit, pos))
                {
                    return;
                }

                if (_theSimultanfunction != null)
                {
                    _theSimultanfunction.ConfigureDecoders = _theMicroscope.SelectedSyncModus;
                    _IsDecoderSet = true;
                }
            }
            else
            {
                _IsDecoderSet = false;
            }

        }

        private void Microscope_SelectedSyncModusChanged(object sender, System.EventArgs e)
        {
            if (InvokeSelf(new EventHandler(Microscope_SelectedSyncModusChanged)))
            {
                return;
            }

            if (_theSimultanfunction != null)
            {
                _theSimultanfunction.ConfigureDecoders = _theMicroscope.SelectedSyncModus;
            }
       }
        #endregion      
        
        private void RotatePortInfoMiniButton_Click(object sender, EventArgs e)
        {
            if (_TMPortIndex < _TMPortIndexMax - 1)
            {
                _TMPortIndex += 1;
            }
            else
            {
                _TMPortIndex = 0;
            }
            UpdateTM(_TMPortIndex);
        }

        private void UpdateTM(int portIndex) //port is index
        {
            if (portIndex >= 0 && portIndex < _TMPortText.Count)
            {
                labelTMPortDisplayText.Text = _TMPortText[portIndex].ToString();
            }
            double Mag = 1;
            if (!Global.DemoMode)
            {
                Mag = CalcTM(portIndex);
            }

            string sTemp = Mag.ToString("f2") + "x";
            labelTMPortDisplayMag.Text = sTemp.Replace(",", ".");
        }
        
        private double CalcTM(int portIndex)
        {
            double p = 0; //Port Magnification;
            double o = 0; //Objective Magnification

            try
            {
                if (_NosepieceMagnificationDifferent == true)
                {
                    if (portIndex >= 0 && portIndex < _TMPortMagnification.Count)
                    {
                        p = _TMPortMagnification[portIndex];
                    }

                    switch (portIndex)
                    {
                        case 0:
                        case 1:
                            int nObjectivePosLeft = _theNosepieceLeft.Current;
                            if ((nObjectivePosLeft >= _theNosepieceLeft.Min) && (nObjectivePosLeft <= _theNosepieceLeft.Max) &&
                                (_NosepieceMagnificationLeft.Count >= nObjectivePosLeft))
                            {
                                o = _NosepieceMagnificationLeft[nObjectivePosLeft - 1];
                            }
                            break;
                        case 2:
                        case 3:
                            int nObjectivePosRight = _theNosepieceRight.Current;
                            if ((nObjectivePosRight >= _theNosepieceRight.Min) && (nObjectivePosRight <= _theNosepieceRight.Max) &&
                                (_NosepieceMagnificationRight.Count >= nObjectivePosRight))
                            {
                                o = _NosepieceMagnificationRight[nObjectivePosRight - 1];
                            }
                            break;
                        default:
                            o = 0;
                            break;
                    }
                }
                else
                {
                    if (portIndex >= 0 && portIndex < _TMPortMagnification.Count)
                    {
                        p = _TMPortMagnification[portIndex];
                    }
                    int nObjectivePos = _theNosepieceLeft != null ? _theNosepieceLeft.Current : -1;
                    if ((_theNosepieceLeft != null) && (nObjectivePos >= _theNosepieceLeft.Min) && (nObjectivePos <= _theNosepieceLeft.Max) &&
                        (_NosepieceMagnificationLeft.Count >= nObjectivePos))
                    {
                        o = _NosepieceMagnificationLeft[nObjectivePos - 1];
                    }
                }
            }
            catch (CommunicationException ex)
            {
                Global.Log.WriteLine(ex, "catch CommunicationException");
            }
            return p * o * _MagChangerMagnification;
        }

        private void UpdateMagnificationPanel()
        {
            _TMPortText.Clear();
            _TMPortMagnification.Clear();
            if (_thePorts == null)
            {
                return;
            }

            if (_NosepieceMagnificationDifferent == true)
            {
                _TMPortText.Add(_sTextEyepieces + " " + _sTextLeft);
                _TMPortMagnification.Add(_thePorts.Ports[PortType.Visual].PortMagnification);
                _TMPortText.Add(_sTextCamera + " " + _sTextLeft);
                _TMPortMagnification.Add(_thePorts.Ports[PortType.DocTop].PortMagnification);

                _TMPortText.Add(_sTextEyepieces + " " + _sTextRight);
                _TMPortMagnification.Add(_thePorts.Ports[PortType.Visual].PortMagnification);
                _TMPortText.Add(_sTextCamera + " " + _sTextRight);
                _TMPortMagnification.Add(_thePorts.Ports[PortType.DocTop].PortMagnification);
                _TMPortIndexMax = 4;
            }
            else
            {
                //Eyepiece
                _TMPortText.Add(_sTextEyepieces);
                _TMPortMagnification.Add(_thePorts.Ports[PortType.Visual].PortMagnification);

                //Camera
                _TMPortText.Add(_sTextCamera);
                _TMPortMagnification.Add(_thePorts.Ports[PortType.DocTop].PortMagnification);
                _TMPortIndexMax = 2;
                if (_TMPortIndexMax <= _TMPortIndex)
                {
                    _TMPortIndex = 0;
                }
            }
            UpdateTM(_TMPortIndex);
        }

        #region - Light

        /// <summary>
        /// Event handler from the Hardware if the light has been changed
        /// </summary>
        /// <param name="theUnit">Sender unit</param>
        /// <param name="value">the current value</param>
        private void LampIntensityLeft_Changed(Unit theUnit, int value)
        {
            if (Activated)
            {
                if (InvokeSelf(new ControlChanged(LampIntensityLeft_Changed), theUnit, value))
                {
                    return;
                }
                if (value > -1)
                {
                    ShowCurrentLampValue(value, "Left");
                }
            }
        }

        private void LampIntensityRight_Changed(Unit theUnit, int value)
        {
            if (Activated)
            {
                if (InvokeSelf(new ControlChanged(LampIntensityRight_Changed), theUnit, value))
                {
                    return;
                }
                if (value > -1)
                {
                    ShowCurrentLampValue(value, "Right");
                }
            }
        }

        /// <summary>
        /// Handling if the lamp durability has changed
        /// </summary>
        /// <param name="theUnit"></param>
        /// <param name="pos"></param>
        private void LampReducedDurabillityRight_Changed(Unit theUnit, int pos)
        {
            if (Activated)
            {
                if (InvokeSelf(new ControlChanged(LampReducedDurabillityRight_Changed), theUnit, pos))
                {
                    return;
                }
                eDataStepMode stepMode = GetLampStepMode("Right");
                SetLampStepMode(stepMode, "Right");
            }
        }

        private void LampReducedDurabillityLeft_Changed(Unit theUnit, int pos)
        {
            if (Activated)
            {
                if (InvokeSelf(new ControlChanged(LampReducedDurabillityLeft_Changed), theUnit, pos))
                {
                    return;
                }
                eDataStepMode stepMode = GetLampStepMode("Left");
                SetLampStepMode(stepMode, "Left");
            }
        }

        private void ShowCurrentLampValue(int value, string lamp)
        {
            if (lamp == "Right")
            {
                LightControlRight.DataValue = value;
            }
            if (lamp == "Left")
            {
                LightControlLeft.DataValue = value;
            }
        }
        
        
        /// <summary>
        /// Set the coarse or fine mode
        /// </summary>
        /// <param name="mode">coarse or fine</param>
        private void SetLampStepMode(eDataStepMode mode, string lamp)
        {
            bool ReducedDurabillity;
            if (lamp=="Right")
            {
                ReducedDurabillity = _theLampRight != null && _theLampRight.GetLampReducedDurabillity();
                if (mode == eDataStepMode.Fine)
                {
                    labelLightControlRight.Text = _sLabelIntensityFineText + " " + _sTextRight;
                    if (ReducedDurabillity)
                    {
                        LightControlRight.UserImageIndex = 3;
                    }
                    else
                    {
                        LightControlRight.UserImageIndex = 1;
                    }
                    LightControlRight.DataStepMode = eDataStepMode.Fine;
                }
                else if (mode == eDataStepMode.Coarse)
                {
                    labelLightControlRight.Text = _sLabelIntensityCoarseText + " " + _sTextRight;
                    if (ReducedDurabillity)
                    {
                        LightControlRight.UserImageIndex = 2;
                    }
                    else
                    {
                        LightControlRight.UserImageIndex = 0;
                    }
                    LightControlRight.DataStepMode = eDataStepMode.Coarse;
                }
                else
                {
                    labelLightControlRight.Text = _sLabelIntensityText + " " + _sTextRight;
                    LightControlRight.UserImageIndex = -1;
                    LightControlRight.DataStepMode = eDataStepMode.Fine;
                }
            }
            if (lamp=="Left")
            {
                ReducedDurabillity = _theLampLeft != null && _theLampLeft.GetLampReducedDurabillity();
                if (mode == eDataStepMode.Fine)
                {
                    labelLightControlLeft.Text = _sLabelIntensityFineText + " " + _sTextLeft;
                    if (ReducedDurabillity)
                    {
                        LightControlLeft.UserImageIndex = 3;
                    }
                    else
                    {
                        LightControlLeft.UserImageIndex = 1;
                    }
                    LightControlLeft.DataStepMode = eDataStepMode.Fine;
                    return;
                }
                if (mode == eDataStepMode.Coarse)
                {
                    labelLightControlLeft.Text = _sLabelIntensityCoarseText + " " + _sTextLeft;
                    if (ReducedDurabillity)
                    {
                        LightControlLeft.UserImageIndex = 2;
                    }
                    else
                    {
                        LightControlLeft.UserImageIndex = 0;
                    }
                    LightControlLeft.DataStepMode = eDataStepMode.Coarse;
                    return;
                }
                labelLightControlLeft.Text = _sLabelIntensityText + " " + _sTextLeft;
                LightControlLeft.UserImageIndex = -1;
                LightControlLeft.DataStepMode = eDataStepMode.Fine;
            }
        }

        /// <summary>
        /// External decrement (fine or coarse) 
        /// </summary>
        private void LightControlLeft_DataValueDecreased(object sender, EventArgs e)
        {
            if (LightControlLeft.DataStepMode == eDataStepMode.Fine)
            {
                SetLampValue(LightControlLeft.DataValue, "Left");
            }
            else
            {
                SetLampValueStep(-1, LightControlLeft.DataValue, "Left");
            }
        }

        /// <summary>
        /// External increment (fine or coarse) 
        /// </summary>
        private void LightControlLeft_DataValueIncreased(object sender, EventArgs e)
        {
            if (LightControlLeft.DataStepMode == eDataStepMode.Fine)
            {
                SetLampValue(LightControlLeft.DataValue, "Left");
            }
            else
            {
                SetLampValueStep(1, LightControlLeft.DataValue, "Left");
            }
        }

        /// <summary>
        /// External decrement (fine or coarse) 
        /// </summary>
        private void LightControlRight_DataValueDecreased(object sender, EventArgs e)
        {
            if (LightControlRight.DataStepMode == eDataStepMode.Fine)
            {
                SetLampValue(LightControlRight.DataValue, "Right");
            }
            else
            {
                SetLampValueStep(-1, LightControlRight.DataValue, "Right");
            }
        }

        /// <summary>
        /// External increment (fine or coarse) Right
        /// </summary>
        private void LightControlRight_DataValueIncreased(object sender, EventArgs e)
        {
            if (LightControlRight.DataStepMode == eDataStepMode.Fine)
            {
                SetLampValue(LightControlRight.DataValue, "Right");
            }
            else
            {
                SetLampValueStep(1, LightControlRight.DataValue, "Right");
            }
        }

        /// <summary>
        /// Set the lamp value
        /// </summary>
        /// <param name="iNewValue"></param>
        private void SetLampValue(int iNewValue, string lamp)
        {
            if (lamp == "Left")
            {
                if (_theLampLeft == null)
                {
                    return;
                }

                try
                {
                    _theLampLeft.MoveToAsync(iNewValue);
                }
                catch (CommunicationException ex)
                {
                    Global.Log.WriteLine(ex, "catch CommunicationException");
                }
            }
            if (lamp == "Right")
            {
                if (_theLampRight == null)
                {
                    return;
                }

                try
                {
                    _theLampRight.MoveToAsync(iNewValue);
                }
                catch (CommunicationException ex)
                {
                    Global.Log.WriteLine(ex, "catch CommunicationException");
                }
            }
        }
        
        /// <summary>
        /// Set the lamp value (eCounterDataValueAdjustEventArgs.DataStepMode == eDataStepMode.COARSE
        /// </summary>
        /// <param name="iNewValue"></param>
        private void SetLampValueStep(int direction, int iNewValue, string lamp)
        {
            if (lamp == "Left")
            {
                if (_theLampLeft == null)
                {
                    return;
                }

                try
                {
                    if (direction == 1)
                    {
                        _theLampLeft.MoveToAsync(iNewValue);
                    }
                    else
                    {
                        _theLampLeft.MoveToAsync(iNewValue);
                    }
                }
                catch (CommunicationException ex)
                {
                    Global.Log.WriteLine(ex, "catch CommunicationException");
                }
            }

            if (lamp == "Right")
            {
                if (_theLampRight == null)
                {
                    return;
                }
                try
                {
                    if (direction == 1)
                    {
                        _theLampRight.MoveToAsync(iNewValue);
                    }
                    else
                    {
                        _theLampRight.MoveToAsync(iNewValue);
                    }
                }
                catch (CommunicationException ex)
                {
                    Global.Log.WriteLine(ex, "catch CommunicationException");
                }
            }
        }

        // Update the lamps
        private void UpdateLamp()
        {
            if (Global.DemoMode)
            {
                return;
            }

            eDataStepMode stepModeLeft = GetLampStepMode("Left");
            eDataStepMode stepModeRight = GetLampStepMode("Right");            

            GetAllRanges();

            SetLampStepMode(stepModeRight, "Right");
            SetLampStepMode(stepModeLeft, "Left");

            if (_theLampLeft != null)
            {
                try
                {
                    ShowCurrentLampValue(_theLampLeft.Current, "Left");
                }
                catch (CommunicationException ex)
                {
                    Global.Log.WriteLine(ex, "catch CommunicationException");
                }
            }

            if (_theLampRight != null)
            {
                try
                {
                    ShowCurrentLampValue(_theLampRight.Current, "Right");
                }
                catch (CommunicationException ex)
                {
                    Global.Log.WriteLine(ex, "catch CommunicationException");
                }
            }
        }

        /// <summary>
        /// Read all ranges of Hardware and set them to the GUI elements;
        /// </summary>
        private void GetAllRanges()
        {
            if (_theMicroscope != null)
            {
                if (_theLampLeft != null)
                {
                    try
                    {
                        LightControlLeft.DataMax = _theLampLeft.Max;
                        LightControlLeft.DataMin = _theLampLeft.Min;
                    }
                    catch (CommunicationException ex)
                    {
                        Global.Log.WriteLine(ex, "catch CommunicationException");
                    }
                }

                if (_theLampRight != null)
                {
                    try
                    {
                        LightControlRight.DataMax = _theLampRight.Max;
                        LightControlRight.DataMin = _theLampRight.Min;
                    }
                    catch (CommunicationException ex)
                    {
                        Global.Log.WriteLine(ex, "catch CommunicationException");
                    }
                }
            }
        }

        /// <summary>
        /// Event handler if the internal mode (fine or coarse has bee changed
        /// </summary>
        /// <param name="enumMode"></param>
        private void LightControlLeft_OnDataStepModeChanged(eDataStepMode enumMode)
        {
            if (Global.DemoMode)
            {
                return;
            }
            eDataStepMode mode = GetLampStepMode("Left");
            if (mode == eDataStepMode.Fine)
            {
                SetLampStepMode(eDataStepMode.Coarse, "Left");
                return;
            }
            if (mode == eDataStepMode.Coarse)
            {
                SetLampStepMode(eDataStepMode.Fine, "Left");
            }
        }

        private void LightControlRight_OnDataStepModeChanged(eDataStepMode enumMode)
        {
            if (Global.DemoMode)
            {
                return;
            }
            eDataStepMode mode = GetLampStepMode("Right");
            if (mode == eDataStepMode.Fine)
            {
                SetLampStepMode(eDataStepMode.Coarse, "Right");
                return;
            }
            if (mode == eDataStepMode.Coarse)
            {
                SetLampStepMode(eDataStepMode.Fine, "Right");
            }
        }
        
        /// <summary>
        /// Get the lamp step mode
        /// </summary>
        /// <returns>FINE or COARSE</returns>
        private eDataStepMode GetLampStepMode(string Lamp)
        {
            eDataStepMode stepMode = eDataStepMode.Fine;
            try
            {
                if (Lamp == "Left")
                {
                    if (LightControlLeft.DataStepMode == eDataStepMode.Fine)
                    {
                        stepMode = eDataStepMode.Fine;
                    }
                    else
                    {
                        stepMode = eDataStepMode.Coarse;
                    }
                }
                if (Lamp == "Right")
                {
                    if (LightControlRight.DataStepMode == eDataStepMode.Fine)
                    {
                        stepMode = eDataStepMode.Fine;
                    }
                    else
                    {
                        stepMode = eDataStepMode.Coarse;
                    }
                }
            }
            catch (CommunicationException ex)
            {
                Global.Log.WriteLine(ex, "catch CommunicationException");
            }

            return stepMode;
        }


        #endregion

        #region CompactFramework Windows Form Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code generated by CompactFramework Designer

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            InfoPanel = new BRAVOZAPanel();
            labelTMPanelText = new Label();
            labelTMPortDisplayMag = new Label();
            labelTMPortDisplayText = new Label();
            RotatePortInfoMiniButton = new BRAVOZAMiniButton(true);
            NosepieceButtonLeft = new BRAVOZATinyButton();
            NosepieceButtonRight = new BRAVOZATinyButton();
            MagChangerToolbarJ = new BRAVOZAHorizontalToolbar();
            labelMagchangerToolbar = new Label();
            labelNosepieceRight = new Label();
            labelNosepieceLeft = new Label();
            LightControlLeft = new BRAVOZACounterLargeButton();
            LightControlRight = new BRAVOZACounterLargeButton();
            labelLightControlRight = new Label();
            labelLightControlLeft = new Label();
            panel1 = new Panel();
            panel2 = new Panel();
            panel3 = new Panel();
            bravozaWarningButton1 = new BRAVOZAWarningButton();
            line2 = new Panel();
            line1 = new Panel();
            InfoPanel.SuspendLayout();
            SuspendLayout();
            // 
            // InfoPanel
            // 
            InfoPanel.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            InfoPanel.Controls.Add(labelTMPanelText);
            InfoPanel.Controls.Add(labelTMPortDisplayMag);
            InfoPanel.Controls.Add(labelTMPortDisplayText);
            InfoPanel.Controls.Add(RotatePortInfoMiniButton);
            InfoPanel.ImageAlignment = eAlignment.Left;
            InfoPanel.ImageOrientation = eOrientation.Verical;
            InfoPanel.LargeRoundings = true;
            InfoPanel.Location = new Point(11, 151);
            InfoPanel.Name = "InfoPanel";
            InfoPanel.NoOfPanelItems = 0;
            InfoPanel.Size = new Size(518, 75);
            // 
            // labelTMPanelText
            // 
            labelTMPanelText.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            labelTMPanelText.Font = new Font("Tahoma", 16F, FontStyle.Regular);
            labelTMPanelText.Location = new Point(129, 11);
            labelTMPanelText.Name = "labelTMPanelText";
            labelTMPanelText.Size = new Size(252, 28);
            labelTMPanelText.Text = "Total Magnification on";
            labelTMPanelText.TextAlign = ContentAlignment.TopRight;
            // 
            // labelTMPortDisplayMag
            // 
            labelTMPortDisplayMag.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            labelTMPortDisplayMag.Font = new Font("Tahoma", 16F, FontStyle.Bold);
            labelTMPortDisplayMag.Location = new Point(405, 31);
            labelTMPortDisplayMag.Name = "labelTMPortDisplayMag";
            labelTMPortDisplayMag.Size = new Size(85, 27);
            labelTMPortDisplayMag.Text = "1x";
            labelTMPortDisplayMag.TextAlign = ContentAlignment.TopCenter;
            // 
            // labelTMPortDisplayText
            // 
            labelTMPortDisplayText.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            labelTMPortDisplayText.Font = new Font("Tahoma", 16F, FontStyle.Regular);
            labelTMPortDisplayText.Location = new Point(129, 40);
            labelTMPortDisplayText.Name = "labelTMPortDisplayText";
            labelTMPortDisplayText.Size = new Size(252, 28);
            labelTMPortDisplayText.Text = "Port:";
            labelTMPortDisplayText.TextAlign = ContentAlignment.TopRight;
            // 
            // RotatePortInfoMiniButton
            // 
            RotatePortInfoMiniButton.AutoCheck = true;
            RotatePortInfoMiniButton.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            RotatePortInfoMiniButton.BlackSelectedBackground = false;
            RotatePortInfoMiniButton.Blinking = false;
            RotatePortInfoMiniButton.ButtonType = ButtonType.PushButton;
            RotatePortInfoMiniButton.Checked = false;
            RotatePortInfoMiniButton.ImageIndex = -1;
            RotatePortInfoMiniButton.ImageIndexDisabled = -1;
            RotatePortInfoMiniButton.ImageIndexSelected = -1;
            RotatePortInfoMiniButton.ImageList = null;
            RotatePortInfoMiniButton.Location = new Point(7, 7);
            RotatePortInfoMiniButton.Name = "RotatePortInfoMiniButton";
            RotatePortInfoMiniButton.Size = new Size(78, 60);
            RotatePortInfoMiniButton.TabIndex = 0;
            RotatePortInfoMiniButton.Click += new EventHandler(RotatePortInfoMiniButton_Click);
            // 
            // NosepieceButtonLeft
            // 
            NosepieceButtonLeft.AutoCheck = true;
            NosepieceButtonLeft.BlackSelectedBackground = false;
            NosepieceButtonLeft.Blinking = false;
            NosepieceButtonLeft.ButtonType = ButtonType.PushButton;
            NosepieceButtonLeft.Checked = false;
            NosepieceButtonLeft.iLeftImageIndex = -1;
            NosepieceButtonLeft.ImageIndex = -1;
            NosepieceButtonLeft.ImageIndexDisabled = -1;
            NosepieceButtonLeft.ImageIndexSelected = -1;
            NosepieceButtonLeft.ImageList = null;
            NosepieceButtonLeft.iRightImageIndex = -1;
            NosepieceButtonLeft.Location = new Point(49, 298);
            NosepieceButtonLeft.Name = "NosepieceButtonLeft";
            NosepieceButtonLeft.Size = new Size(121, 44);
            NosepieceButtonLeft.TabIndex = 1;
            NosepieceButtonLeft.Click += new EventHandler(NosepieceButtonLeft_Click);
            // 
            // NosepieceButtonRight
            // 
            NosepieceButtonRight.AutoCheck = true;
            NosepieceButtonRight.BlackSelectedBackground = false;
            NosepieceButtonRight.Blinking = false;
            NosepieceButtonRight.ButtonType = ButtonType.PushButton;
            NosepieceButtonRight.Checked = false;
            NosepieceButtonRight.iLeftImageIndex = -1;
            NosepieceButtonRight.ImageIndex = -1;
            NosepieceButtonRight.ImageIndexDisabled = -1;
            NosepieceButtonRight.ImageIndexSelected = -1;
            NosepieceButtonRight.ImageList = null;
            NosepieceButtonRight.iRightImageIndex = -1;
            NosepieceButtonRight.Location = new Point(369, 298);
            NosepieceButtonRight.Name = "NosepieceButtonRight";
            NosepieceButtonRight.Size = new Size(121, 44);
            NosepieceButtonRight.TabIndex = 0;
            NosepieceButtonRight.Click += new EventHandler(NosepieceButtonRight_Click);
            // 
            // MagChangerToolbarJ
            // 
            MagChangerToolbarJ.AllowAllOff = false;
            MagChangerToolbarJ.AutoSize = false;
            MagChangerToolbarJ.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            MagChangerToolbarJ.ButtonAllignment = HorizontalAlignment.Left;
            MagChangerToolbarJ.EnableRGBLine = false;
            MagChangerToolbarJ.Location = new Point(382, 388);
            MagChangerToolbarJ.Name = "MagChangerToolbarJ";
            MagChangerToolbarJ.NoOfButtons = 2;
            MagChangerToolbarJ.SelectedButtonIndex = -1;
            MagChangerToolbarJ.Size = new Size(153, 62);
            MagChangerToolbarJ.TabIndex = 10;
            MagChangerToolbarJ.Click += new EventHandler(MagChangerToolbarJ_Click);
            // 
            // labelMagchangerToolbar
            // 
            labelMagchangerToolbar.Font = new Font("Tahoma", 16F, FontStyle.Regular);
            labelMagchangerToolbar.Location = new Point(98, 403);
            labelMagchangerToolbar.Name = "labelMagchangerToolbar";
            labelMagchangerToolbar.Size = new Size(283, 28);
            labelMagchangerToolbar.Text = "Mag-Changer";
            labelMagchangerToolbar.TextAlign = ContentAlignment.TopRight;
            // 
            // labelNosepieceRight
            // 
            labelNosepieceRight.Font = new Font("Tahoma", 16F, FontStyle.Regular);
            labelNosepieceRight.Location = new Point(376, 257);
            labelNosepieceRight.Name = "labelNosepieceRight";
            labelNosepieceRight.Size = new Size(200, 28);
            labelNosepieceRight.Text = "Objective Right";
            labelNosepieceRight.TextAlign = ContentAlignment.TopLeft;
            // 
            // labelNosepieceLeft
            // 
            labelNosepieceLeft.Font = new Font("Tahoma", 16F, FontStyle.Regular);
            labelNosepieceLeft.Location = new Point(56, 257);
            labelNosepieceLeft.Name = "labelNosepieceLeft";
            labelNosepieceLeft.Size = new Size(200, 28);
            labelNosepieceLeft.Text = "Objective Left";
            labelNosepieceLeft.TextAlign = ContentAlignment.TopLeft;
            // 
            // LightControlLeft
            // 
            LightControlLeft.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            LightControlLeft.CounterTickAccelerationEnable = false;
            LightControlLeft.CounterTickAccelerationIncrease = 2;
            LightControlLeft.CounterTickAccelerationMax = 255;
            LightControlLeft.CounterTickAccelerationNoLinear = false;
            LightControlLeft.CounterTickAccelerationThreshold = 4;
            LightControlLeft.DataLargeStep = 50;
            LightControlLeft.DataMax = 1;
            LightControlLeft.DataMin = 0;
            LightControlLeft.DataSmallStep = 5;
            LightControlLeft.DataStepMode = eDataStepMode.Fine;
            LightControlLeft.DataValue = 0;
            LightControlLeft.DisplayOverlayText = "";
            LightControlLeft.EnableDataStepModeSwitching = true;
            LightControlLeft.Location = new Point(19, 76);
            LightControlLeft.Name = "LightControlLeft";
            LightControlLeft.Size = new Size(208, 44);
            LightControlLeft.TabIndex = 17;
            LightControlLeft.Text = "bravozaCounterLargeButton1";
            LightControlLeft.TimerInterval = 300;
            LightControlLeft.Units = "";
            LightControlLeft.Font = new Font("Tahoma", 14F, FontStyle.Regular);
            LightControlLeft.UserImageIndex = -1;
            LightControlLeft.DataValueDecreased += new EventHandler(LightControlLeft_DataValueDecreased);
            LightControlLeft.DataValueIncreased += new EventHandler(LightControlLeft_DataValueIncreased);
            LightControlLeft.OnDataStepModeChanged += new BRAVOZACounterLargeButton.DataStepModeChangedHandler(LightControlLeft_OnDataStepModeChanged);
            // 
            // LightControlRight
            // 
            LightControlRight.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            LightControlRight.CounterTickAccelerationEnable = false;
            LightControlRight.CounterTickAccelerationIncrease = 2;
            LightControlRight.CounterTickAccelerationMax = 255;
            LightControlRight.CounterTickAccelerationNoLinear = false;
            LightControlRight.CounterTickAccelerationThreshold = 4;
            LightControlRight.DataLargeStep = 50;
            LightControlRight.DataMax = 1;
            LightControlRight.DataMin = 0;
            LightControlRight.DataSmallStep = 5;
            LightControlRight.DataStepMode = eDataStepMode.Fine;
            LightControlRight.DataValue = 0;
            LightControlRight.DisplayOverlayText = "";
            LightControlRight.EnableDataStepModeSwitching = true;
            LightControlRight.Location = new Point(314, 76);
            LightControlRight.Name = "LightControlRight";
            LightControlRight.Size = new Size(208, 44);
            LightControlRight.TabIndex = 18;
            LightControlRight.Text = "bravozaCounterLargeButton2";
            LightControlRight.TimerInterval = 300;
            LightControlRight.Units = "";
            LightControlRight.Font = new Font("Tahoma", 14F, FontStyle.Regular);
            LightControlRight.UserImageIndex = -1;
            LightControlRight.DataValueDecreased += new EventHandler(LightControlRight_DataValueDecreased);
            LightControlRight.DataValueIncreased += new EventHandler(LightControlRight_DataValueIncreased);
            LightControlRight.OnDataStepModeChanged += new BRAVOZACounterLargeButton.DataStepModeChangedHandler(LightControlRight_OnDataStepModeChanged);
            // 
            // labelLightControlRight
            // 
            labelLightControlRight.Font = new Font("Tahoma", 16F, FontStyle.Regular);
            labelLightControlRight.Location = new Point(275, 31);
            labelLightControlRight.Name = "labelLightControlRight";
            labelLightControlRight.Size = new Size(275, 28);
            labelLightControlRight.Text = "Light Right";
            labelLightControlRight.TextAlign = ContentAlignment.TopCenter;
            // 
            // labelLightControlLeft
            // 
            labelLightControlLeft.Font = new Font("Tahoma", 16F, FontStyle.Regular);
            labelLightControlLeft.Location = new Point(-5, 31);
            labelLightControlLeft.Name = "labelLightControlLeft";
            labelLightControlLeft.Size = new Size(275, 28);
            labelLightControlLeft.Text = "Light Left";
            labelLightControlLeft.TextAlign = ContentAlignment.TopCenter;
            // 
            // panel1
            // 
            panel1.BackColor = Color.Black;
            panel1.Location = new Point(11, 133);
            panel1.Name = "panel1";
            panel1.Size = new Size(518, 2);
            // 
            // panel2
            // 
            panel2.BackColor = Color.Black;
            panel2.Location = new Point(11, 242);
            panel2.Name = "panel2";
            panel2.Size = new Size(518, 2);
            // 
            // panel3
            // 
            panel3.BackColor = Color.Black;
            panel3.Location = new Point(11, 355);
            panel3.Name = "panel3";
            panel3.Size = new Size(518, 2);
            // 
            // bravozaWarningButton1
            // 
            bravozaWarningButton1.AutoCheck = true;
            bravozaWarningButton1.BlackSelectedBackground = false;
            bravozaWarningButton1.Blinking = false;
            bravozaWarningButton1.ButtonType = ButtonType.PushButton;
            bravozaWarningButton1.Checked = false;
            bravozaWarningButton1.ImageIndex = -1;
            bravozaWarningButton1.ImageIndexDisabled = -1;
            bravozaWarningButton1.ImageIndexSelected = -1;
            bravozaWarningButton1.ImageList = null;
            bravozaWarningButton1.Location = new Point(257, 303);
            bravozaWarningButton1.Name = "bravozaWarningButton1";
            bravozaWarningButton1.Size = new Size(42, 42);
            bravozaWarningButton1.TabIndex = 23;
            // 
            // line2
            // 
            line2.BackColor = Color.Black;
            line2.Location = new Point(209, 315);
            line2.Name = "line2";
            line2.Size = new Size(25, 1);
            // 
            // line1
            // 
            line1.BackColor = Color.Black;
            line1.Location = new Point(305, 315);
            line1.Name = "line1";
            line1.Size = new Size(25, 1);
            // 
            // TabPage2FormJ
            // 
            AutoScaleMode = AutoScaleMode.Inherit;
            BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            Controls.Add(line2);
            Controls.Add(line1);
            Controls.Add(bravozaWarningButton1);
            Controls.Add(panel3);
            Controls.Add(panel2);
            Controls.Add(panel1);
            Controls.Add(labelLightControlLeft);
            Controls.Add(labelLightControlRight);
            Controls.Add(LightControlRight);
            Controls.Add(LightControlLeft);
            Controls.Add(labelNosepieceLeft);
            Controls.Add(labelNosepieceRight);
            Controls.Add(labelMagchangerToolbar);
            Controls.Add(MagChangerToolbarJ);
            Controls.Add(NosepieceButtonRight);
            Controls.Add(NosepieceButtonLeft);
            Controls.Add(InfoPanel);
            Font = new Font("Tahoma", 10F, FontStyle.Regular);
            Name = "TabPage2FormJ";
            Size = new Size(540, 480);
            InfoPanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private BRAVOZAPanel InfoPanel;
        private BRAVOZATinyButton NosepieceButtonLeft;
        private BRAVOZATinyButton NosepieceButtonRight;
        private BRAVOZAHorizontalToolbar MagChangerToolbarJ;
        private Label labelMagchangerToolbar;
        private Label labelNosepieceRight;
        private Label labelNosepieceLeft;
        private BRAVOZACounterLargeButton LightControlLeft;
        private BRAVOZACounterLargeButton LightControlRight;
        private Label labelLightControlRight;
        private Label labelLightControlLeft;
        private BRAVOZAMiniButton RotatePortInfoMiniButton;
        private Label labelTMPanelText;
        private Label labelTMPortDisplayMag;
        private Label labelTMPortDisplayText;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        private BRAVOZAWarningButton bravozaWarningButton1;
        private Panel line2;
        private Panel line1;
        #endregion
    }
}

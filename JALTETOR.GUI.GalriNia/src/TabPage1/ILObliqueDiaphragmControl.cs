using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.QVGACompactGUI;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.Embedded;
using VelmeTro.Embedded.Hal;
using static VelmeTro.Embedded.HardwareModel;

namespace JALTETOR.GUI.GalriNia.TabPage1
{
    public partial class ILObliqueDiaphragmControl : LASSubControlClass
    {
        /// <summary>
        /// Stays null when Global.theHAL.Microscope is null; every hardware call below checks for
        /// that first.
        /// </summary>
        private EHALMicroscope _theMicroscope;
        private Lamp _theLamp;
        private ILApertureDiaphragm _theILApertureDiaphragm;

        /// <summary>
        /// Kept between loading and setting so a culture change only needs to reload and reapply
        /// this text.
        /// </summary>
        private string _slabelFieldText = "";

        /// <summary>
        /// default constructor
        /// </summary>
        public ILObliqueDiaphragmControl()
        {
            // Required for Windows Form Designer support
            InitializeComponent();

            // 照明隔膜的向斜垂直位置
            if ( CurrentStyleAssemblyName.IsNewStyle == false )
            {
                // The old style needs a slightly different layout than the designer places, the
                // control sitting at y 40 instead of 38.
                labelOblique.Location = new Point( 9, 5 );
                ObliqueControl.Location = new Point( 2, 40 );
            }

            // 数据值不由控件自动更改
            ObliqueControl.AutomaticallyChangeDataValue = false;
        }

        /// <summary>
        /// Build the user interface.
        /// </summary>
        public override void BuildGUILayout()
        {
            InternalMapMicroscopeComponents();
            LoadResources();
            UpdateVisibility();
            SubscribeEventhandlers();

            // Must run after InternalMapMicroscopeComponents, since the range comes from the
            // mapped diaphragm; until then the designer range of 1 to 6 applies.
            GetAllRanges();                     //范围取决于组件

            LoadLocalizedStrings();
            SetLocalizedStrings();
        }

        /// <summary>
        /// Processes necessary steps to update this visibility for restricted modes
        /// </summary>
        private void UpdateVisibility()
        {
            // Demo mode shows the control even without hardware so the page can be shown without a
            // microscope.
            if ( Global.DemoMode == true )
            {
                ObliqueControl.Visible = true;
                labelOblique.Visible = true;
                return;
            }

            // Without an aperture diaphragm the label and the control are hidden together.
            if ( _theILApertureDiaphragm == null )
            {
                ObliqueControl.Visible = false;
                labelOblique.Visible = false;
            }
            else
            {
                ObliqueControl.Visible = true;
                labelOblique.Visible = true;
            }
        }

        /// <summary>
        /// Update the User Interface.
        /// </summary>
        public override void UpdateData()
        {
            // We do not need to update the GUI in demo mode. 
            if ( Global.DemoMode == true )
            {
                // In demo mode there is no hardware to query, so the displayed value and enabled
                // state stay as set up.
                return;
            }

            // Ranges are read again on each update because they depend on the attached components.
            GetAllRanges();     //Ranges are dependend from components

            UpdateILObliqueDiaphragm();
            UpdateObliqueControl();
        }

        /// <summary>
        /// subscribe event handler for event
        /// </summary>
        private void SubscribeEventhandlers()
        {
            // We do not need to subscribe event handler in demo mode. 
            if ( Global.DemoMode == true )
            {
                // In demo mode only the language event is hooked; no hardware events are
                // subscribed.
                ResourceManager.Instance.CultureChanged += new EventHandler( Instance_CultureChanged );
                return;
            }

            // subscribe event handler responding to resource manager notifications
            ResourceManager.Instance.CultureChanged += new EventHandler( Instance_CultureChanged );
            if ( _theMicroscope != null )
            {
                if ( _theILApertureDiaphragm != null )
                {
                    _theILApertureDiaphragm.SubscribeObliquePosition( new ControlChanged( ILOblique_Changed ) );
                }
                if ( _theLamp != null )
                {
                    // The mode event comes from the microscope, yet it is subscribed only when a
                    // lamp exists, because the mode value is read from the lamp.
                    _theMicroscope.SubscribeObliqueModeChanged( new ControlChanged( ObliqueMode_Changed ) );
                }
            }
        }

        /// <summary>
        /// retrives components that are needed to handle the component topology
        /// </summary>
        private void InternalMapMicroscopeComponents()
        {
            _theMicroscope = Global.theHAL.Microscope;
            if ( _theMicroscope != null )
            {
                _theLamp = _theMicroscope.Lamp;
                _theILApertureDiaphragm = _theMicroscope.ILApertureDiaphragm;
            }
        }

        /// <summary>
        /// Gets ranges for oblique
        /// </summary>
        private void GetAllRanges()
        {
            try
            {
                if ( _theMicroscope != null )
                {
                    GetILObliqueRange();
                }
            }
            catch ( CommunicationException ex )
            {
                Global.Log.WriteLine( ex, "catch CommunicationException" );
            }
        }

        /// <summary>
        /// Gets ranges for the Illumination Diaphragm
        /// </summary>
        private void GetILObliqueRange()
        {
            if ( _theILApertureDiaphragm == null )
            {
                return;
            }

            try
            {
                // 集光透镜光圈斜位置
                ObliqueControl.DataMin = _theILApertureDiaphragm.ObliqueMin;
                // With the range taken from the device, the plus and minus buttons stay within the
                // device limits instead of the designer range.
                ObliqueControl.DataMax = _theILApertureDiaphragm.ObliqueMax;
            }
            catch ( CommunicationException ex )
            {
                Global.Log.WriteLine( ex, "catch CommunicationException" );
            }

        }

        /// <summary>
        /// Load bitmaps and icons
        /// </summary>
        private void LoadResources() //加载位图和图标
        {
            // Button icons are embedded in the assembly that holds BRAVOZA2TextLinesButton, under a
            // name prefixed by the current style assembly name.
            System.Reflection.Assembly theAssembly = typeof( BRAVOZA2TextLinesButton ).Module.Assembly;

            // Icons are 10 by 14 pixels; they are added as indexes 0 and 1 in this order.
            ObliqueControl.UserImageList.ImageSize = new Size( 10, 14 );

            Image image1 = new Bitmap( theAssembly.GetManifestResourceStream( CurrentStyleAssemblyName.CurrentAssemblyName + ".buttonicon_rect.png" ) );
            ObliqueControl.UserImageList.Images.Add( image1 );
            Image image2 = new Bitmap( theAssembly.GetManifestResourceStream( CurrentStyleAssemblyName.CurrentAssemblyName + ".buttonicon_round.png" ) );
            ObliqueControl.UserImageList.Images.Add( image2 );
        }

        /// <summary>
        /// Load strings from the global string table within this function 从这个函数中加载全局字符串表中的字符串
        /// </summary>
        private void LoadLocalizedStrings()
        {
            // load other localized strings
            _slabelFieldText = ResourceManager.Instance.GetString( "ILObliqueControl_Label" );
        }


        /// <summary>
        /// set labels and texts
        /// </summary>
        private void SetLocalizedStrings()
        {
            labelOblique.Text = _slabelFieldText;
        }

        /// <summary>
        /// Updates the illumination aperture oblique information and UI elements
        /// </summary>
        private void UpdateILObliqueDiaphragm()
        {
            if ( _theILApertureDiaphragm == null )
            {
                return;
            }

            try
            {
                // A communication failure while reading leaves the last shown value in place and
                // is only logged.
                ShowCurrentILObliqueValue( _theILApertureDiaphragm.ObliqueCurrent );
            }
            catch ( CommunicationException ex )
            {
                Global.Log.WriteLine( ex, "catch CommunicationException" );
            }
        }
    
        /// <summary>
        /// Display Oblique position
        /// </summary>
        /// <param name="iValue">Value</param>
        private void ShowCurrentILObliqueValue( int iValue )
        {
            // Without a diaphragm there is no value to show, so the control keeps its current
            // value.
            if ( _theILApertureDiaphragm == null )
            {
                return;
            }

            ObliqueControl.DataValue = iValue;
        }

        /// <summary>
        /// Sets the position of illumination aperture oblique
        /// </summary>
        /// <param name="iNewValue">Angle</param>
        private void SetObliqueValue( int iNewValue )
        {
            try
            {
                if ( _theMicroscope != null && _theILApertureDiaphragm != null )
                {
                    // Asynchronous move: this returns before the diaphragm arrives, and the
                    // control keeps showing the old value until the position event fires.
                    _theILApertureDiaphragm.ObliqueMovToAsync( iNewValue );
                }
            }
            catch ( CommunicationException ex )
            {
                Global.Log.WriteLine( ex, "catch CommunicationException" );
            }
        }

        /// <summary>
        /// Updates OblicqueControl
        /// </summary>
        private void UpdateObliqueControl()
        {
            // Defaults to 0 so the control is disabled when the microscope has no lamp or the mode
            // cannot be read.
            int ObliqueMode = 0;
            if ( _theLamp != null )
            {
                try
                {
                    ObliqueMode = _theLamp.ObliqueMode;
                }
                catch ( CommunicationException ex )
                {
                    Global.Log.WriteLine( ex, "catch CommunicationException" );
                }
            }
            ShowObliqueControl( ObliqueMode );    
        }

        /// <summary>
        /// toggle OblicqueControl enable and disable status according parameter is on or off.
        /// </summary>
        /// <param name="ObliqueMode">1: enable OblicqueControl; otherwise: disable OblicqueControl</param>
        private void ShowObliqueControl( int ObliqueMode )
        {
            bool Enabled = false;
            // Any value other than 1, including the default 0 used when no lamp exists, disables
            // the control.
            if ( ObliqueMode == 1 )     //ObliqueMode == 1 ==> Oblique unit switched on
            {
                Enabled = true;
            }
            ObliqueControl.Enabled = Enabled;
        }

        #region Event Handling

        /// <summary>
        /// change language here
        /// </summary>
        private void Instance_CultureChanged( object sender, EventArgs e )
        {
            // get other localized strings
            LoadLocalizedStrings();
            // set other localized strings
            SetLocalizedStrings();
        }

        /// <summary>
        /// 连接到斜透镜孔位置的变化
        /// </summary>
        private void ILOblique_Changed( Unit theUnit, int iValue )
        {
            // Hardware events can arrive on a non-UI thread; InvokeSelf re-posts this call to the
            // control's thread and returns true, so the UI is touched only on the second,
            // marshalled call.
            if ( InvokeSelf( new ControlChanged( ILOblique_Changed ), new object[]{ theUnit, iValue } ) )
                return;

            ShowCurrentILObliqueValue( iValue );
        }

        /// <summary>
        /// When Oblique Mode is changed, the Oblique Disabled or enabled
        /// </summary>
        private void ObliqueMode_Changed( Unit u, int pos )
        {
            // Same thread marshalling as ILOblique_Changed; pos is the new oblique mode, where 1
            // means on.
            if ( InvokeSelf( new ControlChanged( ObliqueMode_Changed ), new object[] { u, pos } ) )
                return;

            ShowObliqueControl( pos );
        }

        /// <summary>
        /// 当 ObliqueControl 的减少按钮被点击时接收并处理事件
        /// </summary>
        private void ObliqueControl_DataValueDecreased( object sender, EventArgs e )
        {
            // The control does not change DataValue itself, so the target is computed here from
            // the shown value; the display moves only when the diaphragm reports its new position
            // through ILOblique_Changed.
            SetObliqueValue( ObliqueControl.DataValue - 1);
        }

        /// <summary>
        /// 当 ObliqueControl 的增加按钮被点击的时候接受并处理事件
        /// </summary>
        private void ObliqueControl_DataValueIncreased( object sender, EventArgs e )
        {
            SetObliqueValue( ObliqueControl.DataValue + 1 );
        }

        #endregion Event Handling
    }
}

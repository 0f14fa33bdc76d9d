/*
 * Groups four panels on one page: a lamp control set to ILT_Lamp, a filter control, and the field
 * and aperture diaphragm controls. BuildGUILayout loads the page's caption icons and lets each
 * child build its own layout. It then maps the microscope units this page watches and subscribes
 * to their events. The page caption is localized and reloaded whenever the culture changes.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using VelmeTro.QVGACompactGUI;
using JALTETOR.GUI.GalriNia.Controls;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.WinCE.HelperClasses;
using static VelmeTro.Embedded.HardwareModel;
using VelmeTro.Embedded.Hal;
using VelmeTro.Embedded;

namespace JALTETOR.GUI.GalriNia.TabPage1
{
    public class TLControl : LASSubControlClass
    {
        public TLControl()
        {
            InitializeComponent();
            if ( this.lampControl1 != null )
            {
                // The lamp type is fixed here, before BuildGUILayout is called on the lamp panel.
                this.lampControl1.LampType = LampType.ILT_Lamp;
            }
            // The older style moves the left panels to x 1 and widens them to 226, so they reach x
            // 227 and overlap the field diaphragm panel at x 225. Sending the filter and field
            // diaphragm panels to the back keeps the left column drawn over them.
            if ( !CurrentStyleAssemblyName.IsNewStyle )
            {
                this.tlFieldDiaphragmControl1.Location = new System.Drawing.Point( 225, 103 );
                this.TLFilterControl.Location = new System.Drawing.Point( 230, -1 );
                this.lampControl1.Location = new System.Drawing.Point( 1, -1 );
                this.tlApertureDiaphragmControl1.Location = new System.Drawing.Point( 1, 103 );
                this.lampControl1.Size = new System.Drawing.Size( 226, 110 );
                this.tlApertureDiaphragmControl1.Size = new System.Drawing.Size( 226, 108 );
                this.TLFilterControl.SendToBack();
                this.tlFieldDiaphragmControl1.SendToBack();
            }
        }

        #region IQVGA_BRAVOZASubControl Member
        public override void BuildGUILayout()
        {
            // Caption icons are taken from the style assembly that contains BRAVOZA2TextLinesButton,
            // under that assembly's name prefix.
            System.Reflection.Assembly executingAssembly = typeof( VelmeTro.WinCE.QVGACompactGUI.BRAVOZA2TextLinesButton ).Module.Assembly;
            // The resource name is the style assembly name plus the file name. If no such resource
            // exists, GetManifestResourceStream returns null and no Bitmap can be built, so both
            // icons must be embedded in that assembly.
            System.IO.Stream captionStream1 = executingAssembly.GetManifestResourceStream( VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".Page1_Toolbar1_Icon1.png" );
            Image standardImage = new System.Drawing.Bitmap( captionStream1 );
            this.CaptionImages.StandardImage = standardImage;
            captionStream1 = executingAssembly.GetManifestResourceStream( VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".Page1_Toolbar1_Icon1_selected.png" );
            Image selectedImage = new System.Drawing.Bitmap( captionStream1 );
            this.CaptionImages.SelectedImage = selectedImage;

            // Each child builds its own layout, including its own hardware lookup and
            // subscriptions as TLApertureDiaphragmControl does, before this page maps the units it
            // watches.
            this.lampControl1.BuildGUILayout();
            this.TLFilterControl.BuildGUILayout();
            this.tlFieldDiaphragmControl1.BuildGUILayout();
            this.tlApertureDiaphragmControl1.BuildGUILayout();

            // Mapping must come before SubscribeEventhandlers, which subscribes only to units
            // found here.
            InternalMapMicroscopeComponents();
            SubscribeEventhandlers();
            LoadLocalizedStrings();
            SetLocalizedStrings();
        }

        public override void UpdateData()
        {
            // Nothing is refreshed here in either mode, and UpdateData of the child panels is not
            // called from this page.
            if ( Global.DemoMode ) return;
        }
        #endregion

        #region maintenance
        private void SubscribeEventhandlers()
        {
            if ( Global.DemoMode )
            {
                ResourceManager.Instance.CultureChanged += new System.EventHandler( Instance_CultureChanged );
            }
            else
            {
                // The culture subscription is made in both branches so the caption follows
                // language changes even in demo mode. Hardware events are added only for mapped
                // units.
                ResourceManager.Instance.CultureChanged += new System.EventHandler( Instance_CultureChanged );

                if ( _theMicroscope != null )
                {
                    if ( _theAxisSwitcher != null )
                    {
                        _theMicroscope.SubscribeAxisSwitcherControlEvent( new ControlChanged( AxisSwitcher_Changed ) );
                    }
                    if ( _theLampSwitch != null )
                    {
                        _theMicroscope.SubscribeLampSwitchControlEvent( new ControlChanged( LampSwitch_Changed ) );
                    }
                    if ( _theNosepiece != null )
                    {
                        _theMicroscope.SubscribeNosepieceControlEvent( new ControlChanged( Nosepiece_Changed ) );
                    }
                    if ( _theMicroscope != null )
                    {
                        _theMicroscope.SubscribeMethodsEvent( new ContrastingMethodChanged( ContrastingMethod_Changed ) );
                    }
                }
            }//else demo mode
        }

        private void InternalMapMicroscopeComponents()
        {
            // With no microscope, all four unit fields stay null and SubscribeEventhandlers adds
            // only the culture handler.
            this._theMicroscope = Global.theHAL.Microscope;
            if ( this._theMicroscope != null )
            {
                this._theMethods = _theMicroscope.Methods;
                this._theNosepiece = _theMicroscope.Nosepiece;
                this._theLampSwitch = _theMicroscope.LampSwitch;
                this._theAxisSwitcher = _theMicroscope.AxisSwitcher;
            }
        }

        private void SetLocalizedStrings()
        {
        }

        private void LoadLocalizedStrings()
        {
            // Only the page caption is localized here; the child panels are not touched.
            this.Caption = ResourceManager.Instance.GetString( "TabPage1_UserControl1_Description" );
        }


        /// <summary>
        /// culture has changed
        /// </summary>
        private void Instance_CultureChanged( object sender, System.EventArgs e )
        {
            LoadLocalizedStrings();
            SetLocalizedStrings();
        }

        /// <summary>
        /// respond to change in the Nosepiece
        /// </summary>
        private void Nosepiece_Changed( Unit theUnit, int iValue )
        {
            // While the page is inactive the event is dropped; otherwise it is re-dispatched
            // through InvokeSelf, and no other step follows on either path.
            if ( !Activated )
            {
                return;
            }
            // if there is an Invoking use it and return
            if ( this.InvokeSelf( new ControlChanged( Nosepiece_Changed ), new object[] { theUnit, iValue } ) ) return;
        }


        /// <summary>
        /// respond to change in the AxisSwitcher
        /// </summary>
        private void AxisSwitcher_Changed( Unit theUnit, int iValue )
        {
            // The event is dropped while the page is inactive or when no contrasting methods were
            // mapped; otherwise it is only re-dispatched through InvokeSelf.
            if ( !Activated ) return;
            // DemoMode
            if ( _theMethods == null ) return;

            // if there is an Invoking use it and return
            if ( this.InvokeSelf( new ControlChanged( AxisSwitcher_Changed ), new object[] { theUnit, iValue } ) ) return;
        }

        private void LampSwitch_Changed( Unit theUnit, int iValue )
        {
            if ( !Activated )
            {
                return;
            }

            // respond to LampSwitchChange

            if ( _theMethods == null )
            {
                return;
            }

            // Besides the two early returns, the only step is this InvokeSelf call, and its return
            // value is not used.
            this.InvokeSelf( new ControlChanged( LampSwitch_Changed ), new object[] { theUnit, iValue } );
        }

        private void ContrastingMethod_Changed( Unit u, Method m )
        {
            // The nosepiece check comes before the Activated test; after both pass, the call is
            // only re-dispatched through InvokeSelf.
            if ( _theNosepiece == null )
            {
                return;
            }

            if ( !Activated )
            {
                return;
            }

            this.InvokeSelf( new ContrastingMethodChanged( ContrastingMethod_Changed ), new object[] { u, m } );
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlFieldDiaphragmControl1 = new TLFieldDiaphragmControl();
            this.TLFilterControl = new JALTETOR.GUI.GalriNia.Controls.TLFilterControl();
            this.tlApertureDiaphragmControl1 = new TLApertureDiaphragmControl();
            this.lampControl1 = new LampControl();
            this.SuspendLayout();
            // 
            // tlFieldDiaphragmControl1
            // 
            this.tlFieldDiaphragmControl1.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.tlFieldDiaphragmControl1.Caption = "";
            this.tlFieldDiaphragmControl1.Location = new System.Drawing.Point( 219, 103 );
            this.tlFieldDiaphragmControl1.Name = "tlFieldDiaphragmControl1";
            this.tlFieldDiaphragmControl1.Size = new System.Drawing.Size( 228, 108 );
            this.tlFieldDiaphragmControl1.TabIndex = 17;
            // 
            // TLFilterControl
            // 
            this.TLFilterControl.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.TLFilterControl.Caption = "";
            this.TLFilterControl.Location = new System.Drawing.Point( 223, -1 );
            this.TLFilterControl.Name = "TLFilterControl";
            this.TLFilterControl.Size = new System.Drawing.Size( 228, 108 );
            this.TLFilterControl.TabIndex = 11;
            // 
            // tlApertureDiaphragmControl1
            // 
            this.tlApertureDiaphragmControl1.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.tlApertureDiaphragmControl1.Caption = "";
            this.tlApertureDiaphragmControl1.Location = new System.Drawing.Point( 3, 103 );
            this.tlApertureDiaphragmControl1.Name = "tlApertureDiaphragmControl1";
            this.tlApertureDiaphragmControl1.Size = new System.Drawing.Size( 224, 108 );
            this.tlApertureDiaphragmControl1.TabIndex = 16;
            // 
            // lampControl1
            // 
            this.lampControl1.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.lampControl1.Caption = "";
            this.lampControl1.Location = new System.Drawing.Point( 3, -1 );
            this.lampControl1.Name = "lampControl1";
            this.lampControl1.Size = new System.Drawing.Size( 224, 110 );
            this.lampControl1.TabIndex = 15;
            // 
            // TLControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.Controls.Add( this.tlFieldDiaphragmControl1 );
            this.Controls.Add( this.TLFilterControl );
            this.Controls.Add( this.tlApertureDiaphragmControl1 );
            this.Controls.Add( this.lampControl1 );
            this.Name = "TLControl";
            this.Size = new System.Drawing.Size( 452, 216 );
            this.ResumeLayout( false );

        }

        #endregion

        #region class member variables

        /// <summary>
        /// These are set only in InternalMapMicroscopeComponents. The nosepiece, lamp switch and
        /// axis switcher fields decide which event subscriptions are made, and _theMethods gates
        /// the axis switcher and lamp switch handlers.
        /// </summary>
        private VelmeTro.Embedded.Hal.EHALMicroscope _theMicroscope;

        private VelmeTro.Embedded.ContrastingMethods _theMethods;
        private VelmeTro.Embedded.Nosepiece _theNosepiece;

        private VelmeTro.Embedded.TLILLampSwitch _theLampSwitch;
        private VelmeTro.Embedded.TLILAxisSwitcher _theAxisSwitcher;
        #endregion class member variables

        private System.ComponentModel.IContainer components;
        private JALTETOR.GUI.GalriNia.Controls.TLFilterControl TLFilterControl;
        private LampControl lampControl1;
        private TLApertureDiaphragmControl tlApertureDiaphragmControl1;
        private TLFieldDiaphragmControl tlFieldDiaphragmControl1;
    }
}

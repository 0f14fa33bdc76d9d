/*
 * Provides a touch page for the microscope's Z drive. It shows the current focus position in µm or
 * mm, lets the user set and clear an upper (focus) limit and a lower limit, moves the drive toward
 * those limits while an arrow button is held, and switches the handwheel step mode between coarse
 * and fine. The host calls BuildGUILayout once, which loads icons and localized strings, takes the
 * hardware units from Global.theHAL and subscribes to their events; UpdateData then reads the
 * hardware and refreshes everything shown. Hardware event handlers do nothing unless the page is
 * Activated, and they pass through InvokeSelf before touching any control. The cached limits
 * _iFocusThreshold and _iLowerThreshold, where -1 means "not set", drive the arrow buttons, the
 * limit icons and the relative position text. In demo mode only culture changes are subscribed,
 * and UpdateData and the arrow buttons return at once.
 */
namespace JALTETOR.GUI.Janus.TabPage3
{
	#region

	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.IO;
	using System.Reflection;
	using System.Windows.Forms;
	using VelmeTro.Embedded;
	using VelmeTro.Embedded.Hal;
	using static VelmeTro.Embedded.HardwareModel;
	using VelmeTro.QVGACompactGUI;
	using VelmeTro.WinCE.HelperClasses;
	using VelmeTro.WinCE.Interfaces;
	using VelmeTro.WinCE.Interfaces.GUI;
	using VelmeTro.WinCE.QVGACompactGUI;
	#endregion

	/// <summary>
	/// GUI Klasse für den Zdrive, im UserControl Panel der Janus Gui.
	/// </summary>
	public class TabPage3_ZControlJ : LASSubControlClass
	{
		#region attributes
		/// <summary>
		/// Host form interface; its form is used here only as the owner of the limit error message
		/// boxes.
		/// </summary>
		private readonly IMainForm _theMainForm = null;
		/// <summary>
		/// Converter from drive steps to microns, looked up in SetMetricsConverter; while it is
		/// null, ShowControlValue leaves the position text and the focus display unchanged.
		/// </summary>
		private MetricsConverter _mconv = null;
		/// <summary>
		/// Set only while a limit error box is being shown; the null checks in SetFocusThreshold
		/// and SetLowerThreshold keep a second box from being opened while one exists.
		/// </summary>
		private BRAVOZAMessageBox _box = null;

		/// <summary>
		/// Filled by InternalMapMicroscopeComponents; if the HAL reports no microscope, this and
		/// the three drive fields below stay null.
		/// </summary>
		private EHALMicroscope _theMicroscope = null;
		/// <summary>
		/// Primary drive for the operating side; it is the one displayed, limit-edited and moved in
		/// every sync mode.
		/// </summary>
		private ZDrive _theZDrive = null;
		/// <summary>
		/// Drive of the other side; it is only moved or stopped when the sync modus is Both.
		/// </summary>
		private ZDrive _theZDriveSecond = null;
		/// <summary>
		/// Source of the handwheel step mode (FastXYZ) and target of the decoder configuration
		/// written in StepMode_Changed.
		/// </summary>
		private Simultanfunction _theSimultanfunction = null;

		/// <summary>
		/// ActivateStandardSubControls acts only while this index lies inside the bounds of
		/// _subControls.
		/// </summary>
		private int _iActiveSubControl = -1; // index of active subcontrol
		/// <summary>
		/// Cached upper focus limit in drive steps; -1 disables the up arrow and makes the shown
		/// position absolute instead of relative to this limit.
		/// </summary>
		private int _iFocusThreshold = -1;
		/// <summary>
		/// Cached lower limit in drive steps; -1 disables the down arrow.
		/// </summary>
		private int _iLowerThreshold = -1;

		/// <summary>
		/// Localized texts filled by LoadLocalizedStrings and reloaded whenever the culture
		/// changes.
		/// </summary>
		private string _locLabelCurrentPos = "";
		private string _locLabelSetClearLimits = "";
		private string _locLabelSetClear = "";
		private string _locTextFocusPos = "";
		private string _locTextLowLimitPos = "";
		private string _locButtonSet = "";
		private string _locButtonClear = "";
		private string _labelButtonFine = null;
		private string _labelButtonCoarse = null;
		private string _labelHandwheel = null;
		private string _sTextSyncModeLeft = null;
		private string _sTextSyncModeSync = null;
		private string _sTextSyncModeRight = null;
		/// <summary>
		/// Error texts shown when a new limit would lie on the wrong side of the other limit.
		/// </summary>
		private string _sTextThresholdErrorFocus = "";
		private string _sTextThresholdErrorLower = "";
		private string _labelStepSize = null;
		private string _sTextError = "";

		/// <summary>
		/// Sub-controls hosted by this page; only the first entry is ever activated.
		/// </summary>
		private readonly List<LASSubControlClass> _subControls = new List<LASSubControlClass>();

		/// <summary>
		/// Designer container released in Dispose.
		/// </summary>
		private IContainer components = null;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label CurrentPosLabel;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private BRAVOZASmallButton LimitsClearButton;
		private BRAVOZASmallButton LimitsSetButton;
		private System.Windows.Forms.Label SelectedLimitLabel;
		private LMSFocusDisplay panelFocusDisplay;
		private BRAVOZAHorizontalToolbar LimitsToolbar;
		private BRAVOZAMiniButton bravozaLargeIconButtonUp;
		private BRAVOZAMiniButton bravozaLargeIconButtonDown;
		private BRAVOZAPanel bravozaPanel1;
		private System.Windows.Forms.Label labelHandwheelSpeed;
		private BRAVOZASmallButton SpeedCoarseButton;
		private BRAVOZASmallButton SpeedFineButton;
		private BRAVOZAPanel InfoPanel;
		private System.Windows.Forms.Label labelStepsize;
		private System.Windows.Forms.Label labelSyncMode;
		#endregion

		#region c'tor
		/// <summary>
		/// Konstruktor für Zdrive, im UserControl Panel
		/// </summary>
		/// <param name="theMainForm">Die Schnittstelle MainForm, welche zum Umliegenden Prozess kommuniziert.</param>
		public TabPage3_ZControlJ(IMainForm theMainForm)
		{
			// Must run first, because the style branch below moves and recolors the controls it
			// creates.
			InitializeComponent();

            // For the older style, the designer layout is replaced by fixed coordinates and sizes,
            // and labels, arrows and the focus display take the panel background color so they
            // blend into their panel.
            if (!CurrentStyleAssemblyName.IsNewStyle)
            {
                bravozaPanel1.Location = new Point(11, 11);

                InfoPanel.Size = new Size(163, 86);
                InfoPanel.Location = new Point(363, 11);
                labelStepsize.BackColor = CurrentStyleAssemblyName.PanelBackColor;
                labelSyncMode.BackColor = CurrentStyleAssemblyName.PanelBackColor;
                labelStepsize.Location = new Point(10, 11);
                labelSyncMode.Location = new Point(10, 36);

                panel2.Location = new Point(364, 114);
                panel2.Size = new Size(162, 2);

                labelHandwheelSpeed.Location = new Point(363, 125);
                SpeedCoarseButton.Location = new Point(361, 156);
                SpeedFineButton.Location = new Point(361, 220);

                panel1.Location = new Point(11, 280);

                panel1.BackColor = CurrentStyleAssemblyName.LineBackColor;
                panel2.BackColor = CurrentStyleAssemblyName.LineBackColor;

                LimitsClearButton.Location = new Point(361, 321);
                LimitsSetButton.Location = new Point(189, 321);
                LimitsToolbar.Size = new Size(160, 70);
                LimitsToolbar.Location = new Point(8, 312);
                bravozaLargeIconButtonDown.Location = new Point(249, 175);
                bravozaLargeIconButtonUp.Location = new Point(249, 13);
                SelectedLimitLabel.Location = new Point(8, 284);

                bravozaLargeIconButtonDown.BackColor = CurrentStyleAssemblyName.PanelBackColor;
                bravozaLargeIconButtonUp.BackColor = CurrentStyleAssemblyName.PanelBackColor;
                panelFocusDisplay.BackColor = CurrentStyleAssemblyName.PanelBackColor;
                CurrentPosLabel.BackColor = CurrentStyleAssemblyName.PanelBackColor;
                label4.BackColor = CurrentStyleAssemblyName.PanelBackColor;
            }
			// Stored last; the form is only needed later, when an error box is opened.
			_theMainForm = theMainForm;
		}
		#endregion

		#region methods
		/// <summary>
		/// Order matters: the icons must be in the toolbar image list before SetMoveButtonsIcons
		/// and CreateConfigToolbar index into it, strings are loaded before they are applied, and
		/// the units must be mapped before SubscribeEventhandlers checks them for null.
		/// </summary>
		public override void BuildGUILayout()
		{
			LoadIcons();
			LoadLocalizedStrings();
			SetLocalizedStrings();
			InternalMapMicroscopeComponents();
			SubscribeEventhandlers();
			SetMoveButtonsIcons();
			CreateConfigToolbar();
		}

		/// <summary>
		/// Refreshes the handwheel buttons, the focus display with its limits, and the info labels
		/// from the hardware; the set and clear handlers also call it so a changed limit shows at
		/// once.
		/// </summary>
		public override void UpdateData()
		{
			// In demo mode no hardware is read, so the controls keep their designer or last
			// values.
			if (Global.DemoMode) return;

			UpdateFineCoarseButton();
			UpdateFocusDisplayAll();
			ActivateStandardSubControls();
		}

		/// <summary>
		/// Aktiviert das erste Sub-Control und macht es sichtbar, falls ein gültiger Index gesetzt ist.
		/// </summary>
		private void ActivateStandardSubControls()
		{
			// Returns early while the index is out of range; otherwise it activates and shows the
			// first sub-control.
			if (_iActiveSubControl < 0 || _iActiveSubControl >= _subControls.Count) return;
			_subControls[0].Activate();
			_subControls[0].Visible = true;
		}

		/// <summary>
		/// Lädt die Limit-Icons (normal, selektiert, deaktiviert) aus der Style-Assembly in die Bildliste der Toolbar.
		/// </summary>
		private void LoadIcons()
		{
			// The icons are embedded in the assembly that holds BRAVOZA2TextLinesButton, under
			// names prefixed with the current style assembly name.
			Module assemblyModule = typeof(BRAVOZA2TextLinesButton).Module;
			Assembly assembly = assemblyModule.Assembly;
			Image bmp = null;

			// The size is set before any image is added, so every bitmap is held at the style's
			// icon size.
			LimitsToolbar.ToolbarImageList.ImageSize = new Size(
				CurrentStyleAssemblyName.IconSize,
				CurrentStyleAssemblyName.IconSize);

			// normal
			bmp = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LimitIcon_Focus.png"));
			// The add order fixes the indices used elsewhere: 0–3 normal (focus, lower, home,
			// upper), 4–7 selected, and 8–11 disabled, in the same order.
			LimitsToolbar.ToolbarImageList.Images.Add(bmp);
			bmp = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LimitIcon_Lower.png"));
			LimitsToolbar.ToolbarImageList.Images.Add(bmp);
			bmp = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LimitIcon_Home.png"));
			LimitsToolbar.ToolbarImageList.Images.Add(bmp);
			bmp = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LimitIcon_Upper.png"));
			LimitsToolbar.ToolbarImageList.Images.Add(bmp);

			// selected
			bmp = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LimitIcon_Focus_selected.png"));
			LimitsToolbar.ToolbarImageList.Images.Add(bmp);
			bmp = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LimitIcon_Lower_selected.png"));
			LimitsToolbar.ToolbarImageList.Images.Add(bmp);
			bmp = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LimitIcon_Home_selected.png"));
			LimitsToolbar.ToolbarImageList.Images.Add(bmp);
			bmp = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LimitIcon_Upper_selected.png"));
			LimitsToolbar.ToolbarImageList.Images.Add(bmp);

			// disabled
			bmp = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LimitIcon_Focus_disabled.png"));
			LimitsToolbar.ToolbarImageList.Images.Add(bmp);
			bmp = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LimitIcon_Lower_disabled.png"));
			LimitsToolbar.ToolbarImageList.Images.Add(bmp);
			bmp = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LimitIcon_Home_disabled.png"));
			LimitsToolbar.ToolbarImageList.Images.Add(bmp);
			bmp = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LimitIcon_Upper_disabled.png"));
			LimitsToolbar.ToolbarImageList.Images.Add(bmp);
		}

		/// <summary>
		/// Mappt die Mikroskop-Einheiten; der erste Z-Trieb hängt von der Bedienseite ab.
		/// </summary>
		private void InternalMapMicroscopeComponents()
		{
			// With no microscope, all unit fields stay null and SubscribeEventhandlers later skips
			// every hardware event.
			_theMicroscope = Global.theHAL.Microscope;
			if (_theMicroscope == null) return;

			// On the right operating side the right drive becomes the primary one and the left
			// drive the second; otherwise it is the reverse, so later code only has to deal with
			// primary and second.
			if ((_theMicroscope.IsRightFSCSide))
			{
				_theZDrive = _theMicroscope.ZDriveRight;
				_theZDriveSecond = _theMicroscope.ZDrive;
			}
			else
			{
				_theZDrive = _theMicroscope.ZDrive;
				_theZDriveSecond = _theMicroscope.ZDriveRight;
			}
			_theSimultanfunction = _theMicroscope.Simultanfunction;
		}

		/// <summary>
		/// Wenn der DemoModus gestartet worden ist, werden die Events der Einheiten nicht mehr abonniert.
		/// Abonnierung der Events, wenn der EhalHwController geladen worden ist.
		/// </summary>
		private void SubscribeEventhandlers()
		{
			// Demo mode subscribes only to culture changes, so strings still follow the language
			// while no hardware events arrive.
			if (Global.DemoMode)
			{
				ResourceManager.Instance.CultureChanged += Instance_CultureChanged;
				return;
			}

			ResourceManager.Instance.CultureChanged += Instance_CultureChanged;
			if (_theMicroscope != null)
			{
				// Sync modus and step size changes feed the info panel labels and the focus
				// display.
				_theMicroscope.SelectedSyncModusChanged += Microscope_SelectedSyncModusChanged;
				_theMicroscope.JanusStepSizeChanged += Microscope_JanusStepSizeChanged;
				if ((_theZDrive != null))
				{
					// Only the primary drive's events are subscribed, so the display follows that
					// drive alone.
					_theZDrive.PositionChanged += ZDrive_PositionChanged;
					_theZDrive.LowerThresholdChanged += ZDrive_LowerThresholdChanged;
					_theZDrive.FocusThresholdChanged += ZDrive_FocusThresholdChanged;
				}
				if (_theSimultanfunction != null)
				{
					// The step mode handler is registered through the microscope rather than on
					// the Simultanfunction object, and only when that object exists.
					_theMicroscope.SubscribeSimultanfunctionStepModeControlEvent(StepMode_Changed);
				}
			}
		}

		/// <summary>
		/// Verteilt die strings auf die einzelnen Elemente.
		/// </summary>
		private void SetLocalizedStrings()
		{
			// Sets only static captions; the sync mode and step size labels are written by
			// UpdateFocusLabelSyncMode and UpdateFocusLabelStepSize.
			labelHandwheelSpeed.Text = _labelHandwheel;

			CurrentPosLabel.Text = _locLabelCurrentPos;
			// The limit label starts with the short set/clear text; LimitsToolbar_Click later
			// appends the name of the chosen limit.
			SelectedLimitLabel.Text = _locLabelSetClear;
			LimitsSetButton.Text = _locButtonSet;
			LimitsClearButton.Text = _locButtonClear;

			SpeedCoarseButton.Text = _labelButtonCoarse;
			SpeedFineButton.Text = _labelButtonFine;
		}

		/// <summary>
		/// lädt die Sprachstrings für dieses Level.
		/// </summary>
		private void LoadLocalizedStrings()
		{
			// Several keys carry the TabPage4 prefix; they are looked up exactly as written.
			_locLabelCurrentPos = ResourceManager.Instance.GetString("TabPage4_LabelCurPos");
			_locLabelSetClearLimits = ResourceManager.Instance.GetString("TabPage4_LabelSetClearLimits");
			_locLabelSetClear = ResourceManager.Instance.GetString("TabPage4_LabelSetClear");
			_locTextFocusPos = ResourceManager.Instance.GetString("TabPage4_TextFocusPos");
			_locTextLowLimitPos = ResourceManager.Instance.GetString("TabPage4_LowLimitPos");
			_locButtonSet = ResourceManager.Instance.GetString("TabPage4_ButtonSet");
			_locButtonClear = ResourceManager.Instance.GetString("TabPage4_ButtonClear");
			_sTextSyncModeLeft = ResourceManager.Instance.GetString("TabPage3_SyncModeStageLeft");
			_sTextSyncModeRight = ResourceManager.Instance.GetString("TabPage3_SyncModeStageRight");
			_sTextSyncModeSync = ResourceManager.Instance.GetString("TabPage3_SyncModeStageSync");

			_labelButtonFine = ResourceManager.Instance.GetString("TabPage4_ButtonFine");
			_labelButtonCoarse = ResourceManager.Instance.GetString("TabPage4_ButtonCoarse");
			_labelHandwheel = ResourceManager.Instance.GetString("TabPage4_LabelHandwheel");
			_labelStepSize = ResourceManager.Instance.GetString("TabPage3_LabelStepSize");
			_sTextThresholdErrorFocus = ResourceManager.Instance.GetString("TabPage3_ErrorFocusThreshold");
			_sTextThresholdErrorLower = ResourceManager.Instance.GetString("TabPage3_ErrorLowerThreshold");
			_sTextError = ResourceManager.Instance.GetString("TabPage3_Error");
		}

		/// <summary>
		/// Setzt die Icons der Limit-Toolbar und passt bei weniger als 3 Einträgen die Position des Limit-Labels an.
		///  </summary>
		private void CreateConfigToolbar()
		{
            int xPos = 0;
            int yPos = 0;

			// Only items 0 and 1 get icons, matching the two buttons set in the designer: 0 and 4
			// are the normal and selected focus icons, 1 and 5 the lower ones.
			LimitsToolbar.Items[0].ImageIndex = 0;
			LimitsToolbar.Items[1].ImageIndex = 1;

			LimitsToolbar.Items[0].ImageIndexSelected = 4;
			LimitsToolbar.Items[1].ImageIndexSelected = 5;

			// With fewer than three items, the limit label is moved to 7 pixels right of the
			// toolbar's X; for the older style, toolbar X 8 gives label X 15.
			if (LimitsToolbar.Items.Count < 3)
			{
                xPos = LimitsToolbar.Location.X;
                yPos = LimitsToolbar.Location.Y;
				LimitsToolbar.Location = new Point(xPos, yPos);
                SelectedLimitLabel.Location = new Point(xPos + 7, SelectedLimitLabel.Location.Y);
			}
		}

		/// <summary>
		/// Setzt die Icons für die Tasten zum Anfahren der Limits.
		/// </summary>
		private void SetMoveButtonsIcons()
		{
			// Both arrows share the toolbar image list, so they use the same index scheme: the up
			// arrow takes the focus icons 0/4/8 and the down arrow the lower icons 1/5/9.
			bravozaLargeIconButtonUp.ImageList = LimitsToolbar.ToolbarImageList;
			bravozaLargeIconButtonUp.ImageIndex = 0; // high focus limit
			bravozaLargeIconButtonUp.ImageIndexSelected = 4;
			bravozaLargeIconButtonUp.ImageIndexDisabled = 8;

			bravozaLargeIconButtonDown.ImageList = LimitsToolbar.ToolbarImageList;
			bravozaLargeIconButtonDown.ImageIndex = 1; // lower focus limit
			bravozaLargeIconButtonDown.ImageIndexSelected = 5;
			bravozaLargeIconButtonDown.ImageIndexDisabled = 9;
		}

		/// <summary>
		/// Ermittelt die aktuelle Z-Position der Einheit Zdrive.
		/// </summary>
		private void UpdateCurrentPosition()
		{
			// Reads the primary drive's position and formats it through ShowControlValue; a
			// communication failure is logged and leaves the display as it was.
			try
			{
				int iCurrent = _theZDrive.Current;
				ShowControlValue(iCurrent);
			}
			catch (CommunicationException ex)
			{
				Global.Log.WriteLine(ex, "catch CommunicationException");
			}
		}

		/// <summary>
		/// Aktualisiert die Grenzwerte anzeige
		/// </summary>
		private void UpdateThresholds()
		{
			// The limits are read only for the two large-stage motorization types; for any other
			// type the cached values keep their previous state, starting at -1.
			if (_theMicroscope == null) return;
			if (_theMicroscope.ZDrive == null) return;

			try
			{
				if (_theZDrive.Motorization == MotorizationType.MOTORIZED_LARGE_STAGES || _theZDrive.Motorization == MotorizationType.MOTORIZED_TOUCH_LARGE_STAGES)
				{
					// The cache is filled here so that UpdateThresholdButtons, called right after
					// in UpdateFocusDisplay, sees the current hardware limits.
					_iFocusThreshold = _theZDrive.FocusThreshold;
					_iLowerThreshold = _theZDrive.LowerThreshold;
					panelFocusDisplay.ZThresholdFocus = _iFocusThreshold;
					panelFocusDisplay.ZThresholdLower = _iLowerThreshold;
				}
			}
			catch (CommunicationException ex)
			{
				Global.Log.WriteLine(ex, "catch CommunicationException");
			}
		}

		/// <summary>
		/// Setzt den Status der Pfeil-Tasten und der Limit-Anzeige, je nachdem ob ein Limit gesetzt ist.
		/// </summary>
		private void UpdateThresholdButtons()
		{
			// An arrow is enabled only while its limit is set, since without a limit it has no
			// target to move to.
			if (_iFocusThreshold > -1) bravozaLargeIconButtonUp.Enabled = true;
			else bravozaLargeIconButtonUp.Enabled = false;

			if (_iLowerThreshold > -1) bravozaLargeIconButtonDown.Enabled = true;
			else bravozaLargeIconButtonDown.Enabled = false;

			panelFocusDisplay.ZThresholdFocus = _iFocusThreshold;
			panelFocusDisplay.ZThresholdLower = _iLowerThreshold;

			// Icon 0 or 1 marks a set limit; 3 or 4 is shown when the limit is cleared.
			if (_iFocusThreshold > -1) panelFocusDisplay.UpMicroIconIndex = 0;
			else panelFocusDisplay.UpMicroIconIndex = 3;
			if (_iLowerThreshold > -1) panelFocusDisplay.LowMicroIconIndex = 1;
			else panelFocusDisplay.LowMicroIconIndex = 4;

			// Forces a repaint so the new limits and icons show immediately.
			panelFocusDisplay.Refresh();
		}

		/// <summary>
		/// Holt den MetricsConverter für die einzelnen Einheiten.
		/// </summary>
		private void SetMetricsConverter()
		{
			// Picks the micron converter of the primary drive; a communication failure leaves the
			// previous converter in place.
			try
			{
				if (_theMicroscope != null)
				{
					_mconv = _theZDrive.Converters.Find(Metrics.Microns);
				}
			}
			catch (CommunicationException ex)
			{
				Global.Log.WriteLine(ex, "catch CommunicationException");
			}
		}

		/// <summary>
		/// Setzt die Display-Optionen für die einzelnen Einheiten.
		/// </summary>
		private void SetPositionDisplayOptions()
		{
			try
			{
				// Min and Max give the focus display its scale; DrawCurrentPos is turned on here
				// because the designer starts with it off.
				panelFocusDisplay.ZMax = _theZDrive.Max;
				panelFocusDisplay.ZMin = _theZDrive.Min;
				panelFocusDisplay.DrawPosInvers = false;
				panelFocusDisplay.DrawCurrentPos = true;
			}
			catch (CommunicationException ex)
			{
				Global.Log.WriteLine(ex, "catch CommunicationException");
			}
		}

		/// <summary>
		/// Überprüft, ob die Set/Clear-Tasten aktiv sind.
		/// </summary>
		/// <returns>true, wenn beide Tasten aktiv sind</returns>
		private bool LimitButtonsEnabled()
		{
			// The enabled state of this pair doubles as the "a limit is selected" flag read by the
			// toolbar click and by the set and clear handlers.
			if (LimitsSetButton.Enabled && LimitsClearButton.Enabled) return true;
			return false;
		}

		/// <summary>
		/// Aktiviert oder deaktiviert die Set/Clear-Tasten.
		/// </summary>
		/// <param name="bState">der gewünschte Aktivierungszustand</param>
		private void EnableLimitButtons(bool bState)
		{
			// Both buttons always change together, which keeps LimitButtonsEnabled consistent.
			LimitsSetButton.Enabled = bState;
			LimitsClearButton.Enabled = bState;
		}

		/// <summary>
		/// Setzt die Auswahl in der Limit-Toolbar zurück.
		/// </summary>
		private void UncheckLimitSelection()
		{
			// -1 means that no toolbar button is selected.
			LimitsToolbar.SelectedButtonIndex = -1;
		}

		/// <summary>
		/// Setzt die Limit-Auswahl, die Set/Clear-Tasten und deren Anzeige zurück.
		/// </summary>
		private void ResetAdjustLimitButtons()
		{
			// Brings the limit area back to its idle state: no selection, both buttons disabled,
			// and the general set/clear caption.
			UncheckLimitSelection();
			EnableLimitButtons(false);
			SelectedLimitLabel.Text = _locLabelSetClearLimits;
		}

		/// <summary>
		/// Stellt den Obergrenzwert des Focus ein.
		/// </summary>
		private void SetFocusThreshold()
		{
			// The new upper limit is the current position, but it is refused with an error box
			// when a lower limit is set and the position is at or below it; with lower 1000 and
			// position 800 the error shows, with position 1500 the focus limit becomes 1500. This
			// method does not change _iFocusThreshold; the cache is refreshed by
			// ZDrive_FocusThresholdChanged and by UpdateData.
			if (_theMicroscope == null) return;
			try
			{
				if (_theZDrive.Motorization == MotorizationType.MOTORIZED_LARGE_STAGES || _theZDrive.Motorization == MotorizationType.MOTORIZED_TOUCH_LARGE_STAGES)
				{
					int iCurrent = _theZDrive.Current;
					if ((_theZDrive.LowerThreshold != -1) && (iCurrent <= _theZDrive.LowerThreshold))
					{
						// Fehlermeldung
						if (_box == null)
						{
							// The box is disposed and the field cleared after the dialog returns,
							// so the next error can open a fresh box.
							_box = new BRAVOZAMessageBox(BRAVOZAMessageBox.eMessageboxType.Standard, _theMainForm.theForm, false);
							_box.ShowDialog(_sTextError, _sTextThresholdErrorFocus);
							_box.Dispose();
							_box = null;
						}
					}
					else
					{
						_theZDrive.FocusThreshold = iCurrent;
					}
				}
			}
			catch (CommunicationException ex)
			{
				Global.Log.WriteLine(ex, "catch CommunicationException");
			}
		}

		/// <summary>
		/// Stellt den Untergrenzwert des Focus ein.
		/// </summary>
		private void SetLowerThreshold()
		{
			// Mirror of SetFocusThreshold: the lower limit becomes the current position unless a
			// focus limit is set and the position is at or above it; with focus 5000, a position
			// of 5000 is refused because equality counts as a conflict.
			try
			{
				if (_theZDrive.Motorization == MotorizationType.MOTORIZED_LARGE_STAGES || _theZDrive.Motorization == MotorizationType.MOTORIZED_TOUCH_LARGE_STAGES)
				{
					int iCurrent = _theZDrive.Current;
					if ((_theZDrive.FocusThreshold != -1) && (iCurrent >= _theZDrive.FocusThreshold))
					{
						// Fehlermeldung
						if (_box == null)
						{
							_box = new BRAVOZAMessageBox(BRAVOZAMessageBox.eMessageboxType.Standard, _theMainForm.theForm, false);
							_box.ShowDialog(_sTextError, _sTextThresholdErrorLower);
							_box.Dispose();
							_box = null;
						}
					}
					else
					{
						_theZDrive.LowerThreshold = iCurrent;
					}
				}
			}
			catch (CommunicationException ex)
			{
				Global.Log.WriteLine(ex, "catch CommunicationException");
			}
		}

		/// <summary>
		/// Setzt den Obergrenzwert des Focus zurück.
		/// </summary>
		private void ClearFocusThreshold()
		{
			// Writes -1, the value used everywhere here for "limit not set"; as with setting, this
			// only applies to the two large-stage motorization types.
			try
			{
				if (_theMicroscope == null) return;
				if (_theZDrive.Motorization == MotorizationType.MOTORIZED_LARGE_STAGES || _theZDrive.Motorization == MotorizationType.MOTORIZED_TOUCH_LARGE_STAGES)
				{
					_theZDrive.FocusThreshold = -1;
				}
			}
			catch (CommunicationException ex)
			{
				Global.Log.WriteLine(ex, "catch CommunicationException");
			}
		}

		/// <summary>
		/// Setzt den Untergrenzwert des Focus zurück.
		/// </summary>
		private void ClearLowerThreshold()
		{
			// Same as ClearFocusThreshold, but for the lower limit.
			try
			{
				if (_theMicroscope == null) return;
				if (_theZDrive.Motorization == MotorizationType.MOTORIZED_LARGE_STAGES || _theZDrive.Motorization == MotorizationType.MOTORIZED_TOUCH_LARGE_STAGES)
				{
					_theZDrive.LowerThreshold = -1;
				}
			}
			catch (CommunicationException ex)
			{
				Global.Log.WriteLine(ex, "catch CommunicationException");
			}
		}

		/// <summary>
		/// Berechnet die Position relativ zum Fokus-Limit, falls dieses gesetzt ist.
		/// </summary>
		/// <param name="iAbsPosition">die absolute Position</param>
		/// <returns>die relative Position</returns>
		private int CalcRelativePosition(int iAbsPosition)
		{
			// With a focus limit of 2000, absolute 1500 gives -500; without a focus limit,
			// absolute 1500 stays 1500.
			if (_iFocusThreshold > -1) return iAbsPosition - _iFocusThreshold;
			return iAbsPosition;
		}

		/// <summary>
		/// Zeigt die angegebene Position, im Grenzwert und entsprechenden Einheit (µm o. mm) an.
		/// </summary>
		/// <param name="iAbsPosition">die absolute Position im Grenzwert</param>
		private void ShowControlValue(int iAbsPosition)
		{
			// The text shows the position relative to the focus limit, converted to microns:
			// magnitudes below 1000 µm are shown as whole microns and larger ones as millimetres
			// with two decimals, while the focus display always gets the absolute position. For
			// example, 250.4 µm gives "250 µm" and -1500 µm gives "-1.50 mm".
			string txt = "";
			try
			{
				int iRelPosition = CalcRelativePosition(iAbsPosition);
				if (_mconv != null)
				{
					double metricsvalue = _mconv.ToMetrics(iRelPosition);
					if (metricsvalue > -1000.0 && metricsvalue < 1000.0)
					{
						txt = metricsvalue.ToString("f0") + " µm";
					}
					else
					{
						txt = (metricsvalue/1000.0).ToString("f2") + " mm";
					}

					label4.Text = txt;
					panelFocusDisplay.ShowFocusPos(iAbsPosition);
				}
			}
			catch (Exception ex)
			{
				string errtxt = ex.Message;
			}
		}

		/// <summary>
		/// Bewegt das Zdrive asynchron zur unteren Grenze.
		/// </summary>
		private void MoveZDriveAsyncToLowLimit()
		{
			try
			{
				// In Left or Right mode only the primary drive moves. In Both mode, each drive
				// goes to its own lower limit if one is set (>= 0) or to its Min otherwise, and
				// only when both drives exist. Any other modus does nothing.
				switch (_theMicroscope.SelectedSyncModus)
				{
					case SyncModus.Left:
						if (_theZDrive != null) _theZDrive.MoveAsynctoLowLimit();
						break;
					case SyncModus.Right:
						if (_theZDrive != null) _theZDrive.MoveAsynctoLowLimit();
						break;
					case SyncModus.Both:
						if ((_theZDrive != null) && (_theZDriveSecond != null))
						{
							if (_theZDrive.LowerThreshold >= 0) _theZDrive.MoveAsynctoLowLimit();
							else _theZDrive.MoveToAsync(_theZDrive.Min);
							if (_theZDriveSecond.LowerThreshold >= 0) _theZDriveSecond.MoveAsynctoLowLimit();
							else _theZDriveSecond.MoveToAsync(_theZDriveSecond.Min);
						}
						break;
				}
			}
			catch (CommunicationException ex)
			{
				Global.Log.WriteLine(ex, "catch CommunicationException");
			}
		}

		/// <summary>
		/// Bewegt das Zdrive asynchron zum Focus.
		/// </summary>
		private void MoveZDriveAsyncToFocus()
		{
			try
			{
				// Same as MoveZDriveAsyncToLowLimit, toward the focus limit, with Max as the
				// target for a drive that has no focus limit.
				switch (_theMicroscope.SelectedSyncModus)
				{
					case SyncModus.Left:
						if (_theZDrive != null) _theZDrive.MoveAsynctoFocus();
						break;
					case SyncModus.Right:
						if (_theZDrive != null) _theZDrive.MoveAsynctoFocus();
						break;
					case SyncModus.Both:
						if ((_theZDrive != null) && (_theZDriveSecond != null))
						{
							if (_theZDrive.FocusThreshold >= 0) _theZDrive.MoveAsynctoFocus();
							else _theZDrive.MoveToAsync(_theZDrive.Max);
							if (_theZDriveSecond.FocusThreshold >= 0) _theZDriveSecond.MoveAsynctoFocus();
							else _theZDriveSecond.MoveToAsync(_theZDriveSecond.Max);
						}
						break;
				}
			}
			catch (CommunicationException ex)
			{
				Global.Log.WriteLine(ex, "catch CommunicationException");
			}
		}

		/// <summary>
		/// Stoppt die Focus-Bewegung.
		/// </summary>
		private void StopAsyncMovement()
		{
			try
			{
				// Both drives are stopped in Both mode, since both may have been started; in every
				// other mode only the primary drive is stopped.
				if (_theMicroscope.SelectedSyncModus == SyncModus.Both)
				{
					if (!(_theZDrive == null) & !(_theZDriveSecond == null))
					{
						_theZDrive.StopMoving();
						_theZDriveSecond.StopMoving();
					}
				}
				else
				{
					_theZDrive.StopMoving();
				}
			}
			catch (CommunicationException ex)
			{
				Global.Log.WriteLine(ex, "catch CommunicationException");
			}
		}
		#endregion

		#region EventHandlers

		#region GUI

		/// <summary>
		/// aktualisiert die Sprachstrings, nachdem der Sprachmodus geändert worden ist.
		/// </summary>
		private void Instance_CultureChanged(object sender, EventArgs e)
		{
			// Reloads the strings and then reapplies them to the captions; the sync mode and step
			// size labels are refreshed only on their next update.
			LoadLocalizedStrings();
			SetLocalizedStrings();
		}
		#endregion

		#region Seen from uni interface outside this control

		#region ZDrive

		/// <summary>
		/// Wird das Event PositionChanged des Zdrive ausgelöst, werden diese Grenzwerte und die hervorgebrachten Einheiten ind dies Textfelder geschrieben.
		/// </summary>
		/// <param name="theUnit">die referenzierte Einheit</param>
		/// <param name="iValue"> der mitgeschickte integer Wert</param>
		private void ZDrive_PositionChanged(Unit theUnit, int iValue)
		{
			// InvokeSelf is given this same handler and its arguments; when it returns true, this
			// pass ends without touching any control.
			if (Activated)
			{
				if (InvokeSelf(new ControlChanged(ZDrive_PositionChanged), new object[] { theUnit, iValue })) return;

        		// The event value is the absolute position and goes through the same formatting as
        		// a polled position.
        		ShowControlValue(iValue);
			}
		}

		/// <summary>
		/// Wird das Event FocusThresholdChanged des Zdrive ausgelöst, wird der angegebene Wert ind dies Textfelder geschrieben.
		/// </summary>
		/// <param name="theUnit">die referenzierte Einheit</param>
		/// <param name="iValue"> der mitgeschickte integer Wert</param>
		private void ZDrive_FocusThresholdChanged(Unit theUnit, int iValue)
		{
			if (Activated)
			{
				if (InvokeSelf(new ControlChanged(ZDrive_FocusThresholdChanged), new object[] { theUnit, iValue })) return;

				// The cache is updated before UpdateThresholdButtons reads it, and the position is
				// redrawn because the relative value depends on the focus limit.
				_iFocusThreshold = iValue;
				UpdateThresholdButtons();
				UpdateCurrentPosition();
			}
		}

		/// <summary>
		/// Wird das Event LowerThresholdChanged des Zdrive ausgelöst, ird der angegebene Wert ind dies Textfelder geschrieben.
		/// </summary>
		/// <param name="theUnit">die referenzierte Einheit</param>
		/// <param name="iValue"> der mitgeschickte integer Wert</param>
		private void ZDrive_LowerThresholdChanged(Unit theUnit, int iValue)
		{
			if (Activated)
			{
				if (InvokeSelf(new ControlChanged(ZDrive_LowerThresholdChanged), new object[] { theUnit, iValue })) return;

				// The cache is updated first so that the down arrow state and the lower limit icon
				// follow the new value.
				_iLowerThreshold = iValue;
				UpdateThresholdButtons();
				UpdateCurrentPosition();
			}
		}
		#endregion

		#region Janus standard version

		/// <summary>
		/// Wird das Event PositionChanged des Zdrive ausgelöst, werden diese Grenzwerte und die hervorgebrachten Einheiten ind dies Textfelder geschrieben.
		/// </summary>
		/// <param name="theUnit">die referenzierte Einheit</param>
		/// <param name="iValue"> der mitgeschickte integer Wert</param>
		private void ZDriveRight_PositionChanged(Unit theUnit, int iValue)
		{
			// Same handling as ZDrive_PositionChanged, for the right drive's position event.
			if (Activated)
			{
				if (InvokeSelf(new ControlChanged(ZDriveRight_PositionChanged), new object[] { theUnit, iValue })) return;

				ShowControlValue(iValue);
			}
		}

		/// <summary>
		/// Wird das Event FocusThresholdChanged des Zdrive ausgelöst, wird der angegebene Wert ind dies Textfelder geschrieben.
		/// </summary>
		/// <param name="theUnit">die referenzierte Einheit</param>
		/// <param name="iValue"> der mitgeschickte integer Wert</param>
		private void ZDriveRight_FocusThresholdChanged(Unit theUnit, int iValue)
		{
			if (Activated)
			{
				// Same handling as ZDrive_FocusThresholdChanged, and it writes the same cache
				// field.
				if (InvokeSelf(new ControlChanged(ZDriveRight_FocusThresholdChanged), new object[] { theUnit, iValue })) return;
				_iFocusThreshold = iValue;
				UpdateThresholdButtons();
				UpdateCurrentPosition();
			}
		}

		/// <summary>
		/// Wird das Event LowerThresholdChanged des Zdrive ausgelöst, ird der angegebene Wert ind dies Textfelder geschrieben.
		/// </summary>
		/// <param name="theUnit">die referenzierte Einheit</param>
		/// <param name="iValue"> der mitgeschickte integer Wert</param>
		private void ZDriveRight_LowerThresholdChanged(Unit theUnit, int iValue)
		{
			if (Activated)
			{
				// Same handling as ZDrive_LowerThresholdChanged, and it writes the same cache
				// field.
				if (InvokeSelf(new ControlChanged(ZDriveRight_LowerThresholdChanged), new object[] { theUnit, iValue })) return;

				_iLowerThreshold = iValue;
				UpdateThresholdButtons();
				UpdateCurrentPosition();
			}
		}

		#endregion
		#endregion

		#region BRAVOZA gui

		/// <summary>
		/// Erkennt ein Klick auf die Untergrenz- oder Obergrenz-Auswahl, und setzt anschließend den Status der Set/Clear-Tasten entsprechend um.
		/// </summary>
		/// <param name="sender">der Auslöser</param>
		/// <param name="e">das event argument</param>
		private void LimitsToolbar_Click(object sender, EventArgs e)
		{
			// Works as a toggle. When nothing is selected, picking item 0 or 1 names that limit in
			// the label and enables Set and Clear, while any other index changes nothing. When a
			// limit is already selected, any click clears the selection and disables both buttons
			// again.
			if (!LimitButtonsEnabled())
			{
				switch (LimitsToolbar.SelectedButtonIndex)
				{
					case 0: // high focus limit
						SelectedLimitLabel.Text = _locLabelSetClear + _locTextFocusPos;
						EnableLimitButtons(true);
						break;
					case 1: // low focus limit
						SelectedLimitLabel.Text = _locLabelSetClear + _locTextLowLimitPos;
						EnableLimitButtons(true);
						break;
					default: return;
				}
			}
			else
			{
				SelectedLimitLabel.Text = _locLabelSetClear;
				UncheckLimitSelection();
				EnableLimitButtons(false);
			}
		}

		/// <summary>
		/// Erkennt ein Klick auf den Set-Limit, und übergibt sie an den "set Limit" Befehl.
		/// </summary>
		/// <param name="sender">der Auselöser</param>
		/// <param name="e">das event argument</param>
		private void LimitsSetButton_MouseUp(object sender, MouseEventArgs e)
		{
			// Ignores the release while no limit is selected; index 0 sets the focus limit and
			// every other index sets the lower limit.
			if (!LimitButtonsEnabled()) return;

			if (LimitsToolbar.SelectedButtonIndex == 0) SetFocusThreshold();
			else SetLowerThreshold();

			ResetAdjustLimitButtons();

			// Reset comes first, then UpdateData reloads the limits into the cache so the arrows
			// and icons reflect the change.
			UpdateData();
		}

		/// <summary>
		/// Erkennt ein Klick auf dem Clear-Limit, und übergibt sie an den "clear Limit" Befehl.
		/// </summary>
		/// <param name="sender">der Auselöser</param>
		/// <param name="e">das event argument</param>
		private void LimitsClearButton_MouseUp(object sender, MouseEventArgs e)
		{
			// Same flow as the Set button, but it clears the selected limit instead.
			if (!LimitButtonsEnabled()) return;

			if (LimitsToolbar.SelectedButtonIndex == 0) ClearFocusThreshold();
			else ClearLowerThreshold();

			ResetAdjustLimitButtons();

			UpdateData();
		}

		/// <summary>
		/// Erkennt ein MouseDown auf den oberen Pfeil, und löst "Asynch MoveToFocus" aus.
		/// </summary>
		/// <param name="sender">der Auslöser</param>
		/// <param name="e">das Event Argument</param>
		private void UpButton_MouseDown(object sender, MouseEventArgs e)
		{
			// The move runs only while the button is held: pressing starts it here and
			// UpButton_MouseUp stops it.
			if (Global.DemoMode) return;
			MoveZDriveAsyncToFocus();
		}

		/// <summary>
		/// Erkennt ein MouseUp auf den oberen Pfeil, und löst "StopAsynchMovement" aus.
		/// </summary>
		/// <param name="sender">der Auslöser</param>
		/// <param name="e">das Event Argument</param>
		private void UpButton_MouseUp(object sender, MouseEventArgs e)
		{
			// Stops whatever drives the current sync modus involves, which matches the drives
			// started on press unless the modus changed in between.
			if (Global.DemoMode) return;
			StopAsyncMovement();
		}

		/// <summary>
		/// Erkennt ein MouseDown auf den unteren Pfeil, und löst "Asynch MoveToLowLimit" aus.
		/// </summary>
		/// <param name="sender">der Auslöser</param>
		/// <param name="e">das Event Argument</param>
		private void DownButton_MouseDown(object sender, MouseEventArgs e)
		{
			// Pressing starts the move toward the lower limit; DownButton_MouseUp stops it.
			if (Global.DemoMode) return;
			MoveZDriveAsyncToLowLimit();
		}

		/// <summary>
		/// Erkennt ein MouseUp auf den unteren Pfeil, und löst "StopAsynchMovement" aus.
		/// </summary>
		/// <param name="sender">der Auslöser</param>
		/// <param name="e">das Event Argument</param>
		private void DownButton_MouseUp(object sender, MouseEventArgs e)
		{
			if (Global.DemoMode) return;
			StopAsyncMovement();
		}

		/// <summary>
		/// Setzt den Handradmodus auf "Coarse".
		/// </summary>
		/// <param name="sender">der Auslöser</param>
		/// <param name="e">das Event Argument</param>
		private void SpeedCoarseButton_Click(object sender, EventArgs e)
		{
			// The button state is set directly rather than waiting for StepMode_Changed, so it
			// changes even when SetStepMode finds no Simultanfunction.
			SetStepMode(StepMode.Coarse);
			ShowStepMode(StepMode.Coarse);
		}

		/// <summary>
		/// Setzt den Handradmodus auf "Fine".
		/// </summary>
		/// <param name="sender">der Auslöser</param>
		/// <param name="e">das Event Argument</param>
		private void SpeedFineButton_Click(object sender, EventArgs e)
		{
			SetStepMode(StepMode.Fine);
			ShowStepMode(StepMode.Fine);
		}

		/// <summary>
		/// Setzt einen neuen StepModus
		/// </summary>
		/// <param name="mode">Coarse or Fine.</param>
		private void SetStepMode(StepMode mode)
		{
			// Writes the mode to the hardware; with no Simultanfunction this does nothing.
			if (_theSimultanfunction == null) return;
			_theSimultanfunction.FastXYZ = mode;
		}

		/// <summary>
		/// Wird das Event StepModeChanged der Janus-Kommunikation ausgelöst, wird der angegebene Wert ind dies Textfelder geschrieben.
		/// </summary>
		/// <param name="theUnit">die referenzierte Einheit</param>
		/// <param name="newStepMode">übergebener StepMode</param>
		private void StepMode_Changed(Unit theUnit, StepMode newStepMode)
		{
			// Shows the new mode, then writes the microscope's selected sync modus into
			// ConfigureDecoders.
			if (Activated)
			{
				if (InvokeSelf(new StepModeChangedEventHandler(StepMode_Changed), new object[] { theUnit, newStepMode })) return;

				ShowStepMode(newStepMode);
				if (_theSimultanfunction != null)
				{
					_theSimultanfunction.ConfigureDecoders = _theMicroscope.SelectedSyncModus;
				}
			}
		}

		/// <summary>
		/// Zeigt den aktuell ausgewählten StepModus in den Buttons als cheked Status an.
		/// </summary>
		/// <param name="mode">das StepModus File</param>
		private void ShowStepMode(StepMode mode)
		{
			// Only Coarse and Fine change the buttons; UNDEFINED or any other value leaves both
			// check states as they were.
			switch (mode)
			{
				case StepMode.Coarse:
					SpeedCoarseButton.Checked = true;
					SpeedFineButton.Checked = false;
					break;
				case StepMode.Fine:
					SpeedCoarseButton.Checked = false;
					SpeedFineButton.Checked = true;
					break;
			}
		}

		/// <summary>
		/// Initialisiert die Fein/Grob-Stufen und den Switch dazu.
		/// </summary>
		private void UpdateFineCoarseButton()
		{
			if (_theSimultanfunction == null) return;

			// UNDEFINED is the fallback, so a failed read leaves the buttons untouched through
			// ShowStepMode.
			StepMode mode = StepMode.UNDEFINED;
			try
			{
				mode = _theSimultanfunction.FastXYZ;
			}
			catch (CommunicationException ex)
			{
				Global.Log.WriteLine(ex, "catch CommunicationException");
			}
			ShowStepMode(mode);
		}
		#endregion

		#region Janus communication

		/// <summary>
		/// Wird das Event SelectedSyncModusChanged der Janus-Kommunikation ausgelöst, wird der angegebene Wert ind dies Textfelder geschrieben.
		/// </summary>
		/// <param name="sender">the sender</param>
		/// <param name="e">eventargs</param>
		private void Microscope_SelectedSyncModusChanged(object sender, EventArgs e)
		{
			// A sync modus change rebuilds the whole focus display and refreshes both info labels.
			if (Activated)
			{
				if (InvokeSelf(new EventHandler(Microscope_SelectedSyncModusChanged), new object[0])) return;

				UpdateFocusDisplay();
				UpdateFocusLabelSyncMode();
                UpdateFocusLabelStepSize();
			}
		}

		/// <summary>
		/// Refreshes only the step size label when the microscope reports a new step size, using
		/// the same Activated and InvokeSelf gating as the other handlers.
		/// </summary>
		private void Microscope_JanusStepSizeChanged(object sender, EventArgs e)
		{
			if (Activated)
			{
				if (InvokeSelf(new EventHandler(Microscope_JanusStepSizeChanged), new object[0])) return;

				UpdateFocusLabelStepSize();
			}
		}

		/// <summary>
		/// Vergleicht den SyncModus Wert mit den vordefinierten, und tauscht es aus.
		/// </summary>
		private void UpdateFocusLabelSyncMode()
		{
			// "??" remains when the modus is none of Left, Right or Both.
			var s = "??";
			switch (_theMicroscope.SelectedSyncModus)
			{
				case SyncModus.Left:
					s = _sTextSyncModeLeft;
					break;
				case SyncModus.Right:
					s = _sTextSyncModeRight;
					break;
				case SyncModus.Both:
					s = _sTextSyncModeSync;
					break;
			}
			labelSyncMode.Text = s;
		}

		/// <summary>
		/// Zeigt die aktuelle Schrittweite an.
		/// </summary>
		private void UpdateFocusLabelStepSize()
		{
			if (_theMicroscope == null) return;

			// The label reads caption, " S", then the number; a caption "Step" with step size 3
			// gives "Step S3".
			var s = _theMicroscope.JanusStepSize.ToString();
			labelStepsize.Text = _labelStepSize + " S" + s;
		}
		#endregion

		#region update methods

		/// <summary>
		/// Aktualisiert das Display, indem die Grenzwerte und das Metric-Convertor updated wird.
		/// Danach wird die aktuelle Position angezeigt.
		/// </summary>
		private void UpdateFocusDisplay()
		{
			// The converter is set first so the position can be formatted, and the display range
			// before the limits; the limits are read into the cache before UpdateThresholdButtons
			// uses it, and the position comes last because it depends on the focus limit.
			SetMetricsConverter();
			SetPositionDisplayOptions();
			UpdateThresholds();
			UpdateThresholdButtons();

			UpdateCurrentPosition();
		}

		/// <summary>
		/// Aktualisiert das gesamt Display.
		/// </summary>
		private void UpdateFocusDisplayAll()
		{
			// Runs UpdateFocusDisplay and also refreshes both info panel labels.
			UpdateFocusDisplay();
			UpdateFocusLabelStepSize();
			UpdateFocusLabelSyncMode();
		}
		#endregion

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Gibt die verwendeten Ressourcen frei.
		/// </summary>
		/// <param name="disposing">true, wenn verwaltete Ressourcen freigegeben werden sollen</param>
		protected override void Dispose(bool disposing)
		{
			// Releases the designer container if one exists, then lets the base class dispose.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the designer layout: Set and Clear start disabled, Coarse starts checked, the
		/// limit toolbar has two buttons and no selection, and the focus display starts with all
		/// its values at -1. The arrows, the position labels and the focus display sit inside
		/// bravozaPanel1, and the two info labels sit inside InfoPanel.
		/// </summary>
		private void InitializeComponent()
		{
			this.label4 = new System.Windows.Forms.Label();
			this.CurrentPosLabel = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.LimitsClearButton = new BRAVOZASmallButton();
			this.LimitsSetButton = new BRAVOZASmallButton();
			this.SelectedLimitLabel = new System.Windows.Forms.Label();
			this.LimitsToolbar = new BRAVOZAHorizontalToolbar();
			this.bravozaLargeIconButtonUp = new BRAVOZAMiniButton(true);
			this.bravozaLargeIconButtonDown = new BRAVOZAMiniButton(true);
			this.bravozaPanel1 = new BRAVOZAPanel();
			this.panelFocusDisplay = new LMSFocusDisplay();
			this.labelHandwheelSpeed = new System.Windows.Forms.Label();
			this.SpeedCoarseButton = new BRAVOZASmallButton();
			this.SpeedFineButton = new BRAVOZASmallButton();
			this.InfoPanel = new BRAVOZAPanel();
			this.labelStepsize = new System.Windows.Forms.Label();
			this.labelSyncMode = new System.Windows.Forms.Label();
			this.bravozaPanel1.SuspendLayout();
			this.InfoPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// label4
			// 
			this.label4.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.label4.Font = new Font("Tahoma", 16F, FontStyle.Bold);
			this.label4.Location = new Point(32, 150);
			this.label4.Name = "label4";
			this.label4.Size = new Size(130, 28);
			this.label4.Text = "0 mm";
			this.label4.TextAlign = ContentAlignment.TopRight;
			// 
			// CurrentPosLabel
			// 
			this.CurrentPosLabel.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.CurrentPosLabel.Font = new Font("Tahoma", 16F, FontStyle.Regular);
			this.CurrentPosLabel.Location = new Point(32, 92);
			this.CurrentPosLabel.Name = "CurrentPosLabel";
			this.CurrentPosLabel.Size = new Size(130, 56);
			this.CurrentPosLabel.Text = "Current Position:";
			this.CurrentPosLabel.TextAlign = ContentAlignment.TopRight;
			// 
			// panel1
			// 
			this.panel1.BackColor = Color.Black;
			this.panel1.Location = new Point(11, 286);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(518, 2);
			// 
			// panel2
			// 
			this.panel2.BackColor = Color.Black;
			this.panel2.Location = new Point(366, 120);
			this.panel2.Name = "panel2";
			this.panel2.Size = new Size(163, 2);
			this.panel2.TabIndex = 60;
			// 
			// LimitsClearButton
			// 
			this.LimitsClearButton.AutoCheck = true;
			this.LimitsClearButton.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.LimitsClearButton.BlackSelectedBackground = false;
			this.LimitsClearButton.Blinking = false;
			this.LimitsClearButton.ButtonType = ButtonType.PushButton;
			this.LimitsClearButton.Checked = false;
			this.LimitsClearButton.Enabled = false;
			this.LimitsClearButton.iLeftImageIndex = -1;
			this.LimitsClearButton.ImageIndex = -1;
			this.LimitsClearButton.ImageIndexDisabled = -1;
			this.LimitsClearButton.ImageIndexSelected = -1;
			this.LimitsClearButton.ImageList = null;
			this.LimitsClearButton.iRightImageIndex = -1;
			this.LimitsClearButton.Location = new Point(363, 336);
			this.LimitsClearButton.Name = "LimitsClearButton";
			this.LimitsClearButton.Size = new Size(169, 44);
			this.LimitsClearButton.TabIndex = 13;
			this.LimitsClearButton.Text = "Clear";
			this.LimitsClearButton.MouseUp += new MouseEventHandler(this.LimitsClearButton_MouseUp);
			// 
			// LimitsSetButton
			// 
			this.LimitsSetButton.AutoCheck = true;
			this.LimitsSetButton.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.LimitsSetButton.BlackSelectedBackground = false;
			this.LimitsSetButton.Blinking = false;
			this.LimitsSetButton.ButtonType = ButtonType.PushButton;
			this.LimitsSetButton.Checked = false;
			this.LimitsSetButton.Enabled = false;
			this.LimitsSetButton.iLeftImageIndex = -1;
			this.LimitsSetButton.ImageIndex = -1;
			this.LimitsSetButton.ImageIndexDisabled = -1;
			this.LimitsSetButton.ImageIndexSelected = -1;
			this.LimitsSetButton.ImageList = null;
			this.LimitsSetButton.iRightImageIndex = -1;
			this.LimitsSetButton.Location = new Point(191, 336);
			this.LimitsSetButton.Name = "LimitsSetButton";
			this.LimitsSetButton.Size = new Size(169, 44);
			this.LimitsSetButton.TabIndex = 12;
			this.LimitsSetButton.Text = "Set";
			this.LimitsSetButton.MouseUp += new MouseEventHandler(this.LimitsSetButton_MouseUp);
			// 
			// SelectedLimitLabel
			// 
			this.SelectedLimitLabel.Font = new Font("Tahoma", 16F, FontStyle.Regular);
			this.SelectedLimitLabel.Location = new Point(8, 290);
			this.SelectedLimitLabel.Name = "SelectedLimitLabel";
			this.SelectedLimitLabel.Size = new Size(485, 28);
			this.SelectedLimitLabel.Text = "Set/Clear Limits";
			// 
			// LimitsToolbar
			// 
			this.LimitsToolbar.AllowAllOff = false;
			this.LimitsToolbar.AutoSize = false;
			this.LimitsToolbar.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.LimitsToolbar.ButtonAllignment = HorizontalAlignment.Left;
			this.LimitsToolbar.EnableRGBLine = false;
			this.LimitsToolbar.Location = new Point(8, 326);
			this.LimitsToolbar.Name = "LimitsToolbar";
			this.LimitsToolbar.NoOfButtons = 2;
			this.LimitsToolbar.SelectedButtonIndex = -1;
			this.LimitsToolbar.Size = new Size(160, 60);
			this.LimitsToolbar.TabIndex = 22;
			this.LimitsToolbar.Text = "LimitsToolbar";
			this.LimitsToolbar.Click += new EventHandler(this.LimitsToolbar_Click);
			// 
			// bravozaLargeIconButtonUp
			// 
			this.bravozaLargeIconButtonUp.AutoCheck = true;
			this.bravozaLargeIconButtonUp.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.bravozaLargeIconButtonUp.BlackSelectedBackground = false;
			this.bravozaLargeIconButtonUp.Blinking = false;
			this.bravozaLargeIconButtonUp.ButtonType = ButtonType.PushButton;
			this.bravozaLargeIconButtonUp.Checked = false;
			this.bravozaLargeIconButtonUp.ImageIndex = -1;
			this.bravozaLargeIconButtonUp.ImageIndexDisabled = -1;
			this.bravozaLargeIconButtonUp.ImageIndexSelected = -1;
			this.bravozaLargeIconButtonUp.ImageList = null;
			this.bravozaLargeIconButtonUp.Location = new Point(246, 13);
			this.bravozaLargeIconButtonUp.Name = "bravozaLargeIconButtonUp";
			this.bravozaLargeIconButtonUp.Size = new Size(78, 60);
			this.bravozaLargeIconButtonUp.TabIndex = 29;
			this.bravozaLargeIconButtonUp.MouseDown += new MouseEventHandler(this.UpButton_MouseDown);
			this.bravozaLargeIconButtonUp.MouseUp += new MouseEventHandler(this.UpButton_MouseUp);
			// 
			// bravozaLargeIconButtonDown
			// 
			this.bravozaLargeIconButtonDown.AutoCheck = true;
			this.bravozaLargeIconButtonDown.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.bravozaLargeIconButtonDown.BlackSelectedBackground = false;
			this.bravozaLargeIconButtonDown.Blinking = false;
			this.bravozaLargeIconButtonDown.ButtonType = ButtonType.PushButton;
			this.bravozaLargeIconButtonDown.Checked = false;
			this.bravozaLargeIconButtonDown.ImageIndex = -1;
			this.bravozaLargeIconButtonDown.ImageIndexDisabled = -1;
			this.bravozaLargeIconButtonDown.ImageIndexSelected = -1;
			this.bravozaLargeIconButtonDown.ImageList = null;
			this.bravozaLargeIconButtonDown.Location = new Point(246, 184);
			this.bravozaLargeIconButtonDown.Name = "bravozaLargeIconButtonDown";
			this.bravozaLargeIconButtonDown.Size = new Size(78, 60);
			this.bravozaLargeIconButtonDown.TabIndex = 30;
			this.bravozaLargeIconButtonDown.MouseDown += new MouseEventHandler(this.DownButton_MouseDown);
			this.bravozaLargeIconButtonDown.MouseUp += new MouseEventHandler(this.DownButton_MouseUp);
			// 
			// bravozaPanel1
			// 
			this.bravozaPanel1.Controls.Add(this.label4);
			this.bravozaPanel1.Controls.Add(this.panelFocusDisplay);
			this.bravozaPanel1.Controls.Add(this.CurrentPosLabel);
			this.bravozaPanel1.Controls.Add(this.bravozaLargeIconButtonUp);
			this.bravozaPanel1.Controls.Add(this.bravozaLargeIconButtonDown);
			this.bravozaPanel1.ImageAlignment = eAlignment.Left;
			this.bravozaPanel1.ImageOrientation = eOrientation.Verical;
			this.bravozaPanel1.LargeRoundings = true;
			this.bravozaPanel1.Location = new Point(11, 14);
			this.bravozaPanel1.Name = "bravozaPanel1";
			this.bravozaPanel1.NoOfPanelItems = 0;
			this.bravozaPanel1.Size = new Size(338, 258);
			// 
			// panelFocusDisplay
			// 
			this.panelFocusDisplay.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.panelFocusDisplay.DrawCurrentPos = false;
			this.panelFocusDisplay.DrawPosInvers = false;
			this.panelFocusDisplay.Location = new Point(167, 8);
			this.panelFocusDisplay.LowMicroIconIndex = -1;
			this.panelFocusDisplay.Name = "panelFocusDisplay";
			this.panelFocusDisplay.ShowSavedPos = false;
			this.panelFocusDisplay.Size = new Size(82, 242);
			this.panelFocusDisplay.TabIndex = 23;
			this.panelFocusDisplay.UpMicroIconIndex = -1;
			this.panelFocusDisplay.ZMax = -1;
			this.panelFocusDisplay.ZMin = -1;
			this.panelFocusDisplay.ZThresholdLower = -1;
			this.panelFocusDisplay.ZThresholdFocus = -1;
			// 
			// labelHandwheelSpeed
			// 
			this.labelHandwheelSpeed.Font = new Font("Tahoma", 16F, FontStyle.Regular);
			this.labelHandwheelSpeed.Location = new Point(363, 140);
			this.labelHandwheelSpeed.Name = "labelHandwheelSpeed";
			this.labelHandwheelSpeed.Size = new Size(169, 32);
			this.labelHandwheelSpeed.Text = "Handwheel";
			this.labelHandwheelSpeed.TextAlign = ContentAlignment.TopRight;
			// 
			// SpeedCoarseButton
			// 
			this.SpeedCoarseButton.AutoCheck = true;
			this.SpeedCoarseButton.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.SpeedCoarseButton.BlackSelectedBackground = false;
			this.SpeedCoarseButton.Blinking = false;
			this.SpeedCoarseButton.ButtonType = ButtonType.CheckButton;
			this.SpeedCoarseButton.Checked = true;
			this.SpeedCoarseButton.iLeftImageIndex = -1;
			this.SpeedCoarseButton.ImageIndex = -1;
			this.SpeedCoarseButton.ImageIndexDisabled = -1;
			this.SpeedCoarseButton.ImageIndexSelected = -1;
			this.SpeedCoarseButton.ImageList = null;
			this.SpeedCoarseButton.iRightImageIndex = -1;
			this.SpeedCoarseButton.Location = new Point(363, 185);
			this.SpeedCoarseButton.Name = "SpeedCoarseButton";
			this.SpeedCoarseButton.Size = new Size(169, 44);
			this.SpeedCoarseButton.TabIndex = 56;
			this.SpeedCoarseButton.Text = "Coarse";
			this.SpeedCoarseButton.Click += new EventHandler(this.SpeedCoarseButton_Click);
			// 
			// SpeedFineButton
			// 
			this.SpeedFineButton.AutoCheck = true;
			this.SpeedFineButton.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.SpeedFineButton.BlackSelectedBackground = false;
			this.SpeedFineButton.Blinking = false;
			this.SpeedFineButton.ButtonType = ButtonType.CheckButton;
			this.SpeedFineButton.Checked = false;
			this.SpeedFineButton.iLeftImageIndex = -1;
			this.SpeedFineButton.ImageIndex = -1;
			this.SpeedFineButton.ImageIndexDisabled = -1;
			this.SpeedFineButton.ImageIndexSelected = -1;
			this.SpeedFineButton.ImageList = null;
			this.SpeedFineButton.iRightImageIndex = -1;
			this.SpeedFineButton.Location = new Point(363, 231);
			this.SpeedFineButton.Name = "SpeedFineButton";
			this.SpeedFineButton.Size = new Size(169, 44);
			this.SpeedFineButton.TabIndex = 55;
			this.SpeedFineButton.Text = "Fine";
			this.SpeedFineButton.Click += new EventHandler(this.SpeedFineButton_Click);
			// 
			// InfoPanel
			// 
			this.InfoPanel.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.InfoPanel.Controls.Add(this.labelStepsize);
			this.InfoPanel.Controls.Add(this.labelSyncMode);
			this.InfoPanel.ImageAlignment = eAlignment.Left;
			this.InfoPanel.ImageOrientation = eOrientation.Verical;
			this.InfoPanel.LargeRoundings = true;
			this.InfoPanel.Location = new Point(366, 14);
			this.InfoPanel.Name = "InfoPanel";
			this.InfoPanel.NoOfPanelItems = 0;
			this.InfoPanel.Size = new Size(163, 96);
			// 
			// labelStepsize
			// 
			this.labelStepsize.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.labelStepsize.Font = new Font("Tahoma", 16F, FontStyle.Regular);
			this.labelStepsize.Location = new Point(6, 31);
			this.labelStepsize.Name = "labelStepsize";
			this.labelStepsize.Size = new Size(130, 28);
			this.labelStepsize.Text = "Stepsize";
			// 
			// labelSyncMode
			// 
			this.labelSyncMode.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.labelSyncMode.Font = new Font("Tahoma", 16F, FontStyle.Regular);
			this.labelSyncMode.Location = new Point(6, 5);
			this.labelSyncMode.Name = "labelSyncMode";
			this.labelSyncMode.Size = new Size(130, 28);
			this.labelSyncMode.Text = "SyncMode";
			// 
			// TabPage3_ZControlJ
			// 
			this.AutoScaleMode = AutoScaleMode.None;
			this.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.Controls.Add(this.InfoPanel);
			this.Controls.Add(this.labelHandwheelSpeed);
			this.Controls.Add(this.SpeedCoarseButton);
			this.Controls.Add(this.SpeedFineButton);
			this.Controls.Add(this.bravozaPanel1);
			this.Controls.Add(this.LimitsToolbar);
			this.Controls.Add(this.SelectedLimitLabel);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.LimitsClearButton);
			this.Controls.Add(this.LimitsSetButton);
			this.Name = "TabPage3_ZControlJ";
			this.Size = new Size(540, 392);
			this.bravozaPanel1.ResumeLayout(false);
			this.InfoPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}

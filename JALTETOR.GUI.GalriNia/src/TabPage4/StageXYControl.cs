/*
 * Shows the XY stage as a scaled map with position labels, and lets the user click the map to move
 * the stage, store and recall up to six positions, and switch the handwheel step mode.
 * BuildGUILayout must run first: it looks up the stage and Z drive from the HAL, reads the travel
 * limits and subscribes to the stage events. Without it every stage-dependent method returns
 * early. Afterwards, UpdateData polling and the stage events both refresh _currentPos, _min/_max
 * and _stepMode, then repaint. Drawing and clicking share two conversions: ConvertPoint scales
 * between stage units and panel pixels using the limits, and MapOrientation mirrors axes according
 * to the stage orientation.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using VelmeTro.Embedded;
using VelmeTro.Embedded.Hal;
using static VelmeTro.Embedded.HardwareModel;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.WinCE.Interfaces.GUI;
using VelmeTro.WinCE.QVGACompactGUI;

namespace JALTETOR.GUI.GalriNia.TabPage4
{
  public partial class StageXYControl : LASSubControlClass
  {
    private EHALMicroscope _theMicroscope;
    private Stage _theStage;
    private ZDrive _theZDrive;
    private IMainForm _theMainForm;
    private StagePoint _min;
    private StagePoint _max;
    private Point _newPos;
    private StagePoint _currentPos;
    private StepMode _stepMode;
    /// <summary>
    /// Stored slots, indexed by the counter value minus one; the last slot is the "L" position,
    /// which also lowers the Z drive on GoTo.
    /// </summary>
    private StagePoint[] _StoredPoints = new StagePoint[6];
    /// <summary>
    /// Parallel to _StoredPoints: true once a slot has been written by Store, and checked by GoTo
    /// before any move.
    /// </summary>
    private bool[] _IsPointSored = new bool[6];

    public StageXYControl()
    {
        InitializeComponent();
        StagePanel.Paint += (sender, e) => DrawStagePanel(e.Graphics);
    }

    /// <summary>
    /// When the old style is active, the buttons, labels and dividers are moved up by about 8 to 10
    /// pixels, and the map panel is shrunk to 328x240.
    /// </summary>
    public StageXYControl(IMainForm theMainForm)
    {
        _theMainForm = theMainForm;
        InitializeComponent();
        if (!VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.IsNewStyle)
        {
            DeletePositionsButton.Location = new Point(8, 316);
            GotoPositionButton.Location = new Point(367, 316);
            StorePositionButton.Location = new Point(448, 316);
            StoredPositionControl.Location = new Point(128, 325);
            SpeedCoarseButton.Location = new Point(364, 164);
            SpeedFineButton.Location = new Point(364, 217);
            labelHandwheelSpeed.Location = new Point(364, 129);
            panel2.Location = new Point(366, 117);
            panel1.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.LineBackColor;
            panel2.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.LineBackColor;
            StagePanel.Size = new Size(328, 240);
            StagePanel.Location = new Point(8, 9);
        }
        // Every repaint of the map panel, whether from Invalidate or from the system, redraws the
        // map through DrawStagePanel.
        StagePanel.Paint += (sender, e) => DrawStagePanel(e.Graphics);
    }

    /// <summary>
    /// In demo mode no hardware is mapped, so only event wiring and texts are set up; _theStage
    /// stays null.
    /// </summary>
    public override void BuildGUILayout()
    {
        if (Global.DemoMode)
        {
            SubscribeEvents();
            SetLocalizedStrings();
            return;
        }
        LoadIcons();
        StoredPositionControl.DataMin = 1;
        // Overrides the designer's maximum of 5 with the array length of 6, which makes the sixth,
        // "L", slot selectable.
        StoredPositionControl.DataMax = _StoredPoints.Length;
        // Must precede UpdateLimits and SubscribeEvents, because both need _theStage and do
        // nothing while it is null.
        MapMicroscopeComponents();
        UpdateLimits();
        SubscribeEvents();
        SetLocalizedStrings();
    }

    private void MapMicroscopeComponents()
    {
        _theMicroscope = Global.theHAL.Microscope;
        // With no microscope, _theStage and _theZDrive stay null, which disables all stage actions
        // in this control.
        if (_theMicroscope == null)
        {
            return;
        }
        _theStage = (Stage)_theMicroscope.FindUnit(TypeId.STAGE);
        _theZDrive = (ZDrive)_theMicroscope.FindUnit(TypeId.IdZDrive);
    }

    public override void UpdateData()
    {
        if (Global.DemoMode)
        {
            return;
        }
        // InvokeSelf is passed this same method; when it returns true, the rest of this call is
        // skipped.
        if (base.InvokeSelf(new ThreadStart(UpdateData)))
        {
            return;
        }
        // The limits are read before the position so that the repaint triggered by ShowPosition
        // scales the crosshair with current limits.
        UpdateLimits();
        UpdateStage();
        UpdateStepMode();
    }

    private void SubscribeEvents()
    {
        if (_theStage != null)
        {
            _theStage.PositionChanged += new StagePosChanged(Stage_PositionChanged);
            _theStage.LimitChanged += new StageLimitChanged(Stage_LimitChanged);
            _theStage.StepModeChanged += new StepModeChangedEventHandler(Stage_StepModeChanged);
        }
        ResourceManager.Instance.CultureChanged += new EventHandler(Instance_CultureChanged);
    }

    private void SetLocalizedStrings()
    {
        // The three mini buttons show only the icons loaded by LoadIcons, so their text is
        // cleared.
        DeletePositionsButton.Text = "";
        labelSelectedLimit.Text = ResourceManager.Instance.GetString("StageXYControl_StoredPositionsLabelText");
        GotoPositionButton.Text = "";
        StorePositionButton.Text = "";
        SpeedCoarseButton.Text = ResourceManager.Instance.GetString("TabPage4_ButtonCoarse");
        SpeedFineButton.Text = ResourceManager.Instance.GetString("TabPage4_ButtonFine");
        labelHandwheelSpeed.Text = ResourceManager.Instance.GetString("StageXYControl_HandwheelSpeedLabelText");
    }

    private void LoadIcons()
    {
        Assembly styleAssembly = typeof(BRAVOZA2TextLinesButton).Module.Assembly;
        LoadButtonIcons(DeletePositionsButton, styleAssembly, "Delete");
        LoadButtonIcons(GotoPositionButton, styleAssembly, "Reload");
        LoadButtonIcons(StorePositionButton, styleAssembly, "Save-image");
    }

    /// <summary>
    /// Builds a two-image list for the button: index 0 is the normal icon and index 1, the "_a"
    /// variant, is the selected image. For example, iconName "Reload" loads
    /// "&lt;CurrentAssemblyName&gt;.Reload.png" and "&lt;CurrentAssemblyName&gt;.Reload_a.png" from
    /// the style assembly.
    /// </summary>
    private static void LoadButtonIcons(BRAVOZAButtonBase button, Assembly styleAssembly, string iconName)
    {
        int iconSize = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.IconSize;
        string resourcePrefix = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".";
        button.ImageList = new ImageList();
        button.ImageList.ImageSize = new Size(iconSize, iconSize);
        button.ImageList.Images.Add(new Bitmap(styleAssembly.GetManifestResourceStream(resourcePrefix + iconName + ".png")));
        button.ImageList.Images.Add(new Bitmap(styleAssembly.GetManifestResourceStream(resourcePrefix + iconName + "_a.png")));
        button.ImageIndex = 0;
        button.ImageIndexSelected = 1;
    }

    private void UpdateStage()
    {
        if (_theStage == null)
        {
            return;
        }
        UpdateCurrentPos();
        ShowPosition();
    }

    /// <summary>
    /// If reading the stage fails, the error is logged and _currentPos keeps its previous value.
    /// </summary>
    private void UpdateCurrentPos()
    {
        if (_theStage == null)
        {
            return;
        }
        StagePoint current;
        try
        {
            current = _theStage.Current;
        }
        catch (CommunicationException ex)
        {
            Global.Log.WriteLine(ex, "catch CommunicationException");
            return;
        }
        _currentPos = current;
    }

    private void ShowPosition()
    {
        if (base.InvokeSelf(new ThreadStart(ShowPosition)))
        {
            return;
        }
        // The displayed millimetres are mirrored by orientation, so the labels agree with the map,
        // and formatted with two decimals.
        StagePoint position = MapOrientation(_currentPos);
        XPositionLabel.Text = "X: " + position.Xmm.ToString("0.00") + " mm";
        YPositionLabel.Text = "Y: " + position.Ymm.ToString("0.00") + " mm";
        StagePanel.Invalidate();
    }

    private void UpdateStepMode()
    {
        if (_theStage == null)
        {
            return;
        }
        // On a communication failure the old _stepMode is kept, but the buttons are still
        // refreshed from it.
        try
        {
            _stepMode = _theStage.StepMode;
        }
        catch (CommunicationException ex)
        {
            Global.Log.WriteLine(ex, "catch CommunicationException");
        }
        ShowStepMode();
    }

    private void ShowStepMode()
    {
        if (base.InvokeSelf(new ThreadStart(ShowStepMode)))
        {
            return;
        }
        switch (_stepMode)
        {
            case StepMode.Fine:
                SpeedCoarseButton.Checked = false;
                SpeedFineButton.Checked = true;
                break;
            case StepMode.Coarse:
                SpeedCoarseButton.Checked = true;
                SpeedFineButton.Checked = false;
                break;
            // Any mode other than Fine or Coarse leaves both buttons unchecked.
            default:
                SpeedCoarseButton.Checked = false;
                SpeedFineButton.Checked = false;
                break;
        }
    }

    private void UpdateLimits()
    {
        if (_theStage == null)
        {
            return;
        }
        // On failure the previous limits stay in use for scaling.
        try
        {
            _min = _theStage.Min;
            _max = _theStage.Max;
        }
        catch (CommunicationException ex)
        {
            Global.Log.WriteLine(ex, "catch CommunicationException");
        }
        ShowLimits();
    }

    private void ShowLimits()
    {
        StagePanel.Invalidate();
    }

    private void DrawStagePanel(Graphics g)
    {
        try
        {
            g.Clear(StagePanel.BackColor);
            g.DrawRectangle(P.BoarderPen, new Rectangle(2, 2, StagePanel.Width - 4, StagePanel.Height - 4));
            // A slot is drawn only when its pixel position has a positive X or Y. A never-stored
            // slot, or any point that converts to the panel's top-left corner, is therefore
            // skipped. Mirroring is applied after this test.
            for (int i = 0; i < _StoredPoints.Length; i++)
            {
                Point storedPoint = ConvertPoint(_StoredPoints[i]);
                if (storedPoint.X > 0 || storedPoint.Y > 0)
                {
                    storedPoint = MapOrientation(storedPoint);
                    string marker;
                    // Slots 1 to 5 are labelled with their number, and the final slot with "L".
                    // This matches the counter overlay set in
                    // StoredPositionControl_DataValueChanged.
                    if (i < _StoredPoints.Length - 1)
                    {
                        marker = (i + 1).ToString();
                    }
                    else
                    {
                        marker = "L";
                    }
                    // A 12-pixel circle centred on the point, with the marker text placed roughly
                    // in its middle.
                    g.DrawEllipse(P.StoredPosPen, storedPoint.X - 6, storedPoint.Y - 6, 12, 12);
                    g.DrawString(marker, P.StoredPosFont, P.StoredPosBrush, storedPoint.X - 2, storedPoint.Y - 5);
                }
            }
            // The current position is drawn as a cross whose arms reach 6 pixels on each side.
            Point currentPoint = MapOrientation(ConvertPoint(_currentPos));
            g.DrawLine(P.CurrentPosPen, currentPoint.X - 6, currentPoint.Y, currentPoint.X + 6, currentPoint.Y);
            g.DrawLine(P.CurrentPosPen, currentPoint.X, currentPoint.Y - 6, currentPoint.X, currentPoint.Y + 6);
        }
        catch (Exception ex)
        {
            Global.Log.WriteLine(ex, "catch Exception");
        }
    }

    /// <summary>
    /// Maps stage units to panel pixels linearly between _min and _max, truncating to whole pixels.
    /// Example: limits 0..1000 in X on a 332-pixel panel give a scale of 0.332, so X 500 becomes
    /// 166. Empty or inverted limits return Point.Empty, which the drawing code treats as an empty
    /// slot.
    /// </summary>
    private Point ConvertPoint(StagePoint sp)
    {
        try
        {
            if (_max.X <= _min.X)
            {
                return Point.Empty;
            }
            if (_max.Y <= _min.Y)
            {
                return Point.Empty;
            }
            float scaleX = (float)StagePanel.Width / (float)(_max.X - _min.X);
            float scaleY = (float)StagePanel.Height / (float)(_max.Y - _min.Y);
            float x = (sp.X - _min.X) * scaleX;
            float y = (sp.Y - _min.Y) * scaleY;
            return new Point((int)x, (int)y);
        }
        catch (Exception ex)
        {
            Global.Log.WriteLine(ex, "catch Exception");
            return Point.Empty;
        }
    }

    /// <summary>
    /// Inverse of the stage-to-pixel conversion: the pixel is turned into a fraction of the panel
    /// size and spread over the limit range. Example: X 166 on a 332-pixel panel with limits
    /// 0..1000 gives a ratio of 0.5 and a stage X of 500. Degenerate limits or errors yield the
    /// stage's point at (0, 0).
    /// </summary>
    private StagePoint ConvertPoint(Point pos)
    {
        if (_theStage == null)
        {
            return new StagePoint(0, 0, 1d, 1d);
        }
        try
        {
            if (_max.X <= _min.X)
            {
                return _theStage.GetNewPoint(0, 0);
            }
            if (_max.Y <= _min.Y)
            {
                return _theStage.GetNewPoint(0, 0);
            }
            double ratioX = (double)pos.X / (double)StagePanel.Width;
            double ratioY = (double)pos.Y / (double)StagePanel.Height;
            int x = (int)((_max.X - _min.X) * ratioX) + _min.X;
            int y = (int)((_max.Y - _min.Y) * ratioY) + _min.Y;
            return _theStage.GetNewPoint(x, y);
        }
        catch (Exception ex)
        {
            Global.Log.WriteLine(ex, "catch Exception");
            return _theStage.GetNewPoint(0, 0);
        }
    }

    /// <summary>
    /// Orientations 1 and 2 mirror X within the stage bounds, and orientations 3 and 2 mirror Y;
    /// other values pass through. Example: bounds 0..1000 and X 200 give 800. Applying the mapping
    /// twice returns the original point. Requires _theStage to be set.
    /// </summary>
    public StagePoint MapOrientation(StagePoint p)
    {
        int x;
        int y;
        if (_theStage.StageOrientation == 1 || _theStage.StageOrientation == 2)
        {
            x = _theStage.Bounds.X2 - (p.X - _theStage.Bounds.X1);
        }
        else
        {
            x = p.X;
        }
        if (_theStage.StageOrientation == 3 || _theStage.StageOrientation == 2)
        {
            y = _theStage.Bounds.Y2 - (p.Y - _theStage.Bounds.Y1);
        }
        else
        {
            y = p.Y;
        }
        return _theStage.GetNewPoint(x, y);
    }

    /// <summary>
    /// Same mirroring in pixel space, using the panel size. Example: width 332 and X 100 give 232.
    /// Because the mapping is its own inverse, it serves both for drawing and for turning clicks
    /// back into unmirrored pixels. In demo mode it returns the point unchanged.
    /// </summary>
    public Point MapOrientation(Point p)
    {
        if (Global.DemoMode)
        {
            return p;
        }
        int x;
        int y;
        if (_theStage.StageOrientation == 1 || _theStage.StageOrientation == 2)
        {
            x = StagePanel.Bounds.Width - p.X;
        }
        else
        {
            x = p.X;
        }
        if (_theStage.StageOrientation == 3 || _theStage.StageOrientation == 2)
        {
            y = StagePanel.Bounds.Height - p.Y;
        }
        else
        {
            y = p.Y;
        }
        return new Point(x, y);
    }

    private void Instance_CultureChanged(object sender, EventArgs e)
    {
        SetLocalizedStrings();
    }

    private void Stage_PositionChanged(Unit unit, StagePoint newPos)
    {
        // Stage notifications are dropped while the control is not activated.
        if (!Activated)
        {
            return;
        }
        if (base.InvokeSelf(new StagePosChanged(Stage_PositionChanged), new object[] { unit, newPos }))
        {
            return;
        }
        _currentPos = newPos;
        ShowPosition();
    }

    private void Stage_LimitChanged(Unit unit, StageRectangle newLimit)
    {
        if (!Activated)
        {
            return;
        }
        if (base.InvokeSelf(new StageLimitChanged(Stage_LimitChanged), new object[] { unit, newLimit }))
        {
            return;
        }
        UpdateLimits();
    }

    private void Stage_StepModeChanged(Unit unit, StepMode newStepMode)
    {
        if (!Activated)
        {
            return;
        }
        if (base.InvokeSelf(new StepModeChangedEventHandler(Stage_StepModeChanged), new object[] { unit, newStepMode }))
        {
            return;
        }
        _stepMode = newStepMode;
        ShowStepMode();
    }

    private void DeletePositionsButton_Click(object sender, EventArgs e)
    {
        if (Global.DemoMode)
        {
            return;
        }
        if (_theStage == null)
        {
            return;
        }
        // Fresh six-element arrays clear every slot, including "L", and the repaint removes their
        // markers.
        _StoredPoints = new StagePoint[6];
        _IsPointSored = new bool[6];
        StagePanel.Invalidate();
    }

    private void StorePositionButton_Click(object sender, EventArgs e)
    {
        if (Global.DemoMode)
        {
            return;
        }
        if (_theStage == null)
        {
            return;
        }
        // The position is read from the stage just before storing. If that read fails, the last
        // known _currentPos is stored instead.
        UpdateCurrentPos();
        // The counter value is 1-based, so a value of 1 writes slot 0 and a value of 6 writes the
        // "L" slot.
        _StoredPoints[StoredPositionControl.DataValue - 1] = _currentPos;
        _IsPointSored[StoredPositionControl.DataValue - 1] = true;
        StagePanel.Invalidate();
    }

    private void GotoPositionButton_Click(object sender, EventArgs e)
    {
        if (Global.DemoMode)
        {
            return;
        }
        if (_theStage == null)
        {
            return;
        }
        int index = StoredPositionControl.DataValue - 1;
        StagePoint target = _StoredPoints[index];
        _newPos = ConvertPoint(target);
        // Unwritten slots are ignored, so GoTo on an empty slot does nothing.
        if (_IsPointSored[index])
        {
            // For the "L" slot, the Z drive is first sent to its lower threshold. If that fails,
            // it is logged and the stage move is still issued.
            if (index == _StoredPoints.Length - 1 && _theZDrive != null)
            {
                try
                {
                    _theZDrive.Current = _theZDrive.LowerThreshold;
                }
                catch (CommunicationException ex)
                {
                    Global.Log.WriteLine(ex, "catch CommunicationException");
                }
            }
            try
            {
                _theStage.MoveToAsync(target);
            }
            catch (CommunicationException ex)
            {
                Global.Log.WriteLine(ex, "catch CommunicationException");
            }
        }
    }

    private void StagePanel_MouseDown(object sender, MouseEventArgs e)
    {
        if (Global.DemoMode)
        {
            return;
        }
        if (_theStage == null || Helper.DisableStageMouseDown())
        {
            return;
        }
        _newPos = new Point(e.X, e.Y);
        // The clicked pixel is first unmirrored with MapOrientation, then scaled into stage units.
        StagePoint target = ConvertPoint(MapOrientation(_newPos));
        try
        {
            _theStage.MoveToAsync(target.X, target.Y);
        }
        catch (CommunicationException ex)
        {
            Global.Log.WriteLine(ex, "catch CommunicationException");
        }
    }

    private void SpeedCoarseButton_Click(object sender, EventArgs e)
    {
        if (Global.DemoMode)
        {
            SpeedCoarseButton.Checked = true;
            SpeedFineButton.Checked = false;
            return;
        }
        if (_theStage == null)
        {
            return;
        }
        // Both buttons are cleared here and checked again only through ShowStepMode, either from
        // the StepModeChanged event or from UpdateData. In demo mode they are toggled directly
        // instead.
        SpeedCoarseButton.Checked = false;
        SpeedFineButton.Checked = false;
        try
        {
            _theStage.StepMode = StepMode.Coarse;
        }
        catch (CommunicationException ex)
        {
            Global.Log.WriteLine(ex, "catch CommunicationException");
        }
    }

    private void SpeedFineButton_Click(object sender, EventArgs e)
    {
        if (Global.DemoMode)
        {
            SpeedCoarseButton.Checked = false;
            SpeedFineButton.Checked = true;
            return;
        }
        if (_theStage == null)
        {
            return;
        }
        SpeedCoarseButton.Checked = false;
        SpeedFineButton.Checked = false;
        try
        {
            _theStage.StepMode = StepMode.Fine;
        }
        catch (CommunicationException ex)
        {
            Global.Log.WriteLine(ex, "catch CommunicationException");
        }
    }

    /// <summary>
    /// Attached to both the increase and decrease events. When the counter reaches the last slot
    /// (6), it shows "L" instead of the number.
    /// </summary>
    private void StoredPositionControl_DataValueChanged(object sender, EventArgs e)
    {
        if (StoredPositionControl.DataValue == _StoredPoints.Length)
        {
            StoredPositionControl.DisplayOverlayText = "L";
            return;
        }
        StoredPositionControl.DisplayOverlayText = "";
    }
  }
}

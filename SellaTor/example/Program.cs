using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.WinCE.HelperClasses.Types;
using VelmeTro.WinCE.Interfaces;
using VelmeTro.WinCE.QVGACompactGUI;

namespace SubpanelHost
{
    /// <summary>
    /// Example host of the subpanel plug-ins: connects to the stand as JALTETOR does, loads the
    /// plug-in folder through PluginServices and shows the SubPanel of each Applicable plug-in.
    /// The buttons on the left, one per plug-in with its Icon and Name, switch between them.
    /// </summary>
    public static class Program
    {
        [MTAThread]
        static void Main()
        {
            AppSettings.Load();
            Global.theHAL.Load("Connecting to the stand", "Waiting for the stand", "The stand does not answer", "The stand is locked");
            Global.thePlugins.FindPlugins(Global.sPath_Root + Global.sPath_Plugins);
            Application.Run(new HostForm());
        }
    }

    public class HostForm : Form
    {
        private readonly Panel _buttons = new Panel();
        private readonly Panel _panels = new Panel();
        private IAlrinorTCPSubpanelPlugin _active;

        public HostForm()
        {
            Text = "Subpanel plug-ins";
            ClientSize = new Size(640, 480);
            _buttons.SetBounds(0, 0, 100, 480);
            _panels.SetBounds(100, 0, 540, 480);
            Controls.Add(_buttons);
            Controls.Add(_panels);

            foreach (AvailablePlugin plugin in Global.thePlugins.AvailablePlugins)
            {
                if (!plugin.Instance.Applicable)
                    continue;
                Button button = new Button();
                button.SetBounds(10, 10 + 90 * _buttons.Controls.Count, 80, 80);
                button.Tag = plugin.Instance;
                button.Image = plugin.Instance.Icon;
                button.Text = plugin.Instance.Name;
                button.TextImageRelation = TextImageRelation.ImageAboveText;
                button.Click += delegate(object sender, EventArgs e) { Open((IAlrinorTCPSubpanelPlugin)((Button)sender).Tag); };
                _buttons.Controls.Add(button);
                plugin.Instance.SubPanel.Visible = false;
                _panels.Controls.Add(plugin.Instance.SubPanel);
            }
            if (_buttons.Controls.Count > 0)
                Open((IAlrinorTCPSubpanelPlugin)_buttons.Controls[0].Tag);
            FormClosed += delegate { Global.thePlugins.ClosePlugins(); };
        }

        /// <summary>
        /// The shown plug-in is asked to give way and the chosen one to come; then their panels
        /// change as JALTETOR changes its pages: deactivated and hidden, activated and shown.
        /// </summary>
        private void Open(IAlrinorTCPSubpanelPlugin plugin)
        {
            if (plugin == _active || (_active != null && !_active.Deactivate()) || !plugin.Activate())
                return;
            if (_active != null)
            {
                ((LASSubControlClass)_active.SubPanel).Deactivate();
                _active.SubPanel.Visible = false;
            }
            _active = plugin;
            ((LASSubControlClass)plugin.SubPanel).Activate();
            plugin.SubPanel.Visible = true;
            foreach (Button button in _buttons.Controls)
                button.Image = button.Tag == plugin ? plugin.IconSelected : ((IAlrinorTCPSubpanelPlugin)button.Tag).Icon;
        }
    }
}

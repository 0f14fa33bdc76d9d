/*
 * Builds a tab page that holds one LED child control, kept in a list with the active entry tracked
 * by index. BuildGUILayout creates the child hidden and then activates it. UpdateData makes the
 * first child visible. ChangeCulture switches the shared resource culture and then lets the active
 * child refresh itself. An active index of -1 means there is no child.
 */
namespace JALTETOR.GUI.Dali.TabPage1
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Windows.Forms;
    using VelmeTro;
    using VelmeTro.QVGACompactGUI;
    using VelmeTro.WinCE.Interfaces.GUI;
    using VelmeTro.WinCE.QVGACompactGUI;

    public class TabPage1FormDali : LASSubControlClass, ITabPageForm
    {
        private IMainForm _theMainForm = null;
        private readonly List<LASSubControlClass> _subControls = new List<LASSubControlClass>();
        private bool _isDaliStand = false;
        /// <summary>
        /// Index into _subControls of the active child, or -1 when the list is empty;
        /// CreateSubControls sets it.
        /// </summary>
        private int _iActiveSubControl;
        private IContainer components;

        public TabPage1FormDali(IMainForm mainForm, bool isDaliStand)
        {
            _isDaliStand = isDaliStand;
            InitializeComponent();

            // Kept for CreateSubControls, which passes it to the child, so BuildGUILayout must run
            // after construction.
            _theMainForm = mainForm;
        }

        public override void BuildGUILayout()
        {

            // Order matters: ActivateSubControls reads the index that CreateSubControls has just
            // set.
            CreateSubControls();
            ActivateSubControls();
        }

        protected override void DeactivateSubControls()
        {
            // Skips deactivation when there is no child (index -1).
            if (_iActiveSubControl > -1)
            {
                _subControls[_iActiveSubControl].Deactivate();
            }
        }

        public override void UpdateData()
        {
            ActivateStandardSubControls();
        }
        
        internal string GetName()
        {
            return "Dali";
        }

        public void ChangeCulture(CultureInfo ci)
        {
            // The shared culture is set before the child refreshes, so the child reads strings in
            // the new culture.
            ResourceManager.Instance.Culture = ci;
            _subControls[_iActiveSubControl].CultureChangePlugin();        
        }

        private void CreateSubControls()
        {
            LASSubControlClass childControl;


            if (this._isDaliStand)
            {
                childControl = new DaliLEDControl(_theMainForm, this._isDaliStand);
            }
            else
            {
                childControl = new DaliLEDControl(_theMainForm, this._isDaliStand);
            }
            _subControls.Add(childControl);
            childControl.BuildGUILayout();
            // The child starts hidden, and UpdateData later shows it through
            // ActivateStandardSubControls.
            childControl.Visible = false;
            this.Controls.Add(childControl);

            ((Control) (_subControls[0])).Location = new System.Drawing.Point(base.Left + 3, base.Top + 6);

            // With one child added the count is 1, so the index becomes 0.
            if (_subControls.Count > 0)
            {
                _iActiveSubControl = 0;
            }
            else
            {
                _iActiveSubControl = -1;
            }
        }

        protected override void ActivateSubControls()
        {
            // Returns without activating when the index is -1 or past the end of the list.
            if (_iActiveSubControl < 0 || _iActiveSubControl >= _subControls.Count)
            {
                return;
            }

            _subControls[_iActiveSubControl].Activate();
        }

        private void ActivateStandardSubControls()
        {
            ((Control)(_subControls[0])).Visible = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TabPage1FormDali
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.Name = "TabPage1FormDali";
            this.Size = new System.Drawing.Size(540, 480);
            this.ResumeLayout(false);

        }
    }

}

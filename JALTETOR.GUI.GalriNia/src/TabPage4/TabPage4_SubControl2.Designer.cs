using VelmeTro.QVGACompactGUI;
using VelmeTro.WinCE.QVGACompactGUI;

namespace JALTETOR.GUI.GalriNia.TabPage4
{
    public class TabPage4_SubControl2 : LASSubControlClass
    {
        #region perivate members

        private VelmeTro.WinCE.Interfaces.GUI.IMainForm _theMainForm;
        private System.ComponentModel.IContainer components;
        
        #endregion

        #region constructor and destructor

        public TabPage4_SubControl2(VelmeTro.WinCE.Interfaces.GUI.IMainForm theMainForm)
        {
            InitializeComponent();
            _theMainForm = theMainForm;
            
            
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        public override void BuildGUILayout()
        {

        }
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TabPage4_SubControl2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.Name = "TabPage4_SubControl2";
            this.Size = new System.Drawing.Size(540, 420);
            this.ResumeLayout(false);

        }
        #endregion

        #region public methods

        /// <summary>
        /// Method for updating data, e.g. page is activated, but an update is necessary
        /// </summary>
        public override void UpdateData()
        {

        }
        #endregion
    }
}

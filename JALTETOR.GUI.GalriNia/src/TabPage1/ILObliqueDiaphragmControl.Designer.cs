using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.QVGACompactGUI;

namespace JALTETOR.GUI.GalriNia.TabPage1
{
    public partial class ILObliqueDiaphragmControl : LASSubControlClass
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.labelOblique = new System.Windows.Forms.Label();
            this.ObliqueControl = new BRAVOZACounterLargeButton();
            this.SuspendLayout();
            // 
            // labelOblique
            // 
            this.labelOblique.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.labelOblique.Font = new System.Drawing.Font( "Tahoma", 16F, System.Drawing.FontStyle.Regular );
            this.labelOblique.Location = new System.Drawing.Point( 9, 5 );
            this.labelOblique.Name = "labelOblique";
            this.labelOblique.Size = new System.Drawing.Size( 100, 28 );
            this.labelOblique.Text = "Oblique";
            // 
            // ObliqueControl
            // 
            this.ObliqueControl.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.ObliqueControl.CounterTickAccelerationEnable = true;
            this.ObliqueControl.CounterTickAccelerationIncrease = 2;
            this.ObliqueControl.CounterTickAccelerationMax = 255;
            this.ObliqueControl.CounterTickAccelerationNoLinear = false;
            this.ObliqueControl.CounterTickAccelerationThreshold = 4;
            this.ObliqueControl.DataLargeStep = 10;
            this.ObliqueControl.DataMax = 6;
            this.ObliqueControl.DataMin = 1;
            this.ObliqueControl.DataSmallStep = 1;
            this.ObliqueControl.DataStepMode = VelmeTro.WinCE.QVGACompactGUI.eDataStepMode.Fine;
            this.ObliqueControl.DataValue = 1;
            this.ObliqueControl.DisplayOverlayText = "";
            this.ObliqueControl.EnableDataStepModeSwitching = true;
            this.ObliqueControl.Location = new System.Drawing.Point( 2, 38 );
            this.ObliqueControl.Name = "ObliqueControl";
            this.ObliqueControl.Size = new System.Drawing.Size( 208, 44 );
            this.ObliqueControl.TabIndex = 12;
            this.ObliqueControl.TimerInterval = 300;
            this.ObliqueControl.Units = "";
            this.ObliqueControl.UserImageIndex = -1;
            this.ObliqueControl.DataValueDecreased += new System.EventHandler( this.ObliqueControl_DataValueDecreased );
            this.ObliqueControl.DataValueIncreased += new System.EventHandler( this.ObliqueControl_DataValueIncreased );
            // 
            // ILObliqueDiaphragmControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.Controls.Add( this.labelOblique );
            this.Controls.Add( this.ObliqueControl );
            this.Name = "ILObliqueDiaphragmControl";
            this.Size = new System.Drawing.Size( 224, 108 );
            this.ResumeLayout( false );

        }
        #endregion

        private Label labelOblique;
        private BRAVOZACounterLargeButton ObliqueControl;
    }
}

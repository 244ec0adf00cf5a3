using System;
using System.Drawing;
using System.Windows.Forms;

namespace ModelViewer
{
    partial class AnimTab
    {
        private System.ComponentModel.IContainer components = null;
        private ComboBox comboAnimAssign;
        private Label labelAnimAssign;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.comboAnimAssign = new ComboBox();
            this.labelAnimAssign = new Label();
            this.SuspendLayout();
            // 
            // comboAnimAssign
            // 
            this.comboAnimAssign.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboAnimAssign.FormattingEnabled = true;
            this.comboAnimAssign.Location = new Point(151, 20);
            this.comboAnimAssign.Name = "comboAnimAssign";
            this.comboAnimAssign.Size = new Size(167, 21);
            this.comboAnimAssign.TabIndex = 3;
            this.comboAnimAssign.SelectedIndexChanged += new EventHandler(this.OnAnimAssignChange);
            // 
            // labelAnimAssign
            // 
            this.labelAnimAssign.AutoSize = true;
            this.labelAnimAssign.ForeColor = Color.White;
            this.labelAnimAssign.Location = new Point(27, 23);
            this.labelAnimAssign.Name = "labelAnimAssign";
            this.labelAnimAssign.Size = new Size(118, 13);
            this.labelAnimAssign.TabIndex = 2;
            this.labelAnimAssign.Text = "Animation Assigned To:";
            // 
            // AnimTab
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(68, 68, 68);
            this.Controls.Add(this.comboAnimAssign);
            this.Controls.Add(this.labelAnimAssign);
            this.Name = "AnimTab";
            this.Size = new Size(350, 206);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace ModelViewer
{
    partial class BuildDlg
    {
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BuildDlg));
            this.groupBox2 = new GroupBox();
            this.textWarnings = new TextBox();
            this.groupBox3 = new GroupBox();
            this.textErrors = new TextBox();
            this.buttonOk = new Button();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.textWarnings);
            this.groupBox2.Location = new Point(12, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(741, 135);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Warnings";
            // 
            // textWarnings
            // 
            this.textWarnings.BackColor = SystemColors.Window;
            this.textWarnings.Location = new Point(6, 19);
            this.textWarnings.Multiline = true;
            this.textWarnings.Name = "textWarnings";
            this.textWarnings.ReadOnly = true;
            this.textWarnings.Size = new Size(729, 107);
            this.textWarnings.TabIndex = 0;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.textErrors);
            this.groupBox3.Location = new Point(12, 153);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(741, 135);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Errors";
            // 
            // textErrors
            // 
            this.textErrors.BackColor = SystemColors.Window;
            this.textErrors.Location = new Point(6, 19);
            this.textErrors.Multiline = true;
            this.textErrors.Name = "textErrors";
            this.textErrors.ReadOnly = true;
            this.textErrors.Size = new Size(729, 107);
            this.textErrors.TabIndex = 0;
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new Point(678, 294);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(75, 23);
            this.buttonOk.TabIndex = 2;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
            // 
            // BuildDlg
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(758, 328);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BuildDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Building XNA Model";
            this.Load += new EventHandler(this.OnLoad);
            this.Shown += new EventHandler(this.OnShown);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}

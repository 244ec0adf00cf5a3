namespace ModelViewer
{
	partial class AdjustControls
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.label = new System.Windows.Forms.Label();
            this.buttonReset = new System.Windows.Forms.Button();
            this.buttonResetAll = new System.Windows.Forms.Button();
            this.checkEnable = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.uniformCheck = new System.Windows.Forms.CheckBox();
            this.jogSZ = new System.Windows.Forms.PictureBox();
            this.jogSY = new System.Windows.Forms.PictureBox();
            this.jogSX = new System.Windows.Forms.PictureBox();
            this.jogTZ = new System.Windows.Forms.PictureBox();
            this.jogTY = new System.Windows.Forms.PictureBox();
            this.jogTX = new System.Windows.Forms.PictureBox();
            this.jogRZ = new System.Windows.Forms.PictureBox();
            this.jogRY = new System.Windows.Forms.PictureBox();
            this.jogRX = new System.Windows.Forms.PictureBox();
            this.scaleX = new ModelViewer.NumericSpinner();
            this.scaleZ = new ModelViewer.NumericSpinner();
            this.scaleY = new ModelViewer.NumericSpinner();
            this.tranX = new ModelViewer.NumericSpinner();
            this.tranZ = new ModelViewer.NumericSpinner();
            this.tranY = new ModelViewer.NumericSpinner();
            this.rotX = new ModelViewer.NumericSpinner();
            this.rotZ = new ModelViewer.NumericSpinner();
            this.rotY = new ModelViewer.NumericSpinner();
            this.checkDrawBones = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.jogSZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jogSY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jogSX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jogTZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jogTY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jogTX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jogRZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jogRY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jogRX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scaleX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scaleZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scaleY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tranX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tranZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tranY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rotX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rotZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rotY)).BeginInit();
            this.SuspendLayout();
            // 
            // label
            // 
            this.label.ForeColor = System.Drawing.Color.White;
            this.label.Location = new System.Drawing.Point(14, 5);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(48, 17);
            this.label.TabIndex = 38;
            this.label.Text = "Rotate:";
            this.label.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonReset
            // 
            this.buttonReset.Location = new System.Drawing.Point(162, 80);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(75, 23);
            this.buttonReset.TabIndex = 39;
            this.buttonReset.Text = "Reset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // buttonResetAll
            // 
            this.buttonResetAll.Location = new System.Drawing.Point(253, 80);
            this.buttonResetAll.Name = "buttonResetAll";
            this.buttonResetAll.Size = new System.Drawing.Size(75, 23);
            this.buttonResetAll.TabIndex = 40;
            this.buttonResetAll.Text = "Reset Model";
            this.buttonResetAll.UseVisualStyleBackColor = true;
            this.buttonResetAll.Click += new System.EventHandler(this.buttonResetAll_Click);
            // 
            // checkEnable
            // 
            this.checkEnable.AutoSize = true;
            this.checkEnable.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkEnable.ForeColor = System.Drawing.Color.White;
            this.checkEnable.Location = new System.Drawing.Point(99, 83);
            this.checkEnable.Name = "checkEnable";
            this.checkEnable.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.checkEnable.Size = new System.Drawing.Size(57, 17);
            this.checkEnable.TabIndex = 41;
            this.checkEnable.Text = "Enable";
            this.checkEnable.UseVisualStyleBackColor = true;
            this.checkEnable.CheckedChanged += new System.EventHandler(this.OnEnableChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.Color.White;
            this.label8.Location = new System.Drawing.Point(0, 30);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(62, 13);
            this.label8.TabIndex = 45;
            this.label8.Text = "Translation:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(25, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 13);
            this.label1.TabIndex = 52;
            this.label1.Text = "Scale:";
            // 
            // uniformCheck
            // 
            this.uniformCheck.AutoSize = true;
            this.uniformCheck.Checked = true;
            this.uniformCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.uniformCheck.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.uniformCheck.ForeColor = System.Drawing.Color.White;
            this.uniformCheck.Location = new System.Drawing.Point(5, 83);
            this.uniformCheck.Name = "uniformCheck";
            this.uniformCheck.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.uniformCheck.Size = new System.Drawing.Size(88, 17);
            this.uniformCheck.TabIndex = 56;
            this.uniformCheck.Text = "Uniform scale";
            this.uniformCheck.UseVisualStyleBackColor = true;
            this.uniformCheck.CheckedChanged += new System.EventHandler(this.OnCheckChanged);
            // 
            // jogSZ
            // 
            this.jogSZ.Image = global::ModelViewer.Resources.jog;
            this.jogSZ.Location = new System.Drawing.Point(321, 56);
            this.jogSZ.Name = "jogSZ";
            this.jogSZ.Size = new System.Drawing.Size(15, 17);
            this.jogSZ.TabIndex = 55;
            this.jogSZ.TabStop = false;
            // 
            // jogSY
            // 
            this.jogSY.Image = global::ModelViewer.Resources.jog;
            this.jogSY.Location = new System.Drawing.Point(231, 56);
            this.jogSY.Name = "jogSY";
            this.jogSY.Size = new System.Drawing.Size(15, 17);
            this.jogSY.TabIndex = 54;
            this.jogSY.TabStop = false;
            // 
            // jogSX
            // 
            this.jogSX.Image = global::ModelViewer.Resources.jog;
            this.jogSX.Location = new System.Drawing.Point(137, 56);
            this.jogSX.Name = "jogSX";
            this.jogSX.Size = new System.Drawing.Size(15, 17);
            this.jogSX.TabIndex = 53;
            this.jogSX.TabStop = false;
            // 
            // jogTZ
            // 
            this.jogTZ.Image = global::ModelViewer.Resources.jog;
            this.jogTZ.Location = new System.Drawing.Point(321, 30);
            this.jogTZ.Name = "jogTZ";
            this.jogTZ.Size = new System.Drawing.Size(15, 17);
            this.jogTZ.TabIndex = 48;
            this.jogTZ.TabStop = false;
            // 
            // jogTY
            // 
            this.jogTY.Image = global::ModelViewer.Resources.jog;
            this.jogTY.Location = new System.Drawing.Point(231, 30);
            this.jogTY.Name = "jogTY";
            this.jogTY.Size = new System.Drawing.Size(15, 17);
            this.jogTY.TabIndex = 47;
            this.jogTY.TabStop = false;
            // 
            // jogTX
            // 
            this.jogTX.Image = global::ModelViewer.Resources.jog;
            this.jogTX.Location = new System.Drawing.Point(137, 30);
            this.jogTX.Name = "jogTX";
            this.jogTX.Size = new System.Drawing.Size(15, 17);
            this.jogTX.TabIndex = 46;
            this.jogTX.TabStop = false;
            // 
            // jogRZ
            // 
            this.jogRZ.Image = global::ModelViewer.Resources.jog;
            this.jogRZ.Location = new System.Drawing.Point(321, 5);
            this.jogRZ.Name = "jogRZ";
            this.jogRZ.Size = new System.Drawing.Size(15, 17);
            this.jogRZ.TabIndex = 37;
            this.jogRZ.TabStop = false;
            // 
            // jogRY
            // 
            this.jogRY.Image = global::ModelViewer.Resources.jog;
            this.jogRY.Location = new System.Drawing.Point(231, 5);
            this.jogRY.Name = "jogRY";
            this.jogRY.Size = new System.Drawing.Size(15, 17);
            this.jogRY.TabIndex = 36;
            this.jogRY.TabStop = false;
            // 
            // jogRX
            // 
            this.jogRX.Image = global::ModelViewer.Resources.jog;
            this.jogRX.Location = new System.Drawing.Point(137, 5);
            this.jogRX.Name = "jogRX";
            this.jogRX.Size = new System.Drawing.Size(15, 17);
            this.jogRX.TabIndex = 35;
            this.jogRX.TabStop = false;
            // 
            // scaleX
            // 
            this.scaleX.DecimalPlaces = 2;
            this.scaleX.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.scaleX.Location = new System.Drawing.Point(68, 54);
            this.scaleX.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.scaleX.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.scaleX.Name = "scaleX";
            this.scaleX.Size = new System.Drawing.Size(67, 20);
            this.scaleX.SpinCursor = null;
            this.scaleX.TabIndex = 51;
            this.scaleX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.scaleX.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // scaleZ
            // 
            this.scaleZ.DecimalPlaces = 2;
            this.scaleZ.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.scaleZ.Location = new System.Drawing.Point(253, 54);
            this.scaleZ.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.scaleZ.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.scaleZ.Name = "scaleZ";
            this.scaleZ.Size = new System.Drawing.Size(67, 20);
            this.scaleZ.SpinCursor = null;
            this.scaleZ.TabIndex = 50;
            this.scaleZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.scaleZ.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // scaleY
            // 
            this.scaleY.DecimalPlaces = 2;
            this.scaleY.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.scaleY.Location = new System.Drawing.Point(162, 54);
            this.scaleY.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.scaleY.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.scaleY.Name = "scaleY";
            this.scaleY.Size = new System.Drawing.Size(67, 20);
            this.scaleY.SpinCursor = null;
            this.scaleY.TabIndex = 49;
            this.scaleY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.scaleY.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // tranX
            // 
            this.tranX.DecimalPlaces = 1;
            this.tranX.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.tranX.Location = new System.Drawing.Point(68, 28);
            this.tranX.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.tranX.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
            this.tranX.Name = "tranX";
            this.tranX.Size = new System.Drawing.Size(67, 20);
            this.tranX.SpinCursor = null;
            this.tranX.TabIndex = 44;
            this.tranX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tranZ
            // 
            this.tranZ.DecimalPlaces = 1;
            this.tranZ.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.tranZ.Location = new System.Drawing.Point(253, 28);
            this.tranZ.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.tranZ.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
            this.tranZ.Name = "tranZ";
            this.tranZ.Size = new System.Drawing.Size(67, 20);
            this.tranZ.SpinCursor = null;
            this.tranZ.TabIndex = 43;
            this.tranZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tranY
            // 
            this.tranY.DecimalPlaces = 1;
            this.tranY.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.tranY.Location = new System.Drawing.Point(162, 28);
            this.tranY.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.tranY.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
            this.tranY.Name = "tranY";
            this.tranY.Size = new System.Drawing.Size(67, 20);
            this.tranY.SpinCursor = null;
            this.tranY.TabIndex = 42;
            this.tranY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // rotX
            // 
            this.rotX.Location = new System.Drawing.Point(68, 3);
            this.rotX.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.rotX.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
            this.rotX.Name = "rotX";
            this.rotX.Size = new System.Drawing.Size(67, 20);
            this.rotX.SpinCursor = null;
            this.rotX.TabIndex = 32;
            this.rotX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // rotZ
            // 
            this.rotZ.Location = new System.Drawing.Point(253, 3);
            this.rotZ.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.rotZ.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
            this.rotZ.Name = "rotZ";
            this.rotZ.Size = new System.Drawing.Size(67, 20);
            this.rotZ.SpinCursor = null;
            this.rotZ.TabIndex = 33;
            this.rotZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // rotY
            // 
            this.rotY.Location = new System.Drawing.Point(162, 3);
            this.rotY.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.rotY.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
            this.rotY.Name = "rotY";
            this.rotY.Size = new System.Drawing.Size(67, 20);
            this.rotY.SpinCursor = null;
            this.rotY.TabIndex = 34;
            this.rotY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // checkDrawBones
            // 
            this.checkDrawBones.AutoSize = true;
            this.checkDrawBones.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkDrawBones.ForeColor = System.Drawing.Color.White;
            this.checkDrawBones.Location = new System.Drawing.Point(5, 106);
            this.checkDrawBones.Name = "checkDrawBones";
            this.checkDrawBones.Size = new System.Drawing.Size(82, 17);
            this.checkDrawBones.TabIndex = 57;
            this.checkDrawBones.Text = "Draw Bones";
            this.checkDrawBones.UseVisualStyleBackColor = true;
            this.checkDrawBones.CheckedChanged += new System.EventHandler(this.OnDrawBonesChanged);
            // 
            // AdjustControls
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gray;
            this.Controls.Add(this.checkDrawBones);
            this.Controls.Add(this.uniformCheck);
            this.Controls.Add(this.jogSZ);
            this.Controls.Add(this.jogSY);
            this.Controls.Add(this.jogSX);
            this.Controls.Add(this.scaleX);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.scaleZ);
            this.Controls.Add(this.scaleY);
            this.Controls.Add(this.jogTZ);
            this.Controls.Add(this.jogTY);
            this.Controls.Add(this.jogTX);
            this.Controls.Add(this.tranX);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.tranZ);
            this.Controls.Add(this.tranY);
            this.Controls.Add(this.checkEnable);
            this.Controls.Add(this.buttonResetAll);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.label);
            this.Controls.Add(this.jogRZ);
            this.Controls.Add(this.jogRY);
            this.Controls.Add(this.jogRX);
            this.Controls.Add(this.rotX);
            this.Controls.Add(this.rotZ);
            this.Controls.Add(this.rotY);
            this.Name = "AdjustControls";
            this.Size = new System.Drawing.Size(342, 314);
            ((System.ComponentModel.ISupportInitialize)(this.jogSZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jogSY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jogSX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jogTZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jogTY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jogTX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jogRZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jogRY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jogRX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scaleX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scaleZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scaleY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tranX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tranZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tranY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rotX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rotZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rotY)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
		}

		#endregion

        private System.Windows.Forms.PictureBox jogRZ;
        private System.Windows.Forms.PictureBox jogRY;
        private System.Windows.Forms.PictureBox jogRX;
        private NumericSpinner rotX;
        private NumericSpinner rotZ;
        private NumericSpinner rotY;
        private System.Windows.Forms.Label label;
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.Button buttonResetAll;
        private System.Windows.Forms.CheckBox checkEnable;
        private System.Windows.Forms.PictureBox jogTZ;
        private System.Windows.Forms.PictureBox jogTY;
        private System.Windows.Forms.PictureBox jogTX;
        private NumericSpinner tranX;
        private System.Windows.Forms.Label label8;
        private NumericSpinner tranZ;
        private NumericSpinner tranY;
        private System.Windows.Forms.PictureBox jogSZ;
        private System.Windows.Forms.PictureBox jogSY;
        private System.Windows.Forms.PictureBox jogSX;
        private NumericSpinner scaleX;
        private System.Windows.Forms.Label label1;
        private NumericSpinner scaleZ;
        private NumericSpinner scaleY;
        private System.Windows.Forms.CheckBox uniformCheck;
        private System.Windows.Forms.CheckBox checkDrawBones;
    }
}

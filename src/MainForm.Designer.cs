using System;
using System.Drawing;
using System.Windows.Forms;

namespace ModelViewer
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;
        private MenuStrip menuStrip;
        private ToolStripMenuItem fileMenuItem;
        private ToolStripMenuItem openMenuItem;
        private ToolStripMenuItem exportMenuItem;
        private ToolStripMenuItem removeMenuItem;
        private ToolStripSeparator fileSeparator;
        private ToolStripMenuItem exitMenuItem;
        private ToolStripMenuItem viewMenuItem;
        private ToolStripMenuItem oneViewMenuItem;
        private ToolStripMenuItem fourViewsMenuItem;
        private Panel viewPanel;
        private ModelViewerControl modelViewerControl;
        private Panel sidePanel;
        private TreeViewer.TreeViewer treeViewer;
        private TabControl tabControl;
        private TabPage adjustTab;
        private AdjustControls adjustControls;
        private TabPage animationTab;
        private AnimTab animTab;
        private TimeLine timeLine;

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
            this.menuStrip = new MenuStrip();
            this.fileMenuItem = new ToolStripMenuItem();
            this.openMenuItem = new ToolStripMenuItem();
            this.exportMenuItem = new ToolStripMenuItem();
            this.removeMenuItem = new ToolStripMenuItem();
            this.fileSeparator = new ToolStripSeparator();
            this.exitMenuItem = new ToolStripMenuItem();
            this.viewMenuItem = new ToolStripMenuItem();
            this.oneViewMenuItem = new ToolStripMenuItem();
            this.fourViewsMenuItem = new ToolStripMenuItem();
            this.viewPanel = new Panel();
            this.modelViewerControl = new ModelViewerControl();
            this.sidePanel = new Panel();
            this.treeViewer = new TreeViewer.TreeViewer();
            this.tabControl = new TabControl();
            this.adjustTab = new TabPage();
            this.adjustControls = new AdjustControls();
            this.animationTab = new TabPage();
            this.animTab = new AnimTab();
            this.timeLine = new TimeLine();
            this.menuStrip.SuspendLayout();
            this.viewPanel.SuspendLayout();
            this.sidePanel.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.adjustTab.SuspendLayout();
            this.animationTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new ToolStripItem[] { this.fileMenuItem, this.viewMenuItem });
            this.menuStrip.Location = new Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new Size(1000, 24);
            this.menuStrip.TabIndex = 0;
            // 
            // fileMenuItem
            // 
            this.fileMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.openMenuItem, this.exportMenuItem, this.removeMenuItem, this.fileSeparator, this.exitMenuItem });
            this.fileMenuItem.Name = "fileMenuItem";
            this.fileMenuItem.Text = "&File";
            this.fileMenuItem.DropDownOpening += new EventHandler(this.OnFileOpening);
            // 
            // openMenuItem
            // 
            this.openMenuItem.Name = "openMenuItem";
            this.openMenuItem.Text = "&Open...";
            this.openMenuItem.Click += new EventHandler(this.OnOpen);
            // 
            // exportMenuItem
            // 
            this.exportMenuItem.Name = "exportMenuItem";
            this.exportMenuItem.Text = "&Export...";
            this.exportMenuItem.Click += new EventHandler(this.OnExport);
            // 
            // removeMenuItem
            // 
            this.removeMenuItem.Name = "removeMenuItem";
            this.removeMenuItem.Text = "&Remove";
            this.removeMenuItem.Click += new EventHandler(this.OnRemove);
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Name = "exitMenuItem";
            this.exitMenuItem.Text = "E&xit";
            this.exitMenuItem.Click += new EventHandler(this.OnExit);
            // 
            // viewMenuItem
            // 
            this.viewMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.oneViewMenuItem, this.fourViewsMenuItem });
            this.viewMenuItem.Name = "viewMenuItem";
            this.viewMenuItem.Text = "&View";
            // 
            // oneViewMenuItem
            // 
            this.oneViewMenuItem.Checked = true;
            this.oneViewMenuItem.Name = "oneViewMenuItem";
            this.oneViewMenuItem.Text = "&One View";
            this.oneViewMenuItem.Click += new EventHandler(this.OnViewType);
            // 
            // fourViewsMenuItem
            // 
            this.fourViewsMenuItem.Name = "fourViewsMenuItem";
            this.fourViewsMenuItem.Text = "&Four Views";
            this.fourViewsMenuItem.Click += new EventHandler(this.OnViewType);
            // 
            // viewPanel
            // 
            this.viewPanel.Controls.Add(this.modelViewerControl);
            this.viewPanel.Dock = DockStyle.Fill;
            this.viewPanel.Name = "viewPanel";
            // 
            // modelViewerControl
            // 
            this.modelViewerControl.Dock = DockStyle.Fill;
            this.modelViewerControl.Location = new Point(0, 0);
            this.modelViewerControl.Name = "modelViewerControl";
            // 
            // sidePanel
            // 
            this.sidePanel.Controls.Add(this.treeViewer);
            this.sidePanel.Controls.Add(this.tabControl);
            this.sidePanel.Dock = DockStyle.Right;
            this.sidePanel.Name = "sidePanel";
            this.sidePanel.Size = new Size(360, 600);
            // 
            // treeViewer
            // 
            this.treeViewer.Dock = DockStyle.Fill;
            this.treeViewer.Name = "treeViewer";
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.adjustTab);
            this.tabControl.Controls.Add(this.animationTab);
            this.tabControl.Dock = DockStyle.Bottom;
            this.tabControl.Name = "tabControl";
            this.tabControl.Size = new Size(360, 180);
            // 
            // adjustTab
            // 
            this.adjustTab.Controls.Add(this.adjustControls);
            this.adjustTab.Name = "adjustTab";
            this.adjustTab.Text = "Adjust";
            // 
            // adjustControls
            // 
            this.adjustControls.Dock = DockStyle.Fill;
            this.adjustControls.Name = "adjustControls";
            // 
            // animationTab
            // 
            this.animationTab.Controls.Add(this.animTab);
            this.animationTab.Name = "animationTab";
            this.animationTab.Text = "Animation";
            // 
            // animTab
            // 
            this.animTab.Dock = DockStyle.Fill;
            this.animTab.Name = "animTab";
            // 
            // timeLine
            // 
            this.timeLine.Dock = DockStyle.Bottom;
            this.timeLine.Name = "timeLine";
            this.timeLine.Size = new Size(1000, 64);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1000, 700);
            this.Controls.Add(this.viewPanel);
            this.Controls.Add(this.sidePanel);
            this.Controls.Add(this.timeLine);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.Text = "Model Viewer";
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.viewPanel.ResumeLayout(false);
            this.sidePanel.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.adjustTab.ResumeLayout(false);
            this.animationTab.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

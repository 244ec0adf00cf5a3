#region Using Statements
using System;
using System.IO;
using System.Windows.Forms;
using System.IO.Compression;
using System.ComponentModel;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.CSharp;
using Microsoft.Build.Framework;
using Microsoft.Build.Logging;
#endregion

namespace ModelViewer
{
    /// <summary>
    /// Dialog window which displays build output.
    /// </summary>
    public partial class BuildDlg : Form, ILogger
    {
        #region Fields

        string fileName;

        ModelViewerControl control;

        /// <summary>
        /// Created in OnShown. OnBuildComplete reads its OutputDirectory, so completion must not be
        /// reported before the dialog is shown.
        /// </summary>
        BuildThread builder = null;

        #endregion

        #region UI Fields

        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox2;
        private TextBox textWarnings;
        private GroupBox groupBox3;
        private TextBox textErrors;
        private Button buttonOk;
        /// <summary>
        /// Set by any warning or error. It keeps the dialog open after the build so the user can
        /// read them.
        /// </summary>
        bool anyMessages = false;
        bool success = false;

        #endregion

        #region Properties

        public ModelViewerControl ModelViewerControl
        {
            get { return control; }
        }

        public string FileName
        {
            get { return fileName; }
        }

        #endregion

        #region Construction

        /// <summary>
        /// Default constructor, used by the VS designer.
        /// </summary>
        public BuildDlg()
        {
            control = null;
            InitializeComponent();
        }

        public BuildDlg(Form parent, string fileName, ModelViewerControl control)
        {
            this.fileName = fileName;
            this.control = control;

            InitializeComponent();
        }

        #endregion

        #region Delegates /////////////////////////////////////////////////////

        public delegate void WarningMessage(string warning);
        public delegate void ErrorMessage(string error);
        public delegate void BuildComplete(bool success);

        #endregion

        #region Notification methods

        /// <summary>
        /// Called when a warning is reported by the build.
        /// </summary>
        public void OnWarningMessage(string warning)
        {
            textWarnings.Text += warning + Environment.NewLine;
            // Moving the caret to the end and scrolling keeps the newest line visible. Refresh
            // repaints now instead of waiting for the message loop.
            textWarnings.SelectionStart = textWarnings.Text.Length;
            textWarnings.ScrollToCaret();
            textWarnings.Refresh();
            anyMessages = true;
        }

        /// <summary>
        /// Called when an error is reported by the build.
        /// </summary>
        public void OnErrorMessage(string error)
        {
            textErrors.Text += error + Environment.NewLine;
            textErrors.SelectionStart = textErrors.Text.Length;
            textErrors.ScrollToCaret();
            textErrors.Refresh();
            anyMessages = true;
        }

        /// <summary>
        /// Called when the build is complete and the dialog should close.
        /// </summary>
        public void OnBuildComplete(bool success)
        {
            this.success = success;

            // The content manager reads from the builder's output directory. The built asset must
            // be named "Model" there for Load to find it.
            if (success)
            {
                // Unload any previous content files.
                ContentManager manager = new ContentManager(ModelViewerControl.Services, builder.OutputDirectory);
                manager.Unload();

                // Load the model and add it to the viewer.
                Model model = manager.Load<Model>("Model");
                string name = Path.GetFileName(fileName);
                ViewerModel obj = new ViewerModel(name, model);
                control.AddModel(obj);
            }

            // Show ok buttons.
            this.Cursor = Cursors.Arrow;
            // Enabled only once the build has finished, so Ok cannot close the dialog while
            // building.
            buttonOk.Enabled = true;

            // If there were no warnings or errors, just close.
            if (!anyMessages) {
                // OK means a model was added to the viewer. Abort means the build failed.
                if (success)
					this.DialogResult = DialogResult.OK;
				else
					this.DialogResult = DialogResult.Abort;

                this.Close();
            }
        }

        #endregion

        #region UI Events

        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (success)
                this.DialogResult = DialogResult.OK;
            else
                this.DialogResult = DialogResult.Abort;

            this.Close();
        }

        private void OnLoad(object sender, EventArgs e)
        {
        }

        private void OnShown(object sender, EventArgs e)
        {
            // Disable ok buttons while building.
            buttonOk.Enabled = false;
            this.Cursor = Cursors.WaitCursor;

            // Building starts only after the dialog is shown, so it has a window handle for Invoke
            // when build events arrive.
            builder = new BuildThread(this);
        }

        #endregion

        #region ILogger Members

        string parameters = "";
        LoggerVerbosity verbosity = LoggerVerbosity.Normal;

        string ILogger.Parameters
        {
            get { return parameters; }
            set { parameters = value; }
        }

        LoggerVerbosity ILogger.Verbosity
        {
            get { return verbosity; }
            set { verbosity = value; }
        }

        // Receive build messages.
        public void Initialize(IEventSource eventSource)
        {
            // A null event source leaves the logger unsubscribed instead of throwing.
            if (eventSource != null)
            {
                eventSource.ErrorRaised += new BuildErrorEventHandler(ErrorRaised);
                eventSource.WarningRaised += new BuildWarningEventHandler(WarningRaised);
                eventSource.MessageRaised += new BuildMessageEventHandler(MessageRaised);
            }
        }
        
        // This method will be called as the build is shutting down. Use for any cleanup of 
        // the logger instance.
        public void Shutdown()
        {
        }

        /// <summary>
        /// Build events may arrive off the UI thread. Invoke runs the handler on the dialog's
        /// thread and waits for it, because the text boxes may only be touched there.
        /// </summary>
        void ErrorRaised(object sender, BuildErrorEventArgs e)
        {
            // BuildErrorEventArgs adds LineNumber, ColumnNumber, File, amongst other parameters
            this.Invoke((ErrorMessage)OnErrorMessage, e.Message);
        }

        void WarningRaised(object sender, BuildWarningEventArgs e)
        {
            this.Invoke((WarningMessage)OnWarningMessage, e.Message);
        }

        /// <summary>
        /// Ordinary build messages are dropped; only warnings and errors are shown.
        /// </summary>
        void MessageRaised(object sender, BuildMessageEventArgs e)
        {
        }

        #endregion
    }
}

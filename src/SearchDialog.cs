/*
 * Collects a single text entry of at most 10 characters in a window that shows in the taskbar and
 * stays on top. The text box is registered with the base class's validation. ValidateControlCore
 * rejects text that is empty or that contains a backslash or forward slash. OnWindowClosing calls
 * IsFormValid to cancel an OK close that fails those checks. GetInput returns the text only after
 * passing it through SecretStore.EncryptDefault, and ClearInput empties the box and focuses it
 * again.
 */
using System;
using System.Linq;
using System.Windows.Forms;

    internal sealed class SearchDialog : ValidatedUserControl
    {
        private System.ComponentModel.IContainer componentContainer;
        private Label lblDirectory;
        private TextBox txtDirectory;
        private Label Label1;

        public SearchDialog() : base()
        {
            // InitializeComponents has to run first, because txtDirectory is only created there
            // and the lines below set its length, register it for validation and hook the window.
            InitializeComponents();

            //Show the window in the taskbar and keep it on top.
            GetWindow().ShowInTaskbar = true;
            GetWindow().TopMost = true;

            //Set the input's max length.
            txtDirectory.MaxLength = 10;

            //Handle the window's Shown event.
            GetWindow().Shown += SearchDialog_Shown;
            //Hide the help button.
            GetHelpButton().Visible = false;

            // Adds txtDirectory to the collection returned by GetValidatedControls, and it is the
            // only control this dialog puts there.
            GetValidatedControls().Add(txtDirectory);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing & componentContainer != null)
            {
                componentContainer.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponents()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchDialog));
            this.lblDirectory = new System.Windows.Forms.Label();
            txtDirectory = new System.Windows.Forms.TextBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblDirectory
            // 
            resources.ApplyResources(this.lblDirectory, "lblDirectory");
            this.lblDirectory.BackColor = System.Drawing.Color.Transparent;
            this.lblDirectory.Name = "lblDirectory";
            // 
            // txtDirectory
            // 
            resources.ApplyResources(txtDirectory, "txtDirectory");
            txtDirectory.Name = "txtDirectory";
            // 
            // Label1
            // 
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.BackColor = System.Drawing.Color.Transparent;
            this.Label1.Name = "Label1";
            // 
            // SearchDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.lblDirectory);
            this.Controls.Add(txtDirectory);
            this.Name = "DataEntryBrowser";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        protected override void OnWindowClosing(FormClosingEventArgs e)
        {
            base.OnWindowClosing(e);
            // Only a close with an OK result is checked. Any other result closes without
            // validation, and an OK close that fails IsFormValid is kept open by setting e.Cancel.
            if (GetDialogResult() == DialogResult.OK)
            {
                if (!IsFormValid())
                    e.Cancel = true;
            }
        }

        protected override bool ValidateControlCore(Control clickedControl, out string errorMessage)
        {
            // The message starts empty, so the final comparison returns true when neither check
            // below matches. For example 'Reports' passes, while '' or 'a/b' set a localized
            // message and return false.
            errorMessage = string.Empty;
            //Check if the text box is empty.
            if (txtDirectory.Text == string.Empty)
                errorMessage = FormatText("browserDirecotryEmptyErr", new string[0]);
            //Check if it contains invalid characters.
            else if (txtDirectory.Text.Contains("\\") || txtDirectory.Text.Contains("/"))
                errorMessage = FormatText("browserDirectoryInvalidErr", new string[0]);

            return (errorMessage == string.Empty);
        }

        public void ClearInput()
        {
            txtDirectory.Clear();
            // Focus goes back to the cleared box so the user can type again straight away.
            txtDirectory.Focus();
        }

        public string GetInput()
        {
            // The caller gets the value returned by SecretStore.EncryptDefault for the current
            // text, not the raw text itself.
            return SecretStore.EncryptDefault(txtDirectory.Text);
        }

        private void SearchDialog_Shown(object sender, EventArgs e)
        {
            // When the window is shown, this control is brought forward and its window is
            // activated so the dialog takes input.
            this.BringToFront();
            GetWindow().Activate();
        }
    }

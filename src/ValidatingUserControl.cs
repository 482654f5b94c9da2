/*
 * Base control that creates its own MainDialog host, places itself in it, and forwards the host's
 * closing and initialization to the virtual OnHostClosing and OnInitialized. On Load it walks its
 * descendant controls, highlights editable ones on focus and shows the message from
 * ValidateControl through an ErrorProvider. Subclasses supply the checks by overriding
 * ValidateField. Many public methods pass straight through to the host dialog. IsFormValid and
 * ClearErrors act only on controls added to the GetControls list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

internal class ValidatingUserControl: UserControl, IRecordEditor
{
    private HelpProvider helpProvider;
    private ErrorProvider errorProvider;
    private System.ComponentModel.IContainer components;
    MainDialog hostForm;
    Control activeControl;
    ToolTip toolTip;
    EntityCatalog session;
    Folder context;
    /// <summary>
    /// Maps controls to help text that ApplyToolTips turns into both tooltips and F1 help.
    /// </summary>
    Dictionary<Control, string> helpStrings;
    Padding padding;
    /// <summary>
    /// The set that IsFormValid validates and ClearErrors clears. It starts empty, so only controls
    /// that subclasses add to it are covered.
    /// </summary>
    List<Control> controls;

    public ValidatingUserControl()
    {
        this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.AutoSize = true;
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = Color.Transparent;
        // Session and context are read once here. With no current document, the context stays
        // null.
        this.SetSession(MainForm.GetCurrentDocument());
        if (this.GetSession() != null)
        this.SetContext(this.GetSession().GetSelectedEntry());
        this.helpProvider = new HelpProvider();
        this.components = new System.ComponentModel.Container();
        this.SetToolTipComponent(new ToolTip(this.components));
        this.errorProvider = new ErrorProvider(this.components);
        // Each instance gets its own host dialog, so showing, closing and captioning all act on
        // this control's dialog.
        this.SetHostForm(new MainDialog());
        this.GetHostForm().hcq(this);
        this.GetHostForm().hcd((FormClosingEventHandler)((sender, args) =>
        {
            this.OnHostClosing(args);
        }));
        this.GetHostForm().hcb(new EventHandler(this.OnHostInitialized));
        // Stored rather than applied: OnLoadHandler copies it to Padding, so a subclass can change
        // it with SetPadding before Load.
        this.SetPadding(new Padding(0, 0, 15, 0));
        this.SetControls(new List<Control>());
        this.SetHelpStrings(new Dictionary<Control, string>());
        this.Load += new EventHandler(this.OnLoadHandler);
    }

    public MainDialog GetHostForm()
    {
            return this.hostForm;
    }

    void SetHostForm(MainDialog value)
    {
            this.hostForm = value;
    }

    public Control GetActiveControl()
    {
            return this.activeControl;
    }

    public void SetActiveControl(Control value)
    {
            this.activeControl = value;
    }

    public DialogResult ShowHostDialog()
    {
            return this.GetHostForm().ShowDialog();
    }

    public void CloseHost()
    {
            this.GetHostForm().Close();
    }

    public void SetHostCaption(string text)
    {
            this.GetHostForm().hcg(text);
    }

    public void SetHostFooter(string text)
    {
            this.GetHostForm().hcf(text);
    }

    public void ReopenHost()
    {

            MainDialog dialog = this.GetHostForm().hci();

    }

    /// <summary>
    /// IRecordEditor entry point used by the Validating handlers. It defers to ValidateField, which
    /// subclasses override.
    /// </summary>
    public virtual bool ValidateControl(Control control, out string message)
    {
            return this.ValidateField(control, out message);
    }

    public void SetHostHeader(string text)
    {
            this.GetHostForm().hch(text);
    }

    public void ResetHost()
    {
            this.GetHostForm().hcj();
    }

    public void SetHostMessage(string text)
    {
            this.GetHostForm().hck(text);
    }

    public void SetHostStatus(string text)
    {
            this.GetHostForm().hcl(text);
    }

    public bool IsFormValid()
    {

            MainDialog dialog = this.GetHostForm().hcm();

            // Only the registered controls are checked, not every control wired in
            // AttachValidation.
            return ControlValidation.ValidateControlsAndNotify(this, this.GetControls());

    }

    public void RegisterValidation(Control parent, IRecordEditor validator)
    {
            this.AttachValidation(parent, validator);
    }

    public void ClearErrors()
    {
            this.ClearControlErrors(this.GetControls());
    }

    /// <summary>
    /// An empty string removes the error icon from each control.
    /// </summary>
    public void ClearControlErrors(IEnumerable<Control> targets)
    {
            foreach (Control control in targets)
            this.errorProvider.SetError(control, string.Empty);
    }

    /// <summary>
    /// Each help string is formatted once and used for both the tooltip and the HelpProvider text,
    /// with F1 help switched on.
    /// </summary>
    public void ApplyToolTips()
    {
            foreach (KeyValuePair<Control, string> key in this.GetHelpStrings())
            {
                    string str = MessageFormatter.FormatAlternateFallbackMessage(key.Value);
                    this.GetToolTipComponent().SetToolTip(key.Key, str);
                    this.helpProvider.SetShowHelp(key.Key, true);
                    this.helpProvider.SetHelpString(key.Key, str);
            }
    }

    protected ToolTip GetToolTipComponent()
    {
            return this.toolTip;
    }

    void SetToolTipComponent(ToolTip value)
    {
            this.toolTip = value;
    }

    protected EntityCatalog GetSession()
    {
            return this.session;
    }

    void SetSession(EntityCatalog value)
    {
            this.session = value;
    }

    protected Folder GetContext()
    {
            return this.context;
    }

    protected void SetContext(Folder value)
    {
            this.context = value;
    }

    protected Dictionary<Control, string> GetHelpStrings()
    {
            return this.helpStrings;
    }

    void SetHelpStrings(Dictionary<Control, string> value)
    {
            this.helpStrings = value;
    }

    protected Button GetOkButton()
    {

            return this.GetHostForm().hcw();

    }

    protected Button GetCancelButton()
    {

            return this.GetHostForm().hcv();

    }

    protected Button GetHelpButton()
    {

            return this.GetHostForm().hcx();

    }

    protected string GetHostText()
    {

            return this.GetHostForm().Text;

    }

    protected void SetHostText(string text)
    {
            this.GetHostForm().Text = text;
    }

    protected Padding GetPadding()
    {
            return this.padding;
    }

    protected void SetPadding(Padding value)
    {
            this.padding = value;
    }

    protected List<Control> GetControls()
    {
            return this.controls;
    }

    void SetControls(List<Control> value)
    {
            this.controls = value;
    }

    /// <summary>
    /// Subclasses read this in OnHostClosing to tell an OK close from any other.
    /// </summary>
    protected DialogResult GetDialogResult()
    {

            return this.GetHostForm().DialogResult;

    }

    protected override void Dispose(bool disposing)
    {

            if (disposing && this.components != null)
            this.components.Dispose();
            base.Dispose(disposing);

    }

    protected virtual void OnHostClosing(FormClosingEventArgs args)
    {
    }

    protected virtual void OnInitialized()
    {
    }

    /// <summary>
    /// By default every control is accepted, with an empty message.
    /// </summary>
    protected virtual bool ValidateField(Control control, out string message)
    {
            message = string.Empty;
            return true;
    }

    /// <summary>
    /// Recursive walk of parent's children. Only text boxes, combo boxes, rich text boxes and
    /// numeric up-downs get focus highlighting and Validating handlers, but any control that
    /// already has a tooltip also gets matching F1 help.
    /// </summary>
    void AttachValidation(Control parent, IRecordEditor validator)
    {
            foreach (Control control in parent.Controls)
            {
                    if ((object)control is TextBox || (object)control is ComboBox || ((object)control is RichTextBox || (object)control is NumericUpDown))
                    {
                            control.Enter+=(new EventHandler((sender, args) =>
                            {
                                    // Read-only text boxes keep their colour; OnEditorLeave
                                    // applies the same exception.
                                    if (!(sender is TextBox) || !(sender as TextBox).ReadOnly)
                                        (sender as Control).BackColor = System.Drawing.Color.LemonChiffon;


                            }));
                            control.Leave += (new EventHandler(this.OnEditorLeave));
                            control.Validating += ((sender, args) =>
                            {
                                string msg;
                                // The returned bool is ignored: the message alone sets or clears
                                // the error icon.
                                validator.ValidateControl(control, out msg);
                                this.errorProvider.SetError(control, msg);
                            });
                    }
                    // Only tooltips already set when Load fires are copied into help.
                    string toolTip = this.GetToolTipComponent().GetToolTip(control);
                    if (!string.IsNullOrEmpty(toolTip))
                    {
                                this.helpProvider.SetShowHelp(control, true);
                                this.helpProvider.SetHelpString(control, toolTip);
                    }
                    // A child that implements IRecordEditor becomes the validator for its own
                    // subtree, so nested editors validate their own controls.
                    if (control.HasChildren)
                    this.AttachValidation(control, (object)control is IRecordEditor ? (IRecordEditor) control : (validator));
            }
    }

    void OnEditorLeave(object sender, EventArgs args)
    {
            // Leaving restores SystemColors.Window, not whatever colour the control had before it
            // was entered.
            if (sender is TextBox && (sender as TextBox).ReadOnly)
            return;
            (sender as Control).BackColor = System.Drawing.SystemColors.Window;
    }

    void OnHostFormClosing(object sender, FormClosingEventArgs args)
    {
            this.OnHostClosing(args);
    }

    void OnHostInitialized(object sender, EventArgs args)
    {
            this.OnInitialized();
    }

    void OnLoadHandler(object sender, EventArgs args)
    {

            // Wiring happens at Load, so controls added later get no highlighting, validation or
            // help.
            this.AttachValidation((Control)this, (IRecordEditor)this);
            // hcz decides between a transparent background and the AppMiddleColour setting.
            if (this.GetHostForm().hcz())
                this.BackColor = System.Drawing.Color.Transparent;
            else
                this.BackColor = SOLMERENRoster.Properties.Settings.Default.AppMiddleColour;
            this.Padding = this.GetPadding();

    }
}

/*
 * Base panel for settings pages that gathers tool tips from its controls, remembers the open
 * document and its settings, and routes IFormHost calls to overridable members. The constructor
 * builds the ToolTip component, then captures MainForm's current document; the settings are read
 * only when a document is open, so GetNavigator stays null otherwise. The validation methods
 * default to success, and the load and save hooks are empty for subclasses to override.
 */
using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>Provides a standard implementation for the edit / add forms.</summary>
class TooltipBaseForm : TextFormatPanel, IFormHost {
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Protected so subclasses can assign tool tips in their own designer code; RegisterTooltips
    /// reads them back from this component.
    /// </summary>
    protected ToolTip toolTip;
    /// <summary>
    /// Filled only by RegisterTooltips; calling it twice throws, because Dictionary.Add rejects a
    /// control that is already a key.
    /// </summary>
    private Dictionary<Control, string> m_Tooltips;
    private SettingsForm m_Context;
    private Document2 m_Presenter;
    private ReportOptions m_Navigator;
    private bool m_IsDirty;

    public TooltipBaseForm() : this(false) {
    }

    /// <summary>
    /// Pages that pass true are not saved again after the settings are reset to their defaults
    /// (SettingsForm.ResetButton_Click skips them). Every page sees the open document, if any.
    /// </summary>
    public TooltipBaseForm(bool isDirty) {
        InitializeComponent();
        SetTooltips(new Dictionary<Control, string>());
        SetPresenter(MainForm.GetCurrentDocument());
        if (GetPresenter() != null) {
            SetNavigator(GetPresenter().GetSettings());
        }
        SetIsDirty(isDirty);
    }

    /// <inheritdoc/>
    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        this.components = new System.ComponentModel.Container();
        this.toolTip = new ToolTip(this.components);
        this.SuspendLayout();
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Name = ResourceStrings.grv(2000306944);
        this.Size = new System.Drawing.Size(389, 221);
        this.ResumeLayout(false);
    }

    public Dictionary<Control, string> GetTooltips() {
        return m_Tooltips;
    }

    private void SetTooltips(Dictionary<Control, string> tooltips) {
        m_Tooltips = tooltips;
    }

    public SettingsForm GetContext() {
        return m_Context;
    }

    public void SetContext(SettingsForm context) {
        m_Context = context;
    }

    protected Document2 GetPresenter() {
        return m_Presenter;
    }

    private void SetPresenter(Document2 presenter) {
        m_Presenter = presenter;
    }

    protected ReportOptions GetNavigator() {
        return m_Navigator;
    }

    private void SetNavigator(ReportOptions navigator) {
        m_Navigator = navigator;
    }

    public virtual void OnBeforeLoad() {
    }

    public virtual void OnAfterLoad() {
    }

    public virtual void OnBeforeSave() {
    }

    public virtual void OnAfterSave() {
    }

    public bool GetIsDirty() {
        return m_IsDirty;
    }

    private void SetIsDirty(bool isDirty) {
        m_IsDirty = isDirty;
    }

    /// <summary>
    /// Returns true with a null error, whereas TryGetControlError yields an empty string, so
    /// callers see different no-error values.
    /// </summary>
    public virtual bool TryGetError(out string error) {
        error = null;
        return true;
    }

    public virtual bool TryGetControlError(Control control, out string error) {
        error = string.Empty;
        return true;
    }

    /// <summary>Displays the specified warning.</summary>
    /// <param name="data">The text to use as a warning.</param>
    public void ShowWarning(string data) {
        MessageDialogs.ShowWarning(data);
    }

    public void OnReset() {
    }

    /// <summary>
    /// These explicit implementations forward IFormHost calls to the public or virtual members, so
    /// subclasses override those rather than the interface.
    /// </summary>
    bool IFormHost.ValidateControl(Control control, out string message) {
        return TryGetControlError(control, out message);
    }

    void IFormHost.ShowInfo(string message) {
        ShowWarning(message);
    }

    void IFormHost.ResetState() {
        OnReset();
    }

    /// <summary>Collects the tool tips of this control and all of its children.</summary>
    public void RegisterTooltips() {
        CollectTooltips(this);
    }

    /// <summary>
    /// Walks the control tree depth-first, parent before children; only controls that have a
    /// non-empty tip in toolTip are recorded.
    /// </summary>
    private void CollectTooltips(Control control) {
        string text = toolTip.GetToolTip(control);
        if (!string.IsNullOrEmpty(text)) {
            GetTooltips().Add(control, text);
        }
        if (control.HasChildren) {
            foreach (Control child in control.Controls) {
                CollectTooltips(child);
            }
        }
    }
}

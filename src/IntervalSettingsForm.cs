/*
 * Lets the user choose a minute interval of 5 or 15, starting from the current setting. A changed
 * choice is written back to the presenter's settings in OnBeforeLoad, and the command history is
 * cleared when that happens.
 */
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

#region IntervalSettingsForm

internal sealed class IntervalSettingsForm : TooltipBaseForm
{
    private IContainer components;
    private Label descriptionLabel;
    private Label intervalLabel;
    private ComboBox intervalComboBox;
    private Label unitLabel;

    public IntervalSettingsForm()
        : base(true)
    {
        InitializeComponent();
        // The list offers only 5 and 15, shown as invariant-culture text, with the current
        // interval preselected.
        ComboHelper.FillComboBox<int>(intervalComboBox, new int[] { 5, 15 },
            value => value.ToString(CultureInfo.InvariantCulture),
            GetPresenter().GetSettings().GetMinuteInterval(), false);
        // The box is enabled only when the current interval is 15, so at 5 it stays disabled.
        intervalComboBox.Enabled = GetPresenter().GetSettings().GetMinuteInterval() == 15;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(IntervalSettingsForm));
        descriptionLabel = new Label();
        intervalLabel = new Label();
        intervalComboBox = new ComboBox();
        unitLabel = new Label();
        SuspendLayout();
        resources.ApplyResources(descriptionLabel, ResourceStrings.grv(2000292361));
        descriptionLabel.Name = ResourceStrings.grv(2000292361);
        toolTip.SetToolTip(descriptionLabel, resources.GetString(ResourceStrings.grv(2000321858)));
        resources.ApplyResources(intervalLabel, ResourceStrings.grv(2000322553));
        intervalLabel.Name = ResourceStrings.grv(2000322553);
        toolTip.SetToolTip(intervalLabel, resources.GetString(ResourceStrings.grv(2000321911)));
        resources.ApplyResources(intervalComboBox, ResourceStrings.grv(2000320539));
        intervalComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        intervalComboBox.FormattingEnabled = true;
        intervalComboBox.Name = ResourceStrings.grv(2000320539);
        toolTip.SetToolTip(intervalComboBox, resources.GetString(ResourceStrings.grv(2000320520)));
        resources.ApplyResources(unitLabel, ResourceStrings.grv(2000292410));
        unitLabel.Name = ResourceStrings.grv(2000292410);
        toolTip.SetToolTip(unitLabel, resources.GetString(ResourceStrings.grv(2000321531)));
        resources.ApplyResources(this, ResourceStrings.grv(2000292391));
        AutoScaleMode = AutoScaleMode.Font;
        BackColor = Color.Transparent;
        Controls.Add(unitLabel);
        Controls.Add(intervalComboBox);
        Controls.Add(intervalLabel);
        Controls.Add(descriptionLabel);
        Name = ResourceStrings.grv(2000320545);
        toolTip.SetToolTip(this, resources.GetString(ResourceStrings.grv(2000321674)));
        ResumeLayout(false);
        PerformLayout();
    }

    public override void OnBeforeLoad()
    {
        int interval = ComboHelper.GetSelectedValue<int>(intervalComboBox);
        // An unchanged choice leaves both the settings and the command history as they were.
        if (interval != GetPresenter().GetSettings().GetMinuteInterval())
        {
            GetPresenter().GetSettings().SetMinuteInterval(interval);
            CommandHistory.GetInstance().Clear();
        }
    }
}

#endregion // IntervalSettingsForm

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed partial class ReportForm : Form {
  ReportState state;
  static DateRangeFilter filter;
  bool initialized;
  IContainer components;
  FlowLayoutPanel flowLayoutPanel;
  WebBrowser webBrowser;
  DateTimePicker dateTimePickerStart;
  NumericUpDown numericUpDownOverstaffing;
  DateTimePicker dateTimePickerEnd;
  Label labelStart;
  Label labelEnd;
  Label labelOverstaffing;
  IconButton2 buttonUpdate;
  CheckBox checkBoxShowInformation;
  #region Windows Form Designer generated code
  private void InitializeComponent() {
     ComponentResourceManager resources=new ComponentResourceManager(typeof(ReportForm));
    flowLayoutPanel=new FlowLayoutPanel();
    labelStart=new Label();
    dateTimePickerStart=new DateTimePicker();
    labelEnd=new Label();
    dateTimePickerEnd=new DateTimePicker();
    labelOverstaffing=new Label();
    numericUpDownOverstaffing=new NumericUpDown();
    checkBoxShowInformation=new CheckBox();
    buttonUpdate=new IconButton2();
    webBrowser=new WebBrowser();
    flowLayoutPanel.SuspendLayout();
    ((ISupportInitialize)(numericUpDownOverstaffing)).BeginInit();
    SuspendLayout();
    flowLayoutPanel.Controls.Add(labelStart);
    flowLayoutPanel.Controls.Add(dateTimePickerStart);
    flowLayoutPanel.Controls.Add(labelEnd);
    flowLayoutPanel.Controls.Add(dateTimePickerEnd);
    flowLayoutPanel.Controls.Add(labelOverstaffing);
    flowLayoutPanel.Controls.Add(numericUpDownOverstaffing);
    flowLayoutPanel.Controls.Add(checkBoxShowInformation);
    flowLayoutPanel.Controls.Add(buttonUpdate);
    resources.ApplyResources(flowLayoutPanel, ResourceStrings.grv(2000395444));
    flowLayoutPanel.Name=ResourceStrings.grv(2000395444);
    resources.ApplyResources(labelStart, ResourceStrings.grv(2000292361));
    labelStart.Name=ResourceStrings.grv(2000292361);
    resources.ApplyResources(dateTimePickerStart, ResourceStrings.grv(2000395425));
    dateTimePickerStart.Format=DateTimePickerFormat.Custom;
    dateTimePickerStart.Name=ResourceStrings.grv(2000395425);
    dateTimePickerStart.ValueChanged+=OnFilterChanged;
    resources.ApplyResources(labelEnd, ResourceStrings.grv(2000322553));
    labelEnd.Name=ResourceStrings.grv(2000322553);
    resources.ApplyResources(dateTimePickerEnd, ResourceStrings.grv(2000395475));
    dateTimePickerEnd.Format=DateTimePickerFormat.Custom;
    dateTimePickerEnd.Name=ResourceStrings.grv(2000395475);
    dateTimePickerEnd.ValueChanged+=OnFilterChanged;
    resources.ApplyResources(labelOverstaffing, ResourceStrings.grv(2000395487));
    labelOverstaffing.Name=ResourceStrings.grv(2000395487);
    resources.ApplyResources(numericUpDownOverstaffing, ResourceStrings.grv(2000395506));
    numericUpDownOverstaffing.Maximum=new decimal(new int[] {
      1000,
      0,
      0,
      0
    });
    numericUpDownOverstaffing.Name=ResourceStrings.grv(2000395506);
    numericUpDownOverstaffing.ValueChanged+=OnFilterChanged;
    resources.ApplyResources(checkBoxShowInformation, ResourceStrings.grv(2000395489));
    checkBoxShowInformation.Name=ResourceStrings.grv(2000395489);
    checkBoxShowInformation.UseVisualStyleBackColor=true;
    checkBoxShowInformation.CheckedChanged+=OnFilterChanged;
    buttonUpdate.ForeColor=Color.Green;
    buttonUpdate.SetIconType(FileCodes.Refresh);
    buttonUpdate.SetIconColor(Color.Green);
    buttonUpdate.SetIconSize(16);
    resources.ApplyResources(buttonUpdate, ResourceStrings.grv(2000395269));
    buttonUpdate.Name=ResourceStrings.grv(2000395269);
    buttonUpdate.UseVisualStyleBackColor=true;
    buttonUpdate.Click+=delegate {
      if (dateTimePickerStart.Value<=dateTimePickerEnd.Value) {
        LoadReport(state.GetReport(),state.GetOptions(),state.GetFilter(),state.GetView());
      }
    };
    resources.ApplyResources(webBrowser, ResourceStrings.grv(2000395323));
    webBrowser.Name=ResourceStrings.grv(2000395323);
    resources.ApplyResources(this, ResourceStrings.grv(2000292391));
    AutoScaleMode=AutoScaleMode.Font;
    Controls.Add(webBrowser);
    Controls.Add(flowLayoutPanel);
    Name=ResourceStrings.grv(2000395307);
    flowLayoutPanel.ResumeLayout(false);
    flowLayoutPanel.PerformLayout();
    ((ISupportInitialize)(numericUpDownOverstaffing)).EndInit();
    ResumeLayout(false);
  }
  #endregion

  public sealed class ReportState {
    public RosterGroup GetReport() {
      return report;
    }
    public void SetReport(RosterGroup a) {
      report=a;
    }
    public ReportRequest GetOptions() {
      return options;
    }
    public void SetOptions(ReportRequest a) {
      options=a;
    }
    public ViewKind GetView() {
      return view;
    }
    public void SetView(ViewKind a) {
      view=a;
    }
    public ReportKind GetFilter() {
      return filter;
    }
    public void SetFilter(ReportKind a) {
      filter=a;
    }
    RosterGroup report;
    ReportRequest options;
    ViewKind view;
    ReportKind filter;
  }
}

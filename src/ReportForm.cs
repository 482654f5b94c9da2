/*
 * Shows a report as HTML in an embedded browser, with a filter bar (date range, count, checkbox)
 * that is visible only in the leave view. The filter is one static DateRangeFilter shared by every
 * instance, so values chosen in one window carry over to the next; the constructor loads the
 * controls from it and OnFilterChanged writes edits back. SetReportState must be called before
 * LoadReport, because the report tag and the browser handler read the stored state.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.CSharp.RuntimeBinder;

internal sealed partial class ReportForm : Form {
  public ReportForm() {
    InitializeComponent();
    HiddenLayout.Place(this);
    webBrowser.Dock=DockStyle.Fill;
    flowLayoutPanel.Dock=DockStyle.Top;
    // Doubles the docked panel's height so the flowed controls have room for a second row.
    flowLayoutPanel.Height*=2;
    Icon=ImageResources.ResourceIcon01();
    Text=LocalizedText.LookupTextOther(ResourceStrings.grv(2000395630));
    labelOverstaffing.Text=LocalizedText.LookupTextOther(ResourceStrings.grv(2000297049));

    // Setting these values raises ValueChanged and CheckedChanged. OnFilterChanged ignores them
    // until initialized is set. Otherwise setting the start date would save the still-default end
    // date, count and checkbox into the shared filter before they are restored.
    dateTimePickerStart.Value=filter.GetStartDate();
    dateTimePickerEnd.Value=filter.GetEndDate();
    numericUpDownOverstaffing.Value=filter.GetCount();
    checkBoxShowInformation.Checked=filter.GetEnabled();

    // In the coverage view, hooks an event on a page element after each page load. The handler
    // reads the input element's value through dynamic binding, converts it to an int, stores it as
    // the layout level and reloads the report. Reloading replaces DocumentText, so this handler
    // runs again and reattaches to the new page.
    webBrowser.DocumentCompleted+=delegate {
      HtmlElement element=webBrowser.Document.GetElementById(ResourceStrings.grv(2000395353));
      if (state!=null&&state.GetView()==ViewKind.CoverageView&&element!=null) {
        element.AttachEventHandler(ResourceStrings.grv(2000295264),delegate {
          HtmlElement input=webBrowser.Document.GetElementById(ResourceStrings.grv(2000296843));
          object domElement=input.DomElement;
          // Each call site is created on first use and cached in DynamicSites for all later
          // events.
          if (DynamicSites.domElementSite==null) {
            DynamicSites.domElementSite=CallSite<Func<CallSite,object,object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None,ResourceStrings.grv(2000295000),null,typeof(ReportForm),new[] {
              CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None,null)
            }));
          }
          object value=DynamicSites.domElementSite.Target(DynamicSites.domElementSite,domElement);
          SessionOptions options=state.GetOptions().GetLayout();
          if (DynamicSites.intConvertSite==null) {
            DynamicSites.intConvertSite=CallSite<Func<CallSite,object,int>>.Create(Binder.Convert(CSharpBinderFlags.None,typeof(int),typeof(ReportForm)));
          }
          if (DynamicSites.convertSite==null) {
            DynamicSites.convertSite=CallSite<Func<CallSite,Type,object,object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None,ResourceStrings.grv(2000395342),null,typeof(ReportForm),new[] {
              CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType|CSharpArgumentInfoFlags.IsStaticType,null),
              CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None,null)
            }));
          }
          object converted=DynamicSites.convertSite.Target(DynamicSites.convertSite,typeof(Convert),value);
          options.SetLevel(DynamicSites.intConvertSite.Target(DynamicSites.intConvertSite,converted));
          LoadReport(state.GetReport(),state.GetOptions(),state.GetFilter(),state.GetView());
        });
      }
    };
    initialized=true;
  }
  /// <summary>
  /// Defaults for the shared filter, set once per process: a window from seven days ago to one
  /// month ahead, and a count of 21.
  /// </summary>
  static ReportForm() {
    DateRangeFilter a=new DateRangeFilter();
    a.SetStartDate(DateTime.Today.AddDays(-7));
    a.SetEndDate(DateTime.Today.AddMonths(1));
    a.SetCount(21);
    filter=a;
  }
  public void SetReportState(ReportState a) {
    state=a;
  }
  /// <summary>
  /// Exports the single group through an HTML report built for the kind and view, unsorted, and
  /// shows the result in the browser.
  /// </summary>
  public void LoadReport(RosterGroup a,ReportRequest e,ReportKind kind,ViewKind view) {
    flowLayoutPanel.Visible=view==ViewKind.LeaveView;
    string title=ResourceStrings.grv(2000395630);
    if (view==ViewKind.CoverageView) {
      title=ResourceStrings.grv(2000395416);
    }
    else if (view==ViewKind.LeaveView) {
      title=ResourceStrings.grv(2000395402);
    }
    Text=LocalizedText.LookupTextOther(title);
    
    ReportBase2 report=ReportFactory.Create(kind,ExportFormat.Html,view);
    e.SetGroups(new[] {
      a
    });
    e.SetIsSorted(false);
    e.SetTag(GetReportTag());
    ValidationReport result=report.Export(e);
    webBrowser.DocumentText=(string)result.GetContext();
  }
  object GetReportTag() {
    // Only the leave view passes the shared filter to the exporter; other views get a null tag.
    if (state.GetView()==ViewKind.LeaveView) {
      return filter;
    }
    return null;
  }
  void OnFilterChanged(object a,EventArgs e) {
    if (initialized) {
      // Save
      filter.SetCount((int)numericUpDownOverstaffing.Value);
      filter.SetStartDate(dateTimePickerStart.Value);
      filter.SetEndDate(dateTimePickerEnd.Value);
      filter.SetEnabled(checkBoxShowInformation.Checked);
    }
  }
  protected override void Dispose(bool a) {
    if (a&&components!=null) {
      components.Dispose();
    }
    base.Dispose(a);
  }

  static class DynamicSites {
    public static CallSite<Func<CallSite,object,object>> domElementSite;
    public static CallSite<Func<CallSite,object,int>> intConvertSite;
    public static CallSite<Func<CallSite,Type,object,object>> convertSite;
  }
}

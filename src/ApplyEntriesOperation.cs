using System.Collections.Generic;
using System.Linq;

internal sealed class ApplyEntriesOperation : ProcessorBase {
  public ApplyEntriesOperation(Dictionary<ItemDescriptor,ProgressState> a,Document2 e) {
    progress=a;
    document=e;
    name=FormatText(ResourceStrings.grv(2000334915));
    context.SetHasTitle(true);
  }
  /// <summary>
  /// Copies each descriptor's progress and completed state onto the document entry. It also copies
  /// them onto every item of groups that have shifts. IsMetric() picks the group's entries, or else all
  /// placed items.
  /// </summary>
  protected override int OnBegin() {
    foreach (var pair in progress) {
      document.GetSettings().GetRowStyles()[pair.Key.GetKey()].SetProgress(pair.Value.GetProgress());
      document.GetSettings().GetRowStyles()[pair.Key.GetKey()].SetCompleted(pair.Value.GetCompleted());
      
      foreach (RosterGroup group in document.GetGroups()) {
        if (group.HasShifts()) {
          List<DataRepository> items=null;
          if (pair.Key.IsMetric()) {
            items=group.GetEntries().Cast<DataRepository>().ToList();
          }
          else {
            items=PlacementExtensions.GetAllItems(group).Cast<DataRepository>().ToList();
          }
          foreach (DataRepository item in items) {
            ElementState element=item.GetAttributes().Get(pair.Key.GetKey());
            // The cast drops any fractional part of the progress value.
            element.SetDuration((int)pair.Value.GetProgress());
            element.SetIsSelected(pair.Value.GetCompleted());
          }
        }
      }
    }
    
    isActive=false;
    return 0;
  }
  protected override int OnEnd() {
    isActive=false;
    return 0;
  }
  Dictionary<ItemDescriptor,ProgressState> progress;
  Document2 document;
}

/*
 * Entry points for roster commands started from the UI: deleting employees, shifts and days, and
 * opening the dialogs that edit them. Deletions first check that the target belongs to the
 * document's current group. They ask for confirmation only when the matching warning setting is
 * on, then run the change through the shared CommandHistory instance. The selection checks warn
 * and return false, or throw when there is no previous group to point the user to.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

internal static class WorkflowActions {
  public static bool DeleteEmployee(WorkspaceSession employee) {
    if (!CheckEmployeeSelected(employee)) {
      return false;
    }
    // confirmed starts true when the warning setting is off, which skips the dialog; otherwise
    // only OK confirms.
    bool confirmed=!SOLMERENRoster.Properties.Settings.Default.DisplayWarningWhenDeletingEmp;
    if (!confirmed) {
      confirmed=MessageDialogs.ShowWithButtons(ResourceStrings.grv(2000417721),MessageBoxButtons.OKCancel,new[] {
        employee.GetOwnerName()
      })==DialogResult.OK;
    }

    if (confirmed) {
      // Returns true only when the command ran; a failed check or a cancelled dialog returns
      // false.
      CommandHistory.GetInstance().Execute(new AttachCommand(employee,MainForm.GetCurrentDocument().GetCurrentGroup()));
      return true;
    }
    return false;
  }
  public static void DeleteShift(Booking2 shift) {
    if (!CheckShiftSelected(shift)) {
      return;
    }
    bool confirmed=!SOLMERENRoster.Properties.Settings.Default.DisplayWarningWhenDeletingShift;
    if (!confirmed) {
      confirmed=MessageDialogs.ShowWithButtons(ResourceStrings.grv(2000417707),MessageBoxButtons.OKCancel,new[] {
        shift.GetTitle()
      })==DialogResult.OK;
    }

    if (confirmed) {
      CommandHistory.GetInstance().Execute(new ProxyCommand(shift));
    }
  }
  public static void DeleteDay(DayRecord day) {
    // When the day's group has exactly one shift, this warns and stops before any confirmation.
    if (day.GetGroup().GetShifts().Length==1) {
      MessageDialogs.ShowWarningFormatted(ResourceStrings.grv(2000417749));
      return;
    }
    // A day that still has entries is refused. The warning names the previous day, using its date
    // text in template groups and a long date with weekday otherwise.
    if (day.GetAllEntries().Count>0) {
      DayRecord previous=day.GetPreviousDay();
      MessageDialogs.ShowWarningFormatted(ResourceStrings.grv(2000417735),new[] {
        previous.GetGroup().IsTemplate()?previous.GetDateText():DateTimeExtensions.ToFormattedDate(previous.GetDate(),DateFormat.LongFormatWithDayOfWeek)
      });
      return;
    }
    bool confirmed=!SOLMERENRoster.Properties.Settings.Default.DisplayWarningWhenDeletingDay;
    if (!confirmed) {
      confirmed=MessageDialogs.ShowWithButtons(ResourceStrings.grv(2000417777),MessageBoxButtons.OKCancel,new[] {
        day.GetDateLabel()
      })==DialogResult.OK;
    }

    if (confirmed) {
      CommandHistory.GetInstance().Execute(new ItemBindingTask(day));
    }
  }
  public static void RunTimeTask(DayRecord day) {
    using (ProjectItemsForm form=new ProjectItemsForm(day)) {
      form.ShowWindowDialog();
    }
  }
  public static void RunCopyAndRefresh(DayRecord day,TimeBlock block) {
    using (AssignmentForm form=new AssignmentForm(day,block)) {
      form.ShowWindowDialog();
      // Runs once the dialog has closed and before it is disposed.
      MainForm.GetInstance().GetToolbars().RefreshMenusAndToolbar();
    }
  }
  public static void RunDefault(DayRecord day) {
    RunCopyAndRefresh(day,null);
  }
  public static void ExecuteShiftOperation(Booking2 shift,OpenMode mode) {
    // Counts the call before the selection check, so attempts that fail the check still advance
    // the usage counter.
    CheckUsageLimit();
    if (!CheckShiftSelected(shift)) {
      return;
    }
    // Shift dialogs close the preview, while the employee dialog below only hides it.
    PreviewManager.ClosePreview();
    using (ShiftPropertiesForm form=new ShiftPropertiesForm(shift,mode)) {
      form.ShowWindowDialog();
    }
  }
  public static void ExecuteEmployeeOperation(WorkspaceSession employee,OpenTarget target) {
    CheckUsageLimit();
    if (!CheckEmployeeSelected(employee)) {
      return;
    }
    PreviewManager.HidePreview();
    using (DerivedStore form=new DerivedStore(employee,target,MainForm.GetCurrentDocument().GetCurrentGroup())) {
      form.ShowWindowDialog();
    }
  }
  public static void RunNoOperation() {
    using (AppointmentForm form=new AppointmentForm()) {
      form.ShowWindowDialog();
    }
  }
  /// <summary>
  /// Throws when the employee is not in the current group and no previous group exists. Otherwise it
  /// warns with the previous group's name and returns false.
  /// </summary>
  static bool CheckEmployeeSelected(WorkspaceSession employee) {
    if (!ContainsEmployee(employee)) {
      RosterGroup current=MainForm.GetCurrentDocument().GetCurrentGroup();
      RosterGroup previous=current.GetPreviousGroup();
      if (previous==null) {
        throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture,ResourceStrings.grv(2000417763),current.GetName(),employee.GetOwnerName()));
      }
      MessageDialogs.ShowWarningFormatted(ResourceStrings.grv(2000417579),new[] {
        previous.GetName()
      });
      return false;
    }
    return true;
  }
  public static bool CheckShiftSelected(Booking2 shift) {
    if (shift==null) {
      throw new ArgumentNullException(ResourceStrings.grv(2000417621));
    }
    // A null document and a null current group both end here as null, which leads to the exception
    // below.
    RosterGroup current=MainForm.GetCurrentDocument()!=null&&MainForm.GetCurrentDocument().GetCurrentGroup()!=null?MainForm.GetCurrentDocument().GetCurrentGroup():null;
    if (current==null) {
      throw new InvalidOperationException(ResourceStrings.grv(2000417601));
    }
    if (!IsCurrentShiftOwner(shift)) {
      RosterGroup previous=current.GetPreviousGroup();
      if (previous==null) {
        // The message names the shift's owning group, or a fallback text when the shift's schedule
        // has no group.
        RosterGroup owner=shift.GetSchedule().GetGroup();
        throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture,ResourceStrings.grv(2000417632),current.GetName(),shift.GetTitle(),owner!=null?owner.GetName():ResourceStrings.grv(2000308263)));
      }
      MessageDialogs.ShowWarningFormatted(ResourceStrings.grv(2000417474),new[] {
        previous.GetName()
      });
      return false;
    }
    return true;
  }
  public static bool ContainsEmployee(WorkspaceSession employee) {
    if (MainForm.GetCurrentDocument()!=null&&MainForm.GetCurrentDocument().GetCurrentGroup()!=null) {
      WorkspaceSession[] entries=MainForm.GetCurrentDocument().GetCurrentGroup().GetEntries();
      WorkspaceSession item=employee;
      // Membership is decided by IndexOfItem over the current group's entries; with no document or
      // group the result is false.
      return EnumerableExtensions.IndexOfItem<WorkspaceSession>(entries,item)>=0;
    }
    return false;
  }
  public static bool IsCurrentShiftOwner(Booking2 shift) {
    if (MainForm.GetCurrentDocument()!=null&&MainForm.GetCurrentDocument().GetCurrentGroup()!=null) {
      RosterGroup current=MainForm.GetCurrentDocument().GetCurrentGroup();
      Booking2 item=shift;
      // Compares the current group with the group of the shift's schedule by reference.
      return current==item.GetSchedule().GetGroup();
    }
    return false;
  }
  public static void CheckUsageLimit() {
    // Counting is active only for a positive level. Each call stores the rate plus one and shows a
    // message when it is a multiple of the level: with level 5, counts 5, 10 and 15 show it.
    if (AppConfig.GetSppLevel()>0) {
      int count=AppConfig.GetSppRate()+1;
      AppConfig.SetSppRate(count);
      if (count%AppConfig.GetSppLevel()==0) {
        MessageBox.Show(LocalizedText.GetTextUnflagged(ResourceStrings.grv(2000391388),new[] {
          ResourceStrings.grv(2000336770)
        }));
      }
    }
  }
}

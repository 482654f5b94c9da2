/*
 * Shows and edits one tracked entry: its label, time range, selected flag, colour and category,
 * plus a list of its child rosters, summary figures, binding status lines and a usage chart. The
 * host must call SetController and SetCurrentEntry first, then CollectControls once to attach
 * handlers and captions. After that, RefreshView fills every control from the entry. Roster add,
 * edit and remove, and the flag checkbox, apply commands to the controller's pending edits and
 * then call RefreshView again, while TrySave validates the form and records one edit action in a
 * change log. The updatingLock field lets RefreshView set the checkbox without the change being
 * recorded as a user edit.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

internal sealed class EntryEditorPanel : UserControl
{
   /// <summary>
   /// Off-screen chart image, sized once from the panel. UpdateChart draws into it and the Paint
   /// handler copies it, so repaints never recompute statistics.
   /// </summary>
   private System.Drawing.Bitmap chartBitmap;
   /// <summary>
   /// Index 0 is shown for a selected entry and index 1 otherwise; the order of the Add calls in
   /// the constructor fixes these indices.
   /// </summary>
   private ImageList lockImages;
   private System.ComponentModel.IContainer components;
   private Label chartLabel;
   private Panel chartPanel;
   private Label totalLabel;
   private Label totalCaptionLabel;
   private Label notesValueLabel;
   private Label notesCaptionLabel;
   private ComboBox categoryComboBox;
   private Button editCategoriesButton;
   private Label categoryCaptionLabel;
   private PictureBox lockPictureBox;
   private Button editRosterButton;
   private Label themeValueLabel;
   private Label themeCaptionLabel;
   private Label colorCaptionLabel;
   private Label colorSwatchLabel;
   private CheckBox selectedCheckBox;
   private OwnerDrawListView rosterListView;
   private ColumnHeader nameColumnHeader;
   private ColumnHeader rangeColumnHeader;
   private Button removeRosterButton;
   private Button addRosterButton;
   private DateRangePanel rangePanel;
   private Label summaryHeaderLabel;
   private ListBox bindingListBox;
   private Label countValueLabel;
   private Label countCaptionLabel;
   private Label sourceValueLabel;
   private Label sourceCaptionLabel;
   private Label lateCountCaptionLabel;
   private Label lateCountValueLabel;
   private TextBox nameTextBox;
   private Label averageValueLabel;
   private Label averageCaptionLabel;
   private Label rostersHeaderLabel;
   private Label nameCaptionLabel;
   private TrackedItem currentEntry;
   private EntityEditorForm controller;
   /// <summary>
   /// True only while RefreshView sets selectedCheckBox. Both CheckedChanged handlers check it, so
   /// a value loaded from the entry is neither recorded as a FlagChangeCommand nor marked dirty.
   /// </summary>
   private bool updatingLock;

   public EntryEditorPanel()
   {
      InitializeComponent();

      // Runs after InitializeComponent, so this limit of 20 replaces the designer's 30.
      nameTextBox.MaxLength = 20;

      // Setup the image list.
      lockImages = new ImageList();
      lockImages.Images.Add(Resources2.LoadBitmap01());
      lockImages.Images.Add(Resources2.LoadBitmap48());

      // Setup the chart image.
      chartBitmap = new System.Drawing.Bitmap(chartPanel.Width, chartPanel.Height);

      // Setup the date-time picker.
      rangePanel.SetMinimumMinutes(15);
      // Every range edit both marks the entry dirty and reports a Range change. The controller
      // must be set before the panel can raise this.
      rangePanel.SubscribeRangeChanged((s, e) =>
      {
         MarkDirty();
         GetController().NotifyChanged(ChangeKind.Editing, ChangeFlags.Range);
      });
   }

   /// <summary>
   /// Reached through the controller on each call, so SetController must come before any caller.
   /// </summary>
   private EntityCatalog GetCatalog()
   {
      return GetController().RosterData().Catalog();
   }

   public TrackedItem GetCurrentEntry()
   {
      return currentEntry;
   }

   public void SetCurrentEntry(TrackedItem entry)
   {
      currentEntry = entry;
   }

   public EntityEditorForm GetController()
   {
      return controller;
   }

   public void SetController(EntityEditorForm editor)
   {
      controller = editor;
   }

   /// <summary>
   /// Adds to the caller's dictionary with Add, which throws on a repeated key. This method is
   /// therefore meant to run once, and a second call would also attach duplicate handlers.
   /// </summary>
   public void CollectControls(Dictionary<Control, string> captions, List<Control> controls)
   {
      controls.Add(nameTextBox);

      // Runs alongside OnValueChanged. The roster buttons and lock icon are read from the entry
      // after any command has been applied, so they follow the entry's state rather than the
      // checkbox directly.
      selectedCheckBox.CheckedChanged += delegate
      {
         if (!updatingLock)
         {
            FlagChangeCommand command = new FlagChangeCommand(GetCurrentEntry(), selectedCheckBox.Checked);
            GetController().GetPendingEdits().Apply(command);
         }

         editRosterButton.Enabled = !GetCurrentEntry().IsSelected();
         removeRosterButton.Enabled = !GetCurrentEntry().IsSelected();
         addRosterButton.Enabled = !GetCurrentEntry().IsSelected();
         lockPictureBox.Image = lockImages.Images[GetCurrentEntry().IsSelected() ? 0 : 1];
      };

      // Replaces the designer's Free period kind: weekly when the catalog's selected entry is
      // weekly, daily otherwise.
      rangePanel.SetPeriodKind(GetCatalog().GetSelectedEntry().IsWeekly() ? PeriodKind.Weekly : PeriodKind.Daily);

      // Register the control captions.
      captions.Add(nameTextBox, Strings.Get(607514522));
      captions.Add(editCategoriesButton, Strings.Get(607512505));
      captions.Add(categoryComboBox, Strings.Get(607512491));

      // Paint only copies the cached bitmap; UpdateChart must refresh it and invalidate the panel.
      chartPanel.Paint += (s, e) => e.Graphics.DrawImage(chartBitmap, 0, 0);
   }

   /// <summary>
   /// Returns false without touching changeLog when validation fails or the new range would leave a
   /// roster outside it. Otherwise it applies a single AppointmentEditAction that carries every
   /// edited field.
   /// </summary>
   public bool TrySave(ChangeLog changeLog)
   {
      // Perform necessary validations.
      if (!ControlValidation.ValidateControls(GetController(), new Control[] { nameTextBox, rangePanel }))
      {
         return false;
      }

      // Perform business logic checks.
      TimeRange range = rangePanel.GetRange();
      // The roster check runs only when the panel's range differs from the stored one; an
      // unchanged range skips it.
      if (range != GetCurrentEntry().Style())
      {
         bool fits = true;
         foreach (StaffRoster roster in GetCurrentEntry().Children())
         {
            // Every roster must still lie within the new range.
            if (!roster.GetConflicts().RangeFor(GetCurrentEntry()).IsWithin(range))
            {
               fits = false;
               break;
            }
         }

         // Do not allow a range that leaves rosters outside of it.
         if (!fits)
         {
            MessageDialogs.ShowFormattedWarning(Strings.Get(607512485));
            return false;
         }
      }

      // Compared before the action is applied, so it measures the label the entry had before this
      // save.
      bool change = nameTextBox.Text.Trim() != GetCurrentEntry().Label();

      // Create an edit action and record it in the change log.
      AppointmentEditAction action = new AppointmentEditAction(GetCurrentEntry(), nameTextBox.Text.Trim(), range, selectedCheckBox.Checked, colorSwatchLabel.BackColor, ControlExtensions.GetSelectedValue<Category>(categoryComboBox));
      changeLog.Apply(action);
      if (action.HasPendingUnlinks())
      {
         MessageDialogs.ShowFormattedInfo(Strings.Get(607514522));
      }
      if (action.HasRangeSplit())
      {
         MessageDialogs.ShowFormattedInfo(Strings.Get(607513578), new string[] { GetCurrentEntry().Source().Parent().Name(), GetCurrentEntry().Source().Parent().Group().Name() });
      }

      // A Label change is reported only when the trimmed name differs, while Statistics is
      // reported on every successful save.
      if (change)
      {
         GetController().NotifyChanged(ChangeKind.Committed, ChangeFlags.Label);
      }

      GetController().NotifyChanged(ChangeKind.Committed, ChangeFlags.Statistics);

      // Edit and remove stay off until OnRosterSelectionChanged re-enables them for a new
      // selection.
      removeRosterButton.Enabled = false;
      editRosterButton.Enabled = false;
      addRosterButton.Enabled = !GetCurrentEntry().IsSelected();

      return true;
   }

   /// <summary>
   /// Rebuilds every displayed value from currentEntry. The roster handlers call it after each
   /// command so the list and figures match the pending edits.
   /// </summary>
   public void RefreshView()
   {
      // Update form controls.
      GetController().ClearErrors();
      nameTextBox.Text = GetCurrentEntry().Label();
      rangePanel.SetRange(GetCurrentEntry().Style());
      rangePanel.SetCurrentDay(GetCurrentEntry().Source().Day());
      updatingLock = true;
      selectedCheckBox.Checked = GetCurrentEntry().IsSelected();
      updatingLock = false;
      lockPictureBox.Image = lockImages.Images[GetCurrentEntry().IsSelected() ? 0 : 1];
      colorSwatchLabel.BackColor = GetCurrentEntry().GetDisplayColor();
      themeValueLabel.Text = GetCurrentEntry().Theme().Name();
      // Shows the count plus a suffix when there is at least one note, otherwise a fixed text.
      notesValueLabel.Text = GetCurrentEntry().Theme().NoteCount() > 0 ? GetCurrentEntry().Theme().NoteCount() + Strings.Get(607453323) : Strings.Get(607453341);

      // Calculate hours.
      double totalHours = 0;
      int lateCount = 0;

      rosterListView.BeginUpdate();
      rosterListView.Items.Clear();

      // Each row keeps its roster in Tag so that the edit and remove handlers can recover it from
      // the selection.
      foreach (StaffRoster roster in GetCurrentEntry().Children())
      {
         string[] values = new string[2];

         values[0] = roster.GetEmployeeName();

         TimeRange range = roster.GetConflicts().RangeFor(GetCurrentEntry());
         values[1] = range.FormatRange();

         ListViewItem item = new ListViewItem(values);
         item.Tag = roster;

         rosterListView.Items.Add(item);

         // Sums each roster's employee Hours, not the roster's range. For rosters of 8, 6 and 5
         // hours, 19/3 is rounded to one decimal and shown as 6.3.
         totalHours += roster.GetEmployee().Hours();

         // Count the rosters available on or after the catalog's default date.
         if (roster.GetAvailability().Date() >= GetCatalog().GetDefaultTag().Date())
         {
            ++lateCount;
         }
      }

      rosterListView.EndUpdate();

      // Guards the division: with no children, 0/0 would give NaN, so a fixed text is shown
      // instead.
      if (GetCurrentEntry().Children().Count != 0)
      {
         averageValueLabel.Text = Math.Round(totalHours / GetCurrentEntry().Children().Count, 1).ToString();
      }
      else
      {
         averageValueLabel.Text = Strings.Get(607453341);
      }
      lateCountValueLabel.Text = lateCount.ToString();

      // Update summary.
      sourceValueLabel.Text = GetCurrentEntry().Source().Title();
      countValueLabel.Text = GetCurrentEntry().Children().Count.ToString();
      // For each roster, its range duration minus the theme's break hours. Two 8-hour rosters with
      // a 0.5-hour break give 15, which is appended to the count only when children exist.
      float hours = 0f;
      if (GetCurrentEntry().Children().Count > 0)
      {
         foreach (StaffRoster roster in GetCurrentEntry().Children())
         {
            hours += roster.GetConflicts().RangeFor(GetCurrentEntry()).DurationHours() - GetCurrentEntry().Theme().BreakHours();
         }
         countValueLabel.Text += Strings.Get(607453312) + DisplayFormatter.FormatHours(hours) + Strings.Get(607453356);
      }
      UpdateBindings();

      // Update buttons.
      removeRosterButton.Enabled = false;
      editRosterButton.Enabled = false;
      // Adding needs at least one member in the source's group and an entry that is not selected.
      addRosterButton.Enabled = GetCurrentEntry().Source().Group().Members().Length > 0 && !GetCurrentEntry().IsSelected();

      // Update combo boxes.
      if (categoryComboBox.Items.Count == 0)
      {
         ControlExtensions.BindComboBoxEntities(categoryComboBox, GetCatalog().GetActiveTemplates(), GetCurrentEntry().Binding(), true);
      }
      else
      {
         ControlExtensions.SelectItemByValue(categoryComboBox, GetCurrentEntry().Binding());
      }

      UpdateChart();
   }

   /// <summary>
   /// Valid when error is still empty. The name must be non-empty after trimming and must not
   /// equal, with case-sensitive ==, the label of any other item from the same source.
   /// </summary>
   public bool ValidateControl(Control control, out string error)
   {
      error = string.Empty;

      if (control == nameTextBox)
      {
         string name = nameTextBox.Text.Trim();
         if (name == string.Empty)
         {
            error = MessageFormatter.FormatStringMessage(Strings.Get(607512505));
         }
         else
         {
            foreach (TrackedItem item in GetCurrentEntry().Source().Items())
            {
               if ((item != GetCurrentEntry()) && (item.Label() == name))
               {
                  error = MessageFormatter.FormatWithArgs(Strings.Get(607512491), GetCurrentEntry().Source().Title());
               }
            }
         }
      }
      else if ((control == rangePanel) && (!rangePanel.HasMinimumSpan()))
      {
         // 15 matches the SetMinimumMinutes(15) call in the constructor.
         error = MessageFormatter.FormatWithArgs(Strings.Get(607512073), 15.ToString());
      }

      return error == string.Empty;
   }

   /// <summary>
   /// The chosen colour is held only in the swatch's BackColor, which TrySave reads.
   /// </summary>
   private void OnColorClick(object sender, EventArgs e)
   {
      using (ColorDialog dialog = new ColorDialog())
      {
         if (dialog.ShowDialog() == DialogResult.OK)
         {
            MarkDirty();
            colorSwatchLabel.BackColor = dialog.Color;
         }
      }
   }

   private void OnValueChanged(object sender, EventArgs e)
   {
      if (updatingLock)
         return;
      MarkDirty();
   }

   /// <summary>
   /// Rebinding fires SelectedIndexChanged and so OnValueChanged. The controller's switching flag
   /// is raised for exactly that span, and the previous selection is passed back in.
   /// </summary>
   private void OnEditCategoriesClick(object sender, EventArgs e)
   {
      using (ItemEditDialog form = new ItemEditDialog())
      {
         if (form.ShowHostDialog() == DialogResult.OK)
         {
            // Rebind the categories, keeping the current selection.
            GetController().SetSwitchingTabs(true);
            Category existing = ControlExtensions.GetSelectedValue<Category>(categoryComboBox);
            ControlExtensions.BindComboBoxEntities(categoryComboBox, GetCatalog().GetActiveTemplates(), existing, true);
            GetController().SetSwitchingTabs(false);
         }
      }
   }

   /// <summary>
   /// Invalidate makes chartPanel repaint from the freshly drawn bitmap.
   /// </summary>
   private void UpdateChart()
   {
      // Draw the usage chart of the entry.
      OccupancyStatistics person = ServiceLocator.GetService().Get<AlertSource>().Compute(GetCurrentEntry());
      totalLabel.Text = string.Format(Strings.Get(607453397), person.Total());
      ImageHelper.DrawUsageChart(person, chartBitmap);
      chartPanel.Invalidate();
   }

   /// <summary>
   /// Only the first selected row is edited. A range changed in the panel is saved into pending
   /// edits first, and a failed save aborts. A selected entry is checked before a locked roster, so
   /// its message wins.
   /// </summary>
   private void OnEditRosterClick(object sender, EventArgs e)
   {
      // Edit the range of the selected roster.
      if (rosterListView.SelectedItems.Count == 0)
      {
         return;
      }
      StaffRoster roster = rosterListView.SelectedItems[0].Tag as StaffRoster;
      if (roster == null)
      {
         return;
      }

      // Check form validity before proceeding.
      if ((rangePanel.GetRange() != GetCurrentEntry().Style()) && (!TrySave(GetController().GetPendingEdits())))
      {
         return;
      }

      // Form the error message.
      string message = string.Empty;
      if (GetCurrentEntry().IsSelected()) message = Strings.Get(607512557);
      else if (roster.GetIsLocked()) message = Strings.Get(607512095);

      // Show the error and do not proceed.
      if (message != string.Empty)
      {
         MessageDialogs.ShowFormattedWarning(message);
         return;
      }

      TimeRange current = roster.GetConflicts().RangeFor(GetCurrentEntry());
      using (SlotEditorForm form = new SlotEditorForm(GetCurrentEntry(), roster, current, GetCurrentEntry(), true))
      {
         DialogResult d = form.ShowHostDialog();

         if (d == DialogResult.OK)
         {
            TimeRange range = form.SelectedInterval();
            // The new interval is recorded in pending edits, then MarkDirty and RefreshView show
            // it.
            ChangeRecord c = new ChangeRecord(roster, GetCurrentEntry(), range);
            GetController().GetPendingEdits().Apply(c);

            MarkDirty();
            RefreshView();
         }
      }
   }

   /// <summary>
   /// Each unlocked roster gets its own ChangeRequest. Locked ones are skipped and reported with
   /// one warning after the loop, and the view refreshes only if something was removed.
   /// </summary>
   private void OnRemoveRosterClick(object sender, EventArgs e)
   {
      // Remove the selected rosters.
      bool change = false;
      bool priCannotBeRemoved = false;
      foreach (ListViewItem item in rosterListView.SelectedItems)
      {
         StaffRoster roster = item.Tag as StaffRoster;
         if (roster == null)
         {
            continue;
         }
         if (!roster.GetIsLocked())
         {
            ChangeRequest request = new ChangeRequest(GetCurrentEntry(), roster);
            GetController().GetPendingEdits().Apply(request);
            change = true;
         }
         else
         {
            priCannotBeRemoved = true;
         }
      }
      if (priCannotBeRemoved)
      {
         MessageDialogs.ShowFormattedWarning(Strings.Get(607512513));
      }
      if (change)
      {
         MarkDirty();
         RefreshView();
      }
   }

   /// <summary>
   /// PerformClick raises Click only when the button is enabled, so a double-click follows the same
   /// rules as the button.
   /// </summary>
   private void OnRosterDoubleClick(object sender, MouseEventArgs e)
   {
      // Allow the user to edit the schedule.
      editRosterButton.PerformClick();
   }

   private void OnRosterKeyDown(object sender, KeyEventArgs e)
   {
      // Allow the user to remove the schedules.
      if (e.KeyCode == Keys.Delete)
      {
         // Same as double-click: nothing happens while the remove button is disabled.
         removeRosterButton.PerformClick();
      }
   }

   private void OnRosterSelectionChanged(object sender, EventArgs e)
   {
      // Enable/disable buttons.
      removeRosterButton.Enabled = rosterListView.SelectedIndices.Count > 0 ? !GetCurrentEntry().IsSelected() : false;
      editRosterButton.Enabled = removeRosterButton.Enabled;
   }

   /// <summary>
   /// Like editing, this saves a changed range first. If PickAvailableSlot returns null, nothing is
   /// added or marked dirty.
   /// </summary>
   private void OnAddRosterClick(object sender, EventArgs e)
   {
      // Check form validity before proceeding.
      if ((rangePanel.GetRange() != GetCurrentEntry().Style()) && (!TrySave(GetController().GetPendingEdits())))
      {
         return;
      }
      Appointment slot = AppointmentPlanner.PickAvailableSlot(GetCurrentEntry());
      if (slot != null)
      {
         MarkDirty();

         AddItemCommand command = new AddItemCommand(GetCurrentEntry(), null, slot.Start(), slot.End());
         GetController().GetPendingEdits().Apply(command);

         RefreshView();
      }
   }

   /// <summary>
   /// e.Index is negative for an empty list, so only the background is drawn. Lines containing the
   /// text UpdateBindings appends for satisfied bindings are drawn green, and all others red.
   /// </summary>
   private void OnBindingDrawItem(object sender, DrawItemEventArgs e)
   {
      e.DrawBackground();
      if (e.Index < 0)
         return;
      System.Drawing.Brush myBrush = System.Drawing.Brushes.Black;
      if (bindingListBox.Items[e.Index].ToString().Contains(Strings.Get(607465697)))
      {
         myBrush = System.Drawing.Brushes.Green;
      }
      else
      {
         myBrush = System.Drawing.Brushes.Red;
      }
      e.Graphics.DrawString(((ListBox)sender).Items[e.Index].ToString(), e.Font, myBrush, e.Bounds, System.Drawing.StringFormat.GenericDefault);
      e.DrawFocusRectangle();
   }

   /// <summary>
   /// Inactive bindings are skipped. Refresh runs before IsSatisfied so the status is current, and
   /// an unsatisfied line gets a different marker followed by its reason.
   /// </summary>
   private void UpdateBindings()
   {
      bindingListBox.BeginUpdate();
      bindingListBox.Items.Clear();
      foreach (Binding binding in MainForm.GetInstance().FilterRosterItems(GetCurrentEntry()))
      {
         if (!binding.IsActive())
         {
            continue;
         }

         string v = binding.Describe();
         binding.Refresh();
         v += (binding.IsSatisfied() ? Strings.Get(607465697) : Strings.Get(607480158) + binding.Reason());
         bindingListBox.Items.Add(v);
      }
      bindingListBox.EndUpdate();

      rangePanel.RefreshOptions();
   }

   private void MarkDirty()
   {
      // Notify the controller that the entry has been edited.
      GetController().NotifyChanged(ChangeKind.Editing, ChangeFlags.Modified);
   }

   /// <summary>
   /// chartBitmap is disposed by hand because it is not held in components.
   /// </summary>
   protected override void Dispose(bool disposing)
   {
      if (disposing)
      {
         if (components != null)
         {
            components.Dispose();
         }
         chartBitmap.Dispose();
      }
      base.Dispose(disposing);
   }

   /// <summary>
   /// Layout only. The constructor and CollectControls later override the name MaxLength, the range
   /// panel's minimum minutes and its period kind.
   /// </summary>
   private void InitializeComponent()
   {
      this.chartLabel = new System.Windows.Forms.Label();
      this.chartPanel = new System.Windows.Forms.Panel();
      this.totalLabel = new System.Windows.Forms.Label();
      this.totalCaptionLabel = new System.Windows.Forms.Label();
      this.notesValueLabel = new System.Windows.Forms.Label();
      this.notesCaptionLabel = new System.Windows.Forms.Label();
      this.categoryComboBox = new System.Windows.Forms.ComboBox();
      this.editCategoriesButton = new System.Windows.Forms.Button();
      this.categoryCaptionLabel = new System.Windows.Forms.Label();
      this.lockPictureBox = new System.Windows.Forms.PictureBox();
      this.editRosterButton = new System.Windows.Forms.Button();
      this.themeValueLabel = new System.Windows.Forms.Label();
      this.themeCaptionLabel = new System.Windows.Forms.Label();
      this.colorCaptionLabel = new System.Windows.Forms.Label();
      this.colorSwatchLabel = new System.Windows.Forms.Label();
      this.selectedCheckBox = new System.Windows.Forms.CheckBox();
      this.rosterListView = new OwnerDrawListView();
      this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
      this.rangeColumnHeader = new System.Windows.Forms.ColumnHeader();
      this.removeRosterButton = new System.Windows.Forms.Button();
      this.addRosterButton = new System.Windows.Forms.Button();
      this.rangePanel = new DateRangePanel();
      this.summaryHeaderLabel = new System.Windows.Forms.Label();
      this.bindingListBox = new System.Windows.Forms.ListBox();
      this.countValueLabel = new System.Windows.Forms.Label();
      this.countCaptionLabel = new System.Windows.Forms.Label();
      this.sourceValueLabel = new System.Windows.Forms.Label();
      this.sourceCaptionLabel = new System.Windows.Forms.Label();
      this.lateCountCaptionLabel = new System.Windows.Forms.Label();
      this.lateCountValueLabel = new System.Windows.Forms.Label();
      this.nameTextBox = new System.Windows.Forms.TextBox();
      this.averageValueLabel = new System.Windows.Forms.Label();
      this.averageCaptionLabel = new System.Windows.Forms.Label();
      this.rostersHeaderLabel = new System.Windows.Forms.Label();
      this.nameCaptionLabel = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.lockPictureBox)).BeginInit();
      this.SuspendLayout();
      // 
      // chartLabel
      // 
      this.chartLabel.AutoSize = true;
      this.chartLabel.Location = new System.Drawing.Point(412, 206);
      this.chartLabel.Name = "chartLabel";
      this.chartLabel.Size = new System.Drawing.Size(203, 13);
      this.chartLabel.TabIndex = 69;
      this.chartLabel.Text = "Picture of the selected employee on duty";
      // 
      // chartPanel
      // 
      this.chartPanel.Location = new System.Drawing.Point(408, 232);
      this.chartPanel.Name = "chartPanel";
      this.chartPanel.Size = new System.Drawing.Size(244, 132);
      this.chartPanel.TabIndex = 68;
      // 
      // totalLabel
      // 
      this.totalLabel.AutoSize = true;
      this.totalLabel.Location = new System.Drawing.Point(120, 221);
      this.totalLabel.Name = "totalLabel";
      this.totalLabel.Size = new System.Drawing.Size(53, 13);
      this.totalLabel.TabIndex = 67;
      this.totalLabel.Text = "999 (/999)";
      // 
      // totalCaptionLabel
      // 
      this.totalCaptionLabel.AutoSize = true;
      this.totalCaptionLabel.Location = new System.Drawing.Point(18, 221);
      this.totalCaptionLabel.Name = "totalCaptionLabel";
      this.totalCaptionLabel.Size = new System.Drawing.Size(88, 13);
      this.totalCaptionLabel.TabIndex = 66;
      this.totalCaptionLabel.Text = "Employee Number:";
      // 
      // notesValueLabel
      // 
      this.notesValueLabel.AutoSize = true;
      this.notesValueLabel.BackColor = System.Drawing.Color.Transparent;
      this.notesValueLabel.Location = new System.Drawing.Point(296, 186);
      this.notesValueLabel.Name = "notesValueLabel";
      this.notesValueLabel.Size = new System.Drawing.Size(27, 13);
      this.notesValueLabel.TabIndex = 65;
      this.notesValueLabel.Text = "None";
      // 
      // notesCaptionLabel
      // 
      this.notesCaptionLabel.AutoSize = true;
      this.notesCaptionLabel.BackColor = System.Drawing.Color.Transparent;
      this.notesCaptionLabel.Location = new System.Drawing.Point(255, 186);
      this.notesCaptionLabel.Name = "notesCaptionLabel";
      this.notesCaptionLabel.Size = new System.Drawing.Size(35, 13);
      this.notesCaptionLabel.TabIndex = 64;
      this.notesCaptionLabel.Text = "Notes:";
      // 
      // categoryComboBox
      // 
      this.categoryComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.categoryComboBox.FormattingEnabled = true;
      this.categoryComboBox.Location = new System.Drawing.Point(113, 149);
      this.categoryComboBox.Name = "categoryComboBox";
      this.categoryComboBox.Size = new System.Drawing.Size(121, 21);
      this.categoryComboBox.TabIndex = 42;
      this.categoryComboBox.SelectedIndexChanged += new System.EventHandler(this.OnValueChanged);
      // 
      // editCategoriesButton
      // 
      this.editCategoriesButton.ForeColor = System.Drawing.SystemColors.ControlText;
      this.editCategoriesButton.Image = Resources2.LoadBitmap05();
      this.editCategoriesButton.Location = new System.Drawing.Point(72, 147);
      this.editCategoriesButton.Name = "editCategoriesButton";
      this.editCategoriesButton.Size = new System.Drawing.Size(35, 23);
      this.editCategoriesButton.TabIndex = 41;
      this.editCategoriesButton.UseVisualStyleBackColor = false;
      this.editCategoriesButton.Click += new System.EventHandler(this.OnEditCategoriesClick);
      // 
      // categoryCaptionLabel
      // 
      this.categoryCaptionLabel.AutoSize = true;
      this.categoryCaptionLabel.BackColor = System.Drawing.Color.Transparent;
      this.categoryCaptionLabel.Location = new System.Drawing.Point(16, 152);
      this.categoryCaptionLabel.Name = "categoryCaptionLabel";
      this.categoryCaptionLabel.Size = new System.Drawing.Size(48, 13);
      this.categoryCaptionLabel.TabIndex = 63;
      this.categoryCaptionLabel.Text = "Observer";
      // 
      // lockPictureBox
      // 
      this.lockPictureBox.Location = new System.Drawing.Point(327, 109);
      this.lockPictureBox.Name = "lockPictureBox";
      this.lockPictureBox.Size = new System.Drawing.Size(16, 16);
      this.lockPictureBox.TabIndex = 62;
      this.lockPictureBox.TabStop = false;
      // 
      // editRosterButton
      // 
      this.editRosterButton.ForeColor = System.Drawing.SystemColors.ControlText;
      this.editRosterButton.Image = Resources2.LoadBitmap56();
      this.editRosterButton.Location = new System.Drawing.Point(465, 169);
      this.editRosterButton.Name = "editRosterButton";
      this.editRosterButton.Size = new System.Drawing.Size(35, 23);
      this.editRosterButton.TabIndex = 49;
      this.editRosterButton.UseVisualStyleBackColor = false;
      this.editRosterButton.Click += new System.EventHandler(this.OnEditRosterClick);
      // 
      // themeValueLabel
      // 
      this.themeValueLabel.AutoSize = true;
      this.themeValueLabel.BackColor = System.Drawing.Color.Transparent;
      this.themeValueLabel.Location = new System.Drawing.Point(296, 145);
      this.themeValueLabel.Name = "themeValueLabel";
      this.themeValueLabel.Size = new System.Drawing.Size(31, 13);
      this.themeValueLabel.TabIndex = 45;
      this.themeValueLabel.Text = "Color";
      // 
      // themeCaptionLabel
      // 
      this.themeCaptionLabel.AutoSize = true;
      this.themeCaptionLabel.BackColor = System.Drawing.Color.Transparent;
      this.themeCaptionLabel.Location = new System.Drawing.Point(255, 145);
      this.themeCaptionLabel.Name = "themeCaptionLabel";
      this.themeCaptionLabel.Size = new System.Drawing.Size(31, 13);
      this.themeCaptionLabel.TabIndex = 61;
      this.themeCaptionLabel.Text = "Color";
      // 
      // colorCaptionLabel
      // 
      this.colorCaptionLabel.AutoSize = true;
      this.colorCaptionLabel.BackColor = System.Drawing.Color.Transparent;
      this.colorCaptionLabel.Location = new System.Drawing.Point(18, 186);
      this.colorCaptionLabel.Name = "colorCaptionLabel";
      this.colorCaptionLabel.Size = new System.Drawing.Size(37, 13);
      this.colorCaptionLabel.TabIndex = 60;
      this.colorCaptionLabel.Text = "Office";
      // 
      // colorSwatchLabel
      // 
      this.colorSwatchLabel.BackColor = System.Drawing.Color.Transparent;
      this.colorSwatchLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.colorSwatchLabel.Location = new System.Drawing.Point(198, 185);
      this.colorSwatchLabel.Name = "colorSwatchLabel";
      this.colorSwatchLabel.Size = new System.Drawing.Size(36, 13);
      this.colorSwatchLabel.TabIndex = 43;
      this.colorSwatchLabel.Click += new System.EventHandler(this.OnColorClick);
      // 
      // selectedCheckBox
      // 
      this.selectedCheckBox.AutoSize = true;
      this.selectedCheckBox.Location = new System.Drawing.Point(258, 109);
      this.selectedCheckBox.Name = "selectedCheckBox";
      this.selectedCheckBox.Size = new System.Drawing.Size(62, 17);
      this.selectedCheckBox.TabIndex = 44;
      this.selectedCheckBox.Text = "Training";
      this.selectedCheckBox.UseVisualStyleBackColor = true;
      this.selectedCheckBox.CheckedChanged += new System.EventHandler(this.OnValueChanged);
      // 
      // rosterListView
      // 
      this.rosterListView.SetAutoSizeSuppressed(false);
      this.rosterListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
         this.nameColumnHeader,
         this.rangeColumnHeader});
      this.rosterListView.SetDrawFlags(ListViewStyle.Grid);
      this.rosterListView.FullRowSelect = true;
      this.rosterListView.SetSmallImages(null);
      this.rosterListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
      this.rosterListView.Location = new System.Drawing.Point(424, 51);
      this.rosterListView.Name = "rosterListView";
      this.rosterListView.OwnerDraw = true;
      this.rosterListView.Size = new System.Drawing.Size(228, 112);
      this.rosterListView.TabIndex = 46;
      this.rosterListView.UseCompatibleStateImageBehavior = false;
      this.rosterListView.View = System.Windows.Forms.View.Details;
      this.rosterListView.SelectedIndexChanged += new System.EventHandler(this.OnRosterSelectionChanged);
      this.rosterListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnRosterKeyDown);
      this.rosterListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnRosterDoubleClick);
      // 
      // nameColumnHeader
      // 
      this.nameColumnHeader.Text = "Pick Up Date";
      this.nameColumnHeader.Width = 96;
      // 
      // rangeColumnHeader
      // 
      this.rangeColumnHeader.Text = "Type";
      this.rangeColumnHeader.Width = 107;
      // 
      // removeRosterButton
      // 
      this.removeRosterButton.ForeColor = System.Drawing.SystemColors.ControlText;
      this.removeRosterButton.Image = Resources2.LoadBitmap30();
      this.removeRosterButton.Location = new System.Drawing.Point(506, 169);
      this.removeRosterButton.Name = "removeRosterButton";
      this.removeRosterButton.Size = new System.Drawing.Size(35, 23);
      this.removeRosterButton.TabIndex = 50;
      this.removeRosterButton.UseVisualStyleBackColor = false;
      this.removeRosterButton.Click += new System.EventHandler(this.OnRemoveRosterClick);
      // 
      // addRosterButton
      // 
      this.addRosterButton.ForeColor = System.Drawing.SystemColors.ControlText;
      this.addRosterButton.Image = Resources2.LoadBitmap05();
      this.addRosterButton.Location = new System.Drawing.Point(424, 169);
      this.addRosterButton.Name = "addRosterButton";
      this.addRosterButton.Size = new System.Drawing.Size(35, 23);
      this.addRosterButton.TabIndex = 47;
      this.addRosterButton.UseVisualStyleBackColor = false;
      this.addRosterButton.Click += new System.EventHandler(this.OnAddRosterClick);
      // 
      // rangePanel
      // 
      this.rangePanel.SetHasTimeSlots(true);
      this.rangePanel.SetPeriodKind(PeriodKind.Free);
      this.rangePanel.Location = new System.Drawing.Point(15, 59);
      this.rangePanel.SetMinimumMinutes(0);
      this.rangePanel.Name = "rangePanel";
      this.rangePanel.SetCurrentDay(new System.DateTime(((long)(0))));
      this.rangePanel.Size = new System.Drawing.Size(225, 77);
      this.rangePanel.TabIndex = 39;
      // 
      // summaryHeaderLabel
      // 
      this.summaryHeaderLabel.AutoSize = true;
      this.summaryHeaderLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.summaryHeaderLabel.ForeColor = System.Drawing.Color.RoyalBlue;
      this.summaryHeaderLabel.Location = new System.Drawing.Point(16, 250);
      this.summaryHeaderLabel.Name = "summaryHeaderLabel";
      this.summaryHeaderLabel.Size = new System.Drawing.Size(70, 13);
      this.summaryHeaderLabel.TabIndex = 59;
      this.summaryHeaderLabel.Text = "Hour Summary";
      // 
      // bindingListBox
      // 
      this.bindingListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.bindingListBox.Enabled = false;
      this.bindingListBox.FormattingEnabled = true;
      this.bindingListBox.HorizontalScrollbar = true;
      this.bindingListBox.Location = new System.Drawing.Point(19, 270);
      this.bindingListBox.Name = "bindingListBox";
      this.bindingListBox.Size = new System.Drawing.Size(383, 95);
      this.bindingListBox.TabIndex = 53;
      this.bindingListBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.OnBindingDrawItem);
      // 
      // countValueLabel
      // 
      this.countValueLabel.AutoSize = true;
      this.countValueLabel.Location = new System.Drawing.Point(367, 14);
      this.countValueLabel.Name = "countValueLabel";
      this.countValueLabel.Size = new System.Drawing.Size(35, 13);
      this.countValueLabel.TabIndex = 58;
      this.countValueLabel.Text = "None";
      // 
      // countCaptionLabel
      // 
      this.countCaptionLabel.AutoSize = true;
      this.countCaptionLabel.Location = new System.Drawing.Point(255, 13);
      this.countCaptionLabel.Name = "countCaptionLabel";
      this.countCaptionLabel.Size = new System.Drawing.Size(79, 13);
      this.countCaptionLabel.TabIndex = 57;
      this.countCaptionLabel.Text = "Roster Count:";
      // 
      // sourceValueLabel
      // 
      this.sourceValueLabel.AutoSize = true;
      this.sourceValueLabel.Location = new System.Drawing.Point(120, 41);
      this.sourceValueLabel.Name = "sourceValueLabel";
      this.sourceValueLabel.Size = new System.Drawing.Size(35, 13);
      this.sourceValueLabel.TabIndex = 40;
      this.sourceValueLabel.Text = "None";
      // 
      // sourceCaptionLabel
      // 
      this.sourceCaptionLabel.AutoSize = true;
      this.sourceCaptionLabel.Location = new System.Drawing.Point(16, 41);
      this.sourceCaptionLabel.Name = "sourceCaptionLabel";
      this.sourceCaptionLabel.Size = new System.Drawing.Size(26, 13);
      this.sourceCaptionLabel.TabIndex = 56;
      this.sourceCaptionLabel.Text = "Shift";
      // 
      // lateCountCaptionLabel
      // 
      this.lateCountCaptionLabel.AutoSize = true;
      this.lateCountCaptionLabel.Location = new System.Drawing.Point(255, 73);
      this.lateCountCaptionLabel.Name = "lateCountCaptionLabel";
      this.lateCountCaptionLabel.Size = new System.Drawing.Size(82, 13);
      this.lateCountCaptionLabel.TabIndex = 55;
      this.lateCountCaptionLabel.Text = "Average Hours:";
      // 
      // lateCountValueLabel
      // 
      this.lateCountValueLabel.AutoSize = true;
      this.lateCountValueLabel.Location = new System.Drawing.Point(367, 73);
      this.lateCountValueLabel.Name = "lateCountValueLabel";
      this.lateCountValueLabel.Size = new System.Drawing.Size(22, 13);
      this.lateCountValueLabel.TabIndex = 54;
      this.lateCountValueLabel.Text = "0";
      // 
      // nameTextBox
      // 
      this.nameTextBox.Location = new System.Drawing.Point(123, 10);
      this.nameTextBox.MaxLength = 30;
      this.nameTextBox.Name = "nameTextBox";
      this.nameTextBox.Size = new System.Drawing.Size(111, 20);
      this.nameTextBox.TabIndex = 37;
      this.nameTextBox.TextChanged += new System.EventHandler(this.OnValueChanged);
      // 
      // averageValueLabel
      // 
      this.averageValueLabel.AutoSize = true;
      this.averageValueLabel.Location = new System.Drawing.Point(367, 43);
      this.averageValueLabel.Name = "averageValueLabel";
      this.averageValueLabel.Size = new System.Drawing.Size(35, 13);
      this.averageValueLabel.TabIndex = 52;
      this.averageValueLabel.Text = "None";
      // 
      // averageCaptionLabel
      // 
      this.averageCaptionLabel.AutoSize = true;
      this.averageCaptionLabel.Location = new System.Drawing.Point(255, 43);
      this.averageCaptionLabel.Name = "averageCaptionLabel";
      this.averageCaptionLabel.Size = new System.Drawing.Size(93, 13);
      this.averageCaptionLabel.TabIndex = 51;
      this.averageCaptionLabel.Text = "Availability (Hours):";
      // 
      // rostersHeaderLabel
      // 
      this.rostersHeaderLabel.AutoSize = true;
      this.rostersHeaderLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.rostersHeaderLabel.ForeColor = System.Drawing.Color.RoyalBlue;
      this.rostersHeaderLabel.Location = new System.Drawing.Point(421, 35);
      this.rostersHeaderLabel.Name = "rostersHeaderLabel";
      this.rostersHeaderLabel.Size = new System.Drawing.Size(67, 13);
      this.rostersHeaderLabel.TabIndex = 48;
      this.rostersHeaderLabel.Text = "Rosters";
      // 
      // nameCaptionLabel
      // 
      this.nameCaptionLabel.AutoSize = true;
      this.nameCaptionLabel.Location = new System.Drawing.Point(16, 9);
      this.nameCaptionLabel.Name = "nameCaptionLabel";
      this.nameCaptionLabel.Size = new System.Drawing.Size(39, 13);
      this.nameCaptionLabel.TabIndex = 38;
      this.nameCaptionLabel.Text = "Employee Code";
      // 
      // EntryEditorPanel
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.chartLabel);
      this.Controls.Add(this.chartPanel);
      this.Controls.Add(this.totalLabel);
      this.Controls.Add(this.totalCaptionLabel);
      this.Controls.Add(this.notesValueLabel);
      this.Controls.Add(this.notesCaptionLabel);
      this.Controls.Add(this.categoryComboBox);
      this.Controls.Add(this.editCategoriesButton);
      this.Controls.Add(this.categoryCaptionLabel);
      this.Controls.Add(this.lockPictureBox);
      this.Controls.Add(this.editRosterButton);
      this.Controls.Add(this.themeValueLabel);
      this.Controls.Add(this.themeCaptionLabel);
      this.Controls.Add(this.colorCaptionLabel);
      this.Controls.Add(this.colorSwatchLabel);
      this.Controls.Add(this.selectedCheckBox);
      this.Controls.Add(this.rosterListView);
      this.Controls.Add(this.removeRosterButton);
      this.Controls.Add(this.addRosterButton);
      this.Controls.Add(this.rangePanel);
      this.Controls.Add(this.summaryHeaderLabel);
      this.Controls.Add(this.bindingListBox);
      this.Controls.Add(this.countValueLabel);
      this.Controls.Add(this.countCaptionLabel);
      this.Controls.Add(this.sourceValueLabel);
      this.Controls.Add(this.sourceCaptionLabel);
      this.Controls.Add(this.lateCountCaptionLabel);
      this.Controls.Add(this.lateCountValueLabel);
      this.Controls.Add(this.nameTextBox);
      this.Controls.Add(this.averageValueLabel);
      this.Controls.Add(this.averageCaptionLabel);
      this.Controls.Add(this.rostersHeaderLabel);
      this.Controls.Add(this.nameCaptionLabel);
      this.Name = "EntryEditorPanel";
      this.Size = new System.Drawing.Size(659, 410);
      ((System.ComponentModel.ISupportInitialize)(this.lockPictureBox)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

   }
}

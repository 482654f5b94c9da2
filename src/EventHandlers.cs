// Event delegates of the windows and controls. ScheduleEditForm names the session-list handler
// SessionSelectedHandler; ItemListForm2 takes it as a StaffSelectedDelegate.
global using SessionSelectedHandler = StaffSelectedDelegate;

/// <summary>PageTabsControl: the content of the selected page changed.</summary>
internal delegate void PageContentChangedHandler(object sender, ItemEventArgs e);

/// <summary>NotificationCard / ItemListForm4: a recent-item card was clicked.</summary>
internal delegate void ItemClickedHandler(ReportOptions3 options);

/// <summary>ColorPaletteControl: the colour scheme changed.</summary>
internal delegate void ColorChangedHandler(ColorScheme scheme);

/// <summary>SettingsPanel2: the report settings changed.</summary>
internal delegate void RecordChangedHandler(SessionOptions settings);

/// <summary>ItemListForm2: an employee was selected.</summary>
internal delegate void StaffSelectedDelegate(object sender, ValueEventArgs<WorkspaceSession> e);

/// <summary>ActiveSelection: the selected schedule, slot or row changed.</summary>
internal delegate void SelectionChangedCallback(System.EventArgs e);

/// <summary>StatusLabel: the pressed state changed.</summary>
internal delegate void StatusChangedHandler(object sender, bool state);

/// <summary>TimeRangeBar: the selected range changed.</summary>
internal delegate void SelectionHandler(object sender, SelectionEventArgs e);

/// <summary>Record lists of ConfigurationForm: items are being loaded.</summary>
internal delegate void ListHandler(object sender, ListItemsEventArgs e);

/// <summary>Record lists of ConfigurationForm: an item is being deleted.</summary>
internal delegate void ActionHandler(object sender, ViewStateEventArgs e);

/// <summary>
/// Several WinForms and scheduling helpers sit together here. IconButton rebuilds its image from a
/// glyph, size and tint, and LabeledSlider is a label dragged up and down between a minimum and
/// maximum that moves a caption label and raises two events. QueueWaitEstimator counts roster
/// entries whose owner-layout weight reaches a slot's weight and turns any shortfall into a number
/// plus a message, while ProgressState and WorkQueue only store values. LocalizedText lazily opens
/// four resource managers and decodes Base64 UTF-8 entries into formatted text. ScheduleView
/// rebuilds a ReportRequest whenever its palette or settings change and passes it to
/// MainWindowLauncher.
/// </summary>
internal sealed class IconButton : System.Windows.Forms.ToolStripButton
{
    /// <summary>
    /// The three fields are the only inputs to Refresh; each setter below returns early on an
    /// unchanged value, so a new bitmap is rendered only when one of them actually changes.
    /// </summary>
    private FileCodes type = FileCodes.Star;
    private System.Drawing.Color color = System.Drawing.Color.Black;
    private int size = 16;
    public IconButton()
    {
      // Calling Refresh here gives the button an image from the defaults (Star, 16, black) before
      // any setter is used.
      Refresh();
    }
    public FileCodes GetStyle()
    {
      return this.type;
    }
    public void SetStyle(FileCodes value)
    {
      if (this.type == value)
        return;
      this.type = value;
      this.Refresh();
    }
    public int GetSize()
    {
      return this.size;
    }
    public void SetSize(int value)
    {
      if (this.size == value)
        return;
      this.size = value;
      this.Refresh();
    }
    public System.Drawing.Color GetTint()
    {
      return this.color;
    }
    public void SetTint(System.Drawing.Color value)
    {
      if (this.color == value)
        return;
      this.color = value;
      this.Refresh();
    }
    private void Refresh()
    {
      // Every call assigns a freshly rendered bitmap to Image, built from the current type, size
      // and color together.
      this.Image = (System.Drawing.Image) FontHelper.RenderGlyphBitmap(this.type, this.size, this.color);
    }
}

internal sealed class ProgressState
{
    private float progress;
    private bool completed;
    /// <summary>
    /// SetProgress stores any float as given, with no clamping to a range, and completed is false
    /// unless passed.
    /// </summary>
    public ProgressState(float progress, bool completed = false)
    {
      this.progress = progress;
      this.completed = completed;
    }
    public float GetProgress()
    {
      return this.progress;
    }
    public void SetProgress(float value)
    {
      this.progress = value;
    }
    public bool GetCompleted()
    {
      return this.completed;
    }
    public void SetCompleted(bool value)
    {
      this.completed = value;
    }
}

[MetadataAttribute("CSTD0008", "CSTW0008", "CST0002", Priority = 10)]
internal sealed class QueueWaitEstimator : RecordEditorBase
{
    public QueueWaitEstimator(ShiftEditor model, ElementState state) : base(model, state)
    {
    }

    public override uint GetVersion()
    {
      // num is the required count; when it is zero or negative the check is skipped and the result
      // stays 0 with isEnabled true.
      int num = this.filter.GetFirstValue();
      this.isEnabled = true;
      // version is reset to 0 on every call, so the Value read at the end always has a value even
      // when the check is skipped.
      this.version = new System.Nullable<uint>(0U);
      if (num > 0)
      {
        this.count = num;
        // The first entry of GetExtras must be a ColoredSlot; the "as" cast yields null for any
        // other type.
        ColoredSlot slot = this.filter.GetExtras()[0] as ColoredSlot;
        this.isEnabled = true;
        int index = 0;
        foreach (EmployeeRosterItem item in this.model.GetEntries())
        {
          // An entry qualifies when its weight is equal to or above the slot weight, so equal
          // weights count.
          if (item.GetEmployee().GetOwnerLayout().GetWeight() >= slot.GetWeight())
            ++index;
        }
        // size keeps the qualified count and count the required count, both read later by
        // BuildKey.
        this.size = index;
        // The result is GetDuration() times the shortfall. For example, 3 needed, 1 qualified and
        // GetDuration() of 15 give 15 * 2 = 30.
        if (index < num)
        {
          // Clearing isEnabled is what makes BuildKey produce a message instead of an empty
          // string.
          this.isEnabled = false;
          this.version = new System.Nullable<uint>((uint) (this.filter.GetDuration() * (num - index)));
        }
      }
      return this.version.Value;
    }

    /// <summary>
    /// Runs after GetVersion, because it reads the flag and counts that call set; with 1 qualified
    /// and 3 required the two format arguments are "1" then "3".
    /// </summary>
    protected override string BuildKey()
    {
      if (this.isEnabled)
        return string.Empty;
      string str = ResourceStrings.grv(2000305713);
      string[] strArray = new string[2];
      strArray[0] = this.size.ToString();
      strArray[1] = this.count.ToString();
      return this.FormatKey(str, strArray);
    }
}

/// <summary>
/// The slider's vertical position lives in position, kept between minimum and maximum (0 and 300
/// from the constructor), and the control sits at Y = position + offset.
/// </summary>
internal sealed class LabeledSlider : System.Windows.Forms.Label
{
    private int position;
    private int hoverIndex;
    private System.Windows.Forms.Label caption;
    private int step;
    private int offset;
    private bool labelVisible;
    private int minimum;
    private int maximum;
    private DragEventHandler valueChanged;
    private DragEventHandler valueCommitted;

    public LabeledSlider(bool status, int height, System.Windows.Forms.Control parent)
    {
      this.Height = 5;
      this.position = 0;
      // Limits are set before anything calls SetPosition, since SetPosition drops values outside
      // them.
      this.SetMinimum(0);
      this.SetMaximum(300);
      this.SetLabelVisible(status);
      // offset is added to position only for this control's own Y; the caption's Y in Refresh uses
      // position without it.
      this.offset = height;
      this.caption = new System.Windows.Forms.Label();
      this.caption.AutoSize = true;
      this.caption.BackColor = System.Drawing.Color.White;
      this.caption.Name = ResourceStrings.grv(2000312010);
      this.caption.Size = new System.Drawing.Size(37, 13);
      // The caption is placed on the given parent rather than inside this label, and Refresh
      // positions it from this control's Location values.
      this.caption.Parent = parent;
      this.caption.BringToFront();
      this.MouseMove += new System.Windows.Forms.MouseEventHandler(((object sender, System.Windows.Forms.MouseEventArgs mea) => {
      // Only a left-button drag with a non-zero Y moves the slider; mea.Y is measured from the
      // slider's top edge, so position 100 with the pointer at Y 3 becomes 103, then clamped to
      // the limits.
      if ((mea.Button & System.Windows.Forms.MouseButtons.Left) == 0 || mea.Y == 0)
        return;
      int num1 = this.position + mea.Y;
      if (num1 < this.GetMinimum())
        num1 = this.GetMinimum();
      else if (num1 > this.GetMaximum())
        num1 = this.GetMaximum();
      // SetPosition raises ValueCommitted first, and ValueChanged follows on the next line, so
      // each drag step fires both events in that order.
      this.SetPosition(num1);
      this.RaiseValueChanged(new SelectionEventArgs(this.position, this));
      }));
      this.SizeChanged += new System.EventHandler(this.OnSizeChanged);
      this.MouseEnter += ((object sender, System.EventArgs args) => this.Cursor = System.Windows.Forms.Cursors.Hand);
      this.Refresh();
    }

    /// <summary>
    /// The loop retries until CompareExchange finds the field still holding the delegate read at
    /// the start, so two concurrent subscriptions cannot overwrite each other; the three other
    /// accessors use the same pattern.
    /// </summary>
    public void AddValueChanged(DragEventHandler value)
    {
      DragEventHandler handler1 = this.valueChanged;
      DragEventHandler handler2;
      do
      {
        handler2 = handler1;
        DragEventHandler handler3 = (DragEventHandler) System.Delegate.Combine((System.Delegate) handler2, (System.Delegate) value);
        handler1 = System.Threading.Interlocked.CompareExchange<DragEventHandler>(ref this.valueChanged, handler3, handler2);
      }
      while (handler1 != handler2);
    }

    public void RemoveValueChanged(DragEventHandler value)
    {
      DragEventHandler handler1 = this.valueChanged;
      DragEventHandler handler2;
      do
      {
        handler2 = handler1;
        // Delegate.Remove returns null once the last handler is removed, which the Raise methods
        // treat as no subscribers.
        DragEventHandler handler3 = (DragEventHandler) System.Delegate.Remove((System.Delegate) handler2, (System.Delegate) value);
        handler1 = System.Threading.Interlocked.CompareExchange<DragEventHandler>(ref this.valueChanged, handler3, handler2);
      }
      while (handler1 != handler2);
    }

    public void AddValueCommitted(DragEventHandler value)
    {
      DragEventHandler handler1 = this.valueCommitted;
      DragEventHandler handler2;
      do
      {
        handler2 = handler1;
        DragEventHandler handler3 = (DragEventHandler) System.Delegate.Combine((System.Delegate) handler2, (System.Delegate) value);
        handler1 = System.Threading.Interlocked.CompareExchange<DragEventHandler>(ref this.valueCommitted, handler3, handler2);
      }
      while (handler1 != handler2);
    }

    public void RemoveValueCommitted(DragEventHandler value)
    {
      DragEventHandler handler1 = this.valueCommitted;
      DragEventHandler handler2;
      do
      {
        handler2 = handler1;
        DragEventHandler handler3 = (DragEventHandler) System.Delegate.Remove((System.Delegate) handler2, (System.Delegate) value);
        handler1 = System.Threading.Interlocked.CompareExchange<DragEventHandler>(ref this.valueCommitted, handler3, handler2);
      }
      while (handler1 != handler2);
    }

    public int GetPosition()
    {
      return this.position;
    }

    /// <summary>
    /// A value outside the limits is ignored with no event; an in-range value raises ValueCommitted
    /// even when it equals the current position.
    /// </summary>
    public void SetPosition(int value)
    {
      if (value > this.GetMaximum() || value < this.GetMinimum())
        return;
      this.position = value;
      this.Refresh();
      this.RaiseValueCommitted(new SelectionEventArgs(this.position, this));
    }

    public int GetMinimum()
    {
      return this.minimum;
    }

    public void SetMinimum(int value)
    {
      this.minimum = value;
    }

    public int GetMaximum()
    {
      return this.maximum;
    }

    public void SetMaximum(int value)
    {
      this.maximum = value;
    }

    public string GetLabelText()
    {
      return this.caption.Text;
    }

    /// <summary>
    /// Setting the text can change the caption's auto-sized width, so it is recentred horizontally
    /// at once; the null arguments are never read by OnSizeChanged.
    /// </summary>
    public void SetLabelText(string value)
    {
      this.caption.Text = value;
      this.OnSizeChanged(null, null);
    }

    public bool GetLabelVisible()
    {
      return this.labelVisible;
    }

    /// <summary>
    /// Private, so the visibility flag is fixed by the constructor's status argument.
    /// </summary>
    private void SetLabelVisible(bool value)
    {
      this.labelVisible = value;
    }

    public int GetStep()
    {
      return this.step;
    }

    public void SetStep(int value)
    {
      this.step = value;
    }

    public int GetHoverIndex()
    {
      return this.hoverIndex;
    }

    public void SetHoverIndex(int value)
    {
      this.hoverIndex = value;
    }

    public System.Drawing.Font GetLabelFont()
    {
      return this.caption.Font;
    }

    public void SetLabelFont(System.Drawing.Font value)
    {
      this.caption.Font = value;
    }

    /// <summary>
    /// Moves the slider to Y = position + offset and centres the caption over it; the caption goes
    /// 25 pixels above position when position exceeds 25, otherwise 5 below, so position 100 gives
    /// caption Y 75 and position 10 gives 15.
    /// </summary>
    private void Refresh()
    {
      System.Drawing.Point location1 = this.Location;
      this.Location = new System.Drawing.Point(location1.X, this.position + this.offset);
      if (this.position > 25)
      {
        this.caption.Location = new System.Drawing.Point(this.Location.X + (this.Width - this.caption.Width) / 2, this.position - 25);
      }
      else
      {
        System.Windows.Forms.Label label = this.caption;
        System.Drawing.Point location2 = this.Location;
        int x = location2.X + (this.Width - this.caption.Width) / 2;
        int y = this.position + 5;
        System.Drawing.Point point = new System.Drawing.Point(x, y);
        label.Location = point;
      }
    }

    /// <summary>
    /// Recentres the caption on X from the slider's width while keeping its current Y.
    /// </summary>
    private void OnSizeChanged(object sender, System.EventArgs e)
    {
      System.Windows.Forms.Label label = this.caption;
      System.Drawing.Point point = this.Location;
      int x = point.X + (this.Width - this.caption.Width) / 2;
      point = this.caption.Location;
      int y = point.Y;
      System.Drawing.Point loc = new System.Drawing.Point(x, y);
      label.Location = loc;
    }

    protected void RaiseValueChanged(SelectionEventArgs e)
    {
      // With no subscribers the field is null and nothing is raised.
      if (this.valueChanged != null)
        this.valueChanged(this, e);
    }

    protected void RaiseValueCommitted(SelectionEventArgs e)
    {
      if (this.valueCommitted != null)
        this.valueCommitted(this, e);
    }
}

/// <summary>
/// Holds worker-queue state only; there is no locking or logic, and the lists and reset events stay
/// null until their setters are called.
/// </summary>
internal sealed class WorkQueue
{
    private int maxWorkers;
    private int activeWorkers;
    private CostGraph currentTask;
    private System.Collections.Generic.List<ShiftEditor> pendingItems;
    private System.Collections.Generic.List<CostGraph> completedJobs;
    private System.Threading.ManualResetEvent startSignal;
    private System.Threading.ManualResetEvent stopSignal;
    private bool isRunning;
    private bool isCancelled;
    private int retryCount;

    public int GetMaxWorkers()
    {
      return this.maxWorkers;
    }

    public void SetMaxWorkers(int value)
    {
      this.maxWorkers = value;
    }

    public int GetActiveWorkers()
    {
      return this.activeWorkers;
    }

    public void SetActiveWorkers(int value)
    {
      this.activeWorkers = value;
    }

    public CostGraph GetCurrentTask()
    {
      return this.currentTask;
    }

    public void SetCurrentTask(CostGraph value)
    {
      this.currentTask = value;
    }

    public System.Collections.Generic.List<ShiftEditor> GetPendingItems()
    {
      return this.pendingItems;
    }

    public void SetPendingItems(System.Collections.Generic.List<ShiftEditor> value)
    {
      this.pendingItems = value;
    }

    public System.Collections.Generic.List<CostGraph> GetCompletedJobs()
    {
      return this.completedJobs;
    }

    public void SetCompletedJobs(System.Collections.Generic.List<CostGraph> value)
    {
      this.completedJobs = value;
    }

    public System.Threading.ManualResetEvent GetStartSignal()
    {
      return this.startSignal;
    }

    public void SetStartSignal(System.Threading.ManualResetEvent value)
    {
      this.startSignal = value;
    }

    public System.Threading.ManualResetEvent GetStopSignal()
    {
      return this.stopSignal;
    }

    public void SetStopSignal(System.Threading.ManualResetEvent value)
    {
      this.stopSignal = value;
    }

    public bool GetIsRunning()
    {
      return this.isRunning;
    }

    public void SetIsRunning(bool value)
    {
      this.isRunning = value;
    }

    public bool GetIsCancelled()
    {
      return this.isCancelled;
    }

    public void SetIsCancelled(bool value)
    {
      this.isCancelled = value;
    }

    public int GetRetryCount()
    {
      return this.retryCount;
    }

    public void SetRetryCount(int value)
    {
      this.retryCount = value;
    }
}

internal static class LocalizedText
{
    /// <summary>
    /// Each manager is created on the first lookup that needs it and reads resources from this
    /// class's assembly.
    /// </summary>
    private static System.Resources.ResourceManager resources;
    private static System.Resources.ResourceManager altResources;
    private static System.Resources.ResourceManager flaggedResources;
    private static System.Resources.ResourceManager otherResources;

    /// <summary>
    /// Passes true so the found text is wrapped together with its key by FormatText.
    /// </summary>
    public static string GetText(string str, params string[] param)
    {
      string key = str;
      bool includeMethodName = true;
      string[] strArray = param;
      return LocalizedText.LookupText(key, includeMethodName, strArray);
    }

    /// <summary>
    /// Takes the key and its format arguments from the LabelArguments object and formats them as
    /// GetText does.
    /// </summary>
    public static string GetTextFor(LabelArguments gl)
    {
      LabelArguments labelArguments = gl;
      string str = labelArguments.GetLabel();
      LabelArguments labelArguments1 = gl;
      string[] strArray = labelArguments1.GetLabelArguments();
      return LocalizedText.GetText(str, strArray);
    }

    /// <summary>
    /// Uses the holder's title as the key and its tags as the format arguments.
    /// </summary>
    public static string GetTextForCode(MetaHolder my)
    {
      MetaHolder holder = my;
      string str = holder.GetTitle();
      MetaHolder holder1 = my;
      string[] strArray = holder1.GetTags();
      return LocalizedText.GetText(str, strArray);
    }

    /// <summary>
    /// Public so callers can choose whether the key is wrapped into the result; GetText is the
    /// wrapped form.
    /// </summary>
    public static string LookupText(string str, bool includeMethodName, string[] param)
    {
      if (LocalizedText.resources == null)
        LocalizedText.resources = new System.Resources.ResourceManager(ResourceStrings.grv(2000332251), typeof (LocalizedText).Assembly);
      string name = LocalizedText.Find(LocalizedText.resources, str);
      return LocalizedText.FormatText(str, name, includeMethodName, param);
    }

    public static string LookupTextAlt(string key, params string[] args)
    {
      if (LocalizedText.altResources == null)
        LocalizedText.altResources = new System.Resources.ResourceManager(ResourceStrings.grv(2000332270), typeof (LocalizedText).Assembly);
      string name = LocalizedText.Find(LocalizedText.altResources, key);
      // Lookups in this set and the other set never wrap the key, whatever the caller passes.
      return LocalizedText.FormatText(key, name, false, args);
    }

    public static string LookupTextFlagged(string key, bool includeKey, string[] args)
    {
      if (LocalizedText.flaggedResources == null)
        LocalizedText.flaggedResources = new System.Resources.ResourceManager(ResourceStrings.grv(2000332067), typeof (LocalizedText).Assembly);
      string name = LocalizedText.Find(LocalizedText.flaggedResources, key);
      return LocalizedText.FormatText(key, name, includeKey, args);
    }

    /// <summary>
    /// Same resource set as LookupTextFlagged, with key wrapping turned off.
    /// </summary>
    public static string GetTextUnflagged(string str, params string[] param)
    {
      string key = str;
      string[] args = param;
      return LocalizedText.LookupTextFlagged(key, false, args);
    }

    public static string LookupTextOther(string key, params string[] args)
    {
      if (LocalizedText.otherResources == null)
        LocalizedText.otherResources = new System.Resources.ResourceManager(ResourceStrings.grv(2000332152), typeof (LocalizedText).Assembly);
      string name = LocalizedText.Find(LocalizedText.otherResources, key);
      return LocalizedText.FormatText(key, name, false, args);
    }

    /// <summary>
    /// The four resource sets are absent from this build (their names are hidden, see README): a
    /// key looked up in an absent set has no entry, and FormatText falls back as for any missing
    /// entry.
    /// </summary>
    private static string Find(System.Resources.ResourceManager manager, string key)
    {
      try
      {
        // GetString also returns null for a key that the set does not contain, so both cases reach
        // FormatText the same way.
        return manager.GetString(key);
      }
      catch (System.Resources.MissingManifestResourceException)
      {
        return null;
      }
    }

    /// <summary>
    /// Entries are stored as Base64 of UTF-8 text; the decoded text gets one token replaced, is
    /// optionally wrapped with its key, and is then filled with args; a null or empty entry returns
    /// a fallback built from the key.
    /// </summary>
    private static string FormatText(string key, string text, bool includeKey, string[] args)
    {
      if (!string.IsNullOrEmpty(text))
      {
        // Convert.FromBase64String throws FormatException when the stored entry is not valid
        // Base64.
        byte[] bytes = System.Convert.FromBase64String(text);
        text = System.Text.Encoding.UTF8.GetString(bytes);
        text = text.Replace(ResourceStrings.grv(2000331918), ResourceStrings.grv(2000331959));
        if (includeKey)
          text = string.Format(ResourceStrings.grv(2000331964), (object) key, (object) text);
        // Without args the text is returned as decoded, braces included; with args, string.Format
        // throws FormatException on malformed placeholders.
        if (args != null && args.Length != 0)
          text = string.Format(text, args);
        return text;
      }
      return string.Format(ResourceStrings.grv(2000331948), (object) key);
    }
}

internal sealed class ScheduleView : System.Windows.Forms.UserControl
{
    private System.ComponentModel.IContainer components;
    private ColorPaletteControl colorPalette;
    private SettingsPanel2 settingsPanel;
    private RosterGroup group;
    private ColorScheme colors;
    private SessionOptions options;
    private ViewKind viewKind;

    public ScheduleView(RosterGroup OWNER, ViewKind RUNTIME, ReportRequest DATA)
    {
      // InitializeComponent must run first, because the palette and settings panel used below are
      // created there.
      this.InitializeComponent();
      HiddenLayout.Place(this);
      this.AutoScroll = true;
      this.group = OWNER;
      this.colors = DATA.GetPalette();
      this.options = DATA.GetLayout();
      this.viewKind = RUNTIME;
      this.colorPalette.SetColors(this.colors);
      this.settingsPanel.LoadSettings(this.options);
      // Handlers are attached only after SetColors and LoadSettings, so any change notification
      // from those initial loads reaches no handler here.
      this.colorPalette.AddColorChangedHandler(new ColorChangedHandler((ColorScheme scheme) => {
        this.colors = scheme;
        // A palette change stores the new scheme and sends a request built from it and the current
        // options, always as ReportKind.Schedule.
        MainWindowLauncher.Update(this.group, this.BuildRequest(), ReportKind.Schedule, this.viewKind);
      }));
      this.settingsPanel.AddChangedHandler(new RecordChangedHandler(this.OnSettingsChanged));
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof (ScheduleView));
      this.settingsPanel = new SettingsPanel2();
      this.colorPalette = new ColorPaletteControl();
      this.SuspendLayout();
      componentResourceManager.ApplyResources((object) this.settingsPanel, ResourceStrings.grv(2000292201));
      this.settingsPanel.Name = ResourceStrings.grv(2000292201);
      componentResourceManager.ApplyResources((object) this.colorPalette, ResourceStrings.grv(2000291972));
      this.colorPalette.BackColor = System.Drawing.Color.Transparent;
      this.colorPalette.Name = ResourceStrings.grv(2000291972);
      componentResourceManager.ApplyResources((object) this, ResourceStrings.grv(2000292391));
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Control;
      this.Controls.Add((System.Windows.Forms.Control) this.settingsPanel);
      this.Controls.Add((System.Windows.Forms.Control) this.colorPalette);
      this.Name = ResourceStrings.grv(2000292028);
      this.ResumeLayout(false);
    }

    public ReportRequest GetModel()
    {
      // Builds a new request on every call from the current colors and options; nothing is cached.
      return this.BuildRequest();
    }

    public void SaveModel()
    {
      // Opens with the default ReportKind value, while change handlers update with
      // ReportKind.Schedule.
      MainWindowLauncher.Open(this.group, this.BuildRequest(), default(ReportKind), this.viewKind);
    }

    public void SetToolTip(System.Windows.Forms.ToolTip tips)
    {
      this.settingsPanel.ApplyToolTips(tips);
    }

    private void OnSettingsChanged(SessionOptions settings)
    {
      // Storing the settings before BuildRequest is needed so the request sent carries the new
      // options.
      this.options = settings;
      MainWindowLauncher.Update(this.group, this.BuildRequest(), ReportKind.Schedule, this.viewKind);
    }

    private ReportRequest BuildRequest()
    {
      // Only palette and layout are filled in; every other part of the request keeps the values
      // ReportRequest's constructor gives it.
      ReportRequest request = new ReportRequest();
      request.SetPalette(this.colors);
      request.SetLayout(this.options);
      return request;
    }
}

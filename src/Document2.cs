using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

/// <summary>
/// The kind of account a new document is made for; a new document from the File menu gets None.
/// </summary>
internal enum AccountStatus
{
    None
}

/// <summary>
/// The open roster file: its schedule periods, shift types, slots, filters, appointments, priority
/// items, list entries, label styles, containers and accounts, its settings, file and database
/// names, password and state flags. Removal only flags an item (IsDeleted()); each kind keeps its list
/// and a cached array of the items not removed, which every change resets. PurgeRemoved purges the flagged
/// items. Callers reach the same data under several names.
/// </summary>
internal sealed class Document2
{
    #region ItemList
    /// <summary>
    /// One kind of item. An item already in the list is not added twice: adding it again only
    /// clears its removed flag. A new item is flagged new (SetIsNew) and the list is sorted again when
    /// the kind has an order.
    /// </summary>
    private sealed class ItemList<T> where T : Record
    {
        private readonly List<T> all = new List<T>();
        private readonly Comparison<T> order;
        private T[] active;

        public ItemList(Comparison<T> order)
        {
            this.order = order;
        }

        public List<T> GetAll()
        {
            return all;
        }

        public T[] GetActive()
        {
            if (active == null)
            {
                active = all.FindAll(item => !item.IsDeleted()).ToArray();
            }
            return active;
        }

        public void Add(T item)
        {
            if (!all.Contains(item))
            {
                all.Add(item);
                Sort();
                item.SetIsNew(true);
            }
            item.SetIsDeleted(false);
            active = null;
        }

        public void Remove(T item)
        {
            item.SetIsDeleted(true);
            active = null;
        }

        public void Sort()
        {
            if (order != null)
            {
                all.Sort(order);
            }
            active = null;
        }

        public void Purge()
        {
            all.RemoveAll(item => item.IsDeleted());
            active = null;
        }
    }

    private static int ByText(TextPair first, TextPair second)
    {
        return first.GetPrimaryText().CompareTo(second.GetPrimaryText());
    }
    #endregion

    #region Fields
    private readonly ItemList<RosterGroup> groups = new ItemList<RosterGroup>(null);
    private readonly ItemList<ReportFilter> filters = new ItemList<ReportFilter>(null);
    private readonly ItemList<Appointment> appointments = new ItemList<Appointment>(null);
    private readonly ItemList<TimeBlock> blocks = new ItemList<TimeBlock>(ItemComparers.CompareByRank);
    private readonly ItemList<ColoredSlot> slots = new ItemList<ColoredSlot>(ByText);
    private readonly ItemList<PriorityItem> priorities = new ItemList<PriorityItem>(PriorityItem.ComparePriority);
    private readonly ItemList<ItemContainer> containers = new ItemList<ItemContainer>((first, second) => first.GetTitle().CompareTo(second.GetTitle()));
    private readonly ItemList<ListEntry> listEntries = new ItemList<ListEntry>(ByText);
    private readonly ItemList<LabelStyle> styles = new ItemList<LabelStyle>(ByText);
    private readonly ItemList<Account> accounts = new ItemList<Account>(ByText);
    private RosterGroup currentGroup;
    private ColoredSlot defaultSlot;
    private readonly ReportOptions settings = new ReportOptions();
    private AccountStatus status;
    private string title;
    private string version;
    private string employerName;
    private string filePath;
    private string password;
    private string newPassword;
    private Guid identifier;
    private bool dirty;
    private bool untitled;
    private bool rebuild;
    #endregion

    #region Constructors
    /// <summary>
    /// Only a new document from the File menu gets the default slot, which cannot be deleted.
    /// </summary>
    public Document2(AccountStatus status, bool addDefaultSlot)
    {
        this.status = status;
        if (addDefaultSlot)
        {
            defaultSlot = new ColoredSlot(string.Empty, string.Empty, 3, Color.Red, null, null);
            slots.Add(defaultSlot);
        }
        identifier = Guid.NewGuid();
    }

    public Document2() : this(AccountStatus.None, false)
    {
    }
    #endregion

    #region Schedule periods
    public RosterGroup[] GetGroups() { return groups.GetActive(); }
    public RosterGroup[] GetRosterGroups() { return GetGroups(); }
    public RosterGroup[] GetSchedules() { return GetGroups(); }
    public RosterGroup[] GetUserDataRoster() { return GetGroups(); }
    public List<RosterGroup> GetAllGroups() { return groups.GetAll(); }
    public List<RosterGroup> GetGroupList() { return GetAllGroups(); }

    public RosterGroup GetCurrentGroup() { return currentGroup; }
    public RosterGroup GetCurrentSchedule() { return GetCurrentGroup(); }
    public RosterGroup GetMainGroup() { return GetCurrentGroup(); }
    public RosterGroup GetGroup() { return GetCurrentGroup(); }

    /// <summary>
    /// The drag-and-drop refusal names the current period through this.
    /// </summary>
    public Document2 GetConfig() { return this; }

    public void SetCurrentGroup(RosterGroup group)
    {
        currentGroup = group;
    }

    /// <summary>
    /// The period joins this document, and the periods are put back in order.
    /// </summary>
    public void AddSchedule(RosterGroup group)
    {
        groups.Add(group);
        group.SetHost(this);
        SortGroups();
    }

    public void RemoveSchedule(RosterGroup group) { groups.Remove(group); }

    /// <summary>
    /// Read-only (template) periods come first in their present order; the others follow, sorted
    /// by RosterGroup.CompareByDate.
    /// </summary>
    public void SortGroups()
    {
        List<RosterGroup> all = groups.GetAll();
        List<RosterGroup> readOnly = all.FindAll(group => group.IsTemplate());
        all.RemoveAll(group => group.IsTemplate());
        all.Sort(RosterGroup.CompareByDate);
        all.InsertRange(0, readOnly);
        groups.Sort();
    }

    /// <summary>
    /// The first editable period whose last day is the day before this period's first day.
    /// </summary>
    public RosterGroup GetPreviousSchedule(RosterGroup group)
    {
        return GetGroups().FirstOrDefault(candidate => !candidate.IsTemplate() && (group.GetCreatedDate() - candidate.GetLastDate()).Days == 1);
    }

    /// <summary>
    /// The first editable period whose first day is the day after this period's last day.
    /// </summary>
    public RosterGroup GetNextSchedule(RosterGroup group)
    {
        return GetGroups().FirstOrDefault(candidate => !candidate.IsTemplate() && (candidate.GetCreatedDate() - group.GetLastDate()).Days == 1);
    }
    #endregion

    #region Filters
    public ReportFilter[] GetFilterArray() { return GetReportFilters(); }
    public ReportFilter[] GetReportFilters() { return filters.GetActive(); }
    public List<ReportFilter> GetFilters() { return filters.GetAll(); }
    public void AddFilter(ReportFilter filter) { filters.Add(filter); }
    public void RemoveFilter(ReportFilter filter) { filters.Remove(filter); }
    #endregion

    #region Appointments
    public Appointment[] GetActiveAppointments() { return appointments.GetActive(); }
    public List<Appointment> GetAppointments() { return appointments.GetAll(); }
    public void AddAppointment(Appointment appointment) { appointments.Add(appointment); }
    public void RemoveAppointment(Appointment appointment) { appointments.Remove(appointment); }
    #endregion

    #region Shift types
    public TimeBlock[] GetTimeBlocks() { return blocks.GetActive(); }
    public TimeBlock[] GetPages() { return GetTimeBlocks(); }
    public TimeBlock[] GetBlocks() { return GetTimeBlocks(); }
    public List<TimeBlock> GetAllPages() { return blocks.GetAll(); }
    public void AddPage(TimeBlock block) { blocks.Add(block); }
    public void RemoveBlock(TimeBlock block) { blocks.Remove(block); }
    public void RefreshPages() { blocks.Sort(); }
    #endregion

    #region Slots
    public ColoredSlot[] GetColoredSlots() { return GetSlots(); }
    public ColoredSlot[] GetSlots() { return slots.GetActive(); }
    public ColoredSlot[] GetZones() { return GetSlots(); }
    public List<ColoredSlot> GetAllZones() { return slots.GetAll(); }
    public void AddZone(ColoredSlot slot) { slots.Add(slot); }
    public void RemoveSlot(ColoredSlot slot) { slots.Remove(slot); }
    public void SortSlots() { slots.Sort(); }
    public ColoredSlot GetDefaultSlot() { return defaultSlot; }
    #endregion

    #region Priority items
    public PriorityItem[] GetActivePriorityItems() { return priorities.GetActive(); }
    public List<PriorityItem> GetPriorityItems() { return priorities.GetAll(); }
    public void AddPriorityItem(PriorityItem item) { priorities.Add(item); }
    public void RemovePriorityItem(PriorityItem item) { priorities.Remove(item); }
    public void RefreshPriorities() { priorities.Sort(); }
    #endregion

    #region Containers
    public ItemContainer[] GetContainers() { return containers.GetActive(); }
    public ItemContainer[] GetContainerArray() { return GetContainers(); }
    public List<ItemContainer> GetAllContainers() { return containers.GetAll(); }
    public void AddContainer(ItemContainer container) { containers.Add(container); }
    public void RemoveContainer(ItemContainer container) { containers.Remove(container); }
    public void RefreshContainers() { containers.Sort(); }
    #endregion

    #region List entries
    public ListEntry[] GetActiveListEntries() { return listEntries.GetActive(); }
    public List<ListEntry> GetListEntries() { return listEntries.GetAll(); }
    public void AddListEntry(ListEntry entry) { listEntries.Add(entry); }
    public void RemoveListEntry(ListEntry entry) { listEntries.Remove(entry); }
    public void SortListEntries() { listEntries.Sort(); }
    #endregion

    #region Label styles
    public LabelStyle[] GetLabelStyles() { return styles.GetActive(); }
    public LabelStyle[] GetDevices() { return GetLabelStyles(); }
    public List<LabelStyle> GetAllDevices() { return styles.GetAll(); }
    public void AddDevice(LabelStyle style) { styles.Add(style); }
    public void RemoveLabel(LabelStyle style) { styles.Remove(style); }
    public void SortLabelStyles() { styles.Sort(); }
    #endregion

    #region Accounts
    public Account[] GetProfiles() { return accounts.GetActive(); }
    public List<Account> GetAccounts() { return accounts.GetAll(); }
    public void AddAccount(Account account) { accounts.Add(account); }
    public void RemoveAccount(Account account) { accounts.Remove(account); }
    public void RefreshAccounts() { accounts.Sort(); }
    #endregion

    /// <summary>
    /// Drops every flagged item from every list, periods included.
    /// </summary>
    public void PurgeRemoved()
    {
        groups.Purge();
        filters.Purge();
        appointments.Purge();
        blocks.Purge();
        slots.Purge();
        priorities.Purge();
        containers.Purge();
        listEntries.Purge();
        styles.Purge();
        accounts.Purge();
    }

    #region Settings
    public ReportOptions GetOptions() { return GetSettings(); }
    public ReportOptions GetSettings() { return settings; }
    public ReportOptions GetExportSettings() { return GetSettings(); }
    public ReportOptions GetAppearance() { return GetSettings(); }
    public ReportOptions GetLimits() { return GetSettings(); }
    #endregion

    #region Names, path and password
    /// <summary>
    /// The name shown in the window title: the file name once the document is saved or opened.
    /// </summary>
    public string GetFileName() { return title; }
    public void SetTitle(string value) { title = value; }
    public void SetFileName(string value) { title = value; }

    /// <summary>
    /// The program version the file was written with.
    /// </summary>
    public string GetVersion() { return version; }
    public void SetVersion(string value) { version = value; }

    public string GetEmployerName() { return employerName; }
    public void SetEmployerName(string value) { employerName = value; }

    public string GetFilePath() { return filePath; }
    public string GetDatabasePath() { return GetFilePath(); }
    public void SetFilePath(string value) { filePath = value; }

    /// <summary>
    /// The password the file on disk has now.
    /// </summary>
    public string GetPassword() { return password; }
    public string GetDatabasePassword() { return GetPassword(); }
    public void SetAccessKey(string value) { password = value; }

    /// <summary>
    /// The password the next save gives the file. Null means no change is pending, so it reads as
    /// the present password; SetNewPassword stores a removed password as empty, which also means none.
    /// </summary>
    public string GetNewPassword() { return newPassword ?? password; }
    public string GetNewAccessKey() { return GetNewPassword(); }
    public void SetNewAccessKey(string value) { newPassword = value; }
    public void SetNewPassword(string value) { newPassword = value ?? string.Empty; }

    public Guid GetDeviceId() { return identifier; }
    #endregion

    #region State flags
    /// <summary>
    /// Unsaved changes: the save prompt on close asks only when this is set.
    /// </summary>
    public bool HasChanges() { return dirty; }
    public void SetModified(bool value) { dirty = value; }

    /// <summary>
    /// Set for a new document until it is first saved under a name; while it is set (and NeedsRebuild is
    /// not), removals are not written straight to a database file.
    /// </summary>
    public bool IsUntitled() { return untitled; }
    public void SetUntitled(bool value) { untitled = value; }

    /// <summary>
    /// Set when a save to a new path must write the whole document into a new file; a save clears
    /// it.
    /// </summary>
    public bool NeedsRebuild() { return rebuild; }
    public void SetNeedsRebuild(bool value) { rebuild = value; }

    /// <summary>
    /// After a load or an upgrade the document matches its file: the items' change flags and the
    /// document's flags are cleared and flagged items dropped, as after a save.
    /// </summary>
    public void ResetUpgradeInfo()
    {
        SessionStateExtensions.ReleaseSessionState(this);
    }
    #endregion
}

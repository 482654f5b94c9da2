/*
 * Holds the application's working data (entries, notes, tags, links, attachments, schedules,
 * categories, templates and rules) plus document-level values such as title, identifier, settings
 * and the dirty and read-only flags. Each collection is a master list paired with a lazily built
 * active array that leaves out items whose GetEnabled() is true. The Mark*Deleted methods set that
 * flag, and RebuildCaches later removes flagged items from the lists for good. Every add, mark,
 * sort and purge method clears the matching array, so the next active getter rebuilds it from the
 * list. Within this class, only SelectEntry raises the change event, which goes to handlers
 * registered through AddChangeHandler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

///
/// Container for all data being displayed or worked on within the application
///

internal sealed class EntityCatalog {
    #region Fields
    /// <summary>
    /// Multicast delegate of subscribers. It is updated only through the compare-and-swap loops in
    /// AddChangeHandler and RemoveChangeHandler, so concurrent registrations are not lost.
    /// </summary>
    private ChangeHandler changeHandler;
    private List<Folder> entries;
    /// <summary>
    /// Current selection, changed in this class only through SelectEntry.
    /// </summary>
    private Folder selectedEntry;
    /// <summary>
    /// Cache of the entries whose GetEnabled() is false. Null means stale, and GetActiveEntries
    /// rebuilds it on the next call; the other active* arrays follow the same rule for their own
    /// lists.
    /// </summary>
    private Folder[] activeEntries;
    private CatalogItem2[] activeNotes;
    private List<CatalogItem2> notes;
    private Tier[] activeTags;
    private List<Tier> tags;
    private ScheduleEntry[] activeLinks;
    private List<ScheduleEntry> links;
    private List<Attachment2> attachments;
    private Attachment2[] activeAttachments;
    private List<Category2> schedules;
    private Category2[] activeSchedules;
    private List<Account> categories;
    private Account[] activeCategories;
    private List<Category> templates;
    private Category[] activeTemplates;
    private List<CatalogItem> rules;
    private CatalogItem[] activeRules;
    private string title;
    private string subtitle;
    private string description;
    private string label;
    private Guid identifier;
    private DateTime createdOn;
    private bool dirty;
    private Configuration2 settings;
    private int revision;
    private NavigationService context;
    private bool readOnly;
    private bool hidden;
    private string prefix;
    private string suffix;
    #endregion

    #region Constructor/Destructor
    /// <summary>
    /// Constructor
    /// </summary>
    public EntityCatalog(Configuration2 settings, bool addDefaultTag) {
        // The subtitle starts equal to the title. createdOn, revision, dirty, hidden, label,
        // prefix and suffix keep their default values until their setters are called.
        this.SetTitle(Strings.atg(607480148));
        this.SetSubtitle(this.GetTitle());

        this.entries = new List<Folder>();
        this.notes = new List<CatalogItem2>();
        this.links = new List<ScheduleEntry>();
        this.tags = new List<Tier>();
        this.schedules = new List<Category2>();
        this.categories = new List<Account>();
        this.templates = new List<Category>();
        this.rules = new List<CatalogItem>();
        this.SetSettings(settings);

        // The default tag gets the same name string that GetDefaultTag searches for, so
        // GetDefaultTag finds it until it is marked deleted or purged. It goes straight into the
        // list rather than through AddTag, so no sort runs and SetDeleted and SetEnabled are not
        // called on it.
        if (addDefaultTag) {
            this.tags.Add(new Tier(Strings.atg(607480181), Strings.atg(607480164), 3, System.Drawing.Color.Red, null, null));
        }

        this.attachments = new List<Attachment2>();
        this.SetContext(new NavigationService());
        this.SetReadOnly(false);
        this.SetIdentifier(Guid.NewGuid());
    }
    #endregion

    #region Events
    /// <summary>
    /// Lock-free subscribe: it combines the handler with a snapshot and stores the result only if
    /// the field still holds that snapshot. If another thread changed the field in the meantime,
    /// CompareExchange returns the newer value and the loop retries against it, so neither
    /// registration overwrites the other.
    /// </summary>
    internal void AddChangeHandler(ChangeHandler handler) {
        ChangeHandler original = this.changeHandler;
        ChangeHandler current;
        do {
            current = original;
            ChangeHandler combined = (ChangeHandler)Delegate.Combine(current, handler);
            original = Interlocked.CompareExchange<ChangeHandler>(ref this.changeHandler, combined, current);
        }
        while (original != current);
    }

    /// <summary>
    /// Uses the same compare-and-swap retry as AddChangeHandler, but with Delegate.Remove. Removing
    /// a handler that was never added leaves the delegate unchanged.
    /// </summary>
    internal void RemoveChangeHandler(ChangeHandler handler) {
        ChangeHandler original = this.changeHandler;
        ChangeHandler current;
        do {
            current = original;
            ChangeHandler reduced = (ChangeHandler)Delegate.Remove(current, handler);
            original = Interlocked.CompareExchange<ChangeHandler>(ref this.changeHandler, reduced, current);
        }
        while (original != current);
    }
    #endregion

    #region Entries
    /// <summary>
    /// Builds the cache once from the entries whose GetEnabled() is false and returns that same
    /// array until a method resets activeEntries to null. Changes made directly through the list
    /// returned by GetEntries do not reset it.
    /// </summary>
    public Folder[] GetActiveEntries() {
        if (this.activeEntries == null) {
            this.activeEntries = this.entries.FindAll(delegate(Folder entry) {
                return !entry.GetEnabled();
            }).ToArray<Folder>();
        }
        return this.activeEntries;
    }

    public Folder GetSelectedEntry() {
        return this.selectedEntry;
    }

    /// <summary>
    /// Raises the change event only when the selection actually changes, so selecting the current
    /// entry again notifies nobody. The event args carry the new entry, which may be null.
    /// </summary>
    public void SelectEntry(Folder entry) {
        if (this.selectedEntry != entry) {
            this.selectedEntry = entry;
            this.OnChanged(new DocumentEventArgs(entry));
        }
    }
    #endregion

    #region Title
    public string GetTitle() {
        return this.title;
    }

    public void SetTitle(string value) {
        this.title = value;
    }
    #endregion

    #region Subtitle
    public string GetSubtitle() {
        return this.subtitle;
    }

    public void SetSubtitle(string value) {
        this.subtitle = value;
    }
    #endregion

    #region Description
    public string GetDescription() {
        return this.description;
    }

    public void SetDescription(string value) {
        this.description = value;
    }
    #endregion

    #region Label
    public string GetLabel() {
        return this.label;
    }

    public void SetLabel(string value) {
        this.label = value;
    }
    #endregion

    #region Identifier
    public Guid GetIdentifier() {
        return this.identifier;
    }

    public void SetIdentifier(Guid value) {
        this.identifier = value;
    }
    #endregion

    #region CreatedOn
    public DateTime GetCreatedOn() {
        return this.createdOn;
    }

    public void SetCreatedOn(DateTime value) {
        this.createdOn = value;
    }
    #endregion

    #region DefaultTag
    /// <summary>
    /// Searches only the active tags, so a tag with the default name that has been marked deleted
    /// is not returned. Yields null when nothing matches; if several active tags share the name,
    /// the first in list order wins.
    /// </summary>
    public Tier GetDefaultTag() {
        Tier[] activeTags = this.GetActiveTags();
        return activeTags.FirstOrDefault(delegate(Tier tag) {
            return tag.har() == Strings.atg(607480181);
        });
    }
    #endregion

    #region ActiveNotes
    public CatalogItem2[] GetActiveNotes() {
        if (this.activeNotes == null) {
            this.activeNotes = this.notes.FindAll(delegate(CatalogItem2 note) {
                return !note.GetEnabled();
            }).ToArray<CatalogItem2>();
        }
        return this.activeNotes;
    }
    #endregion

    #region ActiveAttachments
    public Attachment2[] GetActiveAttachments() {
        if (this.activeAttachments == null) {
            this.activeAttachments = this.attachments.FindAll(delegate(Attachment2 attachment) {
                return !attachment.GetEnabled();
            }).ToArray<Attachment2>();
        }
        return this.activeAttachments;
    }
    #endregion

    #region Attachments
    /// <summary>
    /// Returns the live list, not a copy. Adding or removing through it skips the cache reset that
    /// AddAttachment and the mark and purge methods perform; the other plain list getters behave
    /// the same way.
    /// </summary>
    public List<Attachment2> GetAttachments() {
        return this.attachments;
    }
    #endregion

    #region Dirty
    public bool IsDirty() {
        return this.dirty;
    }

    public void SetDirty(bool value) {
        this.dirty = value;
    }
    #endregion

    #region Settings
    public Configuration2 GetSettings() {
        return this.settings;
    }

    public void SetSettings(Configuration2 value) {
        this.settings = value;
    }
    #endregion

    #region Revision
    public int GetRevision() {
        return this.revision;
    }

    public void SetRevision(int value) {
        this.revision = value;
    }
    #endregion

    #region Context
    public NavigationService GetContext() {
        return this.context;
    }

    private void SetContext(NavigationService value) {
        this.context = value;
    }
    #endregion

    #region ReadOnly
    public bool IsReadOnly() {
        return this.readOnly;
    }

    public void SetReadOnly(bool value) {
        this.readOnly = value;
    }
    #endregion

    #region Hidden
    public bool IsHidden() {
        return this.hidden;
    }

    public void SetHidden(bool value) {
        this.hidden = value;
    }
    #endregion

    #region Prefix
    public string GetPrefix() {
        return this.prefix;
    }

    public void SetPrefix(string value) {
        this.prefix = value;
    }
    #endregion

    #region Suffix
    public string GetSuffix() {
        return this.suffix;
    }

    public void SetSuffix(string value) {
        this.suffix = value;
    }
    #endregion

    #region Entries list
    public List<Folder> GetEntries() {
        return this.entries;
    }
    #endregion

    #region Notes
    public List<CatalogItem2> GetNotes() {
        return this.notes;
    }
    #endregion

    #region ActiveTags
    public Tier[] GetActiveTags() {
        if (this.activeTags == null) {
            this.activeTags = this.tags.FindAll(delegate(Tier tag) {
                return !tag.GetEnabled();
            }).ToArray<Tier>();
        }
        return this.activeTags;
    }
    #endregion

    #region Tags
    public List<Tier> GetTags() {
        return this.tags;
    }
    #endregion

    #region ActiveLinks
    public ScheduleEntry[] GetActiveLinks() {
        if (this.activeLinks == null) {
            this.activeLinks = this.links.FindAll(delegate(ScheduleEntry link) {
                return !link.GetEnabled();
            }).ToArray<ScheduleEntry>();
        }
        return this.activeLinks;
    }
    #endregion

    #region Links
    public List<ScheduleEntry> GetLinks() {
        return this.links;
    }
    #endregion

    #region Schedules
    public List<Category2> GetSchedules() {
        return this.schedules;
    }
    #endregion

    #region ActiveSchedules
    public Category2[] GetActiveSchedules() {
        if (this.activeSchedules == null) {
            this.activeSchedules = this.schedules.FindAll(delegate(Category2 schedule) {
                return !schedule.GetEnabled();
            }).ToArray<Category2>();
        }
        return this.activeSchedules;
    }
    #endregion

    #region Categories
    public List<Account> GetCategories() {
        return this.categories;
    }
    #endregion

    #region ActiveCategories
    public Account[] GetActiveCategories() {
        if (this.activeCategories == null) {
            this.activeCategories = this.categories.FindAll(delegate(Account category) {
                return !category.GetEnabled();
            }).ToArray<Account>();
        }
        return this.activeCategories;
    }
    #endregion

    #region Templates
    public List<Category> GetTemplates() {
        return this.templates;
    }
    #endregion

    #region ActiveTemplates
    public Category[] GetActiveTemplates() {
        if (this.activeTemplates == null) {
            this.activeTemplates = this.templates.FindAll(delegate(Category template) {
                return !template.GetEnabled();
            }).ToArray<Category>();
        }
        return this.activeTemplates;
    }
    #endregion

    #region Rules
    public List<CatalogItem> GetRules() {
        return this.rules;
    }
    #endregion

    #region ActiveRules
    public CatalogItem[] GetActiveRules() {
        if (this.activeRules == null) {
            this.activeRules = this.rules.FindAll(delegate(CatalogItem rule) {
                return !rule.GetEnabled();
            }).ToArray<CatalogItem>();
        }
        return this.activeRules;
    }
    #endregion

    #region Methods
    #region Add/Sav/Del
    /// <summary>
    /// Adds the entry only if it is not already present, and on that first add also calls
    /// SetDeleted(true) and attaches this catalog through SetNavigator. In either case it clears
    /// the entry's enabled flag, which undoes an earlier MarkEntryDeleted.
    /// </summary>
    public void AddEntry(Folder entry) {
        if (!this.entries.Contains(entry)) {
            this.entries.Add(entry);
            entry.SetDeleted(true);
            entry.SetNavigator(this);
        }
        entry.SetEnabled(false);
        this.activeEntries = null;
        // Runs even when the entry was already in the list, so adding an existing entry also
        // reorders the whole list.
        this.ReorderEntries();
    }

    /// <summary>
    /// Soft delete: the entry stays in the list but drops out of GetActiveEntries until
    /// RebuildCaches removes it. Calling AddEntry with the same entry before that restores it.
    /// </summary>
    public void MarkEntryDeleted(Folder entry) {
        entry.SetEnabled(true);
        this.activeEntries = null;
    }

    public void AddNote(CatalogItem2 note) {
        // Notes, links and attachments have no ordering step, so the callback is empty and these
        // lists keep insertion order.
        this.AddItem<CatalogItem2>(this.notes, note, ref this.activeNotes, delegate {
        });
    }

    public void MarkNoteDeleted(CatalogItem2 note) {
        note.SetEnabled(true);
        this.activeNotes = null;
    }

    /// <summary>
    /// Tags are re-sorted with Tier.Compare only when the tag is new. Adding an existing tag again
    /// just clears its deleted mark.
    /// </summary>
    public void AddTag(Tier tag) {
        this.AddItem<Tier>(this.tags, tag, ref this.activeTags, delegate {
            this.tags.Sort(new Comparison<Tier>(Tier.Compare));
        });
    }

    public void MarkTagDeleted(Tier tag) {
        tag.SetEnabled(true);
        this.activeTags = null;
    }

    /// <summary>
    /// Re-sorts the whole tag list and clears the cache, so the next GetActiveTags call reflects
    /// the new order.
    /// </summary>
    public void SortTags() {
        this.tags.Sort(new Comparison<Tier>(Tier.Compare));
        this.activeTags = null;
    }

    public void SortSchedules() {
        this.schedules.Sort(new Comparison<Category2>(Category2.hvi));
        this.activeSchedules = null;
    }

    public void AddLink(ScheduleEntry link) {
        this.AddItem<ScheduleEntry>(this.links, link, ref this.activeLinks, delegate {
        });
    }

    public void MarkLinkDeleted(ScheduleEntry link) {
        link.SetEnabled(true);
        this.activeLinks = null;
    }

    public void AddAttachment(Attachment2 attachment) {
        this.AddItem<Attachment2>(this.attachments, attachment, ref this.activeAttachments, delegate {
        });
    }

    public void MarkAttachmentDeleted(Attachment2 attachment) {
        attachment.SetEnabled(true);
        this.activeAttachments = null;
    }

    /// <summary>
    /// Orders categories by comparing their har() values with CompareTo. SortRules and
    /// SortTemplates do the same for their own lists.
    /// </summary>
    public void SortCategories() {
        this.categories.Sort(delegate(Account first, Account second) {
            return first.har().CompareTo(second.har());
        });
        this.activeCategories = null;
    }

    public void SortRules() {
        this.rules.Sort(delegate(CatalogItem first, CatalogItem second) {
            return first.har().CompareTo(second.har());
        });
        this.activeRules = null;
    }

    public void SortTemplates() {
        this.templates.Sort(delegate(Category first, Category second) {
            return first.har().CompareTo(second.har());
        });
        this.activeTemplates = null;
    }

    /// <summary>
    /// The sort runs inside AddItem's callback, before the new item's flags are set. The sort
    /// already clears activeCategories, and AddItem clears it again afterwards.
    /// </summary>
    public void AddCategory(Account category) {
        this.AddItem<Account>(this.categories, category, ref this.activeCategories, delegate {
            this.SortCategories();
        });
    }

    public void AddRule(CatalogItem rule) {
        this.AddItem<CatalogItem>(this.rules, rule, ref this.activeRules, delegate {
            this.SortRules();
        });
    }

    public void MarkCategoryDeleted(Account category) {
        category.SetEnabled(true);
        this.activeCategories = null;
    }

    public void AddTemplate(Category template) {
        this.AddItem<Category>(this.templates, template, ref this.activeTemplates, delegate {
            this.SortTemplates();
        });
    }

    public void MarkTemplateDeleted(Category template) {
        template.SetEnabled(true);
        this.activeTemplates = null;
    }

    public void MarkRuleDeleted(CatalogItem rule) {
        rule.SetEnabled(true);
        this.activeRules = null;
    }

    public void AddSchedule(Category2 schedule) {
        this.AddItem<Category2>(this.schedules, schedule, ref this.activeSchedules, delegate {
            this.schedules.Sort(new Comparison<Category2>(Category2.hvi));
        });
    }

    public void MarkScheduleDeleted(Category2 schedule) {
        schedule.SetEnabled(true);
        this.activeSchedules = null;
    }

    /// <summary>
    /// Permanently removes every flagged item from all nine lists and clears every active cache.
    /// After this, a marked item is gone, and adding it back goes through the first-add path in
    /// AddItem or AddEntry again.
    /// </summary>
    public void RebuildCaches() {
        this.PurgeDeleted<Folder>(this.entries, ref this.activeEntries);
        this.PurgeDeleted<CatalogItem2>(this.notes, ref this.activeNotes);
        this.PurgeDeleted<Tier>(this.tags, ref this.activeTags);
        this.PurgeDeleted<ScheduleEntry>(this.links, ref this.activeLinks);
        this.PurgeDeleted<Attachment2>(this.attachments, ref this.activeAttachments);
        this.PurgeDeleted<Category2>(this.schedules, ref this.activeSchedules);
        this.PurgeDeleted<Account>(this.categories, ref this.activeCategories);
        this.PurgeDeleted<Category>(this.templates, ref this.activeTemplates);
        this.PurgeDeleted<CatalogItem>(this.rules, ref this.activeRules);
    }

    /// <summary>
    /// Moves loaded entries to the front in their current relative order, then places the remaining
    /// entries after them, sorted with Folder.CompareFolders. For example, [A unloaded, B loaded, C
    /// unloaded, D loaded] becomes B, D, then A and C in CompareFolders order.
    /// </summary>
    public void ReorderEntries() {
        int num;
        var list = new List<Folder>();
        this.entries.ForEach(delegate(Folder entry) {
            if (entry.IsLoaded()) {
                list.Add(entry);
            }
        });
        // The loaded entries were copied first, so removing them here loses nothing, and the sort
        // that follows sees only unloaded entries.
        this.entries.RemoveAll((r) => r.IsLoaded());
        this.entries.Sort(new Comparison<Folder>(Folder.CompareFolders));
        // Inserting at index num keeps the copied order: the first loaded entry lands at 0 and the
        // second at 1, both ahead of the sorted entries.
        for (num = 0; num < list.Count; num++) {
            this.entries.Insert(num, list[num]);
        }
        this.activeEntries = null;
    }

    /// <summary>
    /// Returns the first unloaded active entry for which this entry's FirstDate minus the candidate's
    /// LastDate is exactly one whole day. TimeSpan.Days truncates, so a gap of 1 day 23 hours
    /// still counts as 1. Returns null when no entry matches.
    /// </summary>
    public Folder FindPreviousDayEntry(Folder entry) {
        // Loaded candidates are skipped. Because the search runs over the active array, entries
        // marked deleted never match either.
        return this.GetActiveEntries().FirstOrDefault(delegate(Folder candidate) {
            if (!candidate.IsLoaded()) {
                return (entry.FirstDate() - candidate.LastDate()).Days == 1;
            }
            return false;
        });
    }

    /// <summary>
    /// Mirror of the previous-day search: the candidate's FirstDate minus this entry's LastDate must
    /// be exactly one whole day. The first match in active-entry order wins.
    /// </summary>
    public Folder FindNextDayEntry(Folder entry) {
        // Uses the same filters as FindPreviousDayEntry, with the subtraction reversed.
        return this.GetActiveEntries().FirstOrDefault(delegate(Folder candidate) {
            if (!candidate.IsLoaded()) {
                return (candidate.FirstDate() - entry.LastDate()).Days == 1;
            }
            return false;
        });
    }
    #endregion

    #region Helper Methods
    /// <summary>
    /// Shared add path: it inserts only when list.Contains finds no equal item, then runs afterAdd
    /// (a sort, or nothing) and calls SetDeleted(true). Contains uses the type's equality, so an
    /// item that compares equal to one already present is not inserted twice.
    /// </summary>
    private void AddItem<T>(List<T> list, T item, ref T[] activeItems, Action afterAdd) where T : SyncState {
        if (!list.Contains(item)) {
            list.Add(item);
            afterAdd();
            item.SetDeleted(true);
        }
        // Runs for both new and existing items. Clearing the flag makes the item active again, and
        // nulling the cache field passed by ref forces the matching active getter to rebuild.
        item.SetEnabled(false);
        activeItems = null;
    }

    /// <summary>
    /// RemoveAll drops every item whose GetEnabled() is true, which covers everything set by a
    /// Mark*Deleted method. The ref parameter lets this one helper clear whichever cache field the
    /// caller passes.
    /// </summary>
    public void PurgeDeleted<T>(List<T> list, ref T[] activeItems) where T : SyncState {
        list.RemoveAll((item) => item.GetEnabled());
        activeItems = null;
    }
    #endregion

    #region Invoke SomethingChanged
    /// <summary>
    /// Invokes every subscriber synchronously, with this catalog as sender. Does nothing when no
    /// handler is registered.
    /// </summary>
    protected void OnChanged(DocumentEventArgs args) {
        if (this.changeHandler != null) {
            this.changeHandler(this, args);
        }
    }
    #endregion
    #endregion
}

using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Linq;

/// <summary>
/// a report filter with its criteria, bookings and groups
/// </summary>
internal sealed class ReportFilter : Record
{
    /// <summary>
    /// all the bookings in this filter
    /// </summary>
    private List<Booking> items;

    /// <summary>
    /// the bookings which are not deleted
    /// </summary>
    private Booking[] filteredItems;

    /// <summary>
    /// the groups which are not deleted
    /// </summary>
    private ContentHolder[] filteredGroups;

    /// <summary>
    /// all the groups in this filter
    /// </summary>
    private List<ContentHolder> groups;

    /// <summary>
    /// the title
    /// </summary>
    private string title;

    /// <summary>
    /// the last name
    /// </summary>
    private string lastName;

    /// <summary>
    /// the owner name
    /// </summary>
    private string ownerName;

    /// <summary>
    /// is this filter enabled
    /// </summary>
    private bool isEnabled;

    /// <summary>
    /// the e-mail address
    /// </summary>
    private string email;

    /// <summary>
    /// the page size
    /// </summary>
    private int pageSize;

    /// <summary>
    /// the salary
    /// </summary>
    private decimal? salary;

    /// <summary>
    /// the hourly rate
    /// </summary>
    private decimal? hourlyRate;

    /// <summary>
    /// is the employee full-time
    /// </summary>
    private bool isFullTime;

    /// <summary>
    /// the kind of this filter
    /// </summary>
    private ColoredSlot kind;

    /// <summary>
    /// the key fob
    /// </summary>
    private string keyFob;

    /// <summary>
    /// the permission
    /// </summary>
    private string permission;

    /// <summary>
    /// the join date
    /// </summary>
    private DateTime? joinDate;

    /// <summary>
    /// the export settings
    /// </summary>
    private RuleStore exportSettings;

    /// <summary>
    /// the view state
    /// </summary>
    private ReservationBook viewState;

    /// <summary>
    /// the photo
    /// </summary>
    private byte[] photo;

    /// <summary>
    /// the note
    /// </summary>
    private string note;

    public ReportFilter(string title, string lastName, string ownerName, bool isEnabled, decimal? salary, decimal? hourlyRate, bool isFullTime, ColoredSlot kind, int pageSize, string keyFob, string permission, string email, byte[] photo)
    {
        this.SetTitle(title);
        this.SetLastName(lastName);
        this.SetIsEnabled(isEnabled);
        this.SetOwnerName(ownerName);
        this.SetSalary(salary);
        this.SetHourlyRate(hourlyRate);
        this.SetKind(kind);
        this.SetIsFullTime(isFullTime);
        this.SetPageSize(pageSize);
        this.SetPermission(permission);
        this.SetKeyFob(keyFob);
        this.SetPhoto(photo);
        this.SetEmail(email);
        this.items = new List<Booking>();
        this.groups = new List<ContentHolder>();
        // This must run after SetOwnerName, because the export settings are built from the owner
        // name as it is at this point. Changing the owner name later does not rebuild them.
        this.SetExportSettings(new RuleStore(this.GetOwnerName()));
        this.SetViewState(new ReservationBook());
        // Every construction gets a fresh id, so two filters built from the same values are still
        // distinct records.
        this.SetId(Guid.NewGuid());
    }

    /// <summary>
    /// get the title
    /// </summary>
    /// <returns>the string</returns>
    public string GetTitle()
    {
        return this.title;
    }

    /// <summary>
    /// set the title
    /// </summary>
    /// <param name="value">the new string</param>
    public void SetTitle(string value)
    {
        this.title = value;
    }

    /// <summary>
    /// get the last name
    /// </summary>
    /// <returns>the string</returns>
    public string GetLastName()
    {
        return this.lastName;
    }

    /// <summary>
    /// set the last name
    /// </summary>
    /// <param name="value">the new string</param>
    public void SetLastName(string value)
    {
        this.lastName = value;
    }

    /// <summary>
    /// get the owner name
    /// </summary>
    /// <returns>the string</returns>
    public string GetOwnerName()
    {
        return this.ownerName;
    }

    /// <summary>
    /// set the owner name
    /// </summary>
    /// <param name="value">the new string</param>
    public void SetOwnerName(string value)
    {
        this.ownerName = value;
    }

    /// <summary>
    /// get the flag which tells if this filter is enabled
    /// </summary>
    /// <returns>the flag</returns>
    public bool GetIsEnabled()
    {
        return this.isEnabled;
    }

    /// <summary>
    /// set the flag which tells if this filter is enabled
    /// </summary>
    /// <param name="value">the new flag</param>
    public void SetIsEnabled(bool value)
    {
        this.isEnabled = value;
    }

    /// <summary>
    /// get the e-mail address
    /// </summary>
    /// <returns>the string</returns>
    public string GetEmail()
    {
        return this.email;
    }

    /// <summary>
    /// set the e-mail address
    /// </summary>
    /// <param name="value">the new string</param>
    public void SetEmail(string value)
    {
        this.email = value;
    }

    /// <summary>
    /// get the page size
    /// </summary>
    /// <returns>the size</returns>
    public int GetPageSize()
    {
        return this.pageSize;
    }

    /// <summary>
    /// set the page size
    /// </summary>
    /// <param name="value">the new size</param>
    public void SetPageSize(int value)
    {
        this.pageSize = value;
    }

    /// <summary>
    /// get the salary
    /// </summary>
    /// <returns>the decimal</returns>
    public decimal? GetSalary()
    {
        return this.salary;
    }

    /// <summary>
    /// set the salary
    /// </summary>
    /// <param name="value">the new amount</param>
    public void SetSalary(decimal? value)
    {
        this.salary = value;
    }

    /// <summary>
    /// get the hourly rate
    /// </summary>
    /// <returns>the decimal</returns>
    public decimal? GetHourlyRate()
    {
        return this.hourlyRate;
    }

    /// <summary>
    /// set the hourly rate
    /// </summary>
    /// <param name="value">the new amount</param>
    public void SetHourlyRate(decimal? value)
    {
        this.hourlyRate = value;
    }

    /// <summary>
    /// get the flag which tells if the employee is full-time
    /// </summary>
    /// <returns>the flag</returns>
    public bool IsFullTime()
    {
        return this.isFullTime;
    }

    /// <summary>
    /// set the flag which tells if the employee is full-time
    /// </summary>
    /// <param name="value">the new flag</param>
    public void SetIsFullTime(bool value)
    {
        this.isFullTime = value;
    }

    /// <summary>
    /// get the kind of this filter
    /// </summary>
    /// <returns>the kind</returns>
    public ColoredSlot GetKind()
    {
        return this.kind;
    }

    /// <summary>
    /// set the kind of this filter
    /// </summary>
    /// <param name="value">the new kind</param>
    public void SetKind(ColoredSlot value)
    {
        this.kind = value;
    }

    /// <summary>
    /// get the key fob
    /// </summary>
    /// <returns>the string</returns>
    public string GetKeyFob()
    {
        return this.keyFob;
    }

    /// <summary>
    /// set the key fob
    /// </summary>
    /// <param name="value">the new string</param>
    public void SetKeyFob(string value)
    {
        this.keyFob = value;
    }

    /// <summary>
    /// get the permission
    /// </summary>
    /// <returns>the string</returns>
    public string GetPermission()
    {
        return this.permission;
    }

    /// <summary>
    /// set the permission
    /// </summary>
    /// <param name="value">the new string</param>
    public void SetPermission(string value)
    {
        this.permission = value;
    }

    /// <summary>
    /// get the join date
    /// </summary>
    /// <returns>the date</returns>
    public DateTime? GetJoinDate()
    {
        return this.joinDate;
    }

    /// <summary>
    /// set the join date
    /// </summary>
    /// <param name="value">the new date</param>
    public void SetJoinDate(DateTime? value)
    {
        this.joinDate = value;
    }

    /// <summary>
    /// get all the bookings
    /// </summary>
    /// <returns>the bookings</returns>
    public List<Booking> GetItems()
    {
        return this.items;
    }

    /// <summary>
    /// find all bookings which are not deleted
    /// </summary>
    /// <returns>the bookings</returns>
    public Booking[] GetFilteredItems()
    {
        // The array is cached until one of this class's methods clears it. Changes made straight
        // on the list from GetItems, or on a booking's deleted flag, are not seen until then.
        if (this.filteredItems == null)
        {
            this.filteredItems = this.items.FindAll(item => !item.GetIsDeleted()).ToArray();
        }

        return this.filteredItems;
    }

    /// <summary>
    /// get all the groups
    /// </summary>
    /// <returns>the groups</returns>
    public List<ContentHolder> GetGroups()
    {
        return this.groups;
    }

    /// <summary>
    /// find all groups which are not deleted
    /// </summary>
    /// <returns>the groups</returns>
    public ContentHolder[] GetFilteredGroups()
    {
        if (this.filteredGroups == null)
        {
            this.filteredGroups = this.groups.FindAll(group => !group.GetIsDeleted()).ToArray();
        }

        return this.filteredGroups;
    }

    /// <summary>
    /// get the export settings
    /// </summary>
    /// <returns>the settings</returns>
    public RuleStore GetExportSettings()
    {
        return this.exportSettings;
    }

    /// <summary>
    /// set the export settings
    /// </summary>
    /// <param name="value">the new settings</param>
    private void SetExportSettings(RuleStore value)
    {
        this.exportSettings = value;
    }

    /// <summary>
    /// get the view state
    /// </summary>
    /// <returns>the view state</returns>
    public ReservationBook GetViewState()
    {
        return this.viewState;
    }

    /// <summary>
    /// set the view state
    /// </summary>
    /// <param name="value">the new view state</param>
    private void SetViewState(ReservationBook value)
    {
        this.viewState = value;
    }

    /// <summary>
    /// get the photo
    /// </summary>
    /// <returns>the bytes</returns>
    public byte[] GetPhoto()
    {
        return this.photo;
    }

    /// <summary>
    /// set the photo
    /// </summary>
    /// <param name="value">the new bytes</param>
    public void SetPhoto(byte[] value)
    {
        this.photo = value;
    }

    /// <summary>
    /// get the note
    /// </summary>
    /// <returns>the string</returns>
    public string GetNote()
    {
        return this.note;
    }

    /// <summary>
    /// set the note
    /// </summary>
    /// <param name="value">the new string</param>
    public void SetNote(string value)
    {
        this.note = value;
    }

    /// <summary>
    /// add a booking to this filter
    /// </summary>
    /// <param name="item">the booking</param>
    public void AddItem(Booking item)
    {
        // Contains uses the booking's equality. A booking already in the list is not marked new
        // again, but it is still undeleted below.
        if (!this.items.Contains(item))
        {
            item.SetIsNew(true); //marked as a booking we need to save
            this.items.Add(item);
        }

        // This runs for new and existing bookings alike, so re-adding a removed booking brings it
        // back without adding a duplicate.
        item.SetIsDeleted(false);
        this.filteredItems = null;
    }

    /// <summary>
    /// mark a booking as deleted
    /// </summary>
    /// <param name="item">the booking</param>
    public void RemoveItem(Booking item)
    {
        // Removal is soft. The booking stays in the list so the deletion can be saved, and only
        // the filtered view drops it.
        item.SetIsDeleted(true);
        this.filteredItems = null;
    }

    /// <summary>
    /// add a group to this filter
    /// </summary>
    /// <param name="group">the group</param>
    public void AddGroup(ContentHolder group)
    {
        if (!this.groups.Contains(group))
        {
            group.SetIsNew(true); //marked as a group we need to save
            this.groups.Add(group);
        }

        group.SetIsDeleted(false);
        this.filteredGroups = null;
    }

    /// <summary>
    /// mark a group as deleted
    /// </summary>
    /// <param name="group">the group</param>
    public void RemoveGroup(ContentHolder group)
    {
        group.SetIsDeleted(true);
        this.filteredGroups = null;
    }

    /// <summary>
    /// sort all the bookings by their start
    /// </summary>
    public void SortItems()
    {
        // List.Sort is not stable, so bookings with equal starts may change their relative order.
        this.items.Sort((x, y) => x.GetStart().CompareTo(y.GetStart()));
        this.filteredItems = null;
    }

    /// <summary>
    /// mark all bookings of this entry as deleted
    /// </summary>
    /// <param name="entry">the entry</param>
    public void RefreshItemsFor(ListEntry entry)
    {
        // The loop runs over the array fetched before the loop. Clearing the cache inside it does
        // not disturb the iteration.
        foreach (Booking item in this.GetFilteredItems())
        {
            if (item.GetEntry() == entry)
            {
                item.SetIsDeleted(true);
                this.filteredItems = null;
            }
        }
    }

    /// <summary>
    /// find a booking that spans this time window
    /// </summary>
    /// <param name="range">the time window</param>
    /// <returns>true if it finds it</returns>
    public bool HasItemSpanning(TimeWindow range)
    {
        // Both bounds are inclusive, and the window must lie wholly inside one booking. For a
        // booking from 08:00 to 16:00, a window from 09:00 to 12:00 gives true, while one from
        // 15:00 to 17:00 gives false.
        return this.GetFilteredItems().Any(s => range.GetStart() >= s.GetStart() && range.GetEnd() <= s.GetEnd());
    }

    /// <summary>
    /// find a booking that overlaps this time window
    /// </summary>
    /// <param name="range">the time window</param>
    /// <returns>true if it finds it</returns>
    public bool HasItemAfter(TimeWindow range)
    {
        // The comparisons are strict, so bookings that only touch do not overlap. A booking from
        // 08:00 to 12:00 against a window from 12:00 to 14:00 gives false.
        return this.GetFilteredItems().Any(s => s.GetStart() < range.GetEnd() && s.GetEnd() > range.GetStart());
    }

    /// <summary>
    /// find the first booking that spans this time window
    /// </summary>
    /// <param name="range">the time window</param>
    /// <returns>the booking or null</returns>
    public Booking FirstItemSpanning(TimeWindow range)
    {
        // This returns the first match in list order, or null. The order follows the list as it
        // was when the cache was last built.
        return this.GetFilteredItems().FirstOrDefault(s => range.GetStart() >= s.GetStart() && range.GetEnd() <= s.GetEnd());
    }

    /// <summary>
    /// mark the group of this account as deleted
    /// </summary>
    /// <param name="account">the account</param>
    public void RemoveGroupByKey(Account account)
    {
        foreach (ContentHolder group in this.GetFilteredGroups())
        {
            // Only the first group holding this account is marked deleted, because of the break.
            if (group.GetContent() == account)
            {
                group.SetIsDeleted(true);
                this.filteredGroups = null;
                break;
            }
        }
    }

    /// <summary>
    /// find all the bookings running on the selected day
    /// </summary>
    /// <param name="selection">the selected day</param>
    /// <returns>the bookings</returns>
    public Booking[] GetItemsForSelection(DayRecord selection)
    {
        // With a template group, the bookings are not looked at at all.
        if (selection.GetGroup().IsTemplate())
        {
            return new Booking[0];
        }

        return this.GetFilteredItems().Where(c => {
            DateTime start = c.GetStart();
            // Only the dates of the booking are compared, and both ends are inclusive. A booking
            // from Monday 22:00 to Tuesday 06:00 is returned for both Monday and Tuesday.
            if (start.Date <= selection.GetDate())
            {
                return c.GetEnd().Date >= selection.GetDate();
            }

            return false;
        }).ToArray();
    }
    // The employee's fields under the callers' names: first and last name, position (0 to 5),
    // active flag, hourly rate, salary, full-time flag; the booking that covers a
    // window is a leave or holiday.
    public string GetFirstName() { return GetTitle(); }
    public int GetPositionNumber() { return GetPageSize(); }
    public bool IsActive() { return GetIsEnabled(); }
    public Booking[] GetBookings() { return GetFilteredItems(); }
    public int GetServiceId() { return GetId(); }
    public bool IsBlockedTimeInclusive(TimeWindow range) { return HasItemSpanning(range); }
    public Booking FindContext(TimeWindow range) { return FirstItemSpanning(range); }
    public Booking GetRequestState(TimeWindow range) { return FirstItemSpanning(range); }
}

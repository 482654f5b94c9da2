/*
 * Builds an XML export from a roster and a previously exported cache document, writing only
 * records that are new or changed since the time cached for their id, plus deletion nodes for
 * cached ids that no longer exist. WriteDocument first reads the cache into an ExportLookups of
 * per-kind maps through ReadLookups. It then writes the flat record lists, the filter bookings, a
 * summary and the roster groups under one root element. Every record goes through AppendRecord or
 * AppendGroupRecord into AppendRecordNode, which decides whether a node is kept, and AppendDetails
 * writes the type-specific attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

// ReSharper disable once CheckNamespace
internal static class SaveExporter
{
    /// <summary>
    /// xmlCache is only read, and the caller owns the returned document. ReadLookups must run
    /// before every writer below, since each of them reads its maps.
    /// </summary>
    public static XmlDocument WriteDocument(XmlNode xmlCache, Document2 roster, List<string> knownUpdateRosterGuids)
    {
        var doc = new XmlDocument();
        // An empty or unrelated cache gives empty maps. Every record is then written as new, and
        // the deletion passes find nothing to emit.
        var updateDictionaries = ReadLookups(xmlCache);

        // Root element. The employer name and device id are attached as its attributes before any
        // children are added.
        var ndCache = XmlNodeExtensions.AppendElement(doc, ResourceStrings.grv(2000290483));
        XmlNodeExtensions.AppendAttribute(ndCache, ResourceStrings.grv(2000331886), roster.GetEmployerName());
        XmlNodeExtensions.AppendAttribute(ndCache, ResourceStrings.grv(2000334288), roster.GetDeviceId().ToString());

        // Each call pairs one roster collection with the cached map of the same kind, plus a
        // container name and a per-record element name. Passing the wrong map would classify
        // records against foreign ids and emit deletion nodes for every unmatched cached key.
        ndCache.AppendRecords(ToTypedList<Record>(roster.GetActivePriorityItems()), updateDictionaries.GetItemTimes(), ResourceStrings.grv(2000290466), ResourceStrings.grv(2000303784));
        ndCache.AppendRecords(ToTypedList<Record>(roster.GetLabelStyles()), updateDictionaries.GetSheetTimes(), ResourceStrings.grv(2000290513), ResourceStrings.grv(2000337325));
        ndCache.AppendRecords(ToTypedList<Record>(roster.GetTimeBlocks()), updateDictionaries.GetVariableTimes(), ResourceStrings.grv(2000290497), ResourceStrings.grv(2000303980));
        ndCache.AppendRecords(ToTypedList<Record>(roster.GetSlots()), updateDictionaries.GetProfileTimes(), ResourceStrings.grv(2000290550), ResourceStrings.grv(2000303838));
        ndCache.AppendRecords(ToTypedList<Record>(roster.GetActiveListEntries()), updateDictionaries.GetLinkTimes(), ResourceStrings.grv(2000290542), ResourceStrings.grv(2000303752));
        ndCache.AppendRecords(ToTypedList<Record>(roster.GetReportFilters()), updateDictionaries.GetModuleTimes(), ResourceStrings.grv(2000303308), ResourceStrings.grv(2000290693));

        // These three sections follow the flat record lists and are written in this order under
        // the same root.
        WriteFilterBookings(ndCache, roster, updateDictionaries);
        WriteSummary(ndCache, roster);
        WriteRosterGroups(roster, updateDictionaries, ndCache, knownUpdateRosterGuids);

        return doc;
    }

    private static void WriteFilterBookings(XmlNode xmlNode, Document2 roster, ExportLookups updateTimes)
    {
        // One container holds the bookings of all filters. The filters themselves get no
        // cached-time check here.
        var n = XmlNodeExtensions.AppendElement(xmlNode, ResourceStrings.grv(2000290335));
        // GetReportFilters() items are exported twice: as records in WriteDocument and here as the filters
        // whose bookings are listed. The foreach cast throws if an item is not a ReportFilter.
        foreach (ReportFilter at in roster.GetReportFilters())
        foreach (Booking p in at.GetFilteredItems())
        {
            // AppendRecord returns null when the booking is unchanged since its cached rule time,
            // so only written nodes get the owning filter's id. No deletion pass runs here, so
            // cached rule times with no matching booking produce no node.
            var np = n.AppendRecord(p, updateTimes.GetRuleTimes(), ResourceStrings.grv(2000290354));
            if (np != null)
            {
                XmlNodeExtensions.AppendAttribute(np, ResourceStrings.grv(2000290336), at.GetRowGuid().ToString());
            }
        }
    }

    private static void WriteSummary(XmlNode xmlNode, Document2 roster)
    {
        // Written in full on every export with no cached-time comparison, so unchanged settings
        // still appear.
        var n = XmlNodeExtensions.AppendElement(xmlNode, ResourceStrings.grv(2000290389));
        var dNote = SummaryExtensions.ToSummaryDictionary(roster.GetSettings().GetPageSetup());
        // Each dictionary pair becomes one child element with key and value attributes, in the
        // dictionary's enumeration order.
        foreach (var pair in dNote)
        {
            var nv = XmlNodeExtensions.AppendElement(n, ResourceStrings.grv(2000290418));
            XmlNodeExtensions.AppendAttribute(
                XmlNodeExtensions.AppendAttribute(nv, ResourceStrings.grv(2000337485), pair.Key),
                ResourceStrings.grv(2000350712), pair.Value);
        }
    }

    private static void WriteRosterGroups(Document2 roster, ExportLookups updateDictionaries, XmlNode xmlNode, List<string> knownUpdateRosterGuids)
    {
        // Container for all groups. The per-group element name grv(2000302309) is shared by the
        // stub branch and the full branch.
        var nr = XmlNodeExtensions.AppendElement(xmlNode, ResourceStrings.grv(2000290405));
        XmlNode nv;
        foreach (RosterGroup v in roster.GetGroups())
        {
            // The comparison is ordinal on the GetRowGuid() string, so the list entries must match that
            // text exactly. Groups not in the list get only id, current time and the status also
            // used for deleted records, and none of their children.
            if (!knownUpdateRosterGuids.Contains(v.GetRowGuid().ToString()))
            {
                // The time written is the export moment from DateTime.UtcNow, not the group's own
                // modification time.
                nv = XmlNodeExtensions.AppendElement(nr, ResourceStrings.grv(2000302309));
                XmlNodeExtensions.AppendAttribute(
                    XmlNodeExtensions.AppendAttribute(
                        XmlNodeExtensions.AppendAttribute(nv, ResourceStrings.grv(2000334288), v.GetRowGuid().ToString()),
                        ResourceStrings.grv(2000334303), DateTimeExtensions.ToShortDate(DateTime.UtcNow)),
                    ResourceStrings.grv(2000350706), ResourceStrings.grv(2000290193));
            }
            else
            {
                // Called only for known groups, and before any of that group's records are
                // written.
                PayCalculator.PrepareRosterRules(v);
                // For a RosterGroup, AppendRecordNode keeps a node even when the group is
                // unchanged, so nv is never null here and the child sections below always have a
                // parent.
                nv = nr.AppendRecord(v, updateDictionaries.GetParamTimes(), ResourceStrings.grv(2000302309));
                // Shifts are checked against changedLinks. Only cached entries whose stored roster
                // key equals this group's id can suppress a record or cause a deletion node.
                nv.AppendGroupRecords(ToTypedList<Record>(v.GetShifts()), updateDictionaries.GetChangedLinks(), ResourceStrings.grv(2000290201), ResourceStrings.grv(2000337406), v);
                var entries = new List<Booking2>();
                // Active entries of every shift are gathered into one flat list, so the deletion
                // pass compares cached ids against all of them at once.
                EnumerableExtensions.ForEachItem<DayRecord>(v.GetShifts(), r => entries.AddRange(r.GetActiveEntries()));
                nv.AppendGroupRecords(ToTypedList<Record>(entries.ToArray()), updateDictionaries.GetClearedLinks(), ResourceStrings.grv(2000290180), ResourceStrings.grv(2000342748), v);
                // The group's own GetEntries() is a separate collection from the per-shift active
                // entries above, and it is checked against deletedLinks.
                nv.AppendGroupRecords(ToTypedList<Record>(v.GetEntries()), updateDictionaries.GetDeletedLinks(), ResourceStrings.grv(2000290225), ResourceStrings.grv(2000303323), v);
                // Session periods are written last, after the three record sections of the group.
                WriteSessionPeriods(v, nv);
            }
        }
    }

    /// <summary>
    /// Every session of every active entry is written, regardless of update times. Start and end
    /// come from GetSlot() of the session's owner root, not from the session itself.
    /// </summary>
    private static void WriteSessionPeriods(RosterGroup roster, XmlNode rosterNode)
    {
        // The container is added even when the group has no shifts, so an empty element can
        // appear.
        var nd = XmlNodeExtensions.AppendElement(rosterNode, ResourceStrings.grv(2000290219));
        foreach (DayRecord prd in roster.GetShifts())
        foreach (Booking2 pd in prd.GetActiveEntries())
        foreach (WorkspaceSession sh in pd.GetEntries())
        {
            var nshf = XmlNodeExtensions.AppendElement(nd, ResourceStrings.grv(2000290267));
            var updateTimes = sh.GetOwnerRoot().GetSlot(pd);
            // The attribute grv(2000290276) that holds the shift id here is the same name
            // AppendDetails uses for a Booking2's schedule id.
            XmlNodeExtensions.AppendAttribute(
                XmlNodeExtensions.AppendAttribute(
                    XmlNodeExtensions.AppendAttribute(
                        XmlNodeExtensions.AppendAttribute(
                            XmlNodeExtensions.AppendAttribute(nshf, ResourceStrings.grv(2000290250), sh.GetRowGuid().ToString()),
                            ResourceStrings.grv(2000290292), pd.GetRowGuid().ToString()),
                        ResourceStrings.grv(2000290276), prd.GetRowGuid().ToString()),
                    ResourceStrings.grv(2000337519), DateTimeExtensions.ToShortDate(updateTimes.GetStart())),
                ResourceStrings.grv(2000337311), DateTimeExtensions.ToShortDate(updateTimes.GetEnd()));
        }
    }

    private static ExportLookups ReadLookups(XmlNode xmlCache)
    {
        // Eight DateTime maps and three DeletionRecord maps are filled. The getters hand back the
        // live dictionaries, so the readers add straight into the returned object.
        var dict = new ExportLookups();

        ReadTimes(dict.GetItemTimes(), ResourceStrings.grv(2000290070), xmlCache);
        ReadTimes(dict.GetModuleTimes(), ResourceStrings.grv(2000290097), xmlCache);
        ReadTimes(dict.GetSheetTimes(), ResourceStrings.grv(2000290128), xmlCache);
        ReadTimes(dict.GetRuleTimes(), ResourceStrings.grv(2000290121), xmlCache);
        ReadTimes(dict.GetLinkTimes(), ResourceStrings.grv(2000290152), xmlCache);
        ReadTimes(dict.GetVariableTimes(), ResourceStrings.grv(2000289927), xmlCache);
        ReadTimes(dict.GetProfileTimes(), ResourceStrings.grv(2000289954), xmlCache);
        ReadTimes(dict.GetParamTimes(), ResourceStrings.grv(2000289995), xmlCache);

        // The deletion-record maps keep the roster each cached id sat under. AppendGroupRecord and
        // AppendGroupRecords use it so that one group's cache does not affect another group.
        ReadDeletionRecords(dict.GetDeletedLinks(), ResourceStrings.grv(2000290040), xmlCache);
        ReadDeletionRecords(dict.GetClearedLinks(), ResourceStrings.grv(2000289800), xmlCache);
        ReadDeletionRecords(dict.GetChangedLinks(), ResourceStrings.grv(2000289834), xmlCache);

        return dict;
    }

    private static void ReadTimes(Dictionary<string, DateTime> dDict, string xmlNodePath, XmlNode doc)
    {
        // SelectNodes runs the XPath against the cache node, and a path with no matches adds
        // nothing.
        foreach (XmlNode n in doc.SelectNodes(xmlNodePath))
        {
            var np = n;
            // Each matched node must carry both attributes. A missing one makes the indexer return
            // null, which throws here, and an unparsable time makes DateTime.Parse throw.
            var key = np.Attributes[ResourceStrings.grv(2000334288)].InnerText;
            // The parsed time is passed through AsUtc before AppendRecordNode compares it with
            // GetLastModified().
            var updateTime = DateTimeExtensions.AsUtc(DateTime.Parse(np.Attributes[ResourceStrings.grv(2000334303)].InnerText));

            // Add throws ArgumentException on a repeated id, so each id may appear only once per
            // path in the cache.
            dDict.Add(key, updateTime);
        }
    }

    private static void ReadDeletionRecords(Dictionary<string, ExportLookups.DeletionRecord> dDict, string xmlNodePath, XmlNode doc)
    {
        foreach (XmlNode n in doc.SelectNodes(xmlNodePath))
        {
            var nc = n;
            // The roster key is read from the id attribute two levels up, so each matched node
            // must sit inside a container within its roster element. A node nearer the root has a
            // null ancestor, and this line throws.
            var journeyUpdateRosterGuid = nc.ParentNode.ParentNode.Attributes[ResourceStrings.grv(2000334288)].Value;
            var key = nc.Attributes[ResourceStrings.grv(2000334288)].InnerText;
            var updateTime = DateTimeExtensions.AsUtc(DateTime.Parse(nc.Attributes[ResourceStrings.grv(2000334303)].InnerText));

            var record = new ExportLookups.DeletionRecord();
            record.SetTime(updateTime);
            record.SetKey(journeyUpdateRosterGuid);
            // The map is keyed by record id alone, so the same id cached under two rosters throws
            // on Add.
            dDict.Add(key, record);
        }
    }

    /// <summary>
    /// Both attributes go onto the same element. The method returns the original node rather than
    /// np, so callers can keep chaining on it.
    /// </summary>
    private static XmlNode AppendTextPair(this XmlNode xmlNode, TextPair pair)
    {
        var np = XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000337485), pair.GetPrimaryText());
        XmlNodeExtensions.AppendAttribute(np, ResourceStrings.grv(2000289856), pair.GetSecondaryText());
        return xmlNode;
    }

    private static void AppendDetails(this XmlNode xmlNode, Record businessObject)
    {
        // Every record gets its id and last-modified time first. The type tests that follow add
        // the remaining attributes.
        XmlNodeExtensions.AppendAttribute(
            XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000334288), businessObject.GetRowGuid().ToString()),
            ResourceStrings.grv(2000334303), DateTimeExtensions.ToShortDate(businessObject.GetLastModified()));

        // TextPair is tested first and each branch returns, so a record matching several tests
        // gets only the first matching branch's attributes. Reordering these checks changes the
        // output.
        if (businessObject is TextPair)
        {
            xmlNode.AppendTextPair(businessObject as TextPair);

            if (businessObject is PriorityItem)
            {
                XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000330482), (businessObject as PriorityItem).GetPriority().ToString());
                return;
            }

            if (businessObject is LabelStyle)
            {
                var style = businessObject as LabelStyle;
                XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000326204), style.GetText());
                XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000327206), style.GetColor().ToArgb().ToString());
                return;
            }

            if (businessObject is TimeBlock)
            {
                var cc = businessObject as TimeBlock;
                // A TimeBlock's start and end come from its GetShift(), not from the block itself.
                // The kind id is written only when GetKind() is non-null.
                XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000337519), DateTimeExtensions.ToShortDate(cc.GetShift().GetStart()));
                XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000337311), DateTimeExtensions.ToShortDate(cc.GetShift().GetEnd()));

                if (cc.GetKind() != null)
                {
                    XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000289871), cc.GetKind().GetRowGuid().ToString());
                }
                XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000327206), cc.GetBarColor().ToArgb().ToString());
                return;
            }

            if (businessObject is ColoredSlot)
            {
                var slot = businessObject as ColoredSlot;
                XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000337372), slot.GetWeight().ToString());
                XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000327206), slot.GetColor().ToArgb().ToString());
                return;
            }

            if (businessObject is ListEntry)
            {
                XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000327206), (businessObject as ListEntry).GetSwatchColor().ToArgb().ToString());
                // The flag is written as one of two resource strings. The same pair is used for
                // Booking2's lock, RosterGroup's template flag and ReportFilter's enabled flag.
                XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000329651), (businessObject as ListEntry).IsActive() ? ResourceStrings.grv(2000305050) : ResourceStrings.grv(2000337471));
            }
            // A TextPair that matches none of the listed kinds ends with just id, time and the two
            // texts.
            return;
        }

        if (businessObject is DayRecord)
        {
            XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000338509), DateTimeExtensions.ToShortDate((businessObject as DayRecord).GetDate()));
            return;
        }

        // Booking2 is tested before Booking, and its branch returns, so a Booking2 record never
        // reaches the Booking branch at the end.
        if (businessObject is Booking2)
        {
            var stf = businessObject as Booking2;
            // GetSchedule() and GetStyle() are dereferenced without a null check. GetOwner() below
            // is optional and is checked first.
            XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000290276), stf.GetSchedule().GetRowGuid().ToString());
            XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000289890), stf.GetStyle().GetRowGuid().ToString());
            XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000337519), DateTimeExtensions.ToShortDate(stf.GetPeriod().GetStart()));
            XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000337311), DateTimeExtensions.ToShortDate(stf.GetPeriod().GetEnd()));
            XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000337485), stf.GetTitle());

            if (stf.GetOwner() != null)
            {
                XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000289871), stf.GetOwner().GetRowGuid().ToString());
            }
            XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000327206), stf.GetColor().ToArgb().ToString());
            XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000353226), stf.IsLocked() ? ResourceStrings.grv(2000305050) : ResourceStrings.grv(2000337471));
            return;
        }

        if (businessObject is WorkspaceSession)
        {
            // The owner's id goes under the same attribute name that WriteFilterBookings uses for
            // the filter id.
            XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000290336), (businessObject as WorkspaceSession).GetOwner().GetRowGuid().ToString());
            return;
        }

        if (businessObject is RosterGroup)
        {
            var roster = businessObject as RosterGroup;
            // The creation date uses the same attribute name as a Booking's start below.
            XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000325574), DateTimeExtensions.ToShortDate(roster.GetCreatedDate()));
            XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000290922), DateTimeExtensions.ToShortDate(roster.GetFirstDate()));
            XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000289901), DateTimeExtensions.ToShortDate(roster.GetLastDate()));
            XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000337485), roster.GetName());
            XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000338552), roster.IsTemplate() ? ResourceStrings.grv(2000305050) : ResourceStrings.grv(2000337471));
            return;
        }

        if (businessObject is ReportFilter)
        {
            var pd = businessObject as ReportFilter;
            XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000348472), pd.GetTitle());
            XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000348456), pd.GetLastName());
            XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000337352), pd.GetOwnerName());
            XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000293791), pd.GetKind().GetRowGuid().ToString());
            XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000348488), pd.GetIsEnabled() ? ResourceStrings.grv(2000305050) : ResourceStrings.grv(2000337471));
            XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000293772), pd.GetPageSize().ToString());
            // A missing or non-positive amount is written as an empty string. A salary of 0 or -5
            // gives "", while 1200 gives its ToString() text.
            XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000348525), pd.GetSalary() == null || pd.GetSalary().Value <= 0 ? string.Empty : pd.GetSalary().ToString());
            XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000348318), pd.GetHourlyRate() == null || pd.GetHourlyRate().Value <= 0 ? string.Empty : pd.GetHourlyRate().ToString());
            return;
        }

        if (businessObject is Booking)
        {
            var v = businessObject as Booking;
            // Start and end use plain ToString() rather than ToShortDate, so their format follows
            // the value's own type and the current culture.
            XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000293821), v.GetEntry().GetRowGuid().ToString());
            XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000325574), v.GetStart().ToString());
            XmlNodeExtensions.AppendAttribute(xmlNode, ResourceStrings.grv(2000324135), v.GetEnd().ToString());
        }
    }

    private static XmlNode AppendRecords(this XmlNode xmlNode, List<Record> currentList, Dictionary<string, DateTime> updateTimes, string pathCache, string pathLocalNode)
    {
        var c = XmlNodeExtensions.AppendElement(xmlNode, pathCache);

        foreach (var current in currentList)
        {
            // The return value is ignored here. Unchanged records simply leave no node behind.
            c.AppendRecord(current, updateTimes, pathLocalNode);
        }

        // Now record any deletions.
        foreach (var rst in updateTimes)
        {
            // Each cached id triggers a linear search over currentList that compares
            // GetRowGuid().ToString() with the key. Only ids with no current record get a deletion
            // node.
            if (!currentList.Exists(b => b.GetRowGuid().ToString() == rst.Key))
            {
                var nDeleted = XmlNodeExtensions.AppendElement(c, pathLocalNode);
                XmlNodeExtensions.AppendAttribute(nDeleted, ResourceStrings.grv(2000334288), rst.Key);
                // Deletion nodes carry the export time, not the time cached for the id.
                XmlNodeExtensions.AppendAttribute(nDeleted, ResourceStrings.grv(2000334303), DateTimeExtensions.ToShortDate(DateTimeExtensions.AsUtc(DateTime.UtcNow)));
                XmlNodeExtensions.AppendAttribute(nDeleted, ResourceStrings.grv(2000350706), ResourceStrings.grv(2000290193));
            }
        }

        return xmlNode;
    }

    /// <summary>
    /// Works like AppendRecords, but both the current records and the cached deletions are filtered
    /// to forRoster.
    /// </summary>
    private static XmlNode AppendGroupRecords(this XmlNode xmlNode, List<Record> currentList, Dictionary<string, ExportLookups.DeletionRecord> updateTimes, string pathCache, string pathLocalNode, RosterGroup forRoster)
    {
        var c = XmlNodeExtensions.AppendElement(xmlNode, pathCache);

        foreach (var current in currentList)
        {
            c.AppendGroupRecord(current, updateTimes, pathLocalNode, forRoster);
        }

        // Cached entries stored under another group are skipped, so their ids never produce
        // deletion nodes in this group's section, even when absent from currentList.
        var tmpRosterGuidDeletion = forRoster.GetRowGuid().ToString();

        // Now record any deletions.
        foreach (var kvp in updateTimes.Where(kvp => tmpRosterGuidDeletion == kvp.Value.GetKey() && !currentList.Exists(b => b.GetRowGuid().ToString() == kvp.Key)))
        {
            var nFldDeleted = XmlNodeExtensions.AppendElement(c, pathLocalNode);
            XmlNodeExtensions.AppendAttribute(nFldDeleted, ResourceStrings.grv(2000334288), kvp.Key);
            XmlNodeExtensions.AppendAttribute(nFldDeleted, ResourceStrings.grv(2000334303), DateTimeExtensions.ToShortDate(DateTimeExtensions.AsUtc(DateTime.UtcNow)));
            XmlNodeExtensions.AppendAttribute(nFldDeleted, ResourceStrings.grv(2000350706), ResourceStrings.grv(2000290193));
        }

        return xmlNode;
    }

    private static XmlNode AppendRecord(this XmlNode xmlNode, Record current, Dictionary<string, DateTime> updateTimes, string localNodePath)
    {
        DateTime dbUTC;
        // An id missing from the map passes null on, and AppendRecordNode treats that as a new
        // record.
        var found = updateTimes.TryGetValue(current.GetRowGuid().ToString(), out dbUTC);

        return xmlNode.AppendRecordNode(current, found ? dbUTC : (DateTime?)null, localNodePath);
    }

    private static XmlNode AppendGroupRecord(this XmlNode xmlNode, Record current, Dictionary<string, ExportLookups.DeletionRecord> updateTimes, string localNodePath, RosterGroup forRoster)
    {
        ExportLookups.DeletionRecord j;
        // TryGetValue leaves j null when the id is not cached.
        updateTimes.TryGetValue(current.GetRowGuid().ToString(), out j);

        // A record cached under a different group is dropped and null is returned. Uncached
        // records, and records cached under this group, go on to the normal time comparison.
        if (j == null || j.GetKey() == forRoster.GetRowGuid().ToString())
        {
            return xmlNode.AppendRecordNode(current, j != null ? j.GetTime() : (DateTime?)null, localNodePath);
        }
        return null;
    }

    /// <summary>
    /// Outcome depends on the cached time. With no cached time the record is new and gets full
    /// details plus status grv(2000337665). A cached time strictly earlier than GetLastModified() means it
    /// changed and gets details plus grv(2000337589). Equal or later means unchanged: cached 10:00
    /// and GetLastModified() 10:00 drops the node, while GetLastModified() 10:01 writes it.
    /// </summary>
    private static XmlNode AppendRecordNode(this XmlNode xmlNode, Record businessObject, DateTime? dbUtc, string localPath)
    {
        // The element is appended before the decision is made, so the unchanged case has to remove
        // it again.
        var localNode = XmlNodeExtensions.AppendElement(xmlNode, localPath);

        if (dbUtc != null)
        {
            if (dbUtc < businessObject.GetLastModified())
            {
                localNode.AppendDetails(businessObject);
                XmlNodeExtensions.AppendAttribute(localNode, ResourceStrings.grv(2000350706), ResourceStrings.grv(2000337589));
            }
            else if (businessObject is RosterGroup)
            {
                XmlNodeExtensions.AppendAttribute(
                    XmlNodeExtensions.AppendAttribute(localNode, ResourceStrings.grv(2000334288), businessObject.GetRowGuid().ToString()),
                    ResourceStrings.grv(2000350706), ResourceStrings.grv(2000293841));
            }
            else
            {
                // Returning null tells callers of AppendRecord that nothing was written for this
                // record.
                xmlNode.RemoveChild(localNode);
                localNode = null;
            }
        }
        else
        {
            localNode.AppendDetails(businessObject);
            XmlNodeExtensions.AppendAttribute(localNode, ResourceStrings.grv(2000350706), ResourceStrings.grv(2000337665));
        }

        return localNode;
    }

    /// <summary>
    /// The foreach casts each element to T, and null elements pass through as null. The list keeps
    /// the array's count and order.
    /// </summary>
    private static List<T> ToTypedList<T>(this Record[] items) where T : Record
    {
        List<T> objs = new List<T>();
        foreach (T item in items)
        {
            objs.Add(item as T);
        }

        return objs;
    }

    /// <summary>
    /// Maps GetRowGuid() strings to the times read from the cache, one map per kind.
    /// </summary>
    private sealed class ExportLookups
    {
        /// <summary>
        /// All maps start empty and are filled once by ReadLookups. The getters return the live
        /// instances, and the setters replace a whole map.
        /// </summary>
        private Dictionary<string, DateTime> itemTimes = new Dictionary<string, DateTime>();
        private Dictionary<string, DateTime> profileTimes = new Dictionary<string, DateTime>();
        private Dictionary<string, DateTime> linkTimes = new Dictionary<string, DateTime>();
        private Dictionary<string, DateTime> variableTimes = new Dictionary<string, DateTime>();
        private Dictionary<string, DateTime> sheetTimes = new Dictionary<string, DateTime>();
        private Dictionary<string, DateTime> ruleTimes = new Dictionary<string, DateTime>();
        private Dictionary<string, DateTime> moduleTimes = new Dictionary<string, DateTime>();
        private Dictionary<string, DeletionRecord> deletedLinks = new Dictionary<string, DeletionRecord>();
        private Dictionary<string, DeletionRecord> changedLinks = new Dictionary<string, DeletionRecord>();
        private Dictionary<string, DeletionRecord> clearedLinks = new Dictionary<string, DeletionRecord>();
        private Dictionary<string, DateTime> paramTimes = new Dictionary<string, DateTime>();

        public Dictionary<string, DateTime> GetItemTimes()
        {
            return itemTimes;
        }

        public void SetItemTimes(Dictionary<string, DateTime> value)
        {
            itemTimes = value;
        }

        public Dictionary<string, DateTime> GetProfileTimes()
        {
            return profileTimes;
        }

        public void SetProfileTimes(Dictionary<string, DateTime> value)
        {
            profileTimes = value;
        }

        public Dictionary<string, DateTime> GetLinkTimes()
        {
            return linkTimes;
        }

        public void SetLinkTimes(Dictionary<string, DateTime> value)
        {
            linkTimes = value;
        }

        public Dictionary<string, DateTime> GetVariableTimes()
        {
            return variableTimes;
        }

        public void SetVariableTimes(Dictionary<string, DateTime> value)
        {
            variableTimes = value;
        }

        public Dictionary<string, DateTime> GetSheetTimes()
        {
            return sheetTimes;
        }

        public void SetSheetTimes(Dictionary<string, DateTime> value)
        {
            sheetTimes = value;
        }

        public Dictionary<string, DateTime> GetRuleTimes()
        {
            return ruleTimes;
        }

        public void SetRuleTimes(Dictionary<string, DateTime> value)
        {
            ruleTimes = value;
        }

        public Dictionary<string, DateTime> GetModuleTimes()
        {
            return moduleTimes;
        }

        public void SetModuleTimes(Dictionary<string, DateTime> value)
        {
            moduleTimes = value;
        }

        public Dictionary<string, DeletionRecord> GetDeletedLinks()
        {
            return deletedLinks;
        }

        public void SetDeletedLinks(Dictionary<string, DeletionRecord> value)
        {
            deletedLinks = value;
        }

        public Dictionary<string, DeletionRecord> GetChangedLinks()
        {
            return changedLinks;
        }

        public void SetChangedLinks(Dictionary<string, DeletionRecord> value)
        {
            changedLinks = value;
        }

        public Dictionary<string, DeletionRecord> GetClearedLinks()
        {
            return clearedLinks;
        }

        public void SetClearedLinks(Dictionary<string, DeletionRecord> value)
        {
            clearedLinks = value;
        }

        public Dictionary<string, DateTime> GetParamTimes()
        {
            return paramTimes;
        }

        public void SetParamTimes(Dictionary<string, DateTime> value)
        {
            paramTimes = value;
        }

        /// <summary>
        /// Pairs a cached time with the id of the roster group the entry sat under, which
        /// ReadDeletionRecords reads from the node's grandparent.
        /// </summary>
        public sealed class DeletionRecord
        {
            private DateTime time;
            private string key;

            public DateTime GetTime()
            {
                return time;
            }

            public void SetTime(DateTime value)
            {
                time = value;
            }

            public string GetKey()
            {
                return key;
            }

            public void SetKey(string value)
            {
                key = value;
            }
        }
    }
}

/*
 * Holds two catalog steps that run through Measure and GetSize. OwnerReleaseStep, built for one
 * CatalogItem2, collects at construction an EmployeeAssignTask for each loaded folder that assigns
 * the item, and every CacheRule tied to the item in the rosters' grids. On Measure it strips those
 * rules and marks the item deleted. EntrySaveOperation adds a new CatalogItem, or rewrites an
 * existing one's code and description, on Measure, and reverses that on GetSize.
 */
using System.Collections.Generic;
using System;
using System.Linq;

internal sealed class OwnerReleaseStep : ItemCollectionBase
{
    private CatalogItem2 item;
    private EntityCatalog catalog;
    /// <summary>
    /// Maps each grid to the rules to strip from it in Measure. It is filled only in the
    /// constructor, so rules added later are not removed.
    /// </summary>
    private Dictionary<GridModel, List<CacheRule>> removedRules;

    public OwnerReleaseStep(CatalogItem2 owner, EntityCatalog entityCatalog) : base(string.Format(Strings.atg(607517781), owner.ghq()))
    {
        item = owner;
        catalog = entityCatalog;

        List<Folder> schedules = new List<Folder>();

        removedRules = new Dictionary<GridModel, List<CacheRule>>();

        foreach (Folder folder in catalog.GetActiveEntries().Where(f => f.IsDataLoaded()))
        {
            // Only the first roster that assigns the item gets a task. Its folder goes into the
            // list that context.dim receives below.
            StaffRoster assigned = folder.Bookmarks().FirstOrDefault((StaffRoster r) => r.GetEmployee() == item);
            if (assigned != null)
            {
                AddItem(new EmployeeAssignTask(assigned, folder));
                schedules.Add(folder);
            }


            foreach (StaffRoster roster in folder.Bookmarks())
            {
                GridModel grid = roster.GetNotifier().fws(13);
                List<CacheRule> rules = grid.Cells().Where((CacheRule r) => r.avm() == item).ToList();

                if (rules.Count > 0)
                {
                    removedRules[grid] = rules;
                }
            }
        }
        if (entityCatalog.GetSelectedEntry() != null)
        {
            context.dhy(true);
        }

        context.dim(schedules);
        context.dhs(true);
        context.dhq(true);
        isEnabled = true;
    }

    protected override int Measure()
    {
        // The base work runs before the rules are removed and the item is marked deleted.
        base.Measure();
        foreach (KeyValuePair<GridModel, List<CacheRule>> entry in removedRules)
        {
            foreach (CacheRule rule in entry.Value)
            {
                entry.Key.Cells().Remove(rule);
            }
        }

        catalog.MarkNoteDeleted(item);

        // The profile service is called unless the catalog is hidden and also not dirty.
        if (!catalog.IsHidden() || catalog.IsDirty())
        {
            ServiceLocator.GetService().__n26280cea41d4f96461b6d32f<ProfileSource>().__n51ea6ac5bb40c86d36463bcd(item, catalog);
        }

        isExpanded = false;
        isActive = false;
        return 0;
    }

    /// <summary>
    /// Unlike EntrySaveOperation, this step has no reverse path: every call throws.
    /// </summary>
    protected override int GetSize()
    {
        throw new InvalidOperationException(Strings.atg(607517809));
    }
}

internal sealed class EntrySaveOperation : FormComponentBase
{
    private CatalogItem entry;
    private CatalogItem previousValues;
    private CatalogItem newValues;
    private readonly EntityCatalog catalog;
    private bool isNew;

    public EntrySaveOperation(string code, string description, CatalogItem existing, EntityCatalog entityCatalog)
    {
        if (existing == null)
        {
            displayName = string.Format(Strings.atg(607517691), code);
            isNew = true;
            entry = new CatalogItem(code, description);
        }
        else
        {
            displayName = string.Format(Strings.atg(607517677), existing.har());
            isNew = false; 
            entry = existing;
            // The old and new code and description are kept as separate CatalogItem objects, so
            // GetSize can restore the old pair after Measure overwrites the entry. For a new entry
            // only entry is set.
            previousValues = new CatalogItem(existing.har(), existing.hat());
            newValues = new CatalogItem(code, description);
        }

        catalog = entityCatalog;
        isEnabled = false;
        context.dhw(true);
    }

    protected override int Measure()
    {
        if (isNew)
        {
            catalog.AddRule(entry);
        }
        else
        {
            // Editing code "A" with description "x" to "B" and "y" writes B and y here; GetSize
            // later writes A and x back.
            entry.has(newValues.har());
            entry.hau(newValues.hat());
        }
        catalog.SortRules();
        entry.SetSynced(true); 
        isExpanded = true;

        return 0;
    }

    protected override int GetSize()
    {
        if (isNew)
        {
            // A new entry is undone by marking it deleted, and no resort follows in this branch.
            catalog.MarkRuleDeleted(entry);
        }
        else
        {
            entry.has(previousValues.har());
            entry.hau(previousValues.hat());
            catalog.SortRules();
        }

        entry.SetSynced(true);
        isExpanded = false;
        return 0;
    }
}

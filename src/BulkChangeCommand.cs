/*
 * Applies a copy of one layout model to a chosen set of items and can put back what each item held
 * before. Measure builds the target list from the scope. Apply then looks up each target's current
 * model under the model's priority, saves it on the first run only, and stores a clone. GetSize
 * writes every saved model back from _previous, so it has nothing to restore until Measure has
 * run.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Applies a layout setting to one item or to all items matching the chosen scope
/// </summary>
internal sealed class BulkChangeCommand : FormComponentBase
{
    private GridModel _model;
    private ApplyScope _scope;
    private Folder _folder;
    private Context _target;
    private bool _applied;
    private Dictionary<Context, GridModel> _previous;

    /// <summary>
    /// A null target throws at once, since every scope reads it. The save-required flag is raised
    /// here, before anything is applied.
    /// </summary>
    public BulkChangeCommand(Context target, GridModel model, ApplyScope scope, Folder folder)
    {
        if (target == null)
        {
            throw new ArgumentNullException(Strings.ParamTarget);
        }
        _target = target;
        _folder = folder;
        _model = model;
        _scope = scope;
        _previous = new Dictionary<Context, GridModel>();
        displayName = string.Format(Strings.UndoableBulkChange, target.GetType().Name);
        context.SetSaveRequired(true);
    }

    protected override int Measure()
    {
        List<Context> targets = new List<Context>();
        TrackedItem reference = _target as TrackedItem;
        StaffRoster slot = _target as StaffRoster;
        bool isTracked = reference != null;

        // Instance touches only the target. Position and Status match folder bookmarks by
        // availability or eligibility. Type matches collected items by theme. All takes every
        // collected item for a tracked target and every bookmark otherwise. An unknown scope
        // leaves the list empty.
        switch (_scope)
        {
            case ApplyScope.Instance:
                targets.Add(_target);
                break;
            case ApplyScope.Position:
                targets.AddRange(_folder.Bookmarks()
                    .Where(u => u.GetAvailability() == slot.GetAvailability())
                    .Cast<Context>().ToList());
                break;
            case ApplyScope.Status:
                targets.AddRange(_folder.Bookmarks()
                    .Where(u => u.IsEligible() == slot.IsEligible())
                    .Cast<Context>().ToList());
                break;
            case ApplyScope.Type:
                targets.AddRange(ConflictChecker.CollectItems(_folder)
                    .Where(u => u.Theme() == reference.Theme())
                    .Cast<Context>().ToList());
                break;
            case ApplyScope.All:
                if (isTracked)
                    targets.AddRange(ConflictChecker.CollectItems(_folder).Cast<Context>().ToList());
                else
                    targets.AddRange(_folder.Bookmarks().Cast<Context>().ToList());
                break;
            default:
                break;
        }

        targets.ForEach(item => Apply(item));
        // Set after the first pass so that a repeated Measure does not overwrite the saved models,
        // and GetSize still restores the values from before the first run.
        _applied = true;
        isExpanded = true;
        return 0;
    }

    protected override int GetSize()
    {
        foreach (KeyValuePair<Context, GridModel> pair in _previous)
        {
            pair.Key.Registry().Store(pair.Value);
        }
        isExpanded = false;
        return 0;
    }

    private void Apply(Context item)
    {
        GridModel current = item.Registry().Lookup(_model.Priority());
        if (!_applied)
        {
            _previous[item] = current;
        }
        GridModel copy = _model.Clone();
        // Keeps the item's own row position: if the current model has row index 3, the stored copy
        // gets the new settings but keeps row index 3.
        copy.SetRowIndex(current.RowIndex());
        item.Registry().Store(copy);
    }
}

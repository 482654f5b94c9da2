/// <summary>
/// Builds a staff roster for a catalog item and adds it to a folder as a bookmark in Measure, or
/// marks that bookmark deleted in GetSize. When includeParent is set and the folder has a parent, a
/// nested task repeats the step on the parent folder; it is built with includeParent false, so the
/// chain goes only one level up. The roster is linked to the folder's navigator and folder, and its
/// contract is activated, only on the first Measure, guarded by _linked. Both directions set the
/// folder's flag and return 0.
/// </summary>
sealed class ItemTask : FormComponentBase
{
    readonly StaffRoster _roster;
    bool _linked;
    readonly Folder _folder;
    readonly bool _includeParent;
    readonly ItemTask _parentTask;

    public ItemTask(CatalogItem2 item, Folder folder, bool includeParent)
    {
        _roster = new StaffRoster(item);
        _folder = folder;
        _includeParent = includeParent;
        displayName = string.Format(Strings.Get(607518040), item.GetName());

        if (_folder.Parent() != null && _includeParent)
            _parentTask = new ItemTask(item, _folder.Parent(), false);

        context.SetUndoable(true);
        context.SetRedoable(true);
    }

    protected override int Measure()
    {
        if (!_linked)
        {
            Linker.LinkToNavigator(_roster, _folder.Navigator());
            Linker.LinkToFolder(_roster, _folder);
            _roster.GetContract().SetActive(true);
            _linked = true;
        }

        _folder.AddBookmark(_roster);
        if (_parentTask != null)
            _parentTask.Execute();

        _folder.SetFlagged(true);
        isExpanded = true;
        return 0;
    }

    protected override int GetSize()
    {
        _folder.MarkBookmarkDeleted(_roster);
        if (_parentTask != null)
            _parentTask.Calculate();

        _folder.SetFlagged(true);
        isExpanded = false;
        return 0;
    }
}

/*
 * Wraps adding or editing one ListEntry as an undoable step: the constructor captures the values,
 * OnBegin applies them to dbTran's list or to the existing entry, and OnEnd reverts them. A null
 * owner selects add mode; otherwise the entry's current values are copied into a snapshot so OnEnd
 * can restore them.
 */
using System.Drawing;

internal sealed class EditEntryCommand : ProcessorBase
{
    private ListEntry owner;
    private ListEntry ownerOriginal;
    private ListEntry ownerNow;
    private Document2 dbTran;
    private bool isAdd;

    public EditEntryCommand(string gName, string desc, bool isOk, Color color, ListEntry owner, Document2 tran)
    {
        if(owner == null)
        {
            this.name = this.FormatText(ResourceStrings.GetText(2000336369), new string[] { gName });
            this.isAdd = true;
            this.owner = new ListEntry(gName, desc, isOk, color);
        }
        else
        {
            this.name = this.FormatText(ResourceStrings.GetText(2000336355), new string[] { owner.GetPrimaryText() });
            this.isAdd = false;
            this.owner = owner;
            // Snapshot taken before any change: for an entry "A" edited to "B", ownerOriginal
            // keeps "A" and ownerNow holds "B", while owner itself stays untouched until OnBegin.
            ownerOriginal = new ListEntry(owner.GetPrimaryText(), owner.GetSecondaryText(), owner.IsActive(), owner.GetSwatchColor());

            ownerNow = new ListEntry(gName, desc, isOk, color);
        }

        this.dbTran = tran;
        this.enabled = false;
        // The context is marked modified as soon as the command is built, before OnBegin runs.
        this.context.SetModified(true);
    }

    /// <summary>
    /// 数据改变
    /// </summary>
    protected override int OnBegin()
    {
        if (isAdd)
        {
            dbTran.AddListEntry(this.owner);
        }
        else
        {
            // Fields are copied onto the same owner instance instead of replacing it, so
            // references to that entry elsewhere see the new values.
            owner.SetPrimaryText(ownerNow.GetPrimaryText());
            owner.SetSecondaryText(ownerNow.GetSecondaryText());
            owner.SetActive(ownerNow.IsActive());
            owner.SetSwatchColor(ownerNow.GetSwatchColor());
        }

        // The list is re-sorted in both add and edit mode, while OnEnd does not re-sort.
        dbTran.SortListEntries();
        owner.SetEnabled(true);
        this.isActive = true;
        return 0;
    }

    /// <summary>
    /// 数据取消
    /// </summary>
    protected override int OnEnd()
    {
        if (isAdd)
        {
            dbTran.RemoveListEntry(this.owner);
        }
        else
        {
            owner.SetPrimaryText(ownerOriginal.GetPrimaryText());
            owner.SetSecondaryText(ownerOriginal.GetSecondaryText());
            owner.SetActive(ownerOriginal.IsActive());
            owner.SetSwatchColor(ownerOriginal.GetSwatchColor());
        }

        owner.SetEnabled(true);
        this.isActive = false;
        return 0;
    }
}

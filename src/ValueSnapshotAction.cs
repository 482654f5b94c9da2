/*
 * Records a replacement of the catalog context's value list as a step that can be applied and
 * reverted: the constructor copies the current values, Measure writes the new array into the list
 * in place and GetSize writes the copy back.
 */
using System.Windows.Forms;

internal sealed class ValueSnapshotAction : FormComponentBase
{
    private string[] oldvalues;
    private string[] newvalues;
    private EntityCatalog roster;

    public ValueSnapshotAction(string[] values, EntityCatalog catalog)
    {
        roster = catalog;
        newvalues = values;
        oldvalues = catalog.GetContext().GetValues().ToArray();
        displayName = Strings.Get(607514804);
        context.SetValuesChanged(true);
    }

    protected override int Measure()
    {
        // The loop runs to the live list's count, so both arrays need at least that many entries.
        for (int x = 0; x < roster.GetContext().GetValues().Count; x++)
        {
            roster.GetContext().GetValues()[x] = newvalues[x];
        }
        isExpanded = true;
        return 0;
    }

    protected override int GetSize()
    {
        for (int x = 0; x < roster.GetContext().GetValues().Count; x++)
        {
            roster.GetContext().GetValues()[x] = oldvalues[x];
        }
        isExpanded = false;
        return 0;
    }
}

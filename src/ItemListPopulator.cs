/*
 * Builds a list collection from a folder by wrapping each bookmarked StaffRoster in a
 * CatalogListItem, then turns on two flags of the inherited context.
 */
using System.Data.SqlServerCe;
using System.Windows.Forms;

internal sealed class ItemListPopulator : ItemCollectionBase
{
    public ItemListPopulator(Folder folder)
        : base(Strings.atg(607518105))
    {
        foreach (StaffRoster r in folder.Bookmarks())
        {
            AddItem(new CatalogListItem(r));
        }

        context.dhu(true);
        context.dhq(true);
    }
}

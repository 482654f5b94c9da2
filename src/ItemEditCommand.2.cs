/// <summary>
/// Adds a category to a catalog, or changes an existing one, and reverses that change. With no
/// existing category the constructor builds a new one, Measure adds it to the catalog and GetSize
/// marks it deleted. With an existing one, the constructor copies its four current values into
/// previousValues and the requested ones into newValues; Measure writes newValues onto the category
/// and GetSize writes previousValues back. Measure re-sorts the templates in both cases, GetSize
/// only after an edit, and each step marks the category synced.
/// </summary>
internal sealed class ItemEditCommand : FormComponentBase
{
	private Category category;

	private Category previousValues;

	private Category newValues;

	private EntityCatalog catalog;

	private bool isNew;

	public ItemEditCommand(string name, string description, string code, System.Drawing.Color color, Category existing, EntityCatalog catalog)
	{
		if (existing == null)
		{
			this.displayName = string.Format(Strings.atg("SOLMERENRibbon.UserInterface.Cmd.CommandExpedition.Title_new"), name);
			this.isNew = true;
			this.category = new Category(name, description, code, color);
		}
		else
		{
			this.displayName = string.Format(Strings.atg("SOLMERENRibbon.UserInterface.Cmd.CommandExpedition.Title_converter"), existing.har());
			this.isNew = false;
			this.category = existing;
			this.previousValues = new Category(existing.har(), existing.hat(), existing.djb(), existing.diz());
			this.newValues = new Category(name, description, code, color);
		}
		this.catalog = catalog;
		this.isEnabled = false;
	}

	protected override int Measure()
	{
		if (this.isNew)
		{
			this.catalog.AddTemplate(this.category);
		}
		else
		{
			this.category.has(this.newValues.har());
			this.category.hau(this.newValues.hat());
			this.category.djc(this.newValues.djb());
			this.category.dja(this.newValues.diz());
		}
		this.catalog.SortTemplates();
		this.category.SetSynced(true);
		this.isExpanded = true;
		return 0;
	}

	protected override int GetSize()
	{
		if (this.isNew)
		{
			this.catalog.MarkTemplateDeleted(this.category);
		}
		else
		{
			this.category.has(this.previousValues.har());
			this.category.hau(this.previousValues.hat());
			this.category.djc(this.previousValues.djb());
			this.category.dja(this.previousValues.diz());
			this.catalog.SortTemplates();
		}
		this.category.SetSynced(true);
		this.isExpanded = false;
		return 0;
	}
}

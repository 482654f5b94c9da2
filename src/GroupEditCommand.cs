/*
 * Applies or reverts a container edit on a document. OnBegin either adds a new container or copies
 * the new title and entries into the existing one, and OnEnd either removes it again or restores
 * the saved copy. Both paths refresh the document and mark the container modified.
 */
using System.Collections.Generic;

/// <summary>
/// Adds a new item container or changes an existing one as an undoable step.
/// </summary>
internal sealed class GroupEditCommand : ProcessorBase
{
	private ItemContainer container;
	private ItemContainer originalContainer;
	private ItemContainer newContainer;
	private Document2 document;
	private bool isNew;

	public GroupEditCommand(string title, List<ReportFilter> entries, ItemContainer existing, Document2 targetDocument)
	{
		if (existing == null)
		{
			name = FormatText(ResourceStrings.GetString(2000336481), new string[] { title });
			isNew = true;
			container = new ItemContainer(title);
			container.GetEntries().AddRange(entries);
		}
		else
		{
			name = FormatText(ResourceStrings.GetString(2000336275), new string[] { existing.GetTitle() });
			isNew = false;
			container = existing;
			// A copy of the existing title and entries is taken before any change, so OnEnd can
			// restore them after OnBegin has cleared the list.
			originalContainer = new ItemContainer(existing.GetTitle());
			originalContainer.GetEntries().AddRange(existing.GetEntries());
			newContainer = new ItemContainer(title);
			newContainer.GetEntries().AddRange(entries);
		}
		document = targetDocument;
		enabled = false;
	}

	protected override int OnBegin()
	{
		if (isNew)
		{
			document.AddContainer(container);
		}
		else
		{
			container.SetTitle(newContainer.GetTitle());
			// Clearing the list before AddRange replaces the entries instead of appending to them.
			container.GetEntries().Clear();
			container.GetEntries().AddRange(newContainer.GetEntries());
		}
		document.RefreshContainers();
		container.SetModified(true);
		isActive = true;
		return 0;
	}

	protected override int OnEnd()
	{
		if (isNew)
		{
			document.RemoveContainer(container);
		}
		else
		{
			container.SetTitle(originalContainer.GetTitle());
			container.GetEntries().Clear();
			container.GetEntries().AddRange(originalContainer.GetEntries());
		}
		document.RefreshContainers();
		container.SetModified(true);
		isActive = false;
		return 0;
	}
}

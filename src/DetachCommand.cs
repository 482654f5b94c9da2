/*
 * Detaches an account from a catalog. The constructor collects the active notes that hold an
 * absence tied to the account. Measure unlinks those notes, passes the account and catalog to the
 * AuditRecord service, then marks the account's category deleted.
 */
using System;

internal sealed class DetachCommand : FormComponentBase
{
	private Account rep;
	private EntityCatalog prepDWI;
	private System.Collections.Generic.List<CatalogItem2> excludedSchedParts;

	public DetachCommand(Account report, EntityCatalog prepDWI)
	{
		this.rep = report;
		this.displayName = string.Format(Strings.atg(607518480), report.har());
		this.prepDWI = prepDWI;
		this.isEnabled = false;
		this.excludedSchedParts = new System.Collections.Generic.List<CatalogItem2>();
		foreach (CatalogItem2 dwID in this.prepDWI.GetActiveNotes())
		{
			foreach (Absence repSet in dwID.gil())
			{
				if (repSet.anb() == report)
				{
					this.excludedSchedParts.Add(dwID);
					// Stopping at the first matching absence lists a note only once, even when
					// several of its absences belong to this account.
					break;
				}
			}
		}
		this.context.dhw(true);
	}

	protected override int Measure()
	{
		foreach (var reportSchedPart in excludedSchedParts)
		{
			reportSchedPart.gjb(this.rep);
		}
		// The audit call is skipped only when the catalog is hidden and not dirty.
		if (!this.prepDWI.IsHidden() || this.prepDWI.IsDirty())
		{
			ServiceLocator.GetService().__n26280cea41d4f96461b6d32f<AuditRecord>().__n44ef84d1a6d71ff1233c6e76(this.rep, this.prepDWI);
		}
		this.prepDWI.MarkCategoryDeleted(this.rep);
		this.isExpanded = false;
		this.isActive = false;
		return 0;
	}

	protected override int GetSize()
	{
		throw new System.InvalidOperationException(Strings.atg(607518514));
	}
}

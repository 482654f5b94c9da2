/// <summary>
/// Adds a new account or changes an existing one as an undoable step.
/// </summary>
internal sealed class ItemEditCommand : ProcessorBase
{
	/// <summary>
	/// account is the object held by the document. originalValues and newValues are detached
	/// objects used only for their two texts when an existing account is edited, and both stay null
	/// for a new account.
	/// </summary>
	private Account account;
	private Account originalValues;
	private Account newValues;
	private Document2 document;
	private bool isNew;

	public ItemEditCommand(string primaryText, string secondaryText, Account existing, Document2 targetDocument)
	{
		if (existing == null)
		{
			name = FormatText(ResourceStrings.GetString(2000336165), new string[] { primaryText });
			isNew = true;
			account = new Account(primaryText, secondaryText);
		}
		else
		{
			name = FormatText(ResourceStrings.GetString(2000336215), new string[] { existing.GetPrimaryText() });
			isNew = false;
			account = existing;
			originalValues = new Account(existing.GetPrimaryText(), existing.GetSecondaryText());
			newValues = new Account(primaryText, secondaryText);
		}
		document = targetDocument;
		enabled = false;
		context.SetAccountsChanged(true);
	}

	protected override int OnBegin()
	{
		if (isNew)
		{
			// A new account is added in OnBegin and removed in OnEnd, so Begin and End must
			// alternate.
			document.AddAccount(account);
		}
		else
		{
			account.SetPrimaryText(newValues.GetPrimaryText());
			account.SetSecondaryText(newValues.GetSecondaryText());
		}
		document.RefreshAccounts();
		account.SetModified(true);
		isActive = true;
		return 0;
	}

	protected override int OnEnd()
	{
		if (isNew)
		{
			document.RemoveAccount(account);
		}
		else
		{
			account.SetPrimaryText(originalValues.GetPrimaryText());
			account.SetSecondaryText(originalValues.GetSecondaryText());
			// On this path RefreshAccounts runs only when an existing account is restored;
			// removing a new account does not refresh here.
			document.RefreshAccounts();
		}
		account.SetModified(true);
		isActive = false;
		return 0;
	}
}

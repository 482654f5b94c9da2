/// <summary>The mail services the account page offers, in the order of its list.</summary>
internal enum MailProvider
{
    Gmail,
    Live,
    Yahoo,
    Custom
}

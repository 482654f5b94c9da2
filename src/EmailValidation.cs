/*
 * Email helpers: a regex check with a pattern loaded from resources, and a classification of an
 * address into a MailProvider value.
 */
using System.Text.RegularExpressions;

internal static class EmailValidation {

	//----

	public static  bool IsValidEmail( string a ) {
	
		//Static Data
		Regex e = new Regex( ResourceStrings.GetString( 2000305563 ) );

		//----

		return e.IsMatch( a );
	}

	/// <summary>
	/// Lowercases first and tests substrings in order. The first match wins, and anything unmatched
	/// is Custom.
	/// </summary>
	public static MailProvider GetMailProvider( string a ) {
	
		//----

		a = a.ToLower();

		if ( a.Contains( ResourceStrings.GetString( 2000305583 ) ) ) {
			return MailProvider.Gmail;
		}
		if ( a.Contains( ResourceStrings.GetString( 2000305625 ) ) || a.Contains( ResourceStrings.GetString( 2000305605) ) || a.Contains( ResourceStrings.GetString( 2000305653 ) ) ) {
			return MailProvider.Live;
		}
		if ( a.Contains( ResourceStrings.GetString( 2000305637 ) ) ) {
			return MailProvider.Yahoo;
		}
		return MailProvider.Custom;
	}
}

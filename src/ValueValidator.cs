/// <summary>
/// A null or empty value passes. Any other value must pass IsValidEmail, or Validate throws
/// DetailedException. Validate returns the validator itself for chaining.
/// </summary>
internal sealed class ValueValidator : StringValidator
{
	public ValueValidator(string value, string key) : base(value, key)
	{
	}

	public ValueValidator Validate()
	{
		if (!string.IsNullOrEmpty(Value) && !EmailValidation.IsValidEmail(Value))
		{
			throw new DetailedException(LocalizedText.LookupText(ResourceStrings.grv(2000337075), false, null));
		}
		return this;
	}
}

/*
 * Fluent checks on a string Value, each returning the same validator so that calls can be chained.
 * A failed check throws ValidationException with a resource message that names the field.
 * ParseInteger ends the string chain and hands the parsed number to an IntRangeValidator.
 */
using System.Linq;

class StringValidator : ValidatorBase<string>
{
    public StringValidator RequireNonEmpty()
    {
        if (this.Value.IsEmpty())
        {
            throw new ValidationException(MessageFormatter.FormatResourceMessage("Error_AB101", false, new string[] { this.Name }));
        }

        return this;
    }
    
    public StringValidator RequireMaxLength(int b)
    {
        // A null Value makes Length throw NullReferenceException here, not ValidationException.
        if (this.Value.Length > b)
        {
            throw new ValidationException(MessageFormatter.FormatResourceMessage("Error_AB101", false, new string[] { this.Name, b.ToString() }));
        }

        return this;
    }

    public StringValidator RequireOneOf(string[] b)
    {
        if (!b.ToList().Contains(this.Value))
        {
            throw new ValidationException(MessageFormatter.FormatResourceMessage("Error_AB103", false, new string[] { this.Name, string.Join(", ", b) }));
        }

        return this;
    }

    public StringValidator RejectSubstring()
    {
        if (this.Value.Contains("@"))
        {
            throw new ValidationException(MessageFormatter.FormatResourceMessage("Error_AB103", false, new string[] { this.Name }));
        }

        return this;
    }
    
    public IntRangeValidator ParseInteger()
    {
        int temp;
        // For example, "12" passes, while "1.5" or a value outside the Int32 range fails.
        if (!int.TryParse(this.Value, out temp))
        {
            throw new ValidationException(MessageFormatter.FormatResourceMessage("Error_AB101", false, new string[] { this.Name }));
        }

        return new IntRangeValidator(temp, this.Name);
    }
}

/*
 * Runs chained checks on a labelled string value. Each check throws a DetailedException whose
 * localized message includes the name when the check fails, and otherwise returns the same
 * instance so that calls chain, as in ForbidEmpty().MaxLength(50). ParseInt ends the string chain
 * and passes the parsed number, with the same name, to an IntegerRangeRule. DefaultIfEmpty changes
 * the value in place and never throws.
 */
using System;
using System.Linq;

class StringValidator : LabeledValue<string>
{
    public StringValidator(string value, string key) : base(value, key)
    {
    }

    public StringValidator ForbidEmpty()
    {
        if (StringExtensions.IsBlank(value))
        {
            throw new DetailedException
            (
                LocalizedText.LookupText
                (
                    ResourceStrings.grv(2000337071),
                    false,
                    new string[1]
                    {
                        name
                    }
                )
            );
        }
        return this;
    }

    public StringValidator MaxLength(int lengthlimit)
    {
        // Length is read directly, so a null value raises NullReferenceException here instead of a
        // DetailedException.
        if (value.Length > lengthlimit)
        {
            throw new DetailedException
            (
                LocalizedText.LookupText
                (
                    ResourceStrings.grv(2000337113),
                    false,
                    new string[2]
                    {
                        name,
                        lengthlimit.ToString()
                    }
                )
            );
        }
        return this;
    }

    public StringValidator RequireOneOf(string[] choices)
    {
        // Contains uses ordinary case-sensitive string equality, so "Yes" does not match a choice
        // of "yes"; the message lists every choice joined by a resource separator.
        if (!choices.ToList().Contains(value))
        {
            throw new DetailedException
            (
                LocalizedText.LookupText
                (
                    ResourceStrings.grv(2000337099),
                    false,
                    new string[2]
                    {
                        name,
                        string.Join(ResourceStrings.grv(2000337141), choices)
                    }
                )
            );
        }
        return this;
    }

    public StringValidator ForbidSubstring()
    {
        if (value.Contains(ResourceStrings.grv(2000337149)))
        {
            throw new DetailedException
            (
                LocalizedText.LookupText
                (
                    ResourceStrings.grv(2000337125),
                    false,
                    new string[1]
                    {
                        name
                    }
                )
            );
        }
        return this;
    }

    public IntegerRangeRule ParseInt()
    {
        int parsed;
        // TryParse accepts surrounding whitespace and a sign, so " -42" gives -42, while "4.2" or
        // "3000000000" (beyond Int32) fail and throw below.
        if (int.TryParse(value, out parsed))
        {
            return new IntegerRangeRule(parsed, name);
        }
        throw new DetailedException
        (
            LocalizedText.LookupText
            (
                ResourceStrings.grv(2000336919),
                false,
                new string[1]
                {
                    name
                }
            )
        );
    }

    public StringValidator DefaultIfEmpty(string replacement)
    {
        // Only null or "" is replaced; a whitespace-only value such as " " is kept.
        if (string.IsNullOrEmpty(value))
        {
            value = replacement;
        }
        return this;
    }
}

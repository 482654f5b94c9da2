/*
 * Collects warnings, errors and exceptions from an operation. Its dirty flag starts true and
 * becomes false when a warning or error is added. The auto-save reads IsDirty true as success. The
 * (string, bool) constructor uses its bool to file the text as a warning or as an error.
 */
using System;
using System.Collections.Generic;

internal sealed partial class ValidationReport
{
    private List<MetaHolder> warnings;
    private List<LabelArguments> errors;
    private bool dirty;
    private object context;
    private List<Exception> exceptions;

    /// <summary>
    /// An empty report: no warnings, no errors, and dirty set, which callers read as success.
    /// </summary>
    public ValidationReport()
    {
        SetWarnings(new List<MetaHolder>());
        SetErrors(new List<LabelArguments>());
        SetExceptions(new List<Exception>());
        SetDirty(true);
    }

    /// <summary>
    /// This constructor chains through (str, check), so dirty is already false before the exception
    /// is stored. Adding an exception through GetExceptions alone never changes dirty.
    /// </summary>
    public ValidationReport(string str, bool check, Exception exception) : this(str, check)
    {
        GetExceptions().Add(exception);
    }

    public ValidationReport(MetaHolder warning) : this()
    {
        AddWarning(warning);
    }

    public ValidationReport(MetaHolder warning, Exception exception) : this(warning)
    {
        // This goes through the warning constructor, so dirty is false here too.
        GetExceptions().Add(exception);
    }

    public ValidationReport(string str, bool check) : this()
    {
        // dirty is cleared by hand because the items below are added to the lists directly,
        // without going through AddWarning or AddError.
        SetDirty(false);
        if (check)
        {
            // When check is true, the text becomes a warning's title. When it is false, the text
            // becomes an error's label.
            var patterns = GetWarnings();
            var item = new MetaHolder();
            item.SetTitle(str);
            patterns.Add(item);
            return;
        }
        var defines = GetErrors();
        var define = new LabelArguments();
        define.SetLabel(str);
        defines.Add(define);
    }

    public List<MetaHolder> GetWarnings()
    {
        return warnings;
    }

    public void SetWarnings(List<MetaHolder> a)
    {
        // Replacing the list leaves dirty unchanged, so it can disagree with the new contents.
        // SetExceptions works the same way.
        warnings = a;
    }

    public List<LabelArguments> GetErrors()
    {
        return errors;
    }

    private void SetErrors(List<LabelArguments> a)
    {
        errors = a;
    }

    public bool IsDirty()
    {
        return dirty;
    }

    public void SetDirty(bool a)
    {
        dirty = a;
    }

    public object GetContext()
    {
        return context;
    }

    public void SetContext(object a)
    {
        context = a;
    }

    public List<Exception> GetExceptions()
    {
        return exceptions;
    }

    public void SetExceptions(List<Exception> a)
    {
        exceptions = a;
    }

    public void AddWarning(MetaHolder a)
    {
        SetDirty(false);
        GetWarnings().Add(a);
    }

    public void AddWarningMessage(string splitPattern, string[] headers)
    {
        SetDirty(false);
        var patterns = GetWarnings();
        patterns.Add(new MetaHolder(splitPattern, headers));
    }

    public void AddError(LabelArguments a)
    {
        SetDirty(false);
        var defines = GetErrors();
        defines.Add(a);
    }

    public void AddErrorMessage(string a)
    {
        // AddErrorMessage and AddErrorWithArgs both go through AddError, so they also clear dirty.
        AddError(new LabelArguments(a));
    }

    public void AddErrorWithArgs(string a, string[] e)
    {
        AddError(new LabelArguments(a, e));
    }

    public bool HasWarnings()
    {
        // HasWarnings and HasErrors count entries only. Stored exceptions are not counted.
        return GetWarnings().Count > 0;
    }

    public bool HasErrors()
    {
        return GetErrors().Count > 0;
    }
}

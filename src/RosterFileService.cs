/*
 * Puts import and file-validation services behind IRosterValidator and turns file errors into
 * reports. Each public operation calls ImportService or IRosterFileValidator and catches
 * FileNotFoundException and FileLoadException, which become logged reports. LoadRoster also
 * catches any other exception. After an open, or after a load or save whose report has IsDirty()
 * set, session state is reset for the affected groups or document. RosterEditCommand adds or edits
 * a LabelStyle as an undoable step, and SelectionState holds selected strings and an index.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Security.Policy;

#region RosterFileService

internal sealed class RosterFileService : IRosterValidator
{
    private ImportService Importer { get; set; }

    private IRosterFileValidator Store { get; set; }

    public RosterFileService(ImportService importer, IRosterFileValidator store)
    {
        Importer = importer;
        Store = store;
    }

    /// <summary>
    /// Save and ImportRosterSchedule both forward to SaveRosterAs with the same arguments.
    /// </summary>
    ValidationReport IRosterValidator.Save(Document2 document, string path, bool copyOnly) { return SaveRosterAs(document, path, copyOnly); }

    ValidationReport IRosterValidator.ImportRosterSchedule(Document2 document, string path, bool copyOnly) { return SaveRosterAs(document, path, copyOnly); }

    ValidationReport IRosterValidator.Load(Document2 document, string path) { return LoadRoster(document, path); }

    ValidationReport IRosterValidator.CheckProtection(string path) { return ValidateFile(path); }

    bool IRosterValidator.VerifyKey(string path, string password) { return CheckFileAccess(path, password); }

    public ValidationReport OpenRoster(RosterGroup group)
    {
        try
        {
            ValidationReport report = Importer.OpenDatabase(group);
            // Page state and selection are cleared only when OpenDatabase returns, and a caught
            // exception leaves them untouched.
            SessionStateExtensions.ClearPageState(group);
            SessionStateExtensions.ResetSelectionRecursive(group);
            return report;
        }
        catch (FileNotFoundException ex)
        {
            return CreateMissingFileReport(ex);
        }
        catch (FileLoadException ex)
        {
            return CreateLoadFailureReport(ex);
        }
    }

    public ValidationReport ValidateFile(string path)
    {
        try
        {
            return Store.ValidateFile(path);
        }
        catch (FileNotFoundException ex)
        {
            return CreateMissingFileReport(ex);
        }
        catch (FileLoadException ex)
        {
            return CreateLoadFailureReport(ex);
        }
    }

    public bool CheckFileAccess(string path, string password)
    {
        // Only paths ending in that suffix are checked against the password, and any other path is
        // reported as accessible.
        if (path.EndsWith(ResourceStrings.grv(2000337164)))
            return Store.TryOpen(path, password);
        return true;
    }

    public ValidationReport LoadRoster(Document2 document, string path)
    {
        try
        {
            ValidationReport report = Importer.LoadDocument(document, path);
            // Session state is reset only when the report's IsDirty() is true, and page state only
            // for the groups that GetGroups() returns.
            if (report.IsDirty())
            {
                SessionStateExtensions.ResetSelection(document);
                foreach (RosterGroup group in document.GetGroups())
                    SessionStateExtensions.ClearPageState(group);
            }
            return report;
        }
        catch (FileNotFoundException ex)
        {
            return CreateMissingFileReport(ex);
        }
        catch (FileLoadException ex)
        {
            return CreateLoadFailureReport(ex);
        }
        catch (Exception ex)
        {
            // Any other exception is logged and returned as a report with the flag set to true and
            // the exception attached.
            ErrorLog.LogException(ex);
            return new ValidationReport(ResourceStrings.grv(2000337208), true, ex);
        }
    }

    public ValidationReport SaveRosterAs(Document2 document, string path, bool copyOnly)
    {
        try
        {
            string extra = string.Empty;
            SaveMode mode;
            // A new path gives SaveNew, unless IsUntitled() is set without NeedsRebuild(), which gives SaveAs. The
            // same path gives SaveAs when IsUntitled() is set, and SaveExisting otherwise.
            if (document.GetFilePath() != path && (!document.IsUntitled() || document.NeedsRebuild()))
            {
                mode = SaveMode.SaveNew;
            }
            else if (document.IsUntitled())
            {
                mode = SaveMode.SaveAs;
            }
            else
            {
                mode = SaveMode.SaveExisting;
                if (document.GetFilePath() != path)
                    throw new ArgumentException(string.Format(ResourceStrings.grv(2000337194), document.GetFilePath(), path));
            }
            ValidationReport report = Importer.SaveDocumentFile(document, path, mode, extra, copyOnly);
            // Saving a copy leaves session state in place, and only a real save whose report has
            // IsDirty() set releases it.
            if (report.IsDirty() && !copyOnly)
                SessionStateExtensions.ReleaseSessionState(document);
            return report;
        }
        catch (FileNotFoundException ex)
        {
            return CreateMissingFileReport(ex);
        }
        catch (FileLoadException ex)
        {
            return CreateLoadFailureReport(ex);
        }
    }

    /// <summary>
    /// Logs the exception and chooses a message by the missing file's name. A name that contains
    /// either of two fragments gets a message with one argument, and any other name gets the
    /// generic message.
    /// </summary>
    private static ValidationReport CreateMissingFileReport(FileNotFoundException ex)
    {
        ErrorLog.LogException(ex);
        MetaHolder message = new MetaHolder(ResourceStrings.grv(2000337208));
        if (ex.FileName.Contains(ResourceStrings.grv(2000337269)) || ex.FileName.Contains(ResourceStrings.grv(2000337249)))
            message = new MetaHolder(ResourceStrings.grv(2000337047), new string[] { ResourceStrings.grv(2000336770) });
        return new ValidationReport(message, ex);
    }

    private static ValidationReport CreateLoadFailureReport(FileLoadException ex)
    {
        ErrorLog.LogException(ex);
        MetaHolder message;
        // A PolicyException as the inner cause selects a specific message with one argument. Any
        // other cause gets the generic message that missing files also use.
        if (ex.InnerException is PolicyException)
            message = new MetaHolder(ResourceStrings.grv(2000337025), new string[] { ResourceStrings.grv(2000336770) });
        else
            message = new MetaHolder(ResourceStrings.grv(2000337208));
        return new ValidationReport(message, ex);
    }
}

#endregion // RosterFileService

#region RosterEditCommand

/// <summary>
/// An undoable label-style change: OnBegin adds a new style or copies the new values onto an
/// existing one, and OnEnd removes the style or restores the values captured at construction.
/// </summary>
internal sealed class RosterEditCommand : ProcessorBase
{
    private LabelStyle target;
    /// <summary>
    /// original and updated hold copies for an edit and stay null for a new style.
    /// </summary>
    private LabelStyle original;
    private LabelStyle updated;
    private Document2 document;
    private bool isNew;

    public RosterEditCommand(string primaryText, string secondaryText, string text, Color color, LabelStyle existing, Document2 document)
    {
        if (existing == null)
        {
            name = FormatText(ResourceStrings.grv(2000336365), new string[] { primaryText });
            isNew = true;
            target = new LabelStyle(primaryText, secondaryText, text, color);
        }
        else
        {
            name = FormatText(ResourceStrings.grv(2000336159), new string[] { existing.GetPrimaryText() });
            isNew = false;
            target = existing;
            // The snapshot is taken here, so OnEnd restores the values as they were when the
            // command was built, not when OnBegin ran.
            original = new LabelStyle(existing.GetPrimaryText(), existing.GetSecondaryText(), existing.GetText(), existing.GetColor());
            updated = new LabelStyle(primaryText, secondaryText, text, color);
        }
        this.document = document;
        // enabled starts as false for both new and existing styles.
        enabled = false;
    }

    protected override int OnBegin()
    {
        if (isNew)
        {
            document.AddDevice(target);
        }
        else
        {
            target.SetPrimaryText(updated.GetPrimaryText());
            target.SetSecondaryText(updated.GetSecondaryText());
            target.SetText(updated.GetText());
            target.SetColor(updated.GetColor());
        }
        // SortLabelStyles() runs only when the edit is applied, not when it is reverted.
        document.SortLabelStyles();
        // OnBegin and OnEnd both mark the style as modified, so an undone edit is still flagged.
        target.SetModified(true);
        isActive = true;
        return 0;
    }

    protected override int OnEnd()
    {
        if (isNew)
        {
            // For a new style, undo removes the same instance that OnBegin added.
            document.RemoveLabel(target);
        }
        else
        {
            target.SetPrimaryText(original.GetPrimaryText());
            target.SetSecondaryText(original.GetSecondaryText());
            target.SetText(original.GetText());
            target.SetColor(original.GetColor());
        }
        target.SetModified(true);
        isActive = false;
        return 0;
    }
}

#endregion // RosterEditCommand

#region SelectionState

/// <summary>
/// Holds a list of selected strings and an index. The getter returns the stored list itself, so a
/// caller that changes that list changes this state.
/// </summary>
internal sealed class SelectionState
{
    private List<string> selectedItems;
    private int selectedIndex;

    public List<string> GetSelectedItems()
    {
        return selectedItems;
    }

    public void SetSelectedItems(List<string> items)
    {
        selectedItems = items;
    }

    public int GetSelectedIndex()
    {
        return selectedIndex;
    }

    public void SetSelectedIndex(int index)
    {
        selectedIndex = index;
    }
}

#endregion // SelectionState

/*
 * Saves and opens Document2 files through a validator and a document store that the static
 * constructor resolves once from ServiceLocator and keeps in static fields. SaveDocumentAs asks
 * for a path and passes it to SaveDocument, and ConfirmSave picks one of the two depending on
 * whether the document is untitled. OpenDocument runs three steps in order: the protection check
 * with an optional access-key prompt, the repair check, and then the load. Any step that fails
 * ends the open with null. Each path sets the wait cursor and status text and restores them when
 * it is done.
 */
using System;
using System.IO;
using System.Windows.Forms;

internal static class DocumentFiles
{
    /// <summary>
    /// Used only by GetErrorsFromOpenResult to decide whether a file needs repair before loading.
    /// </summary>
    static DocumentStore Store;
    /// <summary>
    /// Performs the save, the load, the protection check and the key verification for every method
    /// below.
    /// </summary>
    static IRosterValidator Validator;

    /// <summary>
    /// Runs on first use of the class, so both fields are set before any public method calls
    /// GetValidator or GetStore.
    /// </summary>
    static DocumentFiles()
    {
        SetStore(ServiceLocator.GetService().Resolve<DocumentStore>());
        SetValidator(ServiceLocator.GetService().Resolve<IRosterValidator>());
    }

    static DocumentStore GetStore()
    {
        return Store;
    }

    static void SetStore(DocumentStore store)
    {
        Store = store;
    }

    static IRosterValidator GetValidator()
    {
        return Validator;
    }

    static void SetValidator(IRosterValidator validator)
    {
        Validator = validator;
    }

    /// <summary>
    /// Returns true only when the user confirms the dialog and SaveDocument succeeds. Cancelling, a
    /// path that is too long, or a failed save all return false and leave the untitled flag
    /// unchanged.
    /// </summary>
    public static bool SaveDocumentAs(Document2 document)
    {
        using (SaveFileDialog fileDialog = new SaveFileDialog())
        {
            fileDialog.Filter = LocalizedText.LookupTextOther(ResourceStrings.GetString(2000311804), new string[] { ResourceStrings.GetString(2000336770) }) + String.Format(ResourceStrings.GetString(2000395205), ResourceStrings.GetString(2000311602));
            fileDialog.Title = LocalizedText.LookupTextOther(ResourceStrings.GetString(2000311640), new string[] { ResourceStrings.GetString(2000336770) });
            // Proposes the document's current name after EnsureExtension has processed it.
            fileDialog.FileName = FileNameHelper.EnsureExtension(document.GetFileName());
            fileDialog.DefaultExt = ResourceStrings.GetString(2000337164);

            if (fileDialog.ShowDialog() != DialogResult.OK)
            {
                return false;
            }

            InputFilters.Initialize();

            string selectedFile = String.Empty;
            // Reading FileName can throw PathTooLongException. It is logged, and an error is shown
            // with an empty string and 260 as format arguments.
            try
            {
                selectedFile = fileDialog.FileName;
            }
            catch (PathTooLongException ex)
            {
                ErrorLog.LogException(ex);
                string message = ResourceStrings.GetString(2000334584);
                MessageDialogs.ShowErrorFormatted(message, new string[] { String.Empty, 260.ToString() });
                return false;
            }

            if (!SaveDocument(document, selectedFile))
            {
                return false;
            }

            // The untitled flag is cleared only after a successful save, so a later ConfirmSave
            // saves straight to the stored path.
            document.SetUntitled(false);
            SettingsManager.AddRecentDocument(fileDialog.FileName);

            return true;
        }
    }

    /// <summary>
    /// The report's IsDirty() is the success flag, and it is returned as is. On false, the message
    /// uses the first warning if there is one, otherwise the first error; if the report has
    /// neither, nothing is shown.
    /// </summary>
    public static bool SaveDocument(Document2 document, string fileName)
    {
        Cursor.Current = Cursors.WaitCursor;
        MainForm.GetInstance().GetStatusLabel().Text = LocalizedText.GetTextUnflagged(ResourceStrings.GetString(2000390927), new string[0]);
        InputFilters.Initialize();
        ValidationReport result = GetValidator().Save(document, fileName, false);

        if (!result.IsDirty())
        {
            string message = LocalizedText.LookupText(ResourceStrings.GetString(2000390969), false, new string[0]);
            if (result.HasWarnings())
            {
                message += LocalizedText.GetTextForCode(result.GetWarnings()[0]);
                MessageDialogs.ShowError(message);
                ErrorReporter.ReportErrors(result);
            }
            else if (result.HasErrors())
            {
                message += LocalizedText.GetTextFor(result.GetErrors()[0]);
                MessageDialogs.ShowWarning(message);
            }
        }
        else
        {
            document.SetFilePath(fileName);
            document.SetFileName(Path.GetFileName(fileName));
            // The pending new access key becomes the current one and the pending value is cleared,
            // so a key change only takes effect with a successful save.
            document.SetAccessKey(document.GetNewAccessKey());
            document.SetNewAccessKey(null);
            document.SetVersion(ResourceStrings.GetString(2000334785));
            // Records the path in user settings and persists it immediately.
            SOLMERENRoster.Properties.Settings.Default.LastFileSavedByUser = fileName;
            SOLMERENRoster.Properties.Settings.Default.Save();
        }

        // Runs after both outcomes to end progress, reset the cursor and refresh the title.
        MainForm.GetInstance().EndProgress();
        Cursor.Current = Cursors.Default;
        MainForm.GetInstance().UpdateTitle();
        return result.IsDirty();
    }

    /// <summary>
    /// Returns the loaded document, or null if the protection check, key prompt, repair or load
    /// fails. The order matters because the access key from the first step is needed by the repair
    /// check and the load.
    /// </summary>
    public static Document2 OpenDocument(string fileName)
    {
        Document2 document = new Document2();
        // Headers are written into the new document's settings before anything is read from the
        // file.
        SheetExporter.WriteHeaders(document.GetSettings());

        string accessKey;
        if (!GetTasksBeforeOpenResult(fileName, out accessKey))
        {
            return null;
        }

        if (!GetErrorsFromOpenResult(fileName, accessKey))
        {
            return null;
        }

        // The finally block resets the cursor and progress even when the load failure returns null
        // inside the try.
        try
        {
            document.SetAccessKey(accessKey);
            Cursor.Current = Cursors.WaitCursor;
            MainForm.GetInstance().GetStatusLabel().Text = LocalizedText.GetTextUnflagged(ResourceStrings.GetString(2000390955), new string[0]);
            ValidationReport result = GetValidator().Load(document, fileName);
            if (!result.IsDirty())
            {
                SplashForm.SetKeepBehind();
                string message = LocalizedText.LookupText(ResourceStrings.GetString(2000390997), false, new string[0]);
                if (result.HasWarnings())
                {
                    message += LocalizedText.GetTextForCode(result.GetWarnings()[0]);
                }
                MessageDialogs.ShowWarning(message);
                ErrorReporter.ReportErrors(result);
                return null;
            }

            // The path and name are set only after a successful load.
            document.SetFilePath(fileName);
            document.SetFileName(Path.GetFileName(fileName));
        }
        finally
        {
            Cursor.Current = Cursors.Default;
            MainForm.GetInstance().EndProgress();
        }

        return document;
    }

    /// <summary>
    /// Returns Yes when there are no changes or the save succeeded. It returns Cancel when the user
    /// chose Yes but the save failed or the Save As dialog was cancelled, and otherwise returns the
    /// user's No or Cancel. For example, an unchanged document gives Yes without a prompt.
    /// </summary>
    public static DialogResult ConfirmSave(Document2 document)
    {
        if (document.HasChanges())
        {
            DialogResult answer = MessageDialogs.ShowWithButtons(ResourceStrings.GetString(2000317454), MessageBoxButtons.YesNoCancel, new string[] { document.GetFileName() });
            if (answer == DialogResult.Yes)
            {
                bool saved;
                // An untitled document has no stored path, so it goes through the Save As dialog.
                if (document.IsUntitled())
                {
                    saved = SaveDocumentAs(document);
                }
                else
                {
                    saved = SaveDocument(document, document.GetFilePath());
                }

                if (!saved)
                {
                    return DialogResult.Cancel;
                }
                return DialogResult.Yes;
            }
            return answer;
        }
        return DialogResult.Yes;
    }

    /// <summary>
    /// Returns false when the protection check fails or the key prompt is not confirmed. The report
    /// context is cast to bool; when it is false, no key is needed, so the method returns true and
    /// accessKey stays null.
    /// </summary>
    static bool GetTasksBeforeOpenResult(string fileName, out string accessKey)
    {
        accessKey = null;
        ValidationReport result = GetValidator().CheckProtection(fileName);
        if (!result.IsDirty())
        {
            SplashForm.SetKeepBehind();
            MessageDialogs.ShowReport(result);
            ErrorReporter.ReportErrors(result);
            return false;
        }

        if (!(bool)result.GetContext())
        {
            return true;
        }

        SearchDialog picker = new SearchDialog();
        // Verifies the key while the dialog closes. A wrong key cancels the close, warns the user
        // and clears the input so they can try again. Closes other than OK are not checked.
        picker.GetWindow().FormClosing += (sender, e) =>
        {
            if (picker.GetWindow().DialogResult != DialogResult.OK)
            {
                return;
            }

            // Skips verification when another handler has already cancelled the close.
            if (e.Cancel)
            {
                return;
            }

            if (GetValidator().VerifyKey(fileName, picker.GetInput()))
            {
                return;
            }

            MessageDialogs.ShowWarningFormatted(ResourceStrings.GetString(2000316024), new string[0]);
            e.Cancel = true;
            picker.ClearInput();
        };

        if (picker.ShowWindowDialog() == DialogResult.OK)
        {
            // An OK result means the handler let the close through, so the key entered has already
            // passed VerifyKey.
            accessKey = picker.GetInput();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns true when the store reports no repair is needed. Otherwise the outcome of RepairFile
    /// decides whether the open continues.
    /// </summary>
    static bool GetErrorsFromOpenResult(string fileName, string accessKey)
    {
        if (!GetStore().NeedsRepair(fileName, accessKey, ResourceStrings.GetString(2000342921)))
        {
            return true;
        }

        return FileRepairer.RepairFile(fileName, accessKey);
    }
}

/*
 * Static helpers that show modal message boxes sharing one caption, built either from a ready-made
 * string or from a localized text key with arguments. ShowReport turns a validation report into
 * one box with one line per entry, and the confirm methods return the button the user pressed.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

    internal static class MessageDialogs
    {
        #region Public Static Methods

        public static void ShowReport(ValidationReport report)
        {
            // Warnings take precedence: when the report has any, its errors are not shown at all,
            // and a report with neither shows nothing.
            if (report.HasWarnings() == true)
            {
                StringBuilder builder = new StringBuilder();
                foreach (MetaHolder warning in report.GetWarnings())
                {
                    // Warnings are resolved by code and errors by label arguments, and each entry
                    // is appended as its own line.
                    builder.AppendLine(LocalizedText.GetTextForCode(warning));
                }

                ShowError(builder.ToString());
            }
            else if (report.HasErrors() == true)
            {
                StringBuilder errorBuilder = new StringBuilder();
                foreach (LabelArguments error in report.GetErrors())
                {
                    errorBuilder.AppendLine(LocalizedText.GetTextFor(error));
                }

                ShowWarning(errorBuilder.ToString());
            }
        }

        public static void ShowError(String message)
        {
            MessageBox.Show(message, ResourceStrings.GetString(2000336770), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowErrorFormatted(String key, String[] args)
        {
            ShowError(LocalizedText.GetText(key, args));
        }

        public static void ShowInformationFormatted(String key, String[] args)
        {
            ShowInformation(LocalizedText.LookupTextFlagged(key, false, args));
        }

        public static void ShowInformation(String message)
        {
            MessageBox.Show(message, ResourceStrings.GetString(2000336770), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ShowWarning(String message)
        {
            MessageBox.Show(message, ResourceStrings.GetString(2000336770), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Unlike ShowErrorFormatted and ShowInformationFormatted, this takes params, so callers
        /// can list the arguments inline.
        /// </summary>
        public static void ShowWarningFormatted(String key, params String[] args)
        {
            ShowWarning(LocalizedText.GetText(key, args));
        }

        /// <summary>
        /// Shows a Yes/No box with a warning icon; the caller compares the result with
        /// DialogResult.Yes.
        /// </summary>
        public static DialogResult ConfirmWarning(String key, String[] args)
        {
            return ShowWithButtons(key, MessageBoxButtons.YesNo, args);
        }

        public static DialogResult ShowWithButtons(String key, MessageBoxButtons buttons, params String[] args)
        {
            return MessageBox.Show(LocalizedText.LookupTextFlagged(key, false, args), ResourceStrings.GetString(2000336770), buttons, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Uses the same buttons and icon as ConfirmWarning, but the text comes from LookupText
        /// rather than LookupTextFlagged.
        /// </summary>
        public static DialogResult ConfirmChoice(String key, String[] args)
        {
            return MessageBox.Show(LocalizedText.LookupText(key, false, args), ResourceStrings.GetString(2000336770), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
        }

        #endregion
    }

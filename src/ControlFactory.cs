/*
 * Builds editor controls for item descriptors and refreshes their localized text. RefreshSettings
 * reloads the name, description and hint of every registered descriptor from its keys.
 * CreateControl picks a control class by the descriptor's kind number and passes the repository,
 * descriptor and read-only flag on to it.
 */
using System.Windows.Forms;

/// <summary>
/// A static class creating the editor controls for item descriptors.
/// </summary>
internal static class ControlFactory
{
    public static void RefreshSettings()
    {
        // prepare culture
        foreach (ItemDescriptor descriptor in TypeRegistry.GetRegistry().Values)
        {
            // The name uses the unflagged lookup, while the description and hint use the alternate
            // lookup. No format arguments are passed to any of them.
            descriptor.SetName(LocalizedText.GetTextUnflagged(descriptor.GetNameKey(), new string[0]));
            descriptor.SetDescription(LocalizedText.LookupTextAlt(descriptor.GetDescriptionKey(), new string[0]));
            descriptor.SetHint(LocalizedText.LookupTextAlt(descriptor.GetHintKey(), new string[0]));
        }
    }

    /// <summary>
    /// Returns a new control for the given item descriptor.
    /// </summary>
    public static Control CreateControl(DataRepository repository, ItemDescriptor descriptor, Document2 document, bool readOnly)
    {
        // Kinds are tested one by one. Any kind not listed here, including an unknown value, gets
        // a SelectionControl. Kind 11 and that fallback are built without the document.
        if (descriptor.GetKind() == 12)
        {
            return new DetailListControl(repository, descriptor, document, readOnly);
        }
        else if (descriptor.GetKind() == 13)
        {
            return new ItemListForm3(repository, descriptor, document, readOnly);
        }
        else if (descriptor.GetKind() == 19)
        {
            return new RangeEditorControl(repository, descriptor, document, readOnly);
        }
        else if (descriptor.GetKind() == 11)
        {
            return new CountRuleEditor(repository, descriptor, readOnly);
        }
        else if (descriptor.GetKind() == 14)
        {
            return new ItemListForm(repository, descriptor, document, readOnly);
        }
        else if (descriptor.GetKind() == 15)
        {
            return new ItemListForm5(repository, descriptor, document, readOnly);
        }
        else
        {
            return new SelectionControl(repository, descriptor, readOnly);
        }
    }
}

/*
 * Collects diagnostic text lines in one static list that the whole process shares. RecordEntry
 * builds a line from a change, an undo flag and a position. AddMessage appends raw text,
 * GetMessages returns the live list itself, and ClearMessages empties it.
 */
using System.Collections.Generic;

internal sealed class DiagnosticLog
{
    private static List<string> messages = new List<string>();
    public static void RecordEntry(PendingChange change, bool undo, int position)
    {
        // Only a change that is also an ItemSource adds an item-count fragment; for any other
        // change the fourth format argument is null.
        ItemSource source = change as ItemSource;
        string text;
        if (source != null)
        {
            text = string.Format(ResourceStrings.grv(2000335808),
                source.ItemCount());
        }
        else
        {
            text = null;
        }
        string text2 = ResourceStrings.grv(2000335870);
        object[] array = new object[4];
        array[0] = (undo ? ResourceStrings.grv(2000335620) : ResourceStrings.grv(2000335641));
        array[1] = change.GetName();
        array[2] = position;
        array[3] = text;
        // The four arguments are the label chosen by the undo flag, the change name, the position
        // and the optional count text.
        string item = string.Format(text2, array);
        messages.Add(item);
    }
    public static void AddMessage(string message)
    {
        messages.Add(message);
    }
    public static List<string> GetMessages()
    {
        return messages;
    }
    public static void ClearMessages()
    {
        messages.Clear();
    }
}

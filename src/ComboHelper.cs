using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// Helpers for text boxes, list and combo boxes and child controls. List items are wrapped in
/// SelectableItem, whose Description is the shown text. (Version B called this class
/// ControlExtensions. Callers reach several members under more than one name; the extra names
/// forward to the first.)
/// </summary>
static class ComboHelper
{
    public static bool IsBlank(TextBox a)
    {
        return string.IsNullOrEmpty(a.Text.Trim());
    }

    public static bool IsTextEmpty(TextBox a) { return IsBlank(a); }
    public static bool IsEmpty(TextBox a) { return IsBlank(a); }
    public static bool IsMissing(TextBox a) { return IsBlank(a); }

    /// <summary>
    /// Children are copied out before Clear, since disposing while enumerating the live collection
    /// would change it mid-loop.
    /// </summary>
    public static void ClearControlsAndDispose(Control.ControlCollection a)
    {
        var disposableChildern = new List<Control>();

        foreach (Control ctrl in a)
        {
            disposableChildern.Add(ctrl);
        }

        a.Clear();

        // Controls that are already disposed are skipped so Dispose is not repeated on them.
        disposableChildern.Where(c => { return c.IsDisposed == false; }).ToList().ForEach(c => { c.Dispose(); });
    }

    public static void ClearControls(Control.ControlCollection a) { ClearControlsAndDispose(a); }
    public static void DisposeAll(Control.ControlCollection a) { ClearControlsAndDispose(a); }
    public static void DisposeControls(Control.ControlCollection a) { ClearControlsAndDispose(a); }

    /// <summary>
    /// Matches by the item's value, stopping at the first hit. A null b selects the first item that
    /// is not a SelectableItem of T, such as the empty entry added by the bind helpers. Calling
    /// Equals on a null value throws.
    /// </summary>
    public static void SelectItem<T>(ComboBox a, T b)
    {
        foreach (object obj in a.Items)
        {
            SelectableItem<T> tag = obj as SelectableItem<T>;
            if (tag != null)
            {
                if (tag.GetValue().Equals(b))
                {
                    a.SelectedItem = obj;
                    break;
                }
            }
            else if (Equals(b, null))
            {
                a.SelectedItem = obj;
                break;
            }
        }
    }

    public static void Select<T>(ComboBox a, T b) { SelectItem(a, b); }
    public static void SelectValue<T>(ComboBox a, T b) { SelectItem(a, b); }

    public static void SelectListBoxItem<T>(ListBox a, T b)
    {
        foreach (object obj in a.Items)
        {
            SelectableItem<T> tag = obj as SelectableItem<T>;
            if (tag != null)
            {
                if (tag.GetValue().Equals(b))
                {
                    a.SelectedItem = obj;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns default(T) when nothing is selected or the empty entry is selected.
    /// </summary>
    public static T GetSelectedValue<T>(ComboBox a)
    {
        SelectableItem<T> tag = a.SelectedItem as SelectableItem<T>;
        if (tag != null)
        {
            return tag.GetValue();
        }
        return default(T);
    }

    public static T GetSelected<T>(ComboBox a) { return GetSelectedValue<T>(a); }
    public static T GetSelectedItem<T>(ComboBox a) { return GetSelectedValue<T>(a); }
    public static T ListItem<T>(ComboBox a) { return GetSelectedValue<T>(a); }

    /// <summary>
    /// Starts at the parent, so the control itself is never returned; gives null when no ancestor
    /// has type T.
    /// </summary>
    public static T FindParent<T>(Control a) where T : Control
    {
        while (a.Parent != null)
        {
            T t = a.Parent as T;
            if (t != null)
            {
                return t;
            }
            a = a.Parent;
        }

        return default(T);
    }

    /// <summary>
    /// BeginUpdate and EndUpdate wrap the refill so the list is redrawn once. The optional empty
    /// entry comes first, and value selects a matching item.
    /// </summary>
    public static void SetItems<T>(ListBox a, IEnumerable<T> b, Func<T, string> func, T value, bool prependNoneText)
    {
        a.BeginUpdate();
        a.Items.Clear();
        if (prependNoneText)
        {
            a.Items.Add(string.Empty);
        }
        EnumerableExtensions.ForEachItem<T>(b, delegate(T t)
        {
            a.Items.Add(NewItem(t, func(t)));
        });
        if (value != null)
        {
            SelectListBoxItem(a, value);
        }
        a.EndUpdate();
    }

    public static void AddToListBox<T>(ListBox a, IEnumerable<T> b, Func<T, string> func, T value, bool prependNoneText) { SetItems(a, b, func, value, prependNoneText); }
    public static void FillCheckedList<T>(CheckedListBox a, IEnumerable<T> b, Func<T, string> func, T value, bool prependNoneText) { SetItems(a, b, func, value, prependNoneText); }

    /// <summary>
    /// With no value the first item is selected, which is the empty entry when prependNoteText is
    /// true.
    /// </summary>
    public static void FillComboBox<T>(ComboBox a, IEnumerable<T> b, Func<T, string> func, T value, bool prependNoteText)
    {
        a.BeginUpdate();
        a.Items.Clear();
        if (prependNoteText)
        {
            a.Items.Add(string.Empty);
        }
        EnumerableExtensions.ForEachItem<T>(b, delegate(T t)
        {
            a.Items.Add(NewItem(t, func(t)));
        });
        if (value != null)
        {
            SelectItem(a, value);
        }
        else if (a.Items.Count > 0)
        {
            a.SelectedIndex = 0;
        }
        a.EndUpdate();
    }

    public static void LoadComboBox<T>(ComboBox a, IEnumerable<T> b, Func<T, string> func, T value, bool prependNoteText) { FillComboBox(a, b, func, value, prependNoteText); }
    public static void Populate<T>(ComboBox a, IEnumerable<T> b, Func<T, string> func, T value, bool prependNoteText) { FillComboBox(a, b, func, value, prependNoteText); }
    public static void Fill<T>(ComboBox a, IEnumerable<T> b, Func<T, string> func, T value, bool prependNoteText) { FillComboBox(a, b, func, value, prependNoteText); }

    /// <summary>
    /// Lists named items by their primary text.
    /// </summary>
    public static void FillItems<T>(ComboBox a, IEnumerable<T> b, T c, bool d) where T : TextPair
    {
        FillComboBox(a, b, (T t) => t.GetPrimaryText(), c, d);
    }

    public static void Fill<T>(ComboBox a, IEnumerable<T> b, T c, bool d) where T : TextPair { FillItems(a, b, c, d); }

    private static SelectableItem<T> NewItem<T>(T value, string text)
    {
        SelectableItem<T> item = new SelectableItem<T>();
        item.SetValue(value);
        item.Description = text;
        return item;
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

static class ControlExtensions
{
    public static bool IsTextEmpty(this TextBox a)
    {
        return string.IsNullOrEmpty(a.Text.Trim());
    }
    
    public static string GetTrimmedText(this TextBox a)
    {
        return a.Text.Trim();
    }
    
    /// <summary>
    /// The using block disposes the control itself only after its children have been removed and
    /// disposed.
    /// </summary>
    public static void DisposeControl(Control a)
    {
        if (a != null)
        {
            using (a)
            {
                DisposeChildren(a);
            }
        }
    }
    
    public static void DisposeChildren(Control a)
    {
        if (a != null && a.Controls != null)
        {
            // Always takes index 0 because removal shifts the rest down; indexing forward would
            // skip every other child.
            while (a.Controls.Count > 0)
            {
                Control control = a.Controls[0];
                a.Controls.RemoveAt(0);
                DisposeControl(control);
            }
        }
    }

    /// <summary>
    /// Children are copied out before Clear, since disposing while enumerating the live collection
    /// would change it mid-loop.
    /// </summary>
    public static void ClearAndDisposeControls(this Control.ControlCollection a)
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
    
    /// <summary>
    /// Matches by Tag.Equals, stopping at the first hit. A null b selects the first item that is
    /// not a ComboItem of T, such as the empty entry added by the bind helpers. Calling Equals on a
    /// null Tag throws.
    /// </summary>
    public static void SelectItemByValue<T>(this ComboBox a, T b)
    {
        foreach (object obj in a.Items)
        {
            ComboItem<T> tag = obj as ComboItem<T>;
            if (tag != null)
            {
                if (tag.Tag.Equals(b))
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
    
    public static void SelectListItemByValue<T>(this ListBox a, T b)
    {
        foreach (object obj in a.Items)
        {
            ComboItem<T> tag = obj as ComboItem<T>;
            if (tag != null)
            {
                if (tag.Tag.Equals(b))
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
    public static T GetSelectedValue<T>(this ComboBox a)
    {
        ComboItem<T> tag = a.SelectedItem as ComboItem<T>;
        if (tag != null)
        {
            return tag.Tag;
        }
        return default(T);
    }
    
    public static T GetSelectedListValue<T>(this ListBox a) where T : class
    {
        ComboItem<T> tag = a.SelectedItem as ComboItem<T>;
        if (tag != null)
        {
            return tag.Tag;
        }
        return default(T);
    }
    
    public static List<T> GetSelectedListValues<T>(this ListBox a) where T : class
    {
        List<T> list = new List<T>();
        foreach (object obj in a.SelectedItems)
        {
            ComboItem<T> tag = obj as ComboItem<T>;
            if (tag != null)
            {
                list.Add(tag.Tag);
            }
        }
        return list;
    }
    
    /// <summary>
    /// Starts at the parent, so the control itself is never returned; gives null when no ancestor
    /// has type T.
    /// </summary>
    public static T FindAncestor<T>(this Control a) where T : Control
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
    public static void BindListBoxItems<T>(this ListBox a, IEnumerable<T> b, Func<T, string> func, T value, bool prependNoneText)
    {
        a.BeginUpdate();
        a.Items.Clear();
        if (prependNoneText)
        {
            a.Items.Add(string.Empty);
        }
        CollectionExtensions.Tap<T>(b, delegate(T t)
        {
            a.Items.Add(new ComboItem<T>(t, func(t)));
        });
        if (value != null)
        {
            a.SelectListItemByValue(value);
        }
        a.EndUpdate();
    }
    
    /// <summary>
    /// With no value the first item is selected, which is the empty entry when prependNoteText is
    /// true.
    /// </summary>
    public static void BindComboBoxItemsWithSelector<T>(this ComboBox a, IEnumerable<T> b, Func<T, string> func, T value, bool prependNoteText)
    {
        a.BeginUpdate();
        a.Items.Clear();
        if (prependNoteText)
        {
            a.Items.Add(string.Empty);
        }
        CollectionExtensions.Tap<T>(b, delegate(T t)
        {
            a.Items.Add(new ComboItem<T>(t, func(t)));
        });
        if (value != null)
        {
            a.SelectItemByValue(value);
        }
        else if (a.Items.Count > 0)
        {
            a.SelectedIndex = 0;
        }
        a.EndUpdate();
    }

    public static void BindComboBoxEntities<T>(this ComboBox a, IEnumerable<T> b, T c, bool d) where T : EntryItem
    {
        a.BindComboBoxItemsWithSelector(b, (T t) => t.GetDisplayText(), c, d);
    }
    
    /// <summary>
    /// Throws InvalidCastException on the first element that is not a T.
    /// </summary>
    public static List<T> ToTypedList<T>(this ICollection a)
    {
        List<T> list = new List<T>();
        foreach (object obj in a)
        {
            list.Add((T)obj);
        }
        return list;
    }
}

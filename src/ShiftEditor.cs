/*
 * Wraps one booking together with a list of roster items linked to it and a priority number.
 * RemoveEntry unlinks in both directions: it drops the item from this list, then asks the item to
 * remove its own entry for this editor's priority.
 */
using System.Collections.Generic;
using System.Windows.Forms;

internal sealed class ShiftEditor : EditorBase
{
    private Booking2 m_Assignment;
    private List<EmployeeRosterItem> m_Entries;
    private int m_Priority;

    /// <summary>
    /// Starts with an empty list and priority 0.
    /// </summary>
    public ShiftEditor(Booking2 assignment)
    {
        this.SetAssignment(assignment);
        this.SetEntries(new List<EmployeeRosterItem>());
    }

    /// <summary>
    /// A copy for a cloned graph, without links: the graph adds them.
    /// </summary>
    public ShiftEditor(ShiftEditor other) : this(other.GetAssignment())
    {
        this.SetPriority(other.GetPriority());
    }

    public Booking2 GetAssignment()
    {
        return this.m_Assignment;
    }

    private void SetAssignment(Booking2 a)
    {
        this.m_Assignment = a;
    }

    public List<EmployeeRosterItem> GetEntries()
    {
        return this.m_Entries;
    }

    private void SetEntries(List<EmployeeRosterItem> a)
    {
        this.m_Entries = a;
    }

    public int GetPriority()
    {
        return this.m_Priority;
    }

    public void SetPriority(int a)
    {
        this.m_Priority = a;
    }

    public Booking2 GetItem() { return this.GetAssignment(); }

    [System.Runtime.CompilerServices.SpecialName]
    public DataRepository GetRecord()
    {
        return this.GetAssignment();
    }

    /// <summary>
    /// Only the first item whose sequence equals aId is removed. With no match, nothing changes and
    /// no item is called.
    /// </summary>
    public void RemoveEntry(int aId)
    {
        EmployeeRosterItem f_Object = null;
        for (int num = 0; num < this.GetEntries().Count; num++)
        {
            if (this.GetEntries()[num].GetSequence() == aId)
            {
                f_Object = this.GetEntries()[num];
                this.GetEntries().RemoveAt(num);
                break;
            }
        }
        if (f_Object != null)
        {
            f_Object.RemoveEntry(this.GetPriority());
        }
    }
}

using System;
using System.Collections.Generic;

/// <summary>
/// A report section holding a list of cells.
/// </summary>
internal sealed class ReportSection2
{
    private int sectionId;
    private int sectionIndex;
    /// <summary>
    /// Both add methods append to this list, so it must be assigned before either of them is
    /// called.
    /// </summary>
    private System.Collections.Generic.List<ItemMetadata> cells;
    private string title;

    public ReportSection2()
    {
        SetCells(new System.Collections.Generic.List<ItemMetadata>());
    }

    /// <summary>
    /// Gets the section id.
    /// </summary>
    public int GetSectionId()
    {
        return sectionId;
    }

    /// <summary>
    /// Assigns the value for the item.
    /// </summary>
    public void SetSectionId(int a)
    {
        sectionId = a;
    }


    /// <summary>
    /// Gets the section index.
    /// </summary>
    public int GetSectionIndex()
    {
        return sectionIndex;
    }

    /// <summary>
    /// Assigns the value for the item.
    /// </summary>
    public void SetSectionIndex(int a)
    {
        sectionIndex = a;
    }

    /// <summary>
    /// Gets the cells of the section.
    /// </summary>
    public System.Collections.Generic.List<ItemMetadata> GetCells()
    {
        // The list itself is returned, not a copy, so changes made by callers show in the section.
        return cells;
    }

    /// <summary>
    /// Sets the cells of the section.
    /// </summary>
    /// <param name="a"></param>
    private void SetCells(System.Collections.Generic.List<ItemMetadata> a)
    {
        cells = a;
    }

    /// <summary>
    /// Gets the section title.
    /// </summary>
    public string GetTitle()
    {
        return title;
    }

    /// <summary>
    /// Assigns the value for the item.
    /// </summary>
    public void SetTitle(string a)
    {
        title = a;
    }

    /// <summary>
    /// Adds a cell with the given number, label, name and description.
    /// </summary>
    public void AddCell(int alpha, string gamma, string epsilon, string delta)
    {
        ItemMetadata tsx = new ItemMetadata();
        tsx.SetNumber(alpha);
        tsx.SetLabel(gamma);
        tsx.SetName(epsilon);
        tsx.SetDescription(delta);
        GetCells().Add(tsx);
    }

    /// <summary>
    /// Adds a cell; the name is left empty when the flag is set.
    /// </summary>
    /// <param name="v">The cell number.</param>
    /// <param name="gamma">The cell label.</param>
    /// <param name="epsilon">The cell name.</param>
    /// <param name="maximum">True to leave the name empty.</param>
    /// <param name="delta">The cell description.</param>
    public void AddCellWithFlag(int v, string gamma, string epsilon, bool maximum, string delta)
    {
        ItemMetadata numerix = new ItemMetadata();
        numerix.SetNumber(v);
        numerix.SetLabel(gamma);
        // When the flag is true the name is always empty, whatever was passed. The description is
        // set in both cases.
        numerix.SetName(maximum ? String.Empty : epsilon);
        numerix.SetDescription(delta);

        GetCells().Add(numerix);
    }
}

/*
 * Holds the state of one grid row and copies itself: scalar layout values and flags are kept in
 * plain fields, while width and ratio live in the first entry of a list of state snapshots.
 */
using System.Collections.Generic;

sealed class GridModel
{
    int _rowIndex;
    int _rowHeight;
    object[] _cellValues;
    bool _locked;
    bool _readOnly;
    int _priority;
    List<StateSnapshot> _cells;
    bool _dirty;

    public int RowIndex() => _rowIndex;

    public void SetRowIndex(int value) => _rowIndex = value;

    public int RowHeight() => _rowHeight;

    public void SetRowHeight(int value) => _rowHeight = value;

    /// <summary>
    /// The first-cell accessors read and write Cells()[0], so the snapshot list must be non-null
    /// and hold at least one entry or these calls throw.
    /// </summary>
    public int GetFirstCellWidth() => Cells()[0].GetLevel();

    public void SetFirstCellWidth(int value) => Cells()[0].SetLevel(value);

    public float GetFirstCellRatio() => Cells()[0].GetWeight();

    public void SetFirstCellRatio(float value) => Cells()[0].SetWeight(value);

    public object[] CellValues() => _cellValues;

    public void SetCellValues(object[] value) => _cellValues = value;

    public bool IsLockedState() => _locked;

    public void SetLocked(bool value) => _locked = value;

    public bool IsReadOnlyState() => _readOnly;

    public void SetReadOnly(bool value) => _readOnly = value;

    public int Priority() => _priority;

    public void SetPriority(int value) => _priority = value;

    public List<StateSnapshot> Cells() => _cells;

    void SetCells(List<StateSnapshot> value) => _cells = value;

    public bool IsDirtyState() => _dirty;

    public void SetDirty(bool value) => _dirty = value;

    /// <summary>
    /// The copy gets a Clone of each snapshot rather than the same objects, but the cell-value
    /// array is assigned by reference, so both models share one array. RowIndex is not copied and
    /// stays at its default of 0.
    /// </summary>
    public GridModel Clone()
    {
        var clone = new GridModel();
        foreach (StateSnapshot cell in Cells())
            clone.Cells().Add(cell.Clone());

        clone.SetLocked(IsLockedState());
        clone.SetDirty(IsDirtyState());
        clone.SetReadOnly(IsReadOnlyState());
        clone.SetRowHeight(RowHeight());
        clone.SetCellValues(CellValues());
        clone.SetPriority(Priority());
        return clone;
    }
}

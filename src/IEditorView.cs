using System.Windows.Forms;

/// <summary>
/// The editor window an ItemPanel of rule settings sits in.
/// </summary>
internal interface IEditorView
{
    /// <summary>The schedule period being edited.</summary>
    RosterGroup GetSchedule();

    /// <summary>The window's tooltip component.</summary>
    ToolTip GetToolTip();

    /// <summary>Marks the window as having pending changes of the given kind.</summary>
    void AddPendingChanges(ChangeKind kind, ButtonState state);
}

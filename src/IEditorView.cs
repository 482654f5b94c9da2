using System.Windows.Forms;

/// <summary>
/// The editor window an ItemPanel of rule settings sits in.
/// </summary>
internal interface IEditorView
{
    /// <summary>The schedule period being edited.</summary>
    RosterGroup __nbc5122ce8e074df3624737c8();

    /// <summary>The window's tooltip component.</summary>
    ToolTip __n400d2de26561653abf16a0cc();

    /// <summary>Marks the window as having pending changes of the given kind.</summary>
    void __nda13f179c1d98cdc8a45e0c0(ChangeKind kind, ButtonState state);
}

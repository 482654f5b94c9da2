using System;
using System.Windows.Forms;

/// <summary>
/// A rule settings editor shown in an ItemPanel: it edits the state of one rule (one
/// ItemDescriptor) of a DataRepository and hands the edited state back with the chosen scope.
/// </summary>
internal interface IEditable
{
    /// <summary>Adds a handler raised on every edit.</summary>
    void AddChangedHandler(EventHandler handler);

    /// <summary>Sets the tooltips of the editor's controls.</summary>
    void ApplyToolTips(ToolTip toolTip);

    /// <summary>The rule being edited.</summary>
    ItemDescriptor GetDescriptor();

    /// <summary>Shows another rule and repository and reloads the controls.</summary>
    void Reload(ItemDescriptor descriptor, DataRepository repository);

    /// <summary>Whether anything was edited since the last load.</summary>
    bool IsModified();

    /// <summary>The edited state and the scope it applies to.</summary>
    void BuildResult(out ElementState state, out ChangeHandle handle);
}

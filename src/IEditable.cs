using System;
using System.Windows.Forms;

/// <summary>
/// A rule settings editor shown in an ItemPanel: it edits the state of one rule (one
/// ItemDescriptor) of a DataRepository and hands the edited state back with the chosen scope.
/// </summary>
internal interface IEditable
{
    /// <summary>Adds a handler raised on every edit.</summary>
    void __n5ae35d7af7db463ca07adf0c(EventHandler handler);

    /// <summary>Sets the tooltips of the editor's controls.</summary>
    void __na48dc25b4046e2c7be69e719(ToolTip toolTip);

    /// <summary>The rule being edited.</summary>
    ItemDescriptor __n290fb274da811344ce6899f0();

    /// <summary>Shows another rule and repository and reloads the controls.</summary>
    void __n9f4f90877adabaa1a6d2dc48(ItemDescriptor descriptor, DataRepository repository);

    /// <summary>Whether anything was edited since the last load.</summary>
    bool __n3fd6b58e7900913c442e7a2e();

    /// <summary>The edited state and the scope it applies to.</summary>
    void __nab00175998b70c55f5c2d56f(out ElementState state, out ChangeHandle handle);
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

/// <summary>
/// A panel acting as a container of all the item controls in a column
/// </summary>
sealed class ItemPanel<T0> : Panel where T0 : DataRepository
{
    private bool m_ItemsInitialised = false;

    /// <summary>
    /// The object whose items are represented by the controls in this container
    /// </summary>
    private T0 context;

    /// <summary>
    /// The editor view associated with this control
    /// </summary>
    private IEditorView viewSettings;

    /// <summary>
    /// Gets the object whose items are represented by the controls in this container
    /// </summary>
    public T0 GetContext()
    {
        return this.context;
    }

    /// <summary>
    /// Sets the object whose items are represented by the controls in this container
    /// </summary>
    public void SetContext(T0 value) { this.context = value; }

    /// <summary>
    /// Gets the editor view associated with this control
    /// </summary>
    public IEditorView GetViewSettings()
    {
        return this.viewSettings;
    }

    /// <summary>
    /// Sets the editor view associated with this control
    /// </summary>
    public void SetViewSettings(IEditorView value) { this.viewSettings = value; }

    /// <summary>
    /// Initialize the container with a bunch of items
    /// </summary>
    /// <param name="items"></param>
    public void Populate(List<ItemDescriptor> items)
    {
        // Items whose row style is marked completed are dropped before any control is built or
        // refreshed.
        ReportOptions dataSource = GetViewSettings().GetSchedule().GetHost().GetSettings();
        items = items.FindAll(delegate(ItemDescriptor item)
        {
            return !dataSource.GetRowStyles()[item.GetKey()].GetCompleted();
        });

        // Only the first call builds controls; later calls refresh the controls that already
        // exist, so an item that was absent the first time never gets a control.
        if (m_ItemsInitialised)
        {
            //if already initialised, we simply update the controls
            UpdateItems(items);
        }
        else
        {
            m_ItemsInitialised = true;

            // Controls are stacked down the panel from (10, 30).
            int xPos = 10, yPos = 30;

            SuspendLayout();

            //ensure previous items are removed before we add more
            ComboHelper.ClearControlsAndDispose(this.Controls);

            int i = 0;
            foreach (ItemDescriptor item in items)
            {
                Control ctrl = ControlFactory.CreateControl(GetContext(), item, GetViewSettings().GetSchedule().GetHost(), false);
                SelectionControl selection = ctrl as SelectionControl;
                // Only a selection control that is the first item gets true.
                if (selection != null) selection.SetHeaderVisible(i == 0);

                ctrl.Location = new Point(xPos, yPos);
                IEditable editable = ctrl as IEditable;
                editable.AddChangedHandler(new EventHandler(OnItemStatusChanged));
                this.Controls.Add(ctrl);

                editable.ApplyToolTips(GetViewSettings().GetToolTip());

                // Each control advances y by its height plus 5; a selection control after the
                // first advances a fixed 45 + 5 = 50. For example, a 30 pixel first control at y
                // 30 puts the next one at y 65.
                int valToAdd = ctrl.Height;
                if (selection != null && i > 0)
                {
                    valToAdd = 45;
                }

                //move 'y' over by 'height' value of the control
                yPos += (valToAdd + 5);
                i++;
            }

            // A label is added below the last control when fewer items than this are shown: 13 for
            // a WorkspaceSession context, 6 otherwise. The count is taken after completed items
            // are removed.
            int iRequiredMenuItemCount = (GetContext() is WorkspaceSession) ? 13 : 6;
            if (items.Count < iRequiredMenuItemCount)
            {
                Label label = new Label();
                label.AutoSize = true;
                label.Text = LocalizedText.LookupTextOther(ResourceStrings.grv(2000309535), new string[0]);
                this.Controls.Add(label);
                label.Location = new Point(xPos, yPos);
            }

            // The panel must already be inside a RosterDialog when it is first populated, or this
            // cast fails.
            ValidatedUserControl view = ((RosterDialog)TopLevelControl).GetItemView();
            view.AttachValidation(this, view);
            ResumeLayout();

            Scale(new SizeF(1, 1));
            Invalidate(true);
        }
    }

    /// <summary>
    /// Refresh the existing controls with the given items
    /// </summary>
    private void UpdateItems(List<ItemDescriptor> items)
    {
        // Each item updates only the first control whose descriptor matches it; items with no
        // matching control are skipped.
        foreach (ItemDescriptor item in items)
        {
            foreach (Control control in Controls)
            {
                IEditable editable = control as IEditable;
                if (editable != null && editable.GetDescriptor() == item)
                {
                    editable.Reload(item, GetContext());
                    break;
                }
            }
        }
    }

    /// <summary>
    /// When the user changes the status of the item, notify the owning view
    /// </summary>
    private void OnItemStatusChanged(object sender, EventArgs e)
    {
        // The change is reported as Manager for a WorkspaceSession context and as Team otherwise.
        ButtonState statusHavingChanged = (GetContext() is WorkspaceSession)
            ? ButtonState.Manager
            : ButtonState.Team;
        GetViewSettings().AddPendingChanges(ChangeKind.Status, statusHavingChanged);
    }

    /// <summary>
    /// Collects the state of each changed item and submits it as one command
    /// </summary>
    /// <returns>always true</returns>
    public bool SubmitChanges(ItemSource source)
    {
        // States and handles are added in pairs, so the same index in both lists refers to the
        // same control.
        List<ElementState> states = new List<ElementState>();
        List<ChangeHandle> handles = new List<ChangeHandle>();

        ElementState state;
        ChangeHandle handle;
        foreach (Control control in Controls)
        {
            IEditable editable = control as IEditable;
            if (editable != null && editable.IsModified())
            {
                editable.BuildResult(out state, out handle);
                states.Add(state);
                handles.Add(handle);
            }
        }

        // The command is built and submitted even when no control reports a change, in which case
        // both lists are empty.
        CompositeCommand command = new CompositeCommand(GetContext(), states, handles, GetViewSettings().GetSchedule());
        source.Execute(command);

        return true;
    }

    /// <summary>
    /// Set up the container control
    /// </summary>
    private void EnableScrolling()
    {
        SuspendLayout();
        this.AutoScroll = true;
        ResumeLayout(false);
    }
}

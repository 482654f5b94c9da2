/*
 * Holds a batch of time-window and enabled-state changes for one session's owner schema, and can
 * apply them or reverse them. The constructor records each affected value as the schema holds it
 * at that moment, so it must run before the changes are applied. OnBegin writes the new values and
 * OnEnd writes the recorded ones back. Each of them marks the schema modified and sets isActive to
 * match.
 */
using System.Collections.Generic;
using SOLMERENRoster.Properties;

internal sealed class ChangeSet : ProcessorBase
{
    private WorkspaceSession session;
    /// <summary>
    /// These record the values before the change, one per entry in items and states and in the same
    /// order. They are read from the schema at construction, and OnEnd restores from them.
    /// </summary>
    private List<ItemChange> previousItems;
    private List<StateChange> previousStates;
    private List<ItemChange> items;
    private List<StateChange> states;

    /// <summary>
    /// Initializes a new instance of the <see cref="ChangeSet"/> class.
    /// </summary>
    public ChangeSet(WorkspaceSession session, List<ItemChange> items, List<StateChange> states)
    {
        this.session = session;
        this.items = items;
        this.states = states;

        // create new lists
        this.previousItems = new List<ItemChange>();
        this.previousStates = new List<StateChange>();

        // Only the key is copied from each change. The value is the window the schema holds for
        // that day right now, not the new value carried by the change.
        foreach (ItemChange item in items)
        {
            ItemChange previous = new ItemChange();
            previous.SetKey(item.GetKey());
            previous.SetValue(this.session.GetOwnerSchema().GetWindow(item.GetKey()));
            this.previousItems.Add(previous);
        }
        foreach (StateChange state in states)
        {
            StateChange previous = new StateChange();
            previous.SetEnabled(this.session.GetOwnerSchema().IsEnabled(state.GetTarget()));
            previous.SetTarget(state.GetTarget());
            this.previousStates.Add(previous);
        }

        // prepare the redo/undo status text
        this.name = this.FormatText(Resources.RestorePercentageChange, new string[] { session.GetOwnerName() });
    }


    /// <summary>
    /// Called to redo the action.
    /// </summary>
    protected override int OnBegin()
    {
        // Changes are applied in list order, so if two items share a key, the later one's window
        // is the one left in the schema.
        foreach (ItemChange item in this.items)
        {
            this.session.GetOwnerSchema().SetWindow(item.GetKey(), item.GetValue());
        }
        foreach (StateChange state in this.states)
        {
            this.session.GetOwnerSchema().SetEnabled(state.GetTarget(), state.IsEnabled());
        }
        // This is set after every apply, even when items and states are both empty.
        this.session.GetOwnerSchema().SetModified(true);

        // update variable
        this.isActive = true;

        // done
        return 0;
    }


    /// <summary>
    /// Called to undo the action.
    /// </summary>
    protected override int OnEnd()
    {
        // If two items share a key, both records hold the same window from before the change, so
        // undo still ends on the original value.
        foreach (ItemChange item in this.previousItems)
        {
            this.session.GetOwnerSchema().SetWindow(item.GetKey(), item.GetValue());
        }

        foreach (StateChange state in this.previousStates)
        {
            this.session.GetOwnerSchema().SetEnabled(state.GetTarget(), state.IsEnabled());
        }
        // Undo also sets the modified flag to true. Whatever the flag held before the change is
        // not kept.
        this.session.GetOwnerSchema().SetModified(true);

        // update variable
        this.isActive = false;

        // done
        return 0;
    }


    public sealed class ItemChange
    {
        private DayRecord key;
        private TimeWindow value;

        public DayRecord GetKey()
        {
            return this.key;
        }

        public void SetKey(DayRecord value)
        {
            this.key = value;
        }

        public TimeWindow GetValue()
        {
            return this.value;
        }

        public void SetValue(TimeWindow value)
        {
            this.value = value;
        }
    }

    public sealed class StateChange
    {
        private Booking2 target;
        private bool enabled;

        public Booking2 GetTarget()
        {
            return this.target;
        }

        public void SetTarget(Booking2 value)
        {
            this.target = value;
        }

        public bool IsEnabled()
        {
            return this.enabled;
        }

        public void SetEnabled(bool value)
        {
            this.enabled = value;
        }
    }
}

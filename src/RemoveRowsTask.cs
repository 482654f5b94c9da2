using System;
using System.Collections.Generic;

internal sealed class RemoveRowsTask : ScheduleSyncCollection
{
    private TimeBlock block;
    private Document2 document;
    private Dictionary<ElementState, List<StateSnapshot>> removedStates;

    /// <summary>
    /// Removes the block and every recorded snapshot from its element state. Only an unsynchronized
    /// or dirty document is notified, and only after the removal. The task then goes inactive.
    /// </summary>
    protected override int OnBegin()
    {
        base.OnBegin();
        document.RemoveBlock(block);
        foreach (KeyValuePair<ElementState, List<StateSnapshot>> pair in removedStates)
        {
            foreach (StateSnapshot state in pair.Value)
            {
                pair.Key.GetParts().Remove(state);
            }
        }
        if (!document.IsSynchronized() || document.IsDirty())
        {
            ServiceLocator.GetService().Resolve<ChangeNotifier>().NotifyBlockRemoved(block, document);
        }
        isActive = false;
        return 0;
    }

    /// <summary>
    /// This step has no end path. Calling it always throws.
    /// </summary>
    protected override int OnEnd()
    {
        throw new InvalidOperationException(ResourceStrings.GetString(2000335136));
    }
}

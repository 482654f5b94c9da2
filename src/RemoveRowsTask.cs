/*
 * A composite command that removes a time block from a document. The constructor walks the
 * document settings and every group that has shifts. It queues a child ProxyCommand for each
 * active booking styled with the block, and it collects the attribute parts that reference the
 * block from settings, sessions and the other bookings. OnBegin runs the children through the base
 * class, removes the block, then strips the collected parts. OnEnd always throws.
 */
using System;
using System.Collections.Generic;

internal sealed class RemoveRowsTask : ScheduleSyncCollection
{
    private TimeBlock block;
    private Document2 document;
    private Dictionary<ElementState, List<StateSnapshot>> removedStates;

    /// <summary>
    /// Removes a shift type: each of its shifts in the loaded periods is deleted by a child
    /// command, and the rule parts that name it are recorded for removal.
    /// </summary>
    public RemoveRowsTask(TimeBlock block, Document2 document) : base(block.GetPrimaryText())
    {
        this.block = block;
        this.document = document;
        removedStates = new Dictionary<ElementState, List<StateSnapshot>>();
        // A part references the block either directly as its payload or through a Cell2 wrapper
        // whose item is the block.
        Predicate<StateSnapshot> namesBlock = part => part.GetPayload() == block || (part.GetPayload() is Cell2<TimeBlock> && ((Cell2<TimeBlock>)part.GetPayload()).GetItem() == block);
        CollectParts(document.GetSettings().GetAttributes(), namesBlock, removedStates);
        foreach (RosterGroup group in document.GetGroups())
        {
            if (!group.HasShifts())
            {
                continue;
            }
            foreach (WorkspaceSession session in group.GetEntries())
            {
                CollectParts(session.GetAttributes(), namesBlock, removedStates);
            }
            foreach (DayRecord day in group.GetShifts())
            {
                foreach (Booking2 booking in day.GetActiveEntries())
                {
                    // A booking styled with the block is queued as a child command instead, so its
                    // own attributes are not scanned for parts.
                    if (booking.GetStyle() == block)
                    {
                        AddItem(new ProxyCommand(booking));
                    }
                    else
                    {
                        CollectParts(booking.GetAttributes(), namesBlock, removedStates);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Records, for each element state of the set, the parts that match.
    /// </summary>
    public static void CollectParts(IAttributes attributes, Predicate<StateSnapshot> match, Dictionary<ElementState, List<StateSnapshot>> found)
    {
        foreach (KeyValuePair<int, ElementState> pair in attributes.GetAll())
        {
            List<StateSnapshot> parts = pair.Value.GetParts().FindAll(match);
            if (parts.Count > 0)
            {
                // If the same state is seen again, its new list replaces the earlier one rather
                // than merging with it.
                found[pair.Value] = parts;
            }
        }
    }

    protected override int OnBegin()
    {
        // The children run first, while the block is still part of the document.
        base.OnBegin();
        document.RemoveBlock(block);
        foreach (KeyValuePair<ElementState, List<StateSnapshot>> pair in removedStates)
        {
            foreach (StateSnapshot state in pair.Value)
            {
                pair.Key.GetParts().Remove(state);
            }
        }
        if (!document.IsUntitled() || document.NeedsRebuild())
        {
            ServiceLocator.GetService().Resolve<ChangeNotifier>().NotifyBlockRemoved(block, document);
        }
        isActive = false;
        return 0;
    }

    protected override int OnEnd()
    {
        throw new InvalidOperationException(ResourceStrings.GetString(2000335136));
    }
}

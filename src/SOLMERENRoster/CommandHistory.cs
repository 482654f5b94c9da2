/*
 * Implements an undo/redo history as one shared CommandHistory whose two lists work as stacks,
 * along with several ProcessorBase commands and a cost metric that work with it or with the
 * roster. Callers hand a command to Execute, which runs Begin and stores the command on the undo
 * list if it reports itself active, or to Record for a change already applied. Undo and Redo move
 * commands between the two lists, calling End or Begin on each one. List changes raise
 * historyChanged with a kind, a target list and a count, and command handlers are raised before
 * and after each step. A command that ends inactive clears the whole history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SOLMERENRoster
{
    /// <summary>
    /// Cette commande permet de retirer un compte des filtres d'un document
    /// </summary>
    sealed class FilteredAssignmentCommand : ProcessorBase
    {
        /// <summary>
        /// Crée la commande
        /// </summary>
        /// <param name="account">Le compte à retirer</param>
        /// <param name="document">Le document qui reçoit la commande</param>
        public FilteredAssignmentCommand(Account account, Document2 document)
        {
            this.account = account;
            // The display name comes from a resource string with the account's primary text
            // inserted.
            this.name = FormatText(ResourceStrings.grv(2000335180), new string[] { account.GetPrimaryText() });
            this.document = document;
            this.enabled = false;

            // These are the filters that hold the account when the command is built. OnBegin
            // removes the account only from them, so a filter that gains the account afterwards is
            // not touched.
            this.filters = new List<ReportFilter>();
            this.filters.AddRange(this.document.GetReportFilters().Where(filter => filter.GetFilteredGroups().Any(holder => holder.GetContent() == account)));
        }

        /// <summary>
        /// The account being removed; it is also the key passed to RemoveGroupByKey.
        /// </summary>
        Account account;

        Document2 document;

        List<ReportFilter> filters;
        /// <summary>
        /// Réalise l'opération
        /// </summary>
        protected override int OnBegin()
        {
            // The account leaves the captured filters before the document itself drops it.
            foreach (ReportFilter filter in this.filters)
            {
                filter.RemoveGroupByKey(this.account);
            }

            // The notifier runs only under this condition, and before RemoveAccount.
            if (!(this.document.IsUntitled()) || this.document.NeedsRebuild())
            {
                // This runs for titled documents, and for untitled ones only when they need a
                // rebuild. Because it comes before RemoveAccount, the account is still in the
                // document when the notifier receives it.
                ServiceLocator.GetService().Resolve<ChangeNotifier>().DeleteAccountFromFile(this.account, this.document);
            }

            this.document.RemoveAccount(this.account);
            // The command ends inactive. Execute therefore neither stores it nor keeps earlier
            // history: it clears both lists after it runs.
            this.isActive = false;

            return 0;
        }

        /// <summary>
        /// Annule la commande, pas actif
        /// </summary>
        protected override int OnEnd()
        {
            // Undoing this command is refused with an InvalidOperationException whose message
            // comes from the resource table.
            throw new InvalidOperationException(ResourceStrings.grv(2000335230));
        }
    }

    /// <summary>
    /// Cette commande permet d'insérer ou de retirer un roulement de la liste des roulements actifs
    /// </summary>
    sealed class ToggleStateCommand : ProcessorBase
    {
        /// <summary>
        /// Cette classe permet de retirer ou de rajouter un roulement à la liste des roulements actif
        /// </summary>
        /// <param name="session">Le roulement concerné</param>
        /// <param name="state">Le nouvel état du roulement dans la liste des roulements actifs</param>
        public ToggleStateCommand(WorkspaceSession session, bool state)
        {
            this.session = session;

            // The lock state before the change is captured so that OnEnd restores that exact
            // value.
            this.previousState = session.IsLocked();
            this.newState = state;

            // The context receives a new list holding the session's items, so later additions to
            // the session's own list do not change it.
            this.context.SetItems(new List<Booking2>(session.GetItems()));
            this.context.SetHasTotals(true);
            // One of two resource strings is chosen, depending on whether the session is being
            // locked or unlocked, and the owner name is inserted.
            this.name = FormatText(state ? ResourceStrings.grv(2000335030) : ResourceStrings.grv(2000334980), new string[] { this.session.GetOwnerName() });
        }

        WorkspaceSession session;

        /// <summary>
        /// Réalise l'opération
        /// </summary>
        protected override int OnBegin()
        {
            this.session.SetLocked(this.newState);
            // SetModified(true) follows the state change in both directions.
            this.session.SetModified(true);
            // The command is active after it runs, so the history keeps it and can undo it.
            this.isActive = true;

            return 0;
        }

        /// <summary>
        /// Annule la commande
        /// </summary>
        protected override int OnEnd()
        {
            // The captured value is restored rather than the negation of newState. For example, if
            // previousState is true and state is true, undoing leaves the session locked.
            this.session.SetLocked(this.previousState);
            this.session.SetModified(true);
            this.isActive = false;

            return 0;
        }

        /// <summary>
        /// Cette variable permet de savoir si le roulement appartenait à la liste principale
        /// </summary>
        bool previousState;

        /// <summary>
        /// Cette variable donne le nouvel état du roulement
        /// </summary>
        bool newState;
    }

    /// <summary>
    /// A plain holder for a record and two counters. GetIndex and SetIndex read and write the field
    /// extra, while GetCount and SetCount read and write the field missing.
    /// </summary>
    sealed class Cell2<T0> where T0 : Record
    {
        /// <summary>
        /// Objet lié
        /// </summary>
        public T0 GetItem()
        {
            return this.item;
        }
        /// <summary>
        /// Objet lié
        /// </summary>
        public void SetItem(T0 item)
        {
            this.item = item;
        }
        /// <summary>
        /// Individus en plus
        /// </summary>
        public int GetIndex()
        {
            return this.extra;
        }
        /// <summary>
        /// Individus en plus
        /// </summary>
        public void SetIndex(int extra)
        {
            this.extra = extra;
        }
        /// <summary>
        /// Individus en moins
        /// </summary>
        public int GetCount()
        {
            return this.missing;
        }
        /// <summary>
        /// Individus en moins
        /// </summary>
        public void SetCount(int missing)
        {
            this.missing = missing;
        }
        /// <summary>
        /// Objet lié
        /// </summary>
        T0 item;
        /// <summary>
        /// Individus en plus
        /// </summary>
        int extra;
        /// <summary>
        /// Individus en moins
        /// </summary>
        int missing;
    }

#pragma warning disable CS0660, CS0661
    /// <summary>
    /// Cette classe permet de stocker des commandes
    /// </summary>
    sealed class CommandHistory
    {
        /// <summary>
        /// Crée une nouvelle instance de l'historique
        /// </summary>
        private CommandHistory()
        {
            // Both lists are stacks whose top is the last element; index 0 holds the oldest entry,
            // and trimming removes from there.
            this.undoStack = new List<PendingChange>();
            this.redoStack = new List<PendingChange>();
        }

        List<PendingChange> undoStack, redoStack;

        /// <summary>
        /// Created on the first GetInstance call and reused afterwards; the constructor is private,
        /// so this is the only way to get an instance.
        /// </summary>
        static CommandHistory instance;

        /// <summary>
        /// Raised after a command has been executed, undone or redone.
        /// </summary>
        CommandEventHandler commandExecuted;

        /// <summary>
        /// Raised before a command is executed, undone or redone, while the lists are still
        /// unchanged.
        /// </summary>
        CommandEventHandler commandUndone;

        /// <summary>
        /// Receives every notice about the list contents (pushed, popped, trimmed or cleared).
        /// </summary>
        HistoryChangedHandler historyChanged;

        /// <summary>
        /// Retourne l'instance unique de l'historique
        /// </summary>
        public static CommandHistory GetInstance()
        {
            if (CommandHistory.instance is null)
            {
                CommandHistory.instance = new CommandHistory();
            }

            return CommandHistory.instance;
        }

        /// <summary>
        /// Retourne si on peut effectuer un undo
        /// </summary>
        public bool HasUndo()
        {
            return this.undoStack.Count > 0;
        }

        /// <summary>
        /// Retourne si on peut effectuer un redo
        /// </summary>
        public bool HasRedo()
        {
            return this.redoStack.Count > 0;
        }

        /// <summary>
        /// Retourne le nom de la dernière commande undo possible
        /// </summary>
        public string GetUndoName()
        {
            if (this.HasUndo())
            {
                // The last element is the command the next Undo would reverse.
                return this.undoStack[this.undoStack.Count - 1].GetName();
            }

            // A null result means there is nothing to undo, so callers must handle null.
            return null;
        }

        /// <summary>
        /// Retourne le nom de la dernière commande redo possible
        /// </summary>
        public string GetRedoName()
        {
            if (this.HasRedo())
            {
                return this.redoStack[this.redoStack.Count - 1].GetName();
            }

            return null;
        }

        /// <summary>
        /// Vide la liste de commandes
        /// </summary>
        public void Clear()
        {
            this.undoStack.Clear();
            this.redoStack.Clear();

            // Each list gets its own Cleared notice, undo first and then redo; neither notice sets
            // a count.
            ResultEventArgs2 undoArgs = new ResultEventArgs2();
            undoArgs.SetSource(ThemeSettings.Cleared);
            undoArgs.SetTarget(MetaInfo.Undo);

            this.OnHistoryChanged(undoArgs);

            ResultEventArgs2 redoArgs = new ResultEventArgs2();
            redoArgs.SetSource(ThemeSettings.Cleared);
            redoArgs.SetTarget(MetaInfo.Redo);

            this.OnHistoryChanged(redoArgs);
        }

        /// <summary>
        /// Lève l'évènement de modification de l'historique
        /// </summary>
        protected void OnHistoryChanged(ResultEventArgs2 args)
        {
            if (!(this.historyChanged is null))
            {
                this.historyChanged(this, args);
            }
        }

        /// <summary>
        /// Commande permettant de redo des commandes
        /// </summary>
        /// <param name="count">Nombre de commandes à redo</param>
        public void Redo(int count)
        {
            // Redo runs only when at least count commands are waiting. Otherwise nothing changes
            // and an exception naming both counts is thrown. A count of zero or less passes this
            // check and the loop does nothing.
            if (this.redoStack.Count >= count)
            {
                // One id is shared by every step of this call so that listeners can group the
                // steps together.
                string groupId = System.Guid.NewGuid().ToString();

                for (int i = 0; i < count; i++)
                {
                    PendingChange command = this.redoStack[this.redoStack.Count - 1];

                    ResultEventArgs args = new ResultEventArgs(command, ServiceContext.Redo);
                    // The step index and the total count travel with each step; Redo(3) sends 0 of
                    // 3, 1 of 3 and 2 of 3.
                    args.SetResultCode(i);
                    args.SetResultIndex(count);
                    args.SetResultMessage(groupId);

                    this.OnCommandUndone(args);

                    // The command is popped only after the pre-notification, so listeners still
                    // see it on the redo list.
                    this.redoStack.RemoveAt(this.redoStack.Count - 1);

                    ResultEventArgs2 historyArgs = new ResultEventArgs2();
                    historyArgs.SetSource(ThemeSettings.Popped);
                    historyArgs.SetTarget(MetaInfo.Redo);
                    historyArgs.SetCount(1);

                    this.OnHistoryChanged(historyArgs);

                    // Begin reapplies the command, which then goes back onto the undo list. That
                    // push may trim the oldest undo entry.
                    command.Begin();

                    this.PushUndo(command);

                    // The same args object carries both the before and after notices for a step.
                    this.OnCommandExecuted(args);
                }

                return;
            }

            // The message is a resource format string filled with the requested count and the
            // available count.
            string message = string.Format(ResourceStrings.grv(2000418588), count.ToString(), this.redoStack.Count.ToString());

            throw new InvalidOperationException(message);
        }
        /// <summary>
        /// Commande permettant d'undo des commandes
        /// </summary>
        /// <param name="count">Nombre de commandes à undo</param>
        public void Undo(int count)
        {
            // Undo has the same count check and grouping id as Redo.
            if (this.undoStack.Count >= count)
            {
                string groupId = System.Guid.NewGuid().ToString();

                for (int i = 0; i < count; i++)
                {
                    PendingChange command = this.undoStack[this.undoStack.Count - 1];

                    // Only an active command on top is undone. If the top command is inactive, it
                    // stays in place and the iteration passes without any change.
                    if (command.GetIsActive())
                    {
                        ResultEventArgs args = new ResultEventArgs(command, ServiceContext.Undo);
                        args.SetResultCode(i);
                        args.SetResultIndex(count);
                        args.SetResultMessage(groupId);

                        this.OnCommandUndone(args);

                        this.undoStack.RemoveAt(this.undoStack.Count - 1);

                        ResultEventArgs2 historyArgs = new ResultEventArgs2();
                        historyArgs.SetSource(ThemeSettings.Popped);
                        historyArgs.SetTarget(MetaInfo.Undo);
                        historyArgs.SetCount(1);

                        this.OnHistoryChanged(historyArgs);

                        // End reverses the command, and the command then moves to the redo list.
                        command.End();

                        this.PushRedo(command);

                        this.OnCommandExecuted(args);
                    }
                }
                return;
            }

            string message = string.Format(ResourceStrings.grv(2000418679), count.ToString(), this.undoStack.Count.ToString());

            throw new InvalidOperationException(message);
        }
        /// <summary>
        /// Exécute et ajoute la commande
        /// </summary>
        public void Execute(PendingChange command)
        {
            // Listeners are told about the command before Begin runs, with no group id set.
            this.OnCommandUndone(new ResultEventArgs(command, ServiceContext.Execute));

            command.Begin();

            // The active flag is read after Begin, because commands such as ToggleStateCommand set
            // it there.
            if (command.GetIsActive())
            {
                this.PushUndo(command);
                // A new action discards everything that could have been redone, and this is
                // announced once as Cleared.
                this.redoStack.Clear();

                ResultEventArgs2 historyArgs = new ResultEventArgs2();
                historyArgs.SetSource(ThemeSettings.Cleared);
                historyArgs.SetTarget(MetaInfo.Redo);

                this.OnHistoryChanged(historyArgs);
            }

            ResultEventArgs args = new ResultEventArgs(command, ServiceContext.Execute);
            // A single command gets its own fresh group id.
            args.SetResultMessage(System.Guid.NewGuid().ToString());

            this.OnCommandExecuted(args);

            // A command that ended inactive wipes both lists, so no earlier step can be undone
            // past it.
            if (!command.GetIsActive())
            {
                this.Clear();
            }
        }
        /// <summary>
        /// Ajoute la commande
        /// </summary>
        public void Record(PendingChange command)
        {
            // A change tracker with no items is dropped without storing it or raising any event.
            if (command is IChangeTracker tracker && tracker.ItemCount() == 0)
            {
                return;
            }

            // Record never calls Begin; it only stores the command and raises the notices.
            if (command.GetIsActive())
            {
                this.PushUndo(command);
                this.redoStack.Clear();
            }

            ResultEventArgs args = new ResultEventArgs(command, ServiceContext.Execute);
            args.SetResultMessage(System.Guid.NewGuid().ToString());

            this.OnCommandExecuted(args);

            ResultEventArgs2 historyArgs = new ResultEventArgs2();
            historyArgs.SetSource(ThemeSettings.Cleared);
            historyArgs.SetTarget(MetaInfo.Redo);

            // This redo Cleared notice is sent whether or not the command was active.
            this.OnHistoryChanged(historyArgs);

            if (!command.GetIsActive())
            {
                this.Clear();
            }
        }
        /// <summary>
        /// Supprime des commandes s'il y en a trop
        /// </summary>
        public void Trim()
        {
            // The excess is counted against MaxNbCommands and removed from the oldest end. For
            // example, 25 entries with a limit of 20 gives 5 removed. A limit of 0 or less makes
            // every entry excess.
            int undoExcess = this.undoStack.Count - SOLMERENRoster.Properties.Settings.Default.MaxNbCommands;

            if (undoExcess > 0)
            {
                this.undoStack.RemoveRange(0, undoExcess);

                ResultEventArgs2 undoArgs = new ResultEventArgs2();
                undoArgs.SetSource(ThemeSettings.Trimmed);
                undoArgs.SetTarget(MetaInfo.Undo);
                undoArgs.SetCount(undoExcess);

                this.OnHistoryChanged(undoArgs);
            }

            int redoExcess = this.redoStack.Count - SOLMERENRoster.Properties.Settings.Default.MaxNbCommands;

            if (redoExcess > 0)
            {
                this.redoStack.RemoveRange(0, redoExcess);

                ResultEventArgs2 redoArgs = new ResultEventArgs2();
                redoArgs.SetSource(ThemeSettings.Trimmed);
                redoArgs.SetTarget(MetaInfo.Redo);
                redoArgs.SetCount(redoExcess);

                this.OnHistoryChanged(redoArgs);
            }
        }

        /// <summary>
        /// Ajoute si possible une commande en mode undo
        /// </summary>
        void PushUndo(PendingChange command)
        {
            // A limit of 0 or less disables storing: the command is dropped and no event is
            // raised.
            if (SOLMERENRoster.Properties.Settings.Default.MaxNbCommands > 0)
            {
                // At the limit, the oldest entry is dropped before the add. With a limit of 20 and
                // 20 entries, index 0 goes and the list stays at 20.
                if (this.undoStack.Count >= SOLMERENRoster.Properties.Settings.Default.MaxNbCommands)
                {
                    this.undoStack.RemoveAt(0);

                    ResultEventArgs2 trimArgs = new ResultEventArgs2();
                    trimArgs.SetSource(ThemeSettings.Trimmed);
                    trimArgs.SetTarget(MetaInfo.Undo);
                    trimArgs.SetCount(1);

                    this.OnHistoryChanged(trimArgs);
                }

                this.undoStack.Add(command);

                ResultEventArgs2 addArgs = new ResultEventArgs2();
                addArgs.SetSource(ThemeSettings.Pushed);
                addArgs.SetTarget(MetaInfo.Undo);
                addArgs.SetCount(1);
                // The command name travels with the Pushed notice so that listeners can display
                // it.
                addArgs.SetValues(new string[] { command.GetName() });

                this.OnHistoryChanged(addArgs);
            }
        }

        /// <summary>
        /// Ajoute si possible une commande en mode redo
        /// </summary>
        void PushRedo(PendingChange command)
        {
            if (SOLMERENRoster.Properties.Settings.Default.MaxNbCommands > 0)
            {
                // The oldest redo entry is dropped only once the list is already over the limit,
                // and the notice is sent before the removal. With a limit of 20, a list of 20
                // grows to 21, and only the next push drops one.
                if (this.redoStack.Count > SOLMERENRoster.Properties.Settings.Default.MaxNbCommands)
                {
                    ResultEventArgs2 trimArgs = new ResultEventArgs2();
                    trimArgs.SetSource(ThemeSettings.Trimmed);
                    trimArgs.SetTarget(MetaInfo.Redo);
                    trimArgs.SetCount(1);

                    this.OnHistoryChanged(trimArgs);

                    this.redoStack.RemoveAt(0);
                }

                this.redoStack.Add(command);

                ResultEventArgs2 addArgs = new ResultEventArgs2();
                addArgs.SetSource(ThemeSettings.Pushed);
                addArgs.SetTarget(MetaInfo.Redo);
                addArgs.SetCount(1);
                addArgs.SetValues(new string[] { command.GetName() });

                this.OnHistoryChanged(addArgs);
            }
        }

        /// <summary>
        /// Lève l'évènement signalant qu'une commande a été traitée
        /// </summary>
        /// <param name="args">Argument de l'évènement</param>
        protected void OnCommandExecuted(ResultEventArgs args)
        {
            // Nothing is raised when no handler is subscribed.
            if (!(this.commandExecuted is null))
            {
                this.commandExecuted(this, args);
            }
        }

        /// <summary>
        /// Lève l'évènement signalant qu'une commande va être traitée
        /// </summary>
        /// <param name="args">Argument de l'évènement</param>
        protected void OnCommandUndone(ResultEventArgs args)
        {
            // Listeners get a chance to see the command before it is run, undone or redone.
            if (!(this.commandUndone is null))
            {
                this.commandUndone(this, args);
            }
        }

        /// <summary>
        /// Subscription uses a lock-free loop: it combines the new handler with the current
        /// delegate and retries whenever CompareExchange finds that another thread replaced the
        /// field in between.
        /// </summary>
        internal void AddCommandExecuted(CommandEventHandler handler)
        {
            CommandEventHandler previous;
            CommandEventHandler combined;
            do
            {
                previous = this.commandExecuted;
                combined = (CommandEventHandler)System.Delegate.Combine(previous, handler);
            } while (System.Threading.Interlocked.CompareExchange(ref this.commandExecuted, combined, previous) != previous);
        }

        /// <summary>
        /// Removal uses the same retry loop. Removing a handler that is not subscribed leaves the
        /// delegate unchanged, and removing the last one sets the field to null.
        /// </summary>
        internal void RemoveCommandExecuted(CommandEventHandler handler)
        {
            CommandEventHandler previous;
            CommandEventHandler remaining;
            do
            {
                previous = this.commandExecuted;
                remaining = (CommandEventHandler)System.Delegate.Remove(previous, handler);
            } while (System.Threading.Interlocked.CompareExchange(ref this.commandExecuted, remaining, previous) != previous);
        }

        internal void AddCommandUndone(CommandEventHandler handler)
        {
            CommandEventHandler previous;
            CommandEventHandler combined;
            do
            {
                previous = this.commandUndone;
                combined = (CommandEventHandler)System.Delegate.Combine(previous, handler);
            } while (System.Threading.Interlocked.CompareExchange(ref this.commandUndone, combined, previous) != previous);
        }

        internal void RemoveCommandUndone(CommandEventHandler handler)
        {
            CommandEventHandler previous;
            CommandEventHandler remaining;
            do
            {
                previous = this.commandUndone;
                remaining = (CommandEventHandler)System.Delegate.Remove(previous, handler);
            } while (System.Threading.Interlocked.CompareExchange(ref this.commandUndone, remaining, previous) != previous);
        }

        /// <summary>
        /// This is the public counterpart of the same lock-free pattern, for history notices.
        /// </summary>
        public void AddHistoryChanged(HistoryChangedHandler handler)
        {
            HistoryChangedHandler previous;
            HistoryChangedHandler combined;
            do
            {
                previous = this.historyChanged;
                combined = (HistoryChangedHandler)System.Delegate.Combine(previous, handler);
            } while (System.Threading.Interlocked.CompareExchange(ref this.historyChanged, combined, previous) != previous);
        }

        public void RemoveHistoryChanged(HistoryChangedHandler handler)
        {
            HistoryChangedHandler previous;
            HistoryChangedHandler remaining;
            do
            {
                previous = this.historyChanged;
                remaining = (HistoryChangedHandler)System.Delegate.Remove(previous, handler);
            } while (System.Threading.Interlocked.CompareExchange(ref this.historyChanged, remaining, previous) != previous);
        }
    }

#pragma warning restore CS0660, CS0661

    /// <summary>
    /// Filtres des messages d'entrée de l'application
    /// </summary>
    public static class InputFilters
    {
        public static void Initialize()
        {
        }

        /// <summary>
        /// Bloque les frappes clavier et les clics de souris
        /// </summary>
        sealed class InputBlockingFilter : IMessageFilter
        {
            /// <summary>
            /// A single shared instance of the filter.
            /// </summary>
            public static IMessageFilter Instance = new InputBlockingFilter();

            /// <summary>
            /// Returning true swallows the message before any control receives it. The listed
            /// message ids are stopped and all other messages pass through.
            /// </summary>
            public bool PreFilterMessage(ref Message m)
            {
                switch (m.Msg)
                {
                    case 0x0100:
                    case 0x0201:
                    case 0x0203:
                    case 0x0204:
                        {
                            return true;
                        }
                    default:
                        {
                            return false;
                        }
                }
            }
        }
    }

    [MetadataAttribute("CSTD0013", "CSTW0013", "CST0016", Priority = 13)]
    sealed class SharedCallCounter : MetricBase
    {
        public SharedCallCounter(EmployeeRosterItem owner, ElementState filter)
            : base(owner, filter)
        {
        }

        /// <summary>
        /// The value is recomputed on every call. For each shift of the owner, it counts the other
        /// entries whose employee's owner is one of the report filters stored in the filter's
        /// parts.
        /// </summary>
        public override uint GetVersion()
        {
            // All counters are reset, so repeated calls do not accumulate.
            isEnabled = true;
            version = 0;
            sharedCount = 0;
            shiftCount = 0;

            if (this.filter.GetParts().Count > 0)
            {
                // Each part's payload is cast to ReportFilter; a payload of any other type throws
                // here.
                List<ReportFilter> filters = new List<ReportFilter>(this.filter.GetParts().Count);

                foreach (StateSnapshot snapshot in this.filter.GetParts())
                {
                    filters.Add((ReportFilter)snapshot.GetPayload());
                }

                bool shared;

                foreach (ShiftEditor shift in this.owner.GetEntries())
                {
                    shared = false;

                    foreach (EmployeeRosterItem entry in shift.GetEntries())
                    {
                        // A reference comparison skips the owner itself, so only other people on
                        // the same shift count.
                        if (!((object)entry == (object)this.owner) && filters.Contains(entry.GetEmployee().GetOwner()))
                        {
                            shared = true;
                            sharedCount++;
                        }
                    }

                    // shiftCount counts shifts that have at least one match, while sharedCount
                    // counts the matching entries. For example, shifts with 2 matches and with 0
                    // matches give sharedCount 2 and shiftCount 1.
                    if (shared)
                    {
                        shiftCount++;
                    }
                }

                if (sharedCount > 0)
                {
                    // The cost is sharedCount times GetDuration(). isEnabled set to false makes BuildKey
                    // produce the formatted text.
                    this.version = (uint)(sharedCount * this.filter.GetDuration());
                    this.isEnabled = false;
                }
            }

            // version was set to 0 above, so Value always exists here.
            return this.version.Value;
        }

        protected override string BuildKey()
        {
            // An empty key means nothing was shared. Otherwise the text reports both counters.
            return this.isEnabled ? string.Empty : FormatKey(ResourceStrings.grv(2000305977), new string[] { this.sharedCount.ToString(), this.shiftCount.ToString() });
        }

        public override bool IsReady
        {
            get
            {
                // Because this always returns false, CostGraph never caches a person who has this
                // component and recomputes that person every time.
                return false;
            }
        }

        int shiftCount, sharedCount;
    }

    /// <summary>
    /// Cette commande permet de retirer un roulement d'un groupe
    /// </summary>
    sealed class AttachCommand : ProcessorBase
    {
        /// <summary>
        /// Cette commande permet de retirer un roulement d'un groupe
        /// </summary>
        /// <param name="session">roulement à retirer du groupe</param>
        /// <param name="group">Groupe concerné</param>
        public AttachCommand(WorkspaceSession session, RosterGroup group)
        {
            this.session = session;
            // The inner operation is built with the session and a true flag; it is run and
            // reversed together with the group change.
            this.operation = new ShiftChangeOperation(session, true);
            this.group = group;
            this.name = FormatText(ResourceStrings.grv(2000335316), new string[] { session.GetOwnerName() });

            this.context.SetItems(new List<Booking2>(session.GetItems()));
            this.context.SetHasTotals(true);
            this.context.SetHasTitle(true);
        }

        WorkspaceSession session;
        ShiftChangeOperation operation;
        RosterGroup group;

        /// <summary>
        /// Réalise l'opération
        /// </summary>
        protected override int OnBegin()
        {
            // The inner operation runs before the session leaves the group.
            this.operation.Begin();
            this.group.DeleteEntry(this.session);

            this.isActive = true;

            return 0;
        }

        /// <summary>
        /// Annule la commande
        /// </summary>
        protected override int OnEnd()
        {
            // The steps are reversed in the same order: the operation ends first, and then the
            // session is added back to the group.
            this.operation.End();
            this.group.AddEntry(this.session);

            this.isActive = false;

            return 0;
        }
    }
}

/*
 * Record for one filter's session in a workspace. It owns a booking list and an attribute set, and
 * forwards owner-related queries to its report filter. Adding a booking ignores duplicates, while
 * removing one also takes it out of the owner's view state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

using CG = SOLMERENRoster.Properties.Resources;

    internal sealed class WorkspaceSession : Record, DataRepository
    {
        #region Private Instance Variables

        private List<Booking2> items;
        private ReportFilter owner;
        private bool locked;
        private IAttributes options;

        #endregion

        #region Construction + Break-down

        /// <summary>
        /// A fresh Guid is drawn on every construction, so two sessions for one filter still have
        /// different ids. Locked starts false.
        /// </summary>
        public WorkspaceSession(ReportFilter filter)
        {
            this.SetOwner(filter);
            this.SetOptions(new IAttributes());
            this.items = new List<Booking2>();
            this.SetId(Guid.NewGuid());
        }

        #endregion

        #region Getter / Setter Properties

        public ReportFilter GetOwner()
        {
            return this.owner;
        }

        public void SetOwner(ReportFilter filter)
        {
            this.owner = filter;
        }

        /// <summary>
        /// This accessor and the other owner accessors dereference the owner directly, so a null
        /// filter makes them throw NullReferenceException.
        /// </summary>
        public String GetOwnerName()
        {
            return this.GetOwner().GetOwnerName();
        }

        /// <summary>
        /// The lock flag is only stored here; AddItem and RemoveItem do not check it.
        /// </summary>
        public bool IsLocked()
        {
            return this.locked;
        }

        public void SetLocked(bool value)
        {
            this.locked = value;
        }

        [
            SpecialName
        ]
        public IAttributes Options()
        {
            return this.options;
        }

        /// <summary>
        /// Returns the same object as Options(), so changes made through either are shared.
        /// </summary>
        public IAttributes GetAttributes() { return this.options; }

        public void SetOptions(IAttributes value)
        {
            this.options = value;
        }

        public List<Booking2> GetItems()
        {
            return this.items;
        }

        public RuleStore GetOwnerSchema()
        {
            return this.GetOwner().GetExportSettings();
        }

        public ReservationBook GetOwnerRoot()
        {
            return this.GetOwner().GetViewState();
        }

        public bool IsFullTime()
        {
            return this.GetOwner().IsFullTime();
        }

        public ColoredSlot GetOwnerLayout()
        {
            return this.GetOwner().GetKind();
        }

        [
            SpecialName
        ]
        public String OwnerName()
        {
            return this.GetOwnerName();
        }

        public void AddItem(Booking2 item)
        {
            // Contains uses the booking's equality, so a booking that is equal to one already
            // present leaves the list unchanged.
            if (this.items.Contains(item) == false)
            {
                this.items.Add(item);
            }
        }

        public void RemoveItem(Booking2 item)
        {
            this.items.Remove(item);
            // This runs even when the booking was not in this session's list, so the owner's view
            // state is always asked to drop it.
            this.GetOwnerRoot().RemoveItem(item);
        }

        #endregion
    }

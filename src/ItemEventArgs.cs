/*
 * Carries one roster group to event handlers; the group is fixed at construction and can only be
 * read afterwards.
 */
using System;

using CG = SOLMERENRoster.Properties.Resources;

    internal sealed class ItemEventArgs : EventArgs
    {
        #region Private Instance Variables

        private RosterGroup selectedItem;

        #endregion

        /// <summary>
        /// The item is stored exactly as given, including null.
        /// </summary>
        public ItemEventArgs(RosterGroup item)
        {
            this.SetSelectedItem(item);
        }

        #region Getter / Setter Properties

        public RosterGroup GetSelectedItem()
        {
            return this.selectedItem;
        }

        private void SetSelectedItem(RosterGroup item)
        {
            this.selectedItem = item;
        }

        #endregion
    }

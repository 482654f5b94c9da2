/*
 * Mutable event data holding a dirty flag, a host text pair and a pending change; any holder of
 * the args can read or replace each value.
 */
using System;

    internal sealed class ViewStateEventArgs : EventArgs
    {
        #region Private Instance Variables

        /// <summary>
        /// Dirty starts false, and host and binding stay null until their setters are called.
        /// </summary>
        private bool dirty = default(bool);
        private TextPair host;
        private PendingChange binding;

        #endregion

        #region Getter/Setter Properties

        public bool IsDirty()
        {
            return this.dirty;
        }

        public void SetDirty(bool value)
        {
            this.dirty = value;
        }

        public TextPair GetHost()
        {
            return this.host;
        }

        public void SetHost(TextPair value)
        {
            this.host = value;
        }

        public PendingChange GetBinding()
        {
            return this.binding;
        }

        public void SetBinding(PendingChange value)
        {
            this.binding = value;
        }

        #endregion
    }

    /// <summary>
    /// A text pair with a mutable integer priority and an ascending comparison for sorting.
    /// </summary>
    internal sealed class PriorityItem : TextPair
    {
        #region Private Instance Variables

        private int priority;

        public PriorityItem(string primaryText, string secondaryText, int priority) : base(primaryText, secondaryText) { this.priority = priority; }

        #endregion

        #region Getter / Setter Properties

        public int GetPriority()
        {
            return priority;
        }

        public void SetPriority(int value)
        {
            priority = value;
        }

        #endregion

        #region Default Sorting 

        /// <summary>
        /// Matches Comparison&lt;PriorityItem&gt;, so List.Sort(ComparePriority) puts lower numbers
        /// first. For example, priorities 3 and 1 return 1, which places the item with priority 1
        /// ahead. A null first argument throws.
        /// </summary>
        public static int ComparePriority(PriorityItem first, PriorityItem second)
        {
            if (first.GetPriority() > second.GetPriority())
            {
                return 1;
            }
            else if (first.GetPriority() < second.GetPriority())
            {
                return -1;
            }

            return 0;
        }

        #endregion
    }

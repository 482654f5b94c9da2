/*
 * An abstract form component that owns a list of Change items and derives its own enabled and
 * expanded flags from them. Each addition passes the item's context to context.dip and turns on a
 * flag the item has. Items are added either as they are or after Initialize. Measure reinitialises
 * every item in list order, while GetSize calls Calculate on each item from last to first and then
 * clears the expanded flag; both first clear isEnabled and return 0.
 */
namespace SOLMERENRoster {
    using System.Collections.Generic;
    
    internal abstract class ItemCollectionBase : FormComponentBase {
        
        private System.Collections.Generic.List<Change> items;

        /// <summary>
        /// Starts disabled with an empty list; only an enabled item, once added, turns isEnabled
        /// on.
        /// </summary>
        public ItemCollectionBase(string name) {
            this.displayName = name;
            this.SetItems(new System.Collections.Generic.List<Change>());
            this.isEnabled = false;
        }
        
        protected System.Collections.Generic.List<Change> GetItems() {
            return this.items;
        }
        
        private void SetItems(System.Collections.Generic.List<Change> list) {
            this.items = list;
        }
        
        protected void AddItem(Change item) {
            this.GetItems().Add(item);
            this.context.dip(item.get_Context());
            if ((item.get_IsEnabled() == true)) {
                this.isEnabled = true;
            }
            if ((item.get_IsExpanded() == true)) {
                this.isExpanded = true;
            }
        }
        
        /// <summary>
        /// Unlike AddItem, the item is initialised before its flags and context are read.
        /// </summary>
        protected void AddItemAndInitialize(Change item) {
            this.GetItems().Add(item);
            item.Initialize();
            if ((item.get_IsEnabled() == true)) {
                this.isEnabled = true;
            }
            if ((item.get_IsExpanded() == true)) {
                this.isExpanded = true;
            }
            this.context.dip(item.get_Context());
        }
        
        protected override int Measure() {
            this.isEnabled = false;
            foreach (Change item in this.GetItems()) {
                item.Initialize();
                this.context.dip(item.get_Context());
                if ((item.get_IsExpanded() == true)) {
                    this.isExpanded = true;
                }
                if ((item.get_IsEnabled() == true)) {
                    this.isEnabled = true;
                }
            }
            return 0;
        }
        
        protected override int GetSize() {
            this.isEnabled = false;
            for (int index = (this.GetItems().Count - 1); (index >= 0); index = (index - 1)) {
                this.GetItems()[index].Calculate();
                this.context.dip(this.GetItems()[index].get_Context());
                if ((this.GetItems()[index].get_IsEnabled() == true)) {
                    this.isEnabled = true;
                }
            }
            this.isExpanded = false;
            return 0;
        }
    }
}

/*
 * A user control that lists the items of one configured type and lets the user add, edit and
 * delete them. Configure sets the type, tooltips and columns and fills the list through the load
 * delegate, which supplies the rows on each refresh. Add and edit open an editor chosen by type
 * and refresh on OK, raising the change event only for schedule entries. Delete asks the action
 * delegate for a change and runs it through the command history. The Add and Remove methods update
 * the fields that hold the three delegates.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

/// <summary>
/// Control for adding, editing and deleting the items of one type
/// </summary>
internal sealed class ItemListEditor : UserControl
{
    private ActionHandler itemAction;
    private ItemsLoader itemsLoad;
    private EventHandler itemsChanged;
    private Type componentType;

    private System.ComponentModel.IContainer components;

    private Label label_version;
    private Button bt_add;
    private OwnerDrawListView functionsView;
    private ColumnHeader function;
    private ColumnHeader function_color;
    private ColumnHeader function_order;
    private Button bt_del;
    private Button bt_edit;
    private Label label_caption;

    /// <summary>
    /// Delegate for deletion
    /// </summary>
    /// <param name="handler"></param>
    public void AddActionHandler(ActionHandler handler)
    {
        ActionHandler temp = itemAction;
        ActionHandler previous;
        do
        {
            previous = temp;
            ActionHandler newtemp = (ActionHandler)System.Delegate.Combine(previous, handler);
            temp = global::System.Threading.Interlocked.CompareExchange(ref itemAction, newtemp, previous);
        } while (!ReferenceEquals(temp, previous));
    }

    public void RemoveActionHandler(ActionHandler handler)
    {
        ActionHandler temp = itemAction;
        ActionHandler previous;
        do
        {
            previous = temp;
            ActionHandler newtemp = (ActionHandler)System.Delegate.Remove(previous, handler);
            temp = global::System.Threading.Interlocked.CompareExchange(ref itemAction, newtemp, previous);
        } while (!ReferenceEquals(temp, previous));
    }

    /// <summary>
    /// Delegate for loading the list items
    /// </summary>
    /// <param name="handler"></param>
    public void AddLoadHandler(ItemsLoader handler)
    {
        ItemsLoader temp = itemsLoad;
        ItemsLoader previous;
        do
        {
            previous = temp;
            ItemsLoader newtemp = (ItemsLoader)System.Delegate.Combine(previous, handler);
            temp = global::System.Threading.Interlocked.CompareExchange(ref itemsLoad, newtemp, previous);
        } while (!ReferenceEquals(temp, previous));
    }

    public void RemoveLoadHandler(ItemsLoader handler)
    {
        ItemsLoader temp = itemsLoad;
        ItemsLoader previous;
        do
        {
            previous = temp;
            ItemsLoader newtemp = (ItemsLoader)System.Delegate.Remove(previous, handler);
            temp = global::System.Threading.Interlocked.CompareExchange(ref itemsLoad, newtemp, previous);
        } while (!ReferenceEquals(temp, previous));
    }

    /// <summary>
    /// Delegate for changes of schedule entries
    /// </summary>
    /// <param name="handler"></param>
    public void AddChangedHandler(EventHandler handler)
    {
        EventHandler temp = itemsChanged;
        EventHandler previous;
        do
        {
            previous = temp;
            EventHandler newtemp = (EventHandler)System.Delegate.Combine(previous, handler);
            temp = global::System.Threading.Interlocked.CompareExchange(ref itemsChanged, newtemp, previous);
        } while (!ReferenceEquals(temp, previous));
    }

    public void RemoveChangedHandler(EventHandler handler)
    {
        EventHandler temp = itemsChanged;
        EventHandler previous;
        do
        {
            previous = temp;
            EventHandler newtemp = (EventHandler)System.Delegate.Remove(previous, handler);
            temp = global::System.Threading.Interlocked.CompareExchange(ref itemsChanged, newtemp, previous);
        } while (!ReferenceEquals(temp, previous));
    }

    public String GetTitle()
    {
        return label_caption.Text;
    }

    public void SetTitle(string name)
    {
        this.label_caption.Text = name;
    }

    public String GetStatus()
    {
        return label_version.Text;
    }

    public void SetStatus(String type)
    {
        label_version.Text = type;
    }

    /// <summary>
    /// RefreshItems runs here, so a load handler must already be added. The status label is shown
    /// only while WorkflowController reports it is not running.
    /// </summary>
    public void Configure(ColumnHeader[] controls, Type type, string areaName, ToolTip tooltip)
    {
        componentType = type;

        tooltip.SetToolTip(bt_add, Strings.AddNew + areaName);
        tooltip.SetToolTip(bt_edit, Strings.EditSelected + areaName);
        tooltip.SetToolTip(bt_del, Strings.DeleteSelected + areaName);

        functionsView.Columns.Clear();
        functionsView.Columns.AddRange(controls);
        RefreshItems();
        label_version.Visible = !WorkflowController.GetRunning();
    }

    /// <summary>
    /// The load delegate is called without a null check, so a handler must be registered first.
    /// Items are cleared before it runs, so if it throws the list stays empty. The finally block
    /// still ends the update, so the view repaints.
    /// </summary>
    public void RefreshItems()
    {
        functionsView.BeginUpdate();

        functionsView.Items.Clear();

        try
        {
            SelectionEventArgs lc = new SelectionEventArgs();
            lc.SetItemType(componentType);

            itemsLoad(this, lc);

            foreach (ListViewItem item in lc.GetItems())
            {
                functionsView.Items.Add(item);
            }
        }
        finally
        {
            functionsView.EndUpdate();
        }
    }

    private void OnSelectedValueChanged(object sender, EventArgs e)
    {
        // Edit and delete are usable only while a row is selected. MultiSelect is off, so at most
        // one row can be.
        this.bt_edit.Enabled = this.bt_del.Enabled = (functionsView.SelectedItems.Count > 0);
    }

    private void OnDoubleClick(object sender, EventArgs e)
    {
        // Double-click reuses the edit button's handler rather than opening the editor itself.
        if (functionsView.SelectedItems.Count > 0)
        {
            bt_edit.PerformClick();
        }
    }

    private void OnKey(object sender, KeyEventArgs e)
    {
        // The Delete key, on key release, runs the same path as the delete button.
        if (e.KeyCode == Keys.Delete && functionsView.SelectedIndices.Count > 0)
        {
            bt_del.PerformClick();
        }
    }

    /// <summary>
    /// Maps the exact type to its editor. A null item gives a form for a new item; otherwise the
    /// item is passed in, cast to that type. For example, typeof(Category) with a selected item
    /// yields an ItemEditDialog for that item. Any other type, including a subclass of a listed
    /// one, throws ArgumentException.
    /// </summary>
    private static ValidatingUserControl InitializeHostedComponent(Type type, EntryItem obj)
    {
        if (type == typeof(Tier))
        {
            if (obj != null)
                return new EntryEditForm(obj as Tier);
            else
                return new EntryEditForm();
        }
        else if (type == typeof(ScheduleEntry))
        {
            if (obj != null)
                return new ProfileEditForm(obj as ScheduleEntry);
            else
                return new ProfileEditForm();
        }
        else if (type == typeof(Category2))
        {
            if (obj != null)
                return new PersonEditDialog(obj as Category2);
            return new PersonEditDialog();
        }
        else if (type == typeof(Account))
        {
            if (obj != null)
                return new EmployeeEditor(obj as Account);
            else
                return new EmployeeEditor();
        }
        else if (type == typeof(Category))
        {
            if (obj != null)
                return new ItemEditDialog(obj as Category);
            else
                return new ItemEditDialog();
        }
        else if (type == typeof(CatalogItem))
        {
            if (obj != null)
                return new ItemEditorForm(obj as CatalogItem);
            else
                return new ItemEditorForm();
        }
        else
        {
            throw new System.ArgumentException(Strings.UnknownTypeEncountered + type.Name);
        }
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// The click handlers are written inline here. Delete takes the selected row's Tag and lets the
    /// action delegate fill in a change or cancel. Only when it is not cancelled does it execute
    /// that change through CommandHistory and reload the list.
    /// </summary>
    private void InitializeComponent()
    {
        this.label_version = new System.Windows.Forms.Label();
        this.bt_add = new System.Windows.Forms.Button();
        this.functionsView = new OwnerDrawListView();
        this.function = new System.Windows.Forms.ColumnHeader();
        this.function_color = new System.Windows.Forms.ColumnHeader();
        this.function_order = new System.Windows.Forms.ColumnHeader();
        this.bt_del = new System.Windows.Forms.Button();
        this.bt_edit = new System.Windows.Forms.Button();
        this.label_caption = new System.Windows.Forms.Label();
        this.SuspendLayout();

        //label_version
        this.label_version.AutoSize = true;
        this.label_version.Location = new System.Drawing.Point(22, 235);
        this.label_version.Name = "label_version";
        this.label_version.Size = new System.Drawing.Size(59, 13);
        this.label_version.TabIndex = 21;
        this.label_version.Text = "label_version";
        //
        // bt_add
        //            
        this.bt_add.Image = Resources2.LoadBitmap05();
        this.bt_add.Location = new System.Drawing.Point(295, 48);
        this.bt_add.Name = "bt_add";
        this.bt_add.Size = new System.Drawing.Size(34, 23);
        this.bt_add.TabIndex = 16;
        this.bt_add.UseVisualStyleBackColor = true;
        this.bt_add.Click += new System.EventHandler(delegate(System.Object o, System.EventArgs e)
        {
            using (ValidatingUserControl thisTextEditorComponent = ItemListEditor.InitializeHostedComponent(componentType, null))
            {
                if (thisTextEditorComponent.ShowHostDialog() == DialogResult.OK)
                {
                    RefreshItems();
                    if (itemsChanged != null && (componentType == typeof(ScheduleEntry)))
                    {
                        itemsChanged(this, System.EventArgs.Empty);
                    }
                }
            }
        });
        //
        // functionsView
        //
        this.functionsView.SetAutoSizeSuppressed(false);
        System.Windows.Forms.ColumnHeader[] controls = new System.Windows.Forms.ColumnHeader[3]
        {
            this.function, this.function_color, this.function_order
        };
        this.functionsView.Columns.AddRange(controls);
        this.functionsView.SetDrawFlags(ListViewStyle.GridLines | ListViewStyle.AlternatingRows);
        this.functionsView.FullRowSelect = true;
        this.functionsView.SetSmallImages(null);
        this.functionsView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        this.functionsView.Location = new System.Drawing.Point(13, 38);
        this.functionsView.MultiSelect = false;
        this.functionsView.Name = "functionsView";
        this.functionsView.OwnerDraw = true;
        this.functionsView.Size = new System.Drawing.Size(277, 180);
        this.functionsView.TabIndex = 20;
        this.functionsView.UseCompatibleStateImageBehavior = false;
        this.functionsView.View = System.Windows.Forms.View.Details;
        this.functionsView.SelectedIndexChanged += new System.EventHandler(this.OnSelectedValueChanged);
        this.functionsView.DoubleClick += new System.EventHandler(this.OnDoubleClick);
        this.functionsView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKey);
        //
        // function
        //
        this.function.Text = "Classificationt";
        this.function.Width = 83;
        //
        // function_color
        //
        this.function_color.Text = "Color";
        this.function_color.Width = 77;
        //
        // function_order
        //
        this.function_order.Text = "Display order";
        this.function_order.Width = 89;
        //
        // bt_del
        //
        this.bt_del.Enabled = false;
        this.bt_del.Image = Resources2.LoadBitmap30();
        this.bt_del.Location = new System.Drawing.Point(295, 106);
        this.bt_del.Name = "bt_del";
        this.bt_del.Size = new System.Drawing.Size(34, 23);
        this.bt_del.TabIndex = 17;
        this.bt_del.UseVisualStyleBackColor = true;
        this.bt_del.Click += new System.EventHandler(delegate(System.Object o, System.EventArgs e)
        {
            if (functionsView.SelectedIndices.Count == 0)
            {
                return;
            }
            EntryItem st = functionsView.SelectedItems[0].Tag as EntryItem;

            ActionContext ee = new ActionContext();
            ee.SetItem(st);
            itemAction(this, ee);

            if (ee.IsCancelled())
            {
                return;
            }

            CommandHistory.GetInstance().ExecuteCommand(ee.GetChange());
            RefreshItems();
        });
        //
        // button bt_edit
        //
        this.bt_edit.Enabled = false;
        this.bt_edit.Image = Resources2.LoadBitmap56();
        this.bt_edit.Location = new System.Drawing.Point(296, 77);
        this.bt_edit.Name = "bt_edit";
        this.bt_edit.Size = new System.Drawing.Size(33, 23);
        this.bt_edit.TabIndex = 19;
        this.bt_edit.UseVisualStyleBackColor = true;
        this.bt_edit.Click += new System.EventHandler(delegate(System.Object o, System.EventArgs e)
        {
            if (functionsView.SelectedIndices.Count >= 1)
            {
                EntryItem st = functionsView.SelectedItems[0].Tag as EntryItem;

                using (ValidatingUserControl thisTextEditorComponent = ItemListEditor.InitializeHostedComponent(componentType, st))
                {
                    if (thisTextEditorComponent.ShowHostDialog() == DialogResult.OK)
                    {
                        RefreshItems();
                        if (itemsChanged != null && (componentType == typeof(ScheduleEntry)))
                        {
                            itemsChanged(this, System.EventArgs.Empty);
                        }
                    }
                }
            }
        });
        //
        // label_caption
        //
        this.label_caption.AutoSize = true;
        this.label_caption.BackColor = System.Drawing.Color.Transparent;
        this.label_caption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label_caption.ForeColor = System.Drawing.Color.RoyalBlue;
        this.label_caption.Location = new System.Drawing.Point(10, 11);
        this.label_caption.Name = "label_caption";
        this.label_caption.Size = new System.Drawing.Size(54, 13);
        this.label_caption.TabIndex = 18;
        this.label_caption.Text = "label_caption";

        //
        // ItemListEditor
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.AutoSize = true;
        this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.BackColor = System.Drawing.Color.Transparent;
        this.Controls.Add(this.label_version);
        this.Controls.Add(this.bt_add);
        this.Controls.Add(this.functionsView);
        this.Controls.Add(this.bt_del);
        this.Controls.Add(this.bt_edit);
        this.Controls.Add(this.label_caption);
        this.Name = "ItemListEditor";
        this.Size = new System.Drawing.Size(332, 248);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion
}

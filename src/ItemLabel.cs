/*
 * A bordered label that shows one day record's date over a grey gradient. Clicking selects that
 * record's schedule and focuses the label, double-clicking runs the record's time task, and
 * hovering swaps the two gradient colours.
 */
using System.Drawing;
using System.Windows.Forms;

internal sealed class ItemLabel : GradientLabel
{
	private System.ComponentModel.IContainer components;
	private DayRecord item;

	/// <summary>
	/// The label of day at (left, top), with a grey gradient.
	/// </summary>
	public ItemLabel(int left, int top, DayRecord day)
	{
		InitializeComponent();
		SetStartColor(Color.Gray);
		SetEndColor(Color.LightGray);
		SetItem(day);
		UpdateText();
		Location = new Point(left, top);
	}

	public DayRecord GetItem()
	{
		return this.item;
	}

	public void SetItem(DayRecord item)
	{
		this.item = item;
	}

	/// <summary>
	/// Reads the stored item each time, so call it again after SetItem. Records whose group is a
	/// template get the compact date format.
	/// </summary>
	public void UpdateText()
	{
		if (GetItem().GetGroup().IsTemplate())
			this.Text = GetItem().FormatDate(DateFormat.Compact);
		else
			this.Text = GetItem().FormatDate(DateFormat.Standard);
	}

    private void lscale_DoubleClick(object sender, System.EventArgs e)
    {
        WorkflowActions.RunTimeTask(GetItem());
    }

    private void Label_MouseClick(object sender, MouseEventArgs e)
    {
        ActiveSelection.SelectSchedule(GetItem());
        this.Focus();
    }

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

	/// <summary>
	/// MouseEnter and MouseLeave each swap the start and end colours, so a matching enter and leave
	/// pair puts the gradient back as it was.
	/// </summary>
	private void InitializeComponent()
	{
		this.SuspendLayout();
		this.Size = new Size(100, 25);
        BackColor = Color.Ivory;
		Font = new Font("Microsoft Sans Serif", 7, FontStyle.Bold, GraphicsUnit.Point, (byte)(238));
		TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		BorderStyle = BorderStyle.FixedSingle;
        MouseEnter += delegate(object a, System.EventArgs e)
        {
			Color tempColor = GetStartColor();
			SetStartColor(GetEndColor());
			SetEndColor(tempColor);
            Invalidate();
        };
        MouseLeave += new System.EventHandler((a, e) => {
            Color tempColor = GetStartColor();
            SetStartColor(GetEndColor());
            SetEndColor(tempColor);
            Invalidate();
        });
        MouseClick += Label_MouseClick;
        DoubleClick += lscale_DoubleClick;
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}

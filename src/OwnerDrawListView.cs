/*
 * A ListView that limits and auto-fills its last column and can paint column headers itself. The
 * drawFlags bits choose header and row drawing: DefaultMode hands headers back to the control,
 * GradientMode paints them with gray gradients, text and an optional image from imageList, and
 * OwnerDrawFullSelecteMode turns off default row drawing. In WndProc the last column is resized to
 * fill the view, but only when the client width or the other columns' total width has changed
 * since the last resize.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

internal sealed class OwnerDrawListView : ListView
{
	private ImageList imageList;
	private bool autoSizeSuppressed;
	/// <summary>
	/// Bit flags tested with &amp;; DefaultMode is checked first, so it wins over GradientMode when
	/// both are set.
	/// </summary>
	private ColumnSizing drawFlags;
	// The client width and the other columns' widths that the last column was last sized for.
	private int sizedForWidth = -1;
	/// <summary>
	/// Both start at -1 so the first qualifying message always resizes the last column.
	/// </summary>
	private int sizedForColumns = -1;
	public OwnerDrawListView()
	{
		ColumnWidthChanging += HandleColumnWidthChanging;
		DrawColumnHeader += HandleDrawColumnHeader;
		DrawItem += HandleDrawItem;
		DrawSubItem += HandleDrawSubItem;
	}
	public ImageList GetImageList()
	{
		return this.imageList;
	}
	public void SetImageList(ImageList value)
	{
		this.imageList = value;
	}
	public bool IsAutoSizeSuppressed()
	{
		return this.autoSizeSuppressed;
	}
	public void SetAutoSizeSuppressed(bool value)
	{
		this.autoSizeSuppressed = value;
	}
	public ColumnSizing GetDrawFlags()
	{
		return this.drawFlags;
	}
	public void SetDrawFlags(ColumnSizing value)
	{
		this.drawFlags = value;
	}
	private void HandleColumnWidthChanging(object sender, System.Windows.Forms.ColumnWidthChangingEventArgs e)
	{
		System.Windows.Forms.ColumnHeader header = this.Columns[e.ColumnIndex];
		// Only the column displayed last is limited, so the columns together never get wider than
		// the client area; for example client width 300 and other columns totalling 200 turn a
		// drag to 150 into 100.
		if (header.DisplayIndex == this.Columns.Count - 1)
		{
			int otherWidth = 0;
			foreach (System.Windows.Forms.ColumnHeader column in this.Columns)
			{
				otherWidth += column.Width;
			}
			// The loop added every column including the one being resized, so its current width is
			// taken back out.
			otherWidth -= header.Width;
			if (otherWidth + e.NewWidth > this.ClientSize.Width)
			{
				e.NewWidth = this.ClientSize.Width - otherWidth;
			}
		}
	}
	private void HandleDrawColumnHeader(object sender, System.Windows.Forms.DrawListViewColumnHeaderEventArgs e)
	{
		if ((this.GetDrawFlags() & ColumnSizing.DefaultMode) != ColumnSizing.None)
		{
			e.DrawDefault = true;
			return;
		}
		if ((this.GetDrawFlags() & ColumnSizing.GradientMode) != ColumnSizing.None)
		{
			e.DrawBackground();
			System.Drawing.Rectangle bounds = e.Bounds;
			// LinearGradientBrush throws on a rectangle with zero width or height, so such headers
			// fall back to default drawing.
			if (bounds.Width == 0 || bounds.Height == 0)
			{
				e.DrawDefault = true;
				return;
			}
			LinearGradientBrush brush = new LinearGradientBrush(e.Bounds, Color.Gray, Color.LightGray, 90f);
			try
			{
				e.Graphics.FillRectangle(brush, e.Bounds);
			}
			finally
			{
				brush.Dispose();
			}
			e.Graphics.DrawLine(Pens.DarkGray, e.Bounds.Right - 1, 3, e.Bounds.Right - 1, e.Bounds.Height - 3);
			Pen darkGray = Pens.DarkGray;
			e.Graphics.DrawLine(darkGray, 1, e.Bounds.Height - 2, e.Bounds.Right - 1, e.Bounds.Height - 2);
			if ((e.State & ListViewItemStates.Selected) != 0)
			{
				LinearGradientBrush selectedBrush = new LinearGradientBrush(e.Bounds, Color.LightGray, Color.Gray, 45f);
				try
				{
					e.Graphics.FillRectangle(selectedBrush, e.Bounds);
				}
				finally
				{
					selectedBrush.Dispose();
				}
			}
			// The image goes 3 pixels past the text's right edge: left-aligned, offset is 3 plus
			// text width; centered, the text ends at (text width + header width) / 2, so header
			// 100 and text 40 give 3 + 70 = 73.
			int offset = 3;
			System.Windows.Forms.TextFormatFlags textFormatFlags = System.Windows.Forms.TextFormatFlags.WordEllipsis;
			if (e.Header.TextAlign == System.Windows.Forms.HorizontalAlignment.Center)
			{
				textFormatFlags |= System.Windows.Forms.TextFormatFlags.HorizontalCenter;
			}
			TextRenderer.DrawText(e.Graphics, e.Header.Text, e.Font, e.Bounds, e.ForeColor, textFormatFlags);
			int width = TextRenderer.MeasureText(e.Header.Text, e.Font, new Size(e.Header.Width, 20), textFormatFlags).Width;
			if ((textFormatFlags & System.Windows.Forms.TextFormatFlags.HorizontalCenter) != 0)
			{
				offset += (int)((width + e.Header.Width) / 2.0);
			}
			else
			{
				offset += width;
			}
			// The image is drawn only when an index is set, an image list exists and the index is
			// within it, and it sits at the header's top edge.
			if (e.Header.ImageIndex != -1 && this.GetImageList() != null && e.Header.ImageIndex < this.GetImageList().Images.Count)
			{
				Image image = this.GetImageList().Images[e.Header.ImageIndex];
				e.Graphics.DrawImage(image, e.Bounds.Location.X + offset, e.Bounds.Location.Y);
			}
		}
	}
	protected override void WndProc(ref Message m)
	{
		if (!base.DesignMode)
		{
			int msg = m.Msg;
			if (msg == 15)
			{
				// Not for a virtual list: Mono sizes a -2 column from the items, which a virtual list
				// refuses to enumerate.
				if (base.View == System.Windows.Forms.View.Details && this.Columns.Count > 0 && !this.IsAutoSizeSuppressed() && !this.VirtualMode)
				{
					// Mono lays the list out again, and paints it again, on every width it is given,
					// so the width is given once for each client width and set of other columns.
					int others = this.Columns.Cast<System.Windows.Forms.ColumnHeader>().Sum(column => column.Width) - this.Columns[this.Columns.Count - 1].Width;
					if (this.ClientSize.Width != sizedForWidth || others != sizedForColumns)
					{
						sizedForWidth = this.ClientSize.Width;
						sizedForColumns = others;
						this.Columns[this.Columns.Count - 1].Width = -2;
					}
				}
			}
		}
		base.WndProc(ref m);
	}
	private void HandleDrawItem(object sender, System.Windows.Forms.DrawListViewItemEventArgs e)
	{
		// Rows use default drawing unless OwnerDrawFullSelecteMode is set; subitems always use
		// default drawing.
		if ((this.GetDrawFlags() & ColumnSizing.OwnerDrawFullSelecteMode) != ColumnSizing.None)
		{
			e.DrawDefault = false;
			return;
		}
		e.DrawDefault = true;
	}
	private void HandleDrawSubItem(object sender, System.Windows.Forms.DrawListViewSubItemEventArgs e)
	{
		e.DrawDefault = true;
	}
}

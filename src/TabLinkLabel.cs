/*
 * LinkLabel that paints a themed tab page behind itself when visual styles are supported and
 * enabled. It then draws its image, so it blends into the tab it sits on. When styles are
 * unavailable, only the base background is painted.
 */
using System.Drawing;
using System.Windows.Forms;

sealed class TabLinkLabel : System.Windows.Forms.LinkLabel
{
	/// <summary>
	/// Both sizes stay 0 until set, and they should match the tab page the label sits on.
	/// </summary>
	private int tabWidth;
	private int tabHeight;
	protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
	{
		base.OnPaintBackground(e);
		if (System.Windows.Forms.TabRenderer.IsSupported && System.Windows.Forms.Application.RenderWithVisualStyles && System.Windows.Forms.VisualStyles.VisualStyleInformation.IsSupportedByOS && System.Windows.Forms.VisualStyles.VisualStyleInformation.IsEnabledByUser)
		{
			System.Drawing.Graphics graphics = e.Graphics;
			System.Drawing.Point location = this.Location;
			// The rectangle is shifted by the negative location, so the page is drawn in parent
			// coordinates; for example, a label at (20, 30) draws from (-20, -30). Only its own
			// slice of the page shows.
			int left = -location.X;
			System.Drawing.Point origin = this.Location;
			System.Windows.Forms.TabRenderer.DrawTabPage(graphics, new System.Drawing.Rectangle(left, -origin.Y, GetTabWidth(), GetTabHeight()));
			if (this.Image != null)
			{
				this.DrawImage(e.Graphics, this.Image, this.ClientRectangle, this.RtlTranslateAlignment(this.ImageAlign));
			}
		}
	}
	public int GetTabWidth()
	{
		return tabWidth;
	}
	public void SetTabWidth(int value)
	{
		tabWidth = value;
	}
	public int GetTabHeight()
	{
		return tabHeight;
	}
	public void SetTabHeight(int value)
	{
		tabHeight = value;
	}
}

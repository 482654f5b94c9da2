/// <summary>
/// Shows placeholder text over an empty text box by adding a child panel that paints the text, and
/// removes that panel once text is typed. ShowWatermark creates the panel only when it is needed
/// and RemoveWatermark disposes it, so watermarkPanel is null whenever no panel exists.
/// TextChanged, focus changes and each repaint call these two methods to keep the panel in step
/// with the text length. The text colour depends on whether the box contains focus.
/// </summary>
internal sealed class WatermarkTextBox : global::System.Windows.Forms.TextBox
{
	public WatermarkTextBox()
	{
		Initialize();
	}
	
	private void Initialize()
	{
		unfocusedColor = global::System.Drawing.Color.LightGray;
		focusedColor = global::System.Drawing.Color.Gray;
		// The font is captured once here, so later changes to Font do not reach the watermark
		// unless SetWatermarkFont is called.
		watermarkFont = Font;
		watermarkPanel = null;
		ShowWatermark();
		Enter += OnEnterHandler;
		Leave += OnLeaveHandler;
		TextChanged += delegate(object sender, global::System.EventArgs args)
		{
			if (TextLength > 0)
			{
				RemoveWatermark();
			}
			else
			{
				ShowWatermark();
			}
		};
	}
	
	private void RemoveWatermark()
	{
		if (watermarkPanel != null)
		{
			Controls.Remove(watermarkPanel);
			watermarkPanel.Dispose();
			watermarkPanel = null;
		}
	}
	
	private void ShowWatermark()
	{
		// Both checks together stop repeated calls, such as the one made on every OnPaint, from
		// stacking panels or covering typed text.
		if (watermarkPanel == null && TextLength <= 0)
		{
			watermarkPanel = new global::System.Windows.Forms.Panel();
			watermarkPanel.Paint += delegate(object sender, global::System.Windows.Forms.PaintEventArgs args)
			{
				// Size and position are set again on every paint, so the panel follows the box's
				// current width and height.
				watermarkPanel.Location = new global::System.Drawing.Point(2, 0);
				watermarkPanel.Height = Height;
				watermarkPanel.Width = Width;
				watermarkPanel.Anchor = (global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right);
				using (global::System.Drawing.SolidBrush solidBrush = new global::System.Drawing.SolidBrush(ContainsFocus ? focusedColor : unfocusedColor))
				{
					global::System.Drawing.Graphics graphics = args.Graphics;
					// The -2 offset cancels the panel's x position of 2, so the text starts at the
					// box's own left edge (2 + -2 = 0).
					graphics.DrawString(watermarkText, watermarkFont, solidBrush, new global::System.Drawing.PointF(-2f, 1f));
				}
			};
			watermarkPanel.Invalidate();
			// The panel covers the text area, so without this handler a click on the panel would
			// not give the box focus.
			watermarkPanel.Click += delegate(object sender, global::System.EventArgs args)
			{
				Focus();
			};
			Controls.Add(watermarkPanel);
		}
	}
	
	private void OnEnterHandler(object sender, global::System.EventArgs e)
	{
		if (TextLength <= 0)
		{
			// Removing and then recreating the panel gives a fresh panel that paints using the new
			// focus state.
			RemoveWatermark();
			ShowWatermark();
		}
	}
	
	private void OnLeaveHandler(object sender, global::System.EventArgs e)
	{
		if (TextLength > 0)
		{
			RemoveWatermark();
		}
		else
		{
			Invalidate();
		}
	}
	
	protected override void OnPaint(global::System.Windows.Forms.PaintEventArgs e)
	{
		base.OnPaint(e);
		ShowWatermark();
	}
	
	protected override void OnInvalidated(global::System.Windows.Forms.InvalidateEventArgs e)
	{
		base.OnInvalidated(e);
		// Passes the invalidation on to the panel, so setter changes to the text, colours or font
		// repaint the watermark.
		if (watermarkPanel != null)
		{
			watermarkPanel.Invalidate();
		}
	}
	
	public string GetWatermarkText()
	{
		return watermarkText;
	}
	
	[global::System.ComponentModel.Localizable(true)]
	[global::System.ComponentModel.Description("Sets the text of the watermark")]
	[global::System.ComponentModel.Category("Watermark attribtues")]
	public string WaterMark
	{
		set
		{
			watermarkText = value;
			Invalidate();
		}
	}
	
	public global::System.Drawing.Color GetFocusedColor()
	{
		return focusedColor;
	}
	
	public void SetFocusedColor(global::System.Drawing.Color value)
	{
		focusedColor = value;
		Invalidate();
	}
	
	public global::System.Drawing.Color GetUnfocusedColor()
	{
		return unfocusedColor;
	}
	
	public void SetUnfocusedColor(global::System.Drawing.Color value)
	{
		unfocusedColor = value;
		Invalidate();
	}
	
	public global::System.Drawing.Font GetWatermarkFont()
	{
		return watermarkFont;
	}
	
	public void SetWatermarkFont(global::System.Drawing.Font value)
	{
		watermarkFont = value;
		Invalidate();
	}
	
	protected global::System.Drawing.Color focusedColor;
	
	protected global::System.Drawing.Color unfocusedColor;
	
	private global::System.Windows.Forms.Panel watermarkPanel;
	
	private global::System.Drawing.Font watermarkFont;
	
	protected string watermarkText = ResourceStrings.grv(2000311939);
}

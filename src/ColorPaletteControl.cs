using System;
using System.Windows.Forms;

/// <summary>
/// Настройка цвета редактирования
/// </summary>
internal sealed partial class ColorPaletteControl : UserControl
{
	/// <summary>
	/// Настройка цвета - инструментальный конструктор
	/// </summary>
	public ColorPaletteControl()
	{
		InitializeComponent();
	}

	#region Готово
	private ColorChangedHandler colorSetChanged;

	public void AddColorChangedHandler(ColorChangedHandler handler)
	{
		colorSetChanged += handler;
	}

	public void RemoveColorChangedHandler(ColorChangedHandler handler)
	{
		colorSetChanged -= handler;
	}

	/// <summary>
	/// Subscribers receive the full scheme, not just the colour that changed.
	/// </summary>
	protected void OnColorsChanged(ColorScheme nec)
	{
		if (colorSetChanged != null)
			colorSetChanged(nec);
	}

	/// <summary>
	/// Применить заданный набор цветов в компонент форм
	/// </summary>
	/// <param name="ec"> 
	/// Набор цветов для заполнения ячеек приложения
	/// </param>
	public void SetColors(ColorScheme ec)
	{
		lblPrrHighlight.BackColor = ec.GetHighlightColor();
		lblPrrCap.BackColor = ec.GetAccentColor();
		lblPrescribed.BackColor = ec.GetSecondaryColor();
		lblRecommended.BackColor = ec.GetPrimaryColor();
		lblEqCap.BackColor = ec.GetTextColor();
		lblPriorityHightlight.BackColor = ec.GetHeaderColor();
		lblPrr.BackColor = ec.GetFooterColor();
		lblCommon.BackColor = ec.GetBorderColor();

		// Applying a scheme also notifies subscribers.
		OnColorsChanged(ec);
	}

	/// <summary>
	/// Получить набор цветов
	/// </summary>
	/// <returns>
	///  Набор цветов для заполнения ячеек приложения
	/// </returns>
	public ColorScheme GetColors()
	{
		// Each property is read back from the same label SetColors writes it to. The two mappings
		// must stay in step.
		ColorScheme ec = new ColorScheme();

		ec.SetHighlightColor(lblPrrHighlight.BackColor);
		ec.SetAccentColor(lblPrrCap.BackColor);
		ec.SetSecondaryColor(lblPrescribed.BackColor);
		ec.SetPrimaryColor(lblRecommended.BackColor);
		ec.SetTextColor(lblEqCap.BackColor);
		ec.SetHeaderColor(lblPriorityHightlight.BackColor);
		ec.SetFooterColor(lblPrr.BackColor);
		ec.SetBorderColor(lblCommon.BackColor);

		return ec;
	}
	#endregion

	private void color_click(object sender, EventArgs e)
	{
		Label main = sender as Label;

		if (main == null)
			return;

		// The custom palette is loaded from settings on every open and saved on OK, even if the
		// colour is unchanged.
		clrChooser.CustomColors = SettingsManager.GetCustomColours();
		if (clrChooser.ShowDialog() == DialogResult.OK)
		{
			// save application data. 
			SettingsManager.SetCustomColours(clrChooser.CustomColors);

			// Picking the same colour raises no event.
			if (clrChooser.Color != main.BackColor)
			{
				main.BackColor = clrChooser.Color;

				// notify events
				OnColorsChanged(GetColors());
			}
		}
	}
}

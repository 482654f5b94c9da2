/*
 * Holds eight independent report colors, each read and written through its own getter and setter,
 * plus shorter aliases that report writers call by purpose. Nothing here assigns a color, so each
 * field stays default(Color), which is Color.Empty, until its setter runs. Several aliases read
 * the same field, so one setter changes all of them together.
 */
using System.Drawing;

/// <summary>
/// The PDF and Excel report bases both read their colors from the scheme that a request's palette
/// supplies.
/// </summary>
internal sealed class ColorScheme
{
    private Color m_PrimaryColor;
    private Color m_SecondaryColor;
    private Color m_AccentColor;
    private Color m_BorderColor;
    private Color m_TextColor;
    private Color m_HeaderColor;
    private Color m_HighlightColor;
    private Color m_FooterColor;

    public Color GetPrimaryColor()
    {
        return this.m_PrimaryColor;
    }

    public void SetPrimaryColor(Color aColor)
    {
        this.m_PrimaryColor = aColor;
    }

    public Color GetSecondaryColor()
    {
        return this.m_SecondaryColor;
    }

    public void SetSecondaryColor(Color aColor)
    {
        this.m_SecondaryColor = aColor;
    }

    public Color GetAccentColor()
    {
        return this.m_AccentColor;
    }

    public void SetAccentColor(Color aColor)
    {
        this.m_AccentColor = aColor;
    }

    public Color GetBorderColor()
    {
        return this.m_BorderColor;
    }

    public void SetBorderColor(Color aColor)
    {
        this.m_BorderColor = aColor;
    }

    public Color GetTextColor()
    {
        return this.m_TextColor;
    }

    public void SetTextColor(Color aColor)
    {
        this.m_TextColor = aColor;
    }

    public Color GetHeaderColor()
    {
        return this.m_HeaderColor;
    }

    public void SetHeaderColor(Color aColor)
    {
        this.m_HeaderColor = aColor;
    }

    public Color GetHighlightColor()
    {
        return this.m_HighlightColor;
    }

    public void SetHighlightColor(Color aColor)
    {
        this.m_HighlightColor = aColor;
    }

    public Color GetFooterColor()
    {
        return this.m_FooterColor;
    }

    public void SetFooterColor(Color aColor)
    {
        this.m_FooterColor = aColor;
    }
    // The report writers' names: the day headings (primary fill, secondary and accent text), the
    // shift-type rows (border), the employee rows (text), the priority rows (highlight) and the
    // separator rows (footer).
    public Color Fill() { return GetPrimaryColor(); }
    /// <summary>
    /// Reads the same field as Fill, so the date column and the day-heading fill cannot differ.
    /// </summary>
    public Color GetDateColumnColor() { return GetPrimaryColor(); }
    public Color FontColor() { return GetSecondaryColor(); }
    public Color FontColorSecondary() { return GetAccentColor(); }
    public Color GetOccupiedColor() { return GetBorderColor(); }
    public Color GetClockInOutColor() { return GetTextColor(); }
    /// <summary>
    /// Shares the text color with GetClockInOutColor.
    /// </summary>
    public Color GetSchedErrorBrush() { return GetTextColor(); }
    /// <summary>
    /// The empty-row, separator and data-error aliases all read the footer color, so SetFooterColor
    /// changes all three at once.
    /// </summary>
    public Color GetEmptyRowColor() { return GetFooterColor(); }
    public Color GetSeparatorColor() { return GetFooterColor(); }
    public Color GetDataErrorBrush() { return GetFooterColor(); }
}

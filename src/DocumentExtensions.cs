using System;

internal static class DocumentExtensions
{
    private static readonly PdfSharpCore.Drawing.XGraphics MeasureContext = PdfSharpCore.Drawing.XGraphics.CreateMeasureContext(new PdfSharpCore.Drawing.XSize(2000, 2000), PdfSharpCore.Drawing.XGraphicsUnit.Point, PdfSharpCore.Drawing.XPageDirection.Downwards);

    /// <summary>
    /// converts a System.Drawing.Color to a MigraDocCore.DocumentObjectModel.Color
    /// </summary>
    /// <param name="color">The color to convert</param>
    /// <returns>The converted color</returns>
    public static MigraDocCore.DocumentObjectModel.Color ToMigraColor(this System.Drawing.Color color)
    {
        // Only R, G and B are copied, so any alpha in the source colour is dropped and the result
        // is always opaque.
        return new MigraDocCore.DocumentObjectModel.Color(color.R, color.G, color.B);
    }

    /// <summary>
    /// sets the built in 'bold' property of a paragraph's font
    /// </summary>
    /// <param name="paragraph">the paragraph whose font to set for</param>
    /// <param name="value">the value to set bold to</param>
    /// <returns>the resulting paragraph</returns>
    public static MigraDocCore.DocumentObjectModel.Paragraph SetBold(this MigraDocCore.DocumentObjectModel.Paragraph paragraph, bool value)
    {
        paragraph.Format.Font.Bold = value;
        return paragraph;
    }

    /// <summary>
    /// adds formatted text with a specific font and column width
    /// </summary>
    /// <param name="paragraph">the paragraph to add the text to</param>
    /// <param name="text">the text to add</param>
    /// <param name="font">the style of the font this text uses</param>
    /// <param name="width">the column width which this text will be displayed in</param>
    /// <returns>the resulting paragraph</returns>
    public static MigraDocCore.DocumentObjectModel.Paragraph AddTextWrapped(this MigraDocCore.DocumentObjectModel.Paragraph paragraph, string text, MigraDocCore.DocumentObjectModel.Font font, float width)
    {
        // Cloned so that setting Bold for measuring leaves the caller's font unchanged.
        var fontCopy = font.Clone();
        // Bold glyphs are wider, so the text is measured with the paragraph's own bold setting.
        fontCopy.Bold = paragraph.Format.Font.Bold;

        // make sure that it doesn't overflow
        if (!text.Contains("#") && new MigraDocCore.DocumentObjectModel.TextMeasurement(MeasureContext, fontCopy).MeasureString(text, MigraDocCore.DocumentObjectModel.UnitType.Centimeter).Width > width)
        {
            // shift part of string to newline
            text = text.Length >= 8 ? text.Insert(8, Environment.NewLine) : text.Insert(Math.Min(text.Length, 6), Environment.NewLine);
        }

        // Width is compared in centimetres, text containing "#" is never split, and at most one
        // break is inserted, so long text can still be wider than the column. For example,
        // "Saturday shift" becomes "Saturday", a newline, then " shift". A 7-character string
        // breaks after its sixth character, and shorter strings get a trailing newline.
        paragraph.AddText(text);
        return paragraph;
    }

    /// <summary>
    /// a cheeky version of AddFormattedText with the above neat following line break solution
    /// </summary>
    /// <param name="paragraph">the paragraph to add the text to</param>
    /// <param name="text">the text to add</param>
    /// <param name="font">the base font the text will be shown in</param>
    /// <param name="tf">text format for the text</param>
    /// <param name="w">maximum width the text will be displayed in</param>
    /// <returns>the resulting paragraph</returns>
    public static MigraDocCore.DocumentObjectModel.Paragraph AddFormattedTextWrapped(this MigraDocCore.DocumentObjectModel.Paragraph paragraph, string text, MigraDocCore.DocumentObjectModel.Font font, MigraDocCore.DocumentObjectModel.TextFormat tf, float w)
    {
        var fontCopy = font.Clone();
        // TextFormat is a set of flags; only the Bold flag changes the measured width here.
        if ((tf & MigraDocCore.DocumentObjectModel.TextFormat.Bold) > 0)
        {
            fontCopy.Bold = true;
        }
        
        // Same rule as AddTextWrapped: "#" text is never split, and a single break goes at index
        // 8, or at 6 for shorter text.
        if (!text.Contains("#"))
        {
            if (new MigraDocCore.DocumentObjectModel.TextMeasurement(MeasureContext, fontCopy).MeasureString(text, MigraDocCore.DocumentObjectModel.UnitType.Centimeter).Width > w)
            {
                text = text.Length >= 8 ? text.Insert(8, Environment.NewLine) : text.Insert(Math.Min(text.Length, 6), Environment.NewLine);
            }
        }

        paragraph.AddFormattedText(text, tf);
        return paragraph;
    }
}

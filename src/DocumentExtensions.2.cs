/// <summary>
/// Adds MigraDoc helpers: a System.Drawing color maps to a MigraDoc color by red, green and blue,
/// dropping alpha, and paragraph methods set bold or add text measured against a width in
/// centimetres. Each paragraph method returns the same paragraph, so calls can be chained.
/// </summary>
internal static class DocumentExtensions
{
    public static MigraDoc.DocumentObjectModel.Color ToMigraDoc(this System.Drawing.Color clr)
    {
        return new MigraDoc.DocumentObjectModel.Color(clr.R, clr.G, clr.B);
    }

    public static MigraDoc.DocumentObjectModel.Paragraph SetBold(this MigraDoc.DocumentObjectModel.Paragraph para, bool bold)
    {
        para.Format.Font.Bold = bold;
        return para;
    }
    public static MigraDoc.DocumentObjectModel.Paragraph AddFittedText(this MigraDoc.DocumentObjectModel.Paragraph para, string text, MigraDoc.DocumentObjectModel.Font font, float width)
    {
        // The measuring font takes its bold flag from the paragraph, since bold text measures
        // wider.
        MigraDoc.DocumentObjectModel.Font boldFont = font.Clone();
        boldFont.Bold = para.Format.Font.Bold;
        // Text holding the marker string is added as is; wider text gets the other string inserted
        // after eight characters, so it needs at least eight.
        if (text.Contains(Strings.atg(607517093))) {
        } else if (new MigraDoc.DocumentObjectModel.TextMeasurement(boldFont).MeasureString(text, MigraDoc.DocumentObjectModel.UnitType.Centimeter).Width > width) {
            text = text.Insert(8, Strings.atg(607476053));
        }

        para.AddText(text);
        return para;
    }
    public static MigraDoc.DocumentObjectModel.Paragraph AddFormattedFittedText(this MigraDoc.DocumentObjectModel.Paragraph para, string text, MigraDoc.DocumentObjectModel.Font font, MigraDoc.DocumentObjectModel.TextFormat format, float width)
    {
        MigraDoc.DocumentObjectModel.Font boldFont = font.Clone();
        if ((format & MigraDoc.DocumentObjectModel.TextFormat.Bold) != 0) {
            boldFont.Bold = true;
        }
        if (text.Contains(Strings.atg(607517093))) {
        } else if (new MigraDoc.DocumentObjectModel.TextMeasurement(boldFont).MeasureString(text, MigraDoc.DocumentObjectModel.UnitType.Centimeter).Width > width) {
            text = text.Insert(8, Strings.atg(607476053));
        }

        para.AddFormattedText(text, format);
        return para;
    }
}

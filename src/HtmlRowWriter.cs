using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;

internal sealed class HtmlRowWriter : ReportWriterBase
{
    /// <summary>
    /// Writes a row for each member with a cell per day.
    /// </summary>
    /// <param name="session">The group to write.</param>
    /// <param name="ctx">The days to write.</param>
    /// <param name="lgk">The writer.</param>
    protected override void WriteBody(RosterGroup session, List<DayRecord> ctx, HtmlReportWriter lgk)
    {
        // When HasSource() is false every member is written. When it is true, only members whose owner
        // equals GetSource() are written, in the order GetSortedMembers gives.
        foreach (
            WorkspaceSession padKey in
            MemberHelpers.GetSortedMembers(session)
                .Where(
                    srk =>
                        !GetOptions().HasSource() ||
                        (srk.GetOwner() == GetOptions().GetSource())))
        {
            lgk.RenderBeginTag(HtmlTextWriterTag.Tr);
            lgk.AddStyleAttribute(HtmlTextWriterStyle.FontWeight, ResourceStrings.grv(2000291034));
            lgk.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, Extensions2.ToHtml(GetStyle().GetTextColor()));

            // The first cell holds the name and each day adds one more cell, giving ctx.Count + 1
            // cells per row.
            lgk.RenderBeginTag(HtmlTextWriterTag.Td);


            lgk.WriteEncodedText(padKey.GetOwnerName());
            lgk.RenderEndTag();

            foreach (DayRecord shift in ctx)
            {
                lgk.AddAttribute(HtmlTextWriterAttribute.Align, ResourceStrings.grv(2000300417));
                lgk.RenderBeginTag(HtmlTextWriterTag.Td);
                // Replace runs after HtmlEncode, so the substitute text goes out unencoded and the
                // searched text must match its encoded form.
                lgk.Write(
                    System.Net.WebUtility.HtmlEncode(MemberHelpers.BuildSummary(
                            shift,
                            padKey,
                            GetLayout()))
                    .Replace(ResourceStrings.grv(2000337149), ResourceStrings.grv(2000291009)));
                lgk.RenderEndTag();
            }
            lgk.RenderEndTag();

            if (GetLayout().GetEnabled())
            {
                // The spacer spans the name column plus one column per day. For example, 7 days
                // give a span of 8.
                WriteColoredSpacer(lgk, GetStyle().GetFooterColor(), ctx.Count + 1);
            }
        }
    }
}

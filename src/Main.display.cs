/*
 * Exposes the sidebar and roster panel sizes, sets the window title, and fills the labels and
 * roster panel from the current document's current group. RefreshSummary clears the panel and
 * labels, recomputes the pass rate, repopulates the items, then fills the totals and head count.
 * When no group is selected, RefreshTotals and RefreshPassRate leave their labels empty, and
 * RefreshSummary hides the icons. The title is formatted from resource strings and includes the
 * file name only when a document is open.
 */
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Windows.Forms;


internal sealed partial class MainForm : Form
{

    // Left/right controller.

    public int GetSidebarWidth()
    {
        return sidebarPanel.Width;
    }

    public void SetSidebarWidth(int a)
    {
        sidebarPanel.Width = a;
    }

    public int GetGridHeight()
    {
        return rosterPanel.Height;
    }

    public void SetGridHeight(int a)
    {
        rosterPanel.Height = a;
    }

    public EntryListForm GetDetails()
    {
        return entryList;
    }
    // Title
    public void UpdateTitle()
    {
        if (GetCurrentDocument() != null)
            Text = string.Format(ResourceStrings.grv(2000403245), ResourceStrings.grv(2000336770), ResourceStrings.grv(2000334785), GetCurrentDocument().GetFileName());
        else
            Text = string.Format(ResourceStrings.grv(2000403265), ResourceStrings.grv(2000336770), ResourceStrings.grv(2000334785));
    }

    /// <summary>
    /// RefreshDetails and GetRosterItems call GetCurrentDocument() without a null check, so they
    /// need an open document.
    /// </summary>
    public void RefreshDetails()
    {
        entryList.PopulateList(GetCurrentDocument().GetCurrentGroup());
    }
    public void RefreshGrid()
    {
        rosterPanel.GetInfoPanel().ListAppointmentsInRange();
    }
    public List<ComponentBase> GetRosterItems(DataRepository a)
    {
        return RosterComponentFactory.CreateComponents(GetCurrentDocument().GetCurrentGroup(), a);
    }
    public void RefreshSummary()
    {
        rosterPanel.ClearPersonAndGroupItems();

        payLabel.Text = string.Empty;
        countLabel.Text = string.Empty;
        scoreLabel.Text = string.Empty;

        RefreshPassRate();

        if (GetCurrentDocument() == null || GetCurrentDocument().GetCurrentGroup() == null)
        {
            payPictureBox.Visible = false;
            countPictureBox.Visible = false;
            checkPictureBox.Visible = false;
            return;
        }

        payPictureBox.Visible = true;
        countPictureBox.Visible = true;
        checkPictureBox.Visible = true;

        uint count;
        // PopulateItems returns the item count through its out parameter, and that count is shown
        // in countLabel below.
        rosterPanel.PopulateItems(GetRosterItems(null), out count);

        RefreshTotals();

        // 职工总人数
        countLabel.Text = LocalizedText.LookupTextOther(ResourceStrings.grv(2000403315), count.ToString());
    }
    public void RefreshTotals()
    {
        if (GetCurrentDocument() != null && GetCurrentDocument().GetCurrentGroup() != null)
        {
            float score;
            // The pay comes back as the result and a score through the out parameter; the pay
            // label adds the currency symbol from settings.
            decimal totalPay = PayCalculator.CalculateTotalPay(GetCurrentDocument().GetCurrentGroup(), out score);
            payLabel.Text = LocalizedText.LookupTextOther(ResourceStrings.grv(2000403325), SOLMERENRoster.Properties.Settings.Default.CurrencySymbol, totalPay.ToString(ResourceStrings.grv(2000296398)));
            scoreLabel.Text = LocalizedText.LookupTextOther(ResourceStrings.grv(2000403311), score.ToString(ResourceStrings.grv(2000403097)));
        }
    }
    private void RefreshPassRate()
    {
        passRateLabel.Text = string.Empty;
        // The list starts empty so SetEvents at the end gets an empty list rather than null when
        // no group is open.
        List<ScheduleOptions> options = new List<ScheduleOptions>();
        if (GetCurrentDocument() != null && GetCurrentDocument().GetCurrentGroup() != null)
        {
            float capacity = 0f;
            float priority = 0f;
            options = ServiceLocator.GetService().Resolve<ReportBase>().GetIntervalReports(GetCurrentDocument().GetCurrentGroup());
            foreach (ScheduleOptions option in options)
            {
                capacity += option.GetCapacity();
                priority += option.GetPriority();
            }

            if (capacity > 0f)
            {
                // The rate is total priority over total capacity as a percentage: capacities 4 and
                // 6 with priorities 3 and 6 give 9 / 10 * 100 = 90. A zero total capacity takes
                // the other branch, so no division by zero occurs.
                float rate = priority / capacity * 100f;
                passRateLabel.Text = LocalizedText.LookupTextOther(ResourceStrings.grv(2000402996), rate.ToString(ResourceStrings.grv(2000306033)));
            }
            else
            {
                passRateLabel.Text = LocalizedText.LookupTextOther(ResourceStrings.grv(2000402982));
            }
        }
        rosterPanel.SetEvents(options);
    }
}

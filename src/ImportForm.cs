/*
 * Imports the chosen schedule file through the ReviewSource service once the control is
 * initialized, then shows the result. The rows of the returned section go into one of two list
 * views depending on whether they are pending. Labels show the section's start and end rows. The
 * host form shows either a header with the latest non-pending version number or a fallback
 * message. When the end row is positive, the command history is reset and the listeners registered
 * through AddRefreshHandler are raised.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

sealed partial class ImportForm : ValidatingUserControl
{
    // constructors.
    public ImportForm()
    {
        InitializeComponent();
    }
    
    /// <summary>
    /// Adds the handler without a lock: it combines the handler with a snapshot and swaps the
    /// result in only if rostersUpdated has not changed in the meantime, retrying otherwise;
    /// RemoveRefreshHandler does the same with Delegate.Remove.
    /// </summary>
    public void AddRefreshHandler(EventHandler a)
    {
        EventHandler current = rostersUpdated;
        EventHandler previous;
        
        do
        {
            previous = current;
            EventHandler combined = (EventHandler)global::System.Delegate.Combine(previous, a);
            current = global::System.Threading.Interlocked.CompareExchange(ref rostersUpdated, combined, previous);
        }
        while ((object)current != (object)previous);
    }
    
    public void RemoveRefreshHandler(EventHandler a)
    {
        EventHandler current = rostersUpdated;
        EventHandler previous;
        
        do
        {
            previous = current;
            EventHandler remaining = (EventHandler)global::System.Delegate.Remove(previous, a);
            current = global::System.Threading.Interlocked.CompareExchange(ref rostersUpdated, remaining, previous);
        }
        while ((object)current != (object)previous);
    }
    
    protected override void OnInitialized()
    {
        base.OnInitialized();
        
        LoadFile();
    }
    
    private void LoadFile()
    {
        // With no valid path nothing else runs, so the cancel button text and the hidden details
        // panel set by the Browse handler stay as they are.
        if (!ValidateFile()) return;
        
        GetHostForm().ClearMessages();
        
        ResultLog result = ServiceLocator.GetService().Resolve<ReviewSource>().Import(txtFile.Text, GetSession());
        
        // A result that is not dirty is shown as a message collection, and the method returns
        // before the button text changes or the panel is shown.
        if (!result.GetIsDirty())
        {
            MessageDialogs.ShowCollectionMessage(result);
            return;
        }
        else
        {
            SectionInfo section = (SectionInfo)result.GetPayload();
            
            lblSchedulePeriod.Text = section.GetEndRow().ToString();
            lblGeneratedOn.Text = section.GetStartRow().ToString();
            
            lvwScheduleChangeLog.Items.Clear();
            lvwFutureChangeLog.Items.Clear();
            
            foreach ( Row2 row in section.GetEntries() )
            {
                if (!row.IsPending())
                {
                    lvwScheduleChangeLog.Items.Add(new ListViewItem(new string[] {
                    row.GetNumber().ToString(),
                    row.GetDateText(),
                    row.GetDescription()}));
                }
                else
                {
                    lvwFutureChangeLog.Items.Add(new ListViewItem(new string[] {
                    row.GetNumber().ToString(),
                    row.GetDateText()}));
                }
            }
            
            // The header's version is the largest GetNumber among non-pending rows; this count
            // check keeps Max from being called on an empty sequence, which would throw.
            if (section.GetEntries().Where(delegate(Row2 x)
                {
                return !x.IsPending();
                }
            ).ToList().Count == 0)
            {
                SetHostMessage(MessageFormatter.FormatFallbackMessage("There are no scheduled versions in this schedule."));
            }
            else
            {
                SetHostHeader(MessageFormatter.FormatWithDefaultArgs("The latest version is {0}.", new string[] { section.GetEntries().Where(x => !x.IsPending()).Max(x => x.GetNumber()).ToString() }));
            }
            
            // Only a positive end row clears the command history and notifies the refresh
            // listeners.
            if (section.GetEndRow() > 0)
            {
                CommandHistory.GetInstance().ResetHistory();
                
                if (rostersUpdated != null)
                {
                    rostersUpdated(this, System.EventArgs.Empty);
                }
            }
        }
        
        GetCancelButton().Text = "Close";
        pnlDetails.Show();
    }
    
    private bool ValidateFile()
    {
        if (!StringExtensions.IsEmpty(txtFile.Text) && global::System.IO.File.Exists(txtFile.Text))
        {
            return true;
        }
        
        SetHostFooter(MessageFormatter.FormatStringMessage("There is no SOLMEREN file to open. Check the file path and try again."));
        return false;
    }
}

partial class ImportForm
{
    private global::System.ComponentModel.IContainer components;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.lvwScheduleChangeLog = new OwnerDrawListView();
        this.colReference = new System.Windows.Forms.ColumnHeader();
        this.colDescription = new System.Windows.Forms.ColumnHeader();
        this.colVersion = new System.Windows.Forms.ColumnHeader();
        this.lblOpenFileDescription = new System.Windows.Forms.Label();
        this.txtFile = new System.Windows.Forms.TextBox();
        this.btnBrowse = new System.Windows.Forms.Button();
        this.lblChangeLog = new System.Windows.Forms.Label();
        this.pnlDetails = new System.Windows.Forms.Panel();
        this.lvwFutureChangeLog = new OwnerDrawListView();
        this.colFutureVersion = new System.Windows.Forms.ColumnHeader();
        this.colFutureDescription = new System.Windows.Forms.ColumnHeader();
        this.lblSchedulePeriod = new System.Windows.Forms.Label();
        this.lblGeneratedOn = new System.Windows.Forms.Label();
        this.lblPeriodCaption = new System.Windows.Forms.Label();
        this.lblCreatedCaption = new System.Windows.Forms.Label();
        this.pnlDetails.SuspendLayout();
        this.SuspendLayout();
        
        // lvwScheduleChangeLog
        this.lvwScheduleChangeLog.SetAutoSizeSuppressed(false);
        this.lvwScheduleChangeLog.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.colReference,
        this.colDescription,
        this.colVersion});
        this.lvwScheduleChangeLog.SetDrawFlags(ListViewStyle.GridLines | ListViewStyle.AlternateRows);
        this.lvwScheduleChangeLog.FullRowSelect = true;
        this.lvwScheduleChangeLog.SetSmallImages(null);
        this.lvwScheduleChangeLog.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        this.lvwScheduleChangeLog.Location = new System.Drawing.Point(15, 255);
        this.lvwScheduleChangeLog.Name = "lvwScheduleChangeLog";
        this.lvwScheduleChangeLog.OwnerDraw = true;
        this.lvwScheduleChangeLog.Size = new System.Drawing.Size(552, 165);
        this.lvwScheduleChangeLog.TabIndex = 11;
        this.lvwScheduleChangeLog.UseCompatibleStateImageBehavior = false;
        this.lvwScheduleChangeLog.View = System.Windows.Forms.View.Details;
        
        // colReference
        this.colReference.Text = "#";
        this.colReference.Width = 66;
        
        // colDescription
        this.colDescription.Text = "Date";
        this.colDescription.Width = 100;
        
        // colVersion
        this.colVersion.Text = "Description";
        this.colVersion.Width = 382;
        
        // lblOpenFileDescription
        this.lblOpenFileDescription.AutoSize = true;
        this.lblOpenFileDescription.Location = new System.Drawing.Point(27, 19);
        this.lblOpenFileDescription.Name = "lblOpenFileDescription";
        this.lblOpenFileDescription.Size = new System.Drawing.Size(66, 13);
        this.lblOpenFileDescription.TabIndex = 12;
        this.lblOpenFileDescription.Text = "Open SOLMEREN file.";
        
        // txtFile
        this.txtFile.Location = new System.Drawing.Point(30, 45);
        this.txtFile.Name = "txtFile";
        this.txtFile.ReadOnly = true;
        this.txtFile.Size = new System.Drawing.Size(454, 20);
        this.txtFile.TabIndex = 13;
        
        // btnBrowse
        this.btnBrowse.Location = new System.Drawing.Point(490, 45);
        this.btnBrowse.Name = "btnBrowse";
        this.btnBrowse.Size = new System.Drawing.Size(25, 23);
        this.btnBrowse.TabIndex = 14;
        this.btnBrowse.Text = "...";
        this.btnBrowse.UseVisualStyleBackColor = true;
        
        this.btnBrowse.Click += (object sender, global::System.EventArgs e) =>
        {
            global::System.Windows.Forms.OpenFileDialog dialog = new global::System.Windows.Forms.OpenFileDialog();
            try
            {
                dialog.Multiselect = false;
                dialog.SupportMultiDottedExtensions = true;
                dialog.Filter = "SOLMEREN files|*.solmeren;*.abcx;*.abcxz|All files|*.*";
                dialog.Title = "Open schedule file...";
                
                if (dialog.ShowDialog() == global::System.Windows.Forms.DialogResult.OK)
                {
                    GetCancelButton().Text = "Open File";
                    txtFile.Text = dialog.FileName;
                    
                    GetHostForm().ClearMessages();
                    
                    pnlDetails.Visible = false;
                }
            }
            finally
            {
                ((global::System.IDisposable)dialog).Dispose();
            }
        };
        
        // lblChangeLog
        this.lblChangeLog.AutoSize = true;
        this.lblChangeLog.Location = new System.Drawing.Point(12, 235);
        this.lblChangeLog.Name = "lblChangeLog";
        this.lblChangeLog.Size = new System.Drawing.Size(34, 13);
        this.lblChangeLog.TabIndex = 15;
        this.lblChangeLog.Text = "Change log";
        
        // pnlDetails
        this.pnlDetails.Controls.Add(this.lvwFutureChangeLog);
        this.pnlDetails.Controls.Add(this.lblSchedulePeriod);
        this.pnlDetails.Controls.Add(this.lblChangeLog);
        this.pnlDetails.Controls.Add(this.lblGeneratedOn);
        this.pnlDetails.Controls.Add(this.lblPeriodCaption);
        this.pnlDetails.Controls.Add(this.lvwScheduleChangeLog);
        this.pnlDetails.Controls.Add(this.lblCreatedCaption);
        this.pnlDetails.Location = new System.Drawing.Point(15, 70);
        this.pnlDetails.Name = "dupldpkji";
        this.pnlDetails.Size = new System.Drawing.Size(578, 429);
        this.pnlDetails.TabIndex = 16;
        
        // lvwFutureChangeLog
        this.lvwFutureChangeLog.SetAutoSizeSuppressed(false);
        this.lvwFutureChangeLog.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.colFutureVersion,
        this.colFutureDescription});
        this.lvwFutureChangeLog.SetDrawFlags(ListViewStyle.GridLines | ListViewStyle.AlternateRows);
        this.lvwFutureChangeLog.FullRowSelect = true;
        this.lvwFutureChangeLog.SetSmallImages(null);
        this.lvwFutureChangeLog.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        this.lvwFutureChangeLog.Location = new System.Drawing.Point(15, 58);
        this.lvwFutureChangeLog.Name = "lvwFutureChangeLog";
        this.lvwFutureChangeLog.OwnerDraw = true;
        this.lvwFutureChangeLog.Size = new System.Drawing.Size(552, 165);
        this.lvwFutureChangeLog.TabIndex = 21;
        this.lvwFutureChangeLog.UseCompatibleStateImageBehavior = false;
        this.lvwFutureChangeLog.View = System.Windows.Forms.View.Details;
        
        // colFutureVersion
        this.colFutureVersion.Text = "#";
        this.colFutureVersion.Width = 66;
        
        // colFutureDescription
        this.colFutureDescription.Text = "Date";
        this.colFutureDescription.Width = 200;
        
        // lblSchedulePeriod
        this.lblSchedulePeriod.AutoSize = true;
        this.lblSchedulePeriod.Location = new System.Drawing.Point(184, 40);
        this.lblSchedulePeriod.Name = "lblSchedulePeriod";
        this.lblSchedulePeriod.Size = new System.Drawing.Size(0, 13);
        this.lblSchedulePeriod.TabIndex = 20;
        
        // lblGeneratedOn
        this.lblGeneratedOn.AutoSize = true;
        this.lblGeneratedOn.Location = new System.Drawing.Point(184, 14);
        this.lblGeneratedOn.Name = "lblGeneratedOn";
        this.lblGeneratedOn.Size = new System.Drawing.Size(0, 13);
        this.lblGeneratedOn.TabIndex = 19;
        
        // lblPeriodCaption
        this.lblPeriodCaption.AutoSize = true;
        this.lblPeriodCaption.Location = new System.Drawing.Point(12, 40);
        this.lblPeriodCaption.Name = "lblScheduleVersionLabel";
        this.lblPeriodCaption.Size = new System.Drawing.Size(165, 13);
        this.lblPeriodCaption.TabIndex = 18;
        this.lblPeriodCaption.Text = "Schedule period:";
        
        // lblCreatedCaption
        this.lblCreatedCaption.AutoSize = true;
        this.lblCreatedCaption.Location = new System.Drawing.Point(12, 14);
        this.lblCreatedCaption.Name = "lblSchedulePeriodLabel";
        this.lblCreatedCaption.Size = new System.Drawing.Size(122, 13);
        this.lblCreatedCaption.TabIndex = 17;
        this.lblCreatedCaption.Text = "Date schedule created:";
        
        // ImportForm
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.pnlDetails);
        this.Controls.Add(this.btnBrowse);
        this.Controls.Add(this.txtFile);
        this.Controls.Add(this.lblOpenFileDescription);
        this.Name = "-t6rjeqbymm";
        this.Padding = new System.Windows.Forms.Padding(0, 0, 15, 0);
        this.Size = new System.Drawing.Size(611, 502);
        this.pnlDetails.ResumeLayout(false);
        this.pnlDetails.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private global::System.EventHandler rostersUpdated;
    
    private global::System.Windows.Forms.ColumnHeader colReference;
    private global::System.Windows.Forms.Label lblOpenFileDescription;
    private global::System.Windows.Forms.TextBox txtFile;
    private global::System.Windows.Forms.Button btnBrowse;
    private global::System.Windows.Forms.ColumnHeader colDescription;
    private global::System.Windows.Forms.Label lblChangeLog;
    private global::System.Windows.Forms.Panel pnlDetails;
    private global::System.Windows.Forms.Label lblCreatedCaption;
    private global::System.Windows.Forms.Label lblPeriodCaption;
    private global::System.Windows.Forms.Label lblGeneratedOn;
    private global::System.Windows.Forms.Label lblSchedulePeriod;
    private OwnerDrawListView lvwFutureChangeLog;
    private global::System.Windows.Forms.ColumnHeader colFutureVersion;
    private global::System.Windows.Forms.ColumnHeader colFutureDescription;
    private OwnerDrawListView lvwScheduleChangeLog;
    private global::System.Windows.Forms.ColumnHeader colVersion;
}

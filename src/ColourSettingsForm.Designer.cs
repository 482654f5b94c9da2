using System;
using System.Drawing;
using System.Windows.Forms;

    internal partial class ColourSettingsForm
    {
        public ColourSettingsForm()
        {
            InitializeComponent();
            ShowCurrentColours();
        }

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && ((components != null)))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColourSettingsForm));
            this.label1 = new System.Windows.Forms.Label();
            this.lblTopGradientColour = new System.Windows.Forms.Label();
            this.lblBottomGradientColour = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.grpBackgroundColours = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lblMiddleColour = new System.Windows.Forms.Label();
            this.grpBackgroundColours.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, ResourceStrings.GetString(2000292410));
            this.label1.BackColor = Color.Transparent;
            this.label1.Name = ResourceStrings.GetString(2000292410);
            toolTip.SetToolTip(this.label1, resources.GetString(ResourceStrings.GetString(2000321531)));
            // 
            // lblTopGradientColour
            // 
            resources.ApplyResources(this.lblTopGradientColour, ResourceStrings.GetString(2000313218));
            this.lblTopGradientColour.BackColor = Color.Transparent;
            this.lblTopGradientColour.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblTopGradientColour.Name = ResourceStrings.GetString(2000313218);
            toolTip.SetToolTip(this.lblTopGradientColour, resources.GetString(ResourceStrings.GetString(2000313250)));
            this.lblTopGradientColour.Click += new EventHandler(this.ColourLabel_Click);
            // 
            // lblBottomGradientColour
            // 
            resources.ApplyResources(this.lblBottomGradientColour, ResourceStrings.GetString(2000313290));
            this.lblBottomGradientColour.BackColor = Color.Transparent;
            this.lblBottomGradientColour.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblBottomGradientColour.Name = ResourceStrings.GetString(2000313290);
            toolTip.SetToolTip(this.lblBottomGradientColour, resources.GetString(ResourceStrings.GetString(2000313322)));
            this.lblBottomGradientColour.Click += new EventHandler(this.ColourLabel_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, ResourceStrings.GetString(2000322553));
            this.label3.BackColor = Color.Transparent;
            this.label3.Name = ResourceStrings.GetString(2000322553);
            toolTip.SetToolTip(this.label3, resources.GetString(ResourceStrings.GetString(2000321911)));
            // 
            // grpBackgroundColours
            // 
            resources.ApplyResources(this.grpBackgroundColours, ResourceStrings.GetString(2000318713));
            this.grpBackgroundColours.Controls.Add(this.label2);
            this.grpBackgroundColours.Controls.Add(this.lblMiddleColour);
            this.grpBackgroundColours.Controls.Add(this.label1);
            this.grpBackgroundColours.Controls.Add(this.label3);
            this.grpBackgroundColours.Controls.Add(this.lblBottomGradientColour);
            this.grpBackgroundColours.Controls.Add(this.lblTopGradientColour);
            this.grpBackgroundColours.Name = ResourceStrings.GetString(2000318713);
            this.grpBackgroundColours.TabStop = false;
            toolTip.SetToolTip(this.grpBackgroundColours, resources.GetString(ResourceStrings.GetString(2000320985)));
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, ResourceStrings.GetString(2000292361));
            this.label2.BackColor = Color.Transparent;
            this.label2.Name = ResourceStrings.GetString(2000292361);
            toolTip.SetToolTip(this.label2, resources.GetString(ResourceStrings.GetString(2000321858)));
            // 
            // lblMiddleColour
            // 
            resources.ApplyResources(this.lblMiddleColour, ResourceStrings.GetString(2000313138));
            this.lblMiddleColour.BackColor = Color.Transparent;
            this.lblMiddleColour.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMiddleColour.Name = ResourceStrings.GetString(2000313138);
            toolTip.SetToolTip(this.lblMiddleColour, resources.GetString(ResourceStrings.GetString(2000313171)));
            this.lblMiddleColour.Click += new EventHandler(this.ColourLabel_Click);
            // 
            // ColourSettingsForm
            // 
            resources.ApplyResources(this, ResourceStrings.GetString(2000292391));
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpBackgroundColours);
            this.Name = ResourceStrings.GetString(2000313208);
            toolTip.SetToolTip(this, resources.GetString(ResourceStrings.GetString(2000321674)));
            this.grpBackgroundColours.ResumeLayout(false);
            this.grpBackgroundColours.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }

/*
 * Lets the user pick three application background colours by clicking swatch labels, writing each
 * choice straight into the application settings and refreshing the views. The constructor shows
 * the current settings on the swatches and snapshots them into three buffer fields. The
 * before-load and before-save hooks re-take that snapshot, and the after-load hook writes it back
 * into the settings. AppBackColour1 is shown on the bottom swatch and AppBackColour2 on the top
 * one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

    internal sealed partial class ColourSettingsForm : TooltipBaseForm
    {
        #region Private Instance Variables

        #region UI Related Variables

        System.ComponentModel.IContainer components;
        Label label1;
        Label lblTopGradientColour;
        Label lblBottomGradientColour;
        Label label3;
        GroupBox grpBackgroundColours;
        Label label2;
        Label lblMiddleColour;

        #endregion

        #region Buffer Variables

        /// <summary>
        /// These hold the snapshot taken by StoreCurrentColours. OnAfterLoad writes them back, so
        /// they hold whatever the settings contained at the last snapshot, not the latest picks.
        /// </summary>
        private Color bufferedBackColour1;
        private Color bufferedBackColour2;
        private Color bufferedMiddleColour;

        #endregion

        #endregion

        #region UI Related Methods

        private void StoreCurrentColours()
        {
            this.bufferedBackColour1 = SOLMERENRoster.Properties.Settings.Default.AppBackColour1;
            this.bufferedBackColour2 = SOLMERENRoster.Properties.Settings.Default.AppBackColour2;
            this.bufferedMiddleColour = SOLMERENRoster.Properties.Settings.Default.AppMiddleColour;
        }

        /// <summary>
        /// Fills the swatches from the settings and then re-takes the snapshot, so the labels and
        /// the buffer agree after each call.
        /// </summary>
        private void ShowCurrentColours()
        {
            this.lblBottomGradientColour.BackColor = SOLMERENRoster.Properties.Settings.Default.AppBackColour1;
            this.lblTopGradientColour.BackColor = SOLMERENRoster.Properties.Settings.Default.AppBackColour2;
            this.lblMiddleColour.BackColor = SOLMERENRoster.Properties.Settings.Default.AppMiddleColour;
            this.StoreCurrentColours();
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// Writes the last snapshot back into the settings, replacing any picks made since then,
        /// and refreshes the views so they draw with the restored colours.
        /// </summary>
        public override void OnAfterLoad()
        {
            SOLMERENRoster.Properties.Settings.Default.AppBackColour1 = this.bufferedBackColour1;
            SOLMERENRoster.Properties.Settings.Default.AppBackColour2 = this.bufferedBackColour2;
            SOLMERENRoster.Properties.Settings.Default.AppMiddleColour = this.bufferedMiddleColour;

            this.GetContext().RefreshViews();
        }

        public override void OnBeforeSave()
        {
            this.ShowCurrentColours();
        }

        public override void OnBeforeLoad()
        {
            this.StoreCurrentColours();
        }

        #endregion

        #region Control Event Methods

        /// <summary>
        /// Shared click handler for the three swatches. Cancel changes nothing. OK stores the
        /// dialog's custom colours, updates the setting that matches the sender, repaints that
        /// swatch and refreshes the views.
        /// </summary>
        private void ColourLabel_Click(object sender, EventArgs e)
        {
            bool coloursChanged = false;
            ColorDialog dialog = new ColorDialog();
            try
            {
                // get the custom colours
                dialog.CustomColors = SettingsManager.GetCustomColours();
                // Custom colours are written back only on OK, and the dialog is disposed in
                // finally whatever happens inside the try.
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // save the custom colours
                    SettingsManager.SetCustomColours(dialog.CustomColors);

                    if (sender == lblBottomGradientColour)
                    {
                        SOLMERENRoster.Properties.Settings.Default.AppBackColour1 = dialog.Color;
                        coloursChanged = true;
                    }
                    else if (sender == lblTopGradientColour)
                    {
                        SOLMERENRoster.Properties.Settings.Default.AppBackColour2 = dialog.Color;
                        coloursChanged = true;
                    }
                    else if (sender == lblMiddleColour)
                    {
                        SOLMERENRoster.Properties.Settings.Default.AppMiddleColour = dialog.Color;
                        coloursChanged = true;
                    }

                    ((Label)sender).BackColor = dialog.Color;

                    if (coloursChanged == true)
                    {
                        this.GetContext().RefreshViews();
                    }
                }
            }
            finally
            {
                dialog.Dispose();
            }
        }

        #endregion
    }

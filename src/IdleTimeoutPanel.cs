/*
 * Panel whose checkbox and spinner mirror the page settings' duplex flag and scale, with scale
 * stored as 60 times the spinner value (scale 300 shows 5). OnBeforeLoad writes both back and
 * refreshes the main form's summary.
 */
using System.Windows.Forms;

internal sealed partial class IdleTimeoutPanel : TooltipBaseForm
{
    public IdleTimeoutPanel() : base(true)
    {
        InitializeComponent();
        cbAutoSave.CheckedChanged += (sender, e) => nudInterval.Enabled = cbAutoSave.Checked;

        cbAutoSave.Checked = GetPresenter().GetSettings().GetPageSettings().GetDuplex();
        nudInterval.Value = GetPresenter().GetSettings().GetPageSettings().GetScale() / 60;
        // Set explicitly because CheckedChanged does not fire when the loaded flag leaves Checked
        // unchanged.
        nudInterval.Enabled = cbAutoSave.Checked;
    }

    #region ユーザーコントロールクラスのメンバー(cu_ クラス名_)

    /// <summary>
    /// ユーザーコントロールの設定
    /// </summary>
    public override void OnBeforeLoad()
    {
        GetPresenter().GetSettings().GetPageSettings().SetScale((int)nudInterval.Value * 60);
        GetPresenter().GetSettings().GetPageSettings().SetDuplex(cbAutoSave.Checked);
        MainForm.GetInstance().RefreshSummary();
    }

    #endregion
}

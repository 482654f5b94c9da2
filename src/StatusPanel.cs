/*
 * A gradient panel, hidden at first, that holds one bold auto-height label. The label's text is
 * the panel's text, and its colour depends on the message kind. The constructor sets the level
 * before InitializeLabel, because that method reads the level to choose the colour.
 */
using System.Drawing;
using System.Windows.Forms;

internal sealed class StatusPanel : GradientPanel
{
    private AutoHeightLabel label;

    private MessageKind level;

    /// <summary>
    /// A hidden panel for messages of the given kind; the text colour follows the kind.
    /// </summary>
    public StatusPanel(MessageKind level)
    {
        this.SetLevel(level);
        this.InitializeComponent();
        this.InitializeLabel();
        this.Controls.Add(this.label);
    }

    public MessageKind GetLevel()
    {
        return this.level;
    }
    public void SetLevel(MessageKind value)
    {
        this.level = value;
    }
    /// <summary>
    /// The panel starts hidden with a linen to pale goldenrod gradient. It grows and shrinks with
    /// its content up to 130 pixels tall and scrolls beyond that.
    /// </summary>
    private void InitializeComponent()
    {
        this.SetAngle(90);
        this.AutoScroll = true;
        this.AutoSize = true;
        this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.Dock = DockStyle.Fill;
        this.Location = new Point(3, 3);
        this.MaximumSize = new Size(2000, 130);
        this.SetHeight(-1);
        this.Padding = new Padding(4);
        base.Size = new Size(190, 24);
        this.SetLocked(false);
        this.Visible = false;
        this.SetLocked(false);
        this.SetStartColor(Color.Linen);
        this.SetEndColor(Color.PaleGoldenrod);
    }
    private void InitializeLabel()
    {
        this.label = new AutoHeightLabel();
        this.label = new AutoHeightLabel();
        this.label.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
        this.label.Location = new Point(4, 4);
        this.label.Margin = new Padding(3);
        this.label.Size = new Size(160, 13);
        this.label.TabIndex = 1;
        this.label.Font = new Font(this.label.Font, FontStyle.Bold);
        // Each kind returns once its colour is set, and any other kind keeps the label's default
        // colour. Calling SetLevel after construction does not recolour the label.
        if (this.GetLevel() == MessageKind.AppErr)
        {
            this.label.ForeColor = Color.Red;
            return;
        }
        if (this.GetLevel() == MessageKind.AppBusy)
        {
            this.label.ForeColor = Color.Orange;
            return;
        }
        if (this.GetLevel() == MessageKind.AppWarn)
        {
            this.label.ForeColor = Color.Green;
            return;
        }
        if (this.GetLevel() == MessageKind.AppIdle)
        {
            this.label.ForeColor = Color.Black;
        }
    }
    public string GetText()
    {
        return this.label.Text;
    }
    public void SetText(string value)
    {
        this.label.Text = value;
    }
}

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Option control whose result is a new catalog, built only when the host closes with OK.
/// </summary>
internal sealed class CheckOptionDialog : ValidatingUserControl {
  private IContainer components;
  private CheckBox chkForTableGrid;

  private EntityCatalog mLabel;

  /// <summary>
  /// Renvoie l'étiquette créée à la validation de la fenêtre.
  /// </summary>
  public EntityCatalog GetResult() {
    // Null until the dialog has been closed with OK.
    return this.mLabel;
  }

  /// <summary>
  /// Modifie la valeur de l'étiquette à l'interieur de la fenêtre.
  /// </summary>
  /// <param name="_label">Label que l'on souhaite faire passer</param>
  private void SetVariable(EntityCatalog _label) {
    mLabel = _label;
  }

  /// <summary>
  /// Indique si l'on souhaite prendre en compte ce label pour les grilles inter-tableau.
  /// </summary>
  public bool IsOptionChecked() {
    return chkForTableGrid.Checked;
  }

  /// <summary>
  /// S'occupe de créer le label en fonction du résultat voulu
  /// </summary>
  /// <param name="e"></param>
  protected override void OnHostClosing(FormClosingEventArgs e) {
    base.OnHostClosing(e);

    if (GetDialogResult() == System.Windows.Forms.DialogResult.OK) {
      // The catalog is built from a default configuration value.
      Configuration2 _configuration = default(Configuration2);
      SetVariable(new EntityCatalog(_configuration, true));
      // The new catalog's context is attached before title and label are set.
      Linker.Attach(GetResult().GetContext());
      GetResult().SetTitle(Strings.Get(607480148));
      GetResult().SetLabel(Strings.Get(607506726));
    }
  }

  /// <summary>
  /// S'occupe de la suppression de l'étiquette
  /// </summary>
  /// <param name="disposing"></param>
  protected override void Dispose(bool disposing) {
    if (disposing) {
      if (components != null) {
        components.Dispose();
      }
    }
    base.Dispose(disposing);
  }

  private void InitializeComponent() {
    this.chkForTableGrid = new System.Windows.Forms.CheckBox();
    this.SuspendLayout();
    // 
    // chkForTableGrid
    // 
    this.chkForTableGrid.AutoSize = true;
    this.chkForTableGrid.Dock = System.Windows.Forms.DockStyle.Fill;
    this.chkForTableGrid.Location = new System.Drawing.Point(0, 0);
    this.chkForTableGrid.Name = "chkForTableGrid";
    this.chkForTableGrid.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
    this.chkForTableGrid.Size = new System.Drawing.Size(213, 40);
    this.chkForTableGrid.TabIndex = 2;
    this.chkForTableGrid.Text = "Pour toutes les feuilles du tableau";
    this.chkForTableGrid.UseVisualStyleBackColor = true;
    // 
    // LabelWindow
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.Controls.Add(this.chkForTableGrid);
    this.MinimumSize = new System.Drawing.Size(220, 40);
    this.Name = "LabelWindow";
    this.Padding = new System.Windows.Forms.Padding(0, 0, 15, 0);
    this.Size = new System.Drawing.Size(228, 40);
    this.ResumeLayout(false);
    this.PerformLayout();

  }
}

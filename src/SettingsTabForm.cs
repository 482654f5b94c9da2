/*
 * Shows one editor control per registry entry across two tabs and applies the edited ones through
 * a single job. LoadControls creates each control and stacks it on the names tab for main-tab
 * entries, or on the authorization tab otherwise. It also subscribes to SettingsChanged so that
 * mModified is set. On close, only when the result is OK and mModified is set, the selections of
 * dirty editors go into one ScheduleJob run through CommandHistory, and the session becomes
 * read-only.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal sealed class SettingsTabForm : ValidatingUserControl {
  private IContainer components;
  private TabControl tabControl;
  private TabPage tabMetaNames;
  private TabPage tabMetaAuthorization;
  private bool mModified;

  protected override void Dispose(bool disposing) {
    if (disposing) {
      if (components != null) {
        components.Dispose();
      }
    }
    base.Dispose(disposing);
  }


  private void InitializeComponent() {
    this.tabControl = new System.Windows.Forms.TabControl();
    this.tabMetaNames = new System.Windows.Forms.TabPage();
    this.tabMetaAuthorization = new System.Windows.Forms.TabPage();
    this.tabControl.SuspendLayout();
    this.SuspendLayout();
    // 
    // tabControl
    // 
    this.tabControl.Controls.Add(this.tabMetaNames);
    this.tabControl.Controls.Add(this.tabMetaAuthorization);
    this.tabControl.Location = new System.Drawing.Point(5, 16);
    this.tabControl.Name = "tabControl";
    this.tabControl.SelectedIndex = 0;
    this.tabControl.Size = new System.Drawing.Size(609, 393);
    this.tabControl.TabIndex = 5;
    // 
    // tabMetaNames
    // 
    this.tabMetaNames.AccessibleDescription = "";
    this.tabMetaNames.AutoScroll = true;
    this.tabMetaNames.Location = new System.Drawing.Point(4, 22);
    this.tabMetaNames.Name = "tabMetaNames";
    this.tabMetaNames.Padding = new System.Windows.Forms.Padding(3);
    this.tabMetaNames.Size = new System.Drawing.Size(601, 367);
    this.tabMetaNames.TabIndex = 0;
    this.tabMetaNames.Text = "Noms Structurels";
    this.tabMetaNames.UseVisualStyleBackColor = true;
    // 
    // tabMetaAuthorization
    // 
    this.tabMetaAuthorization.AutoScroll = true;
    this.tabMetaAuthorization.Location = new System.Drawing.Point(4, 22);
    this.tabMetaAuthorization.Name = "tabMetaAuthorization";
    this.tabMetaAuthorization.Padding = new System.Windows.Forms.Padding(3);
    this.tabMetaAuthorization.Size = new System.Drawing.Size(657, 367);
    this.tabMetaAuthorization.TabIndex = 1;
    this.tabMetaAuthorization.Text = "Autorisations de Copie";
    this.tabMetaAuthorization.UseVisualStyleBackColor = true;
    // 
    // LanguageFormationWindow
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.Controls.Add(this.tabControl);
    this.Name = "LanguageFormationWindow";
    this.Padding = new System.Windows.Forms.Padding(0, 0, 15, 0);
    this.Size = new System.Drawing.Size(632, 412);
    this.tabControl.ResumeLayout(false);
    this.ResumeLayout(false);
  }
  /// <summary>
  /// Methode qui s'occupe de l'affichage des controles en fonction des valeurs disponibles
  /// </summary>
  private void LoadControls() {
    int _topMargin = 30;
    int _leftMargin = 15; int _rightMargin = 15;
    int _leftLocationValue = 0; int _rightLocationValue = 0;

    // Each tab keeps its own vertical cursor, starting at 30, and a count of the controls placed
    // on it so far.
    int _leftOrder = _topMargin; int _rightOrder = _topMargin;
    foreach (KeyValuePair<Type, DisplayOptions> _formationDico in Registry.GetTypeInfoMap()) {
      var _formation = _formationDico.Value;
      Control _formationControl = ControlFactory.CreateControl(GetSession().GetContext(), _formation, GetSession(), true);
      ScheduleSettingsPanel _topControl = _formationControl as ScheduleSettingsPanel; // Control avec éventuellement le placement haut

      if (_topControl != null) {
        // Row auto-size is on only for the first control of its tab. && binds before ||, so this
        // reads as (main tab and nothing on the left yet) or (other tab and nothing on the right
        // yet).
        _topControl.SetAutoSizeRow(_formation.IsMainTab() && _leftLocationValue == 0 || !_formation.IsMainTab() && _rightLocationValue == 0);
      }

      Control _parent = tabMetaNames;
      int _formationControlHeight = _formationControl.Height;
      if (_formation.IsMainTab()) {
        _formationControl.Location = new Point(_leftMargin, _leftOrder);
        // After the first control on a tab, a ScheduleSettingsPanel advances the cursor by only
        // 40. For example, a first control of height 100 sits at 30, a following panel sits at
        // 135, and the next control sits at 180.
        if (_topControl != null && _leftLocationValue > 0) {
          _formationControlHeight = 40;
        }
        _leftOrder += _formationControlHeight + 5;
        _leftLocationValue++;
      } else {
        _parent = tabMetaAuthorization;
        _formationControl.Location = new Point(_rightMargin, _rightOrder);
        if (_topControl != null && _rightLocationValue > 0) {
          _formationControlHeight = 40;
        }
        _rightOrder += _formationControlHeight + 5;
        _rightLocationValue++;
      }
      (_formationControl as IListEditor).SettingsChanged += (a1, a2) => mModified = true;
      (_formationControl as IListEditor).Init(GetToolTipComponent());
      _parent.Controls.Add(_formationControl);
    }
  }

  /// <summary>
  /// Methode qui contrôle et execute toutes les fonctions de cette fenêtres avant de fermer l'ensemble.
  /// </summary>
  /// <param name="e"></param>
  protected override void OnHostClosing(FormClosingEventArgs e) {
    base.OnHostClosing(e);
    if(GetDialogResult() == System.Windows.Forms.DialogResult.OK) {
      if(mModified) {
        ChangeValueLanguageFormation();
        GetSession().SetReadOnly(true);
      }
    }
  }


  /// <summary>
  /// Methode qui applique en une seule commande les modifications des contrôles modifiés
  /// </summary>
  private void ChangeValueLanguageFormation() {
    List<GridModel> _models = new List<GridModel>();
    List<ApplyScope> _scopes = new List<ApplyScope>();
    // Union merges the editors from both tabs and drops any editor that appears twice.
    IEnumerable<IListEditor> _editors = tabMetaNames.Controls.OfType<IListEditor>().Union(tabMetaAuthorization.Controls.OfType<IListEditor>());

    foreach (IListEditor _editor in _editors) {
      if (_editor.IsDirty) {
        GridModel _model;
        ApplyScope _scope;
        _editor.GetSelection(out _model, out _scope);
        _models.Add(_model);
        _scopes.Add(_scope);
      }
    }

    ScheduleJob _job = new ScheduleJob(GetSession().GetContext(), _models, _scopes, GetSession().GetSelectedEntry());
    CommandHistory.GetInstance().ExecuteCommand(_job);
  }
}

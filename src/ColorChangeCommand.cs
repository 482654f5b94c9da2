/*
 * Keeps an item's colour change as a reversible pair: the constructor captures the current display
 * colour before anything changes, Measure applies the new colour and GetSize puts the captured one
 * back, each marking the item synced and setting isExpanded to match.
 */
using System.Drawing;

internal sealed class ColorChangeCommand : FormComponentBase {
  private TrackedItem mControl;
  private Color mColorBefore;
  private Color mColorAfter;

  /// <summary>
  /// Commande utilisée pour changer la couleur d'un élément
  /// </summary>
  public ColorChangeCommand(TrackedItem _control, Color _newColor) {
    this.mControl = _control;
    this.mColorBefore = _control.GetDisplayColor();
    this.mColorAfter = _newColor;
    displayName = string.Format(Strings.Get(607514903), mControl.Label());
    context.MarkItemChanged(mControl);
  }

  protected override int Measure() {
    mControl.SetCustomColor(mColorAfter);
    mControl.SetSynced(true);
    isExpanded = true;
    return 0;
  }

  protected override int GetSize() {
    mControl.SetCustomColor(mColorBefore);
    mControl.SetSynced(true);
    isExpanded = false;
    return 0;
  }
}

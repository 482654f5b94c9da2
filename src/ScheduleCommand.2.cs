using System;

//Command supporting execution and undo for a schedule
sealed class IntegerEditCommand : FormComponentBase {
  /// <summary>
  /// In add mode this is the new entry itself; in edit mode it is the caller's existing entry,
  /// mutated in place by execute and undo.
  /// </summary>
  private Category2 before;
  private Category2 original;
  private Category2 after;
  private EntityCatalog cache;
  private bool creation;

  ///<summary>Create an object- edit or add- command.</summary>
  ///<param name="name">Identifier of the object.</param>
  ///<param name="value">Value of the object.</param>
  ///<param name="value2">Numeric value of the object.</param>
  ///<param name="existingItem">Object to edit, or null to add a new one.</param>
  ///<param name="cache">Object cache.</param>
  public IntegerEditCommand(string name, string value, int value2, Category2 existingItem, EntityCatalog cache) {
    if (existingItem == null) {
      displayName = String.Format(Strings.CommandAdd, name);
      creation = true;

      before = new Category2(name, value, value2);
    } else {
      displayName = String.Format(Strings.CommandEdit, existingItem.GetIdentifier());
      creation = false;

      before = existingItem;
      // Snapshot the current values before any change so undo can restore them; copying is needed
      // because before is the live object that Measure overwrites.
      original = new Category2(existingItem.GetIdentifier(), existingItem.GetValue(), existingItem.GetValue2());
      after = new Category2(name, value, value2);
    }

    this.cache = cache;

    isEnabled = false;
  }


  protected override int Measure() {
    if (creation) {
      // Undo does not remove the entry from the cache but marks it deleted, so a redo re-adds the
      // same object.
      cache.AddSchedule(before);
    } else {
      //standard edit action
      before.Identifier(after.GetIdentifier());
      before.Value(after.GetValue());
      before.Value2(after.GetValue2());
    }

    // Sorting runs after both add and edit, since an edited identifier or value can change the
    // entry's position.
    cache.SortSchedules();

    // Keep(true) is applied on both paths here, unlike the time-off command, which applies it only
    // on edits.
    before.Keep(true);

    isExpanded = true;

    return 0;
  }

  protected override int GetSize() {
    if (creation) {
      cache.MarkScheduleDeleted(before);
    } else {
      before.Identifier(original.GetIdentifier());
      before.Value(original.GetValue());
      before.Value2(original.GetValue2());
    }

    cache.SortSchedules();

    before.Keep(true);

    isExpanded = false;

    return 0;
  }
}


//Command supporting execution and undo for a time-off entry
sealed class DateEditCommand : FormComponentBase {
  private Attachment2 before;
  private Attachment2 original;
  private Attachment2 after;
  private EntityCatalog cache;
  private bool creation;


  ///<summary>Create an object- edit or add- command.</summary>
  ///<param name="name">Identifier of the object.</param>
  ///<param name="value">Value of the object.</param>
  ///<param name="value2">Date of the object.</param>
  ///<param name="existingItem">Object to edit, or null to add a new one.</param>
  ///<param name="cache">Object cache.</param>
  public DateEditCommand(string name, string value, DateTime value2, Attachment2 existingItem, EntityCatalog cache) {
    if (existingItem == null) {
      displayName = String.Format(Strings.CommandAdd, name);
      creation = true;

      before = new Attachment2(name, value, value2);
    } else {
      displayName = String.Format(Strings.CommandEdit, existingItem.GetIdentifier());
      creation = false;

      before = existingItem;
      original = new Attachment2(existingItem.GetIdentifier(), existingItem.GetValue(), existingItem.GetValue2());
      after = new Attachment2(name, value, value2);
    }

    this.cache = cache;

    isEnabled = false;
    // The data is flagged as changed when the command is built, before it is ever executed.
    context.SetChanged(true);
  }

  protected override int Measure() {
    if (creation) {
      cache.AddAttachment(before);
    } else {
      //standard edit action
      before.SetIdentifier(after.GetIdentifier());
      before.SetValue(after.GetValue());
      before.SetValue2(after.GetValue2());
      // Only edits call Keep here; an added entry relies on AddAttachment alone.
      before.Keep(true);
    }

    isExpanded = true;

    return 0;
  }

  protected override int GetSize() {
    if (creation) {
      cache.MarkAttachmentDeleted(before);
    } else {
      before.SetIdentifier(original.GetIdentifier());
      before.SetValue(original.GetValue());
      before.SetValue2(original.GetValue2());
      before.Keep(true);
    }

    isExpanded = false;

    return 0;
  }
}

class LabeledValue<T>
{
  protected string name;
  protected T value;

  /// <summary>
  /// The display name is looked up once, from the key, at construction.
  /// </summary>
  public LabeledValue(T value, string key)
  {
    name = LocalizedText.LookupTextOther(key, new string[0]);
    this.value = value;
  }

  // The name the value is read under by ValueValidator.
  protected T Value { get { return value; } }

  public T GetValue()
  {
    return value;
  }
}

/// <summary>
/// Plain holder for a number, name, label and description, each read and set through its own
/// accessor pair. IsNameEmpty reports true when the name is null or the empty string, and no setter
/// checks its value.
/// </summary>
sealed class ItemMetadata
{
  private int number;
  private string name;
  private string label;
  private string description;

  public int GetNumber()
  {
    return number;
  }

  public void SetNumber(int value)
  {
    number = value;
  }

  public string GetName()
  {
    return name;
  }

  public void SetName(string value)
  {
    name = value;
  }

  public string GetLabel()
  {
    return label;
  }

  public void SetLabel(string value)
  {
    label = value;
  }

  public bool IsNameEmpty()
  {
    return string.IsNullOrEmpty(GetName());
  }

  public string GetDescription()
  {
    return description;
  }

  public void SetDescription(string value)
  {
    description = value;
  }
}

/// <summary>
/// Mutable holder of two flags and a title for a report. Both flags default to false and the title
/// to null until they are set.
/// </summary>
sealed class ReportOptions2
{
  private bool isEnabled;
  private bool isVisible;
  private string title;

  public bool GetIsEnabled()
  {
    return isEnabled;
  }

  public void SetIsEnabled(bool value)
  {
    isEnabled = value;
  }

  public bool GetIsVisible()
  {
    return isVisible;
  }

  public void SetIsVisible(bool value)
  {
    isVisible = value;
  }

  public string GetTitle()
  {
    return title;
  }

  public void SetTitle(string value)
  {
    title = value;
  }
}

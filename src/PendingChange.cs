/// <summary>
/// A change that CommandHistory can run (Begin), revert (End) and list by name. GetIsActive tells
/// whether it can be undone; SyncToHQStatus hands over the refresh context it collected.
/// </summary>
internal interface PendingChange
{
    int Begin();

    int End();

    string GetName();

    bool GetIsActive();

    bool GetIsEnabled();

    ReportSection SyncToHQStatus();
}

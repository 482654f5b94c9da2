/// <summary>
/// A roster check as the summary, the rule lists and the cost graph see it: its cost, its
/// texts and its state flags. ComponentState implements it for every rule class.
/// </summary>
internal interface ComponentBase
{
    uint GetVersion();

    bool HasFilter { get; }

    bool IsReady { get; }

    bool IsActive();

    uint GetId();

    uint GetCount();

    void Evaluate();

    string GetDisplayName();

    string GetCaption();

    string GetStatusText();

    string GetDescription();

    bool IsSatisfied();

    bool IsDummy();

    /// <summary>
    /// The rule code, the key of its column state and of its row style.
    /// </summary>
    int GetPriority();

    /// <summary>
    /// Whether the rule is switched on for its item.
    /// </summary>
    bool GetIsFiltered();
}

/*
 * An attribute that carries a label, a hint and a group, which are fixed at construction through
 * private setters. It also has Priority and IsVisible, which can be set as named arguments where
 * the attribute is applied.
 */
using System;

sealed internal class MetadataAttribute : Attribute
{
    string strName;
    string strCode;
    string strDescription;
    /// <summary>
    /// Backs Priority and stays 0 when it is not set. Likewise, the bool behind IsVisible stays
    /// false.
    /// </summary>
    int intLenth;
    bool bIsActive;

    public MetadataAttribute(string label, string hint, string group)
    {
        SetLabel(label);
        SetHint(hint);
        SetGroup(group);
    }

    public string GetLabel()
    {
        return this.strName;
    }
    void SetLabel(string value)
    {
        this.strName = value;
    }

    public string GetHint()
    {
        return this.strCode;
    }
    void SetHint(string value)
    {
        this.strCode = value;
    }

    public string GetGroup()
    {
        return this.strDescription;
    }
    void SetGroup(string value)
    {
        this.strDescription = value;
    }

    public int Priority
    {
        get { return this.intLenth; }
        set { this.intLenth = value; }
    }

    public bool IsVisible
    {
        get { return this.bIsActive; }
        set { this.bIsActive = value; }
    }
}

/*
 * A class-level attribute that can be applied several times to one class and is not inherited by
 * subclasses. It pairs a DiagnosticLevel target with a label and a primary flag. The two-argument
 * constructor passes true for the flag, so a usage that leaves out the flag counts as primary.
 */
using System;

[AttributeUsage(AttributeTargets.Class, Inherited=false, AllowMultiple=true)]
sealed class MappingAttribute : Attribute
{
    private bool AllowRowSingle;
    private DiagnosticLevel ActualTable;
    private string ActualTableStr;

    public MappingAttribute(DiagnosticLevel target, string label) : this(target, label, true)
    {
    }

    public MappingAttribute(DiagnosticLevel target, string label, bool isPrimary)
    {
        Target = target;
        Label = label;
        IsPrimary = isPrimary;
    }

    public bool IsPrimary
    {
        get { return AllowRowSingle; }
        set { AllowRowSingle = value; }
    }

    public DiagnosticLevel Target
    {
        get { return ActualTable; }
        set { ActualTable = value; }
    }

    public string Label
    {
        get { return ActualTableStr; }
        set { ActualTableStr = value; }
    }
}

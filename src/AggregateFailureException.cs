#region Using Directives
using System;
using System.Collections.Generic;
#endregion

internal sealed class AggregateFailureException : Exception
{
    /// <summary>
    /// Starts empty; callers add the failures they wrap. The getter returns this same list, not a
    /// copy.
    /// </summary>
    private List<Exception> thrownExceptions;

    public AggregateFailureException(string message) : base(message)
    {
        this.thrownExceptions = new List<Exception>();
    }

    public List<Exception> GetInnerExceptions() => this.thrownExceptions;

    public void SetInnerExceptions(List<Exception> exceptionList)
        => this.thrownExceptions = exceptionList;
}

#region Using Directives
using System;
using System.Collections.Generic;
#endregion

internal sealed class AggregateFailureException : Exception
{
    /// <summary>
    /// Null until SetInnerExceptions is called. The getter returns this same list, not a copy.
    /// </summary>
    private List<Exception> thrownExceptions;

    public List<Exception> GetInnerExceptions() => this.thrownExceptions;

    public void SetInnerExceptions(List<Exception> exceptionList)
        => this.thrownExceptions = exceptionList;
}

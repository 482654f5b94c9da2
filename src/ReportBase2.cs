/// <summary>
/// A report writer made by ReportFactory.Create: it writes the request's groups in its format
/// (Excel, PDF, HTML or XML) and returns the outcome, the HTML text in its context for the HTML
/// writers.
/// </summary>
internal interface ReportBase2
{
    ValidationReport Export(ReportRequest request);
}

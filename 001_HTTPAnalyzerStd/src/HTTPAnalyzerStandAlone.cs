namespace HTTPAnalyzerStd
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The coclass interface: callers write new HTTPAnalyzerStandAlone(), and the runtime creates
    /// HTTPAnalyzerStandAloneClass through COM.
    /// </summary>
    [ComImport, Guid("C3283F65-5BAE-48F2-A377-E3C684323DE4"), CoClass(typeof(HTTPAnalyzerStandAloneClass))]
    public interface HTTPAnalyzerStandAlone : IHTTPAnalyzerStandAlone, ILogEvents_Event
    {
    }
}

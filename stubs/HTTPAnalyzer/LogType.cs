// Stand-in for the analyzer's type library HTTPAnalyzer, which can't be had here: COM declarations only.
namespace HTTPAnalyzer
{
    /// <summary>
    /// The format SaveLog writes. No caller names a value, so the stand-in declares none.
    /// </summary>
    public enum LogType
    {
    }
}

// Stand-in for the analyzer's type library HTTPAnalyzer, which can't be had here: COM declarations only.
namespace HTTPAnalyzer
{
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The entries of a log, enumerated in order by foreach.
    /// </summary>
    [ComImport, Guid("C8DDECED-2A5A-4057-8E13-DDFD984766BF"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface ILog : IEnumerable
    {
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall)]
        new IEnumerator GetEnumerator();
        [DispId(1)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }
        [DispId(2)]
        int FilteredCount { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; }
    }
}

// Stand-in for the analyzer's type library HTTPAnalyzer, which can't be had here: COM declarations only.
namespace HTTPAnalyzer
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The source interface that the server calls back on each advised sink.
    /// </summary>
    [ComImport, Guid("B2077F52-4E22-4A6E-9055-1BE6DE830661"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface ILogEvents
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void OnNewEntry([In, MarshalAs(UnmanagedType.Interface)] ILogEntry Entry, [In, Out] ref bool DiscardIt);
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void OnUpdateEntry([In, MarshalAs(UnmanagedType.Interface)] ILogEntry Entry);
    }
}

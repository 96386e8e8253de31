// Stand-in for the analyzer's type library HTTPAnalyzer, which can't be had here: COM declarations only.
namespace HTTPAnalyzer
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("B02247A6-F634-433E-87F6-AF2369571FF2"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface ILogEntry
    {
        [DispId(1)]
        string URL { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }
        [DispId(2)]
        double TimeStartSecs { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; }
        [DispId(3)]
        double TimeEndSecs { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; }
        [DispId(4)]
        int HTTPStatusCode { [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] get; }
        [DispId(5)]
        bool HasError { [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] get; }
        [DispId(6)]
        int BytesReceived { [MethodImpl(MethodImplOptions.InternalCall), DispId(6)] get; }
    }
}

// Stand-in for the analyzer's type library HTTPAnalyzer, which can't be had here: COM declarations only.
namespace HTTPAnalyzer
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("172A28E2-CC1E-4EAA-B20E-14C23AC33BD0"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IHTTPAnalyzer
    {
        [DispId(101)]
        ILog Log { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(101)] get; }
    }
}

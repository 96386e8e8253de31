/*
 * Declares the dual COM interface that the stand-alone analyzer class exposes, extending
 * IHTTPAnalyzer with start/stop, log file, filter, cache, cookie and process-attach calls. Because
 * the interface is dual, callers reach each method either through its vtable slot or through
 * IDispatch by its DispId.
 */
namespace HTTPAnalyzerStd
{
    using HTTPAnalyzer;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// For a dual ComImport interface, the declaration order sets the vtable slots. Reordering,
    /// inserting or removing a method here breaks early-bound callers even when every DispId stays
    /// the same.
    /// </summary>
    [ComImport, Guid("C3283F65-5BAE-48F2-A377-E3C684323DE4"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IHTTPAnalyzerStandAlone : IHTTPAnalyzer
    {
        /// <summary>
        /// These DispIds must keep matching the ones on HTTPAnalyzerStandAloneClass, which lists
        /// the same ids in its own order.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(201)]
        void Stop();
        [DispId(202), MethodImpl(MethodImplOptions.InternalCall)]
        void Clear();
        [DispId(210), MethodImpl(MethodImplOptions.InternalCall)]
        void Start();
        [DispId(211), MethodImpl(MethodImplOptions.InternalCall)]
        void LoadLog([In, MarshalAs(UnmanagedType.BStr)] string FileName);
        [DispId(212), MethodImpl(MethodImplOptions.InternalCall)]
        void SaveLog([MarshalAs(UnmanagedType.BStr), In] string FileName, [In] LogType LogType);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(213)]
        void SetFilter([MarshalAs(UnmanagedType.BStr), In] string FilterFile);
        [DispId(206), MethodImpl(MethodImplOptions.InternalCall)]
        void ClearFilter();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(209)]
        bool DeleteUrlCache([MarshalAs(UnmanagedType.BStr), In] string URL);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(214)]
        void DeleteSessionCookies();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(215)]
        ushort DeletePersistentCookie([MarshalAs(UnmanagedType.BStr), In] string URL);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(203)]
        void Pause();
        [DispId(204), MethodImpl(MethodImplOptions.InternalCall)]
        void Resume();
        [DispId(303), MethodImpl(MethodImplOptions.InternalCall)]
        void AttachProcessByName([In, MarshalAs(UnmanagedType.BStr)] string ProcessName);
        [DispId(304), MethodImpl(MethodImplOptions.InternalCall)]
        void AttachProcessByID([In] int ProcessID);
        [DispId(305), MethodImpl(MethodImplOptions.InternalCall)]
        void AttachCurrentSession();
        [DispId(306), MethodImpl(MethodImplOptions.InternalCall)]
        void AttachAllSessions();
        [DispId(307), MethodImpl(MethodImplOptions.InternalCall)]
        void AttachNewProcess([MarshalAs(UnmanagedType.BStr), In] string ProcessName);
    }
}

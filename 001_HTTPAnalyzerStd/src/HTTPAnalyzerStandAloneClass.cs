/*
 * Declares the managed class through which the COM object with the class Guid is created and
 * called. Each member is extern with InternalCall, so no managed body runs. The runtime's COM
 * interop forwards each call to the object, matched by the member's DispId, and marshals string
 * arguments as BSTRs. Every DispId here equals the one on the same member of
 * IHTTPAnalyzerStandAlone. Callers subscribe to events through the add_/remove_ pairs, which
 * connect handlers to the ILogEvents source interface.
 */
namespace HTTPAnalyzerStd
{
    using HTTPAnalyzer;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// FCanCreate lets callers write new HTTPAnalyzerStandAloneClass(), which creates the COM
    /// object by its Guid. The ComSourceInterfaces string is a null-delimited list of
    /// assembly-qualified interface names that the trailing nulls end; here it holds only
    /// ILogEvents.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("051C802F-4261-487C-98D1-78FBB789168E"), ComSourceInterfaces("HTTPAnalyzer.ILogEvents, Interop.HTTPAnalyzer, Version=3.0.0.0, Culture=neutral, PublicKeyToken=null\0\0")]
    public class HTTPAnalyzerStandAloneClass : IHTTPAnalyzerStandAlone, HTTPAnalyzerStandAlone, ILogEvents_Event
    {
        /// <summary>
        /// Members sit in no DispId order, because the attribute and not the position identifies
        /// each call. A DispId may change only together with the interface's.
        /// </summary>
        [DispId(210), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Start();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(211)]
        public virtual extern void LoadLog([MarshalAs(UnmanagedType.BStr), In] string FileName);
        [DispId(212), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SaveLog([MarshalAs(UnmanagedType.BStr), In] string FileName, [In] LogType LogType);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(213)]
        public virtual extern void SetFilter([MarshalAs(UnmanagedType.BStr), In] string FilterFile);
        [DispId(206), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ClearFilter();
        [DispId(209), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool DeleteUrlCache([In, MarshalAs(UnmanagedType.BStr)] string URL);
        [DispId(214), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DeleteSessionCookies();
        [DispId(215), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ushort DeletePersistentCookie([MarshalAs(UnmanagedType.BStr), In] string URL);
        [DispId(201), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Stop();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(203)]
        public virtual extern void Pause();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(204)]
        public virtual extern void Resume();
        [DispId(303), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AttachProcessByName([In, MarshalAs(UnmanagedType.BStr)] string ProcessName);
        [DispId(304), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AttachProcessByID([In] int ProcessID);
        [DispId(305), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AttachCurrentSession();
        [DispId(306), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AttachAllSessions();
        [DispId(307), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AttachNewProcess([In, MarshalAs(UnmanagedType.BStr)] string ProcessName);
        [DispId(202), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Clear();
        /// <summary>
        /// The DispId must equal the one in IHTTPAnalyzer.
        /// </summary>
        [DispId(101)]
        public virtual extern ILog Log { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(101)] get; }
        /// <summary>
        /// The runtime hands these to ILogEvents_EventProvider, as ILogEvents_Event names it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void add_OnNewEntry(ILogEvents_OnNewEntryEventHandler handler);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnNewEntry(ILogEvents_OnNewEntryEventHandler handler);
        /// <summary>
        /// Subscriptions to OnUpdateEntry are separate from those to OnNewEntry: each add makes one
        /// subscription and each remove undoes one.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void add_OnUpdateEntry(ILogEvents_OnUpdateEntryEventHandler handler);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnUpdateEntry(ILogEvents_OnUpdateEntryEventHandler handler);
    }
}

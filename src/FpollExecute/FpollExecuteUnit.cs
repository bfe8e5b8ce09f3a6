/*
 * Defines three plain data holders: a struct with eight ushort date and time fields, and two
 * classes whose field lists follow the Win32 STARTUPINFO and PROCESS_INFORMATION structures. Each
 * class pairs with a nested class-reference type that owns one shared Instance and builds new
 * objects through CreateInstance. Object-style members forward to TObjectHelper. Every static
 * constructor here first forces the class constructor of Units.FpollExecute, so touching any of
 * these types runs that unit's initialization.
 */
using Borland.Delphi;
using System;
using System.Runtime.InteropServices;

namespace FpollExecute
{

  /// <summary>
  /// LayoutKind.Auto lets the runtime reorder these fields, so their memory order need not match
  /// the declaration order.
  /// </summary>
  [StructLayout(LayoutKind.Auto)]
  internal struct PollSystemTime {
    public ushort wYear;
      public ushort wMonth;
      public ushort wDayOfWeek;
      public ushort wDay;
      public ushort wHour;
      public ushort wMinute;
      public ushort wSecond;
      public ushort wMilliseconds;
    /// <summary>
    /// Forces the Units.FpollExecute class constructor to run before PollSystemTime is first used.
    /// </summary>
    static PollSystemTime() {
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::FpollExecute.Units.FpollExecute).TypeHandle);
    }
  }
  
  internal class PollStartupInfo
    {
    /// <summary>
    /// Class reference for PollStartupInfo: it carries the type handle and the factory, not the
    /// startup data.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class StartupInfoClass : c
  {
      public static StartupInfoClass Instance;
      
    /// <summary>
    /// Stores PollStartupInfo's type handle in FInstanceTypeHandle, tying this class reference to
    /// the type it creates.
    /// </summary>
    public StartupInfoClass() {
      FInstanceTypeHandle = typeof(PollStartupInfo).TypeHandle;
    }
  
    /// <summary>
    /// Instance is assigned before PollStartupInfo's static constructor is forced, so it is already
    /// set when that chain reaches the unit initialization.
    /// </summary>
    static StartupInfoClass() {
      Instance = new StartupInfoClass();
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(PollStartupInfo).TypeHandle);
    }
  
    /// <summary>
    /// Returns a new PollStartupInfo made with its parameterless constructor, so every field holds
    /// the zero or IntPtr.Zero default given below; callers set cb and the other fields afterwards.
    /// </summary>
    public virtual
  object CreateInstance() {
      object result = new PollStartupInfo();
      return result;
    }
  }
  
    /// <summary>
    /// All fields start at zero or IntPtr.Zero, and nothing in this class changes them.
    /// </summary>
    public int cb = 0;
      public IntPtr lpReserved = default(IntPtr);
      public IntPtr lpDesktop = default(IntPtr);
      public IntPtr lpTitle = default(IntPtr);
      public int dwX = 0;
      public int dwY = 0;
      public int dwXSize = 0;
      public int dwYSize = 0;
      public int dwXCountChars = 0;
      public int dwYCountChars = 0;
      public int dwFillAttribute = 0;
      public int dwFlags = 0;
      public short wShowWindow = 0;
      public short cbReserved2 = 0;
      public IntPtr lpReserved2 = default(IntPtr);
      public IntPtr hStdInput = default(IntPtr);
      public IntPtr hStdOutput = default(IntPtr);
      public IntPtr hStdErrorhStdError = default(IntPtr);
    /// <summary>
    /// Free and the members below pass this object, or the class reference Self, straight to
    /// TObjectHelper and return its result unchanged.
    /// </summary>
    public void Free() {
      TObjectHelper.Free(this);
    }
  
    [return: TAliasType(typeof(c))]
    public c ClassType() {
      return TObjectHelper.ClassType(this);
    }
  
    /// <summary>
    /// These static members take the class reference as Self instead of an instance, so they can be
    /// called with StartupInfoClass.Instance before any PollStartupInfo exists.
    /// </summary>
    [TMethod(4)]
    public static
  string ClassName(StartupInfoClass Self) {
      return TObjectHelper.ClassName(Self);
    }
  
    [TMethod(4)]
    public static
  bool ClassNameIs(StartupInfoClass Self, [In] string Name) {
      return TObjectHelper.ClassNameIs(Self, Name);
    }
  
    [TMethod(4)]
    [return: TAliasType(typeof(c))]
    public static
  c ClassParent(StartupInfoClass Self) {
      return TObjectHelper.ClassParent(Self);
    }
  
    [TMethod(4)]
    public static
  global::System.Type ClassInfo(StartupInfoClass Self) {
      return TObjectHelper.ClassInfo(Self);
    }
  
    [TMethod(4)]
    public static
  bool InheritsFrom(StartupInfoClass Self, c AClass) {
      return TObjectHelper.InheritsFrom(Self, AClass);
    }
  
    [TMethod(4)]
    public static
  global::System.Reflection.MemberInfo MethodAddress(StartupInfoClass Self, [In] string AName) {
      return TObjectHelper.MethodAddress(Self, AName);
    }
  
    [TMethod(4)]
    public static
  string MethodName(StartupInfoClass Self, global::System.Reflection.MemberInfo ACode) {
      return TObjectHelper.MethodName(Self, ACode);
    }
  
    public object FieldAddress([In] string AName) {
      return TObjectHelper.FieldAddress(this, AName);
    }
  
    public void Dispatch(ref object Message) {
      TObjectHelper.Dispatch(this, ref Message);
    }
    /// <summary>
    /// Makes first use of PollStartupInfo run the Units.FpollExecute class constructor.
    /// </summary>
    static PollStartupInfo() {
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::FpollExecute.Units.FpollExecute).TypeHandle);
    }
    public PollStartupInfo() {
    }
  }
  
  /// <summary>
  /// Follows the same class-reference pattern as PollStartupInfo, holding two handles and two int
  /// identifiers.
  /// </summary>
  internal class PollProcessInfo
    {
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class ProcessInfoClass : c
  {
      /// <summary>
      /// Set once by the static constructor below, before PollProcessInfo's own static constructor
      /// is forced.
      /// </summary>
      public static ProcessInfoClass Instance;
      
    public ProcessInfoClass() {
      FInstanceTypeHandle = typeof(PollProcessInfo).TypeHandle;
    }
  
    static ProcessInfoClass() {
      Instance = new ProcessInfoClass();
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(PollProcessInfo).TypeHandle);
    }
  
    public virtual
  object CreateInstance() {
      // The new object has both handles at IntPtr.Zero and both identifiers at zero until a caller
      // fills them.
      object result = new PollProcessInfo();
      return result;
    }
  }
  
    public IntPtr hProcess = default(IntPtr);
      public IntPtr hThread = default(IntPtr);
      public int ProcessId = 0;
      public int ThreadId = 0;
    /// <summary>
    /// Like PollStartupInfo, every remaining member forwards to TObjectHelper.
    /// </summary>
    public void Free() {
      TObjectHelper.Free(this);
    }
  
    [return: TAliasType(typeof(c))]
    public c ClassType() {
      return TObjectHelper.ClassType(this);
    }
  
    [TMethod(4)]
    public static
  string ClassName(ProcessInfoClass Self) {
      return TObjectHelper.ClassName(Self);
    }
  
    [TMethod(4)]
    public static
  bool ClassNameIs(ProcessInfoClass Self, [In] string Name) {
      return TObjectHelper.ClassNameIs(Self, Name);
    }
  
    [TMethod(4)]
    [return: TAliasType(typeof(c))]
    public static
  c ClassParent(ProcessInfoClass Self) {
      return TObjectHelper.ClassParent(Self);
    }
  
    [TMethod(4)]
    public static
  global::System.Type ClassInfo(ProcessInfoClass Self) {
      return TObjectHelper.ClassInfo(Self);
    }
  
    [TMethod(4)]
    public static
  bool InheritsFrom(ProcessInfoClass Self, c AClass) {
      return TObjectHelper.InheritsFrom(Self, AClass);
    }
  
    [TMethod(4)]
    public static
  global::System.Reflection.MemberInfo MethodAddress(ProcessInfoClass Self, [In] string AName) {
      return TObjectHelper.MethodAddress(Self, AName);
    }
  
    [TMethod(4)]
    public static
  string MethodName(ProcessInfoClass Self, global::System.Reflection.MemberInfo ACode) {
      return TObjectHelper.MethodName(Self, ACode);
    }
  
    public object FieldAddress([In] string AName) {
      return TObjectHelper.FieldAddress(this, AName);
    }
  
    public void Dispatch(ref object Message) {
      TObjectHelper.Dispatch(this, ref Message);
    }
    /// <summary>
    /// Makes first use of PollProcessInfo run the Units.FpollExecute class constructor.
    /// </summary>
    static PollProcessInfo() {
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::FpollExecute.Units.FpollExecute).TypeHandle);
    }
    public PollProcessInfo() {
    }
  }
}

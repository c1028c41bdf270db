/*
 * Lays out native C++ standard-library records (the string, the container and iterator bases, time
 * and locale holders, and an error's message) as C# structs, so code can read and write native
 * memory at fixed offsets. It also imports the C runtime's memmove, strlen and allocation
 * functions, which the helpers in the other std parts call. StlStringAnsi is the one type with
 * behaviour of its own. A string's characters live either inline in _Bx or on the heap, and _Myres
 * decides which.
 */
using System;
using System.Security;
using System.Runtime.InteropServices;

namespace RadioRecorder.Interop
{
  internal static unsafe partial class std
  {
    #region Structs

    [StructLayout(LayoutKind.Sequential)]
    public struct _Scalar_ptr_iterator_tag
    {
      /// <summary>
      /// Gives the empty tag a one-byte size; the tag is passed by value only for its type.
      /// </summary>
      public byte Dummyelement;
    } // struct std::_Scalar_ptr_iterator_tag

    [StructLayout(LayoutKind.Sequential)]
    public struct _Container_base12
    {
      // Nothing reads the proxy; a 4-byte field keeps the 32-bit layout (a std::string of 28
      // bytes) on a 64-bit process, so the fixed offsets of the records stay as written.
      uint _Myproxy;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct _Iterator_base12
    {
      _Iterator_base12* _Mynextiter;
      _Container_base12* _Mycont;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct char_traits
    {
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct allocator
    {
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct _String_val
    {
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct _Timevec
    {
      public void* _Timeptr;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct locale
    {
      public void* _Ptr;
    }

    [StructLayout(LayoutKind.Explicit)]
    public struct logic_error
    {
      [FieldOffset(12)]
      public StlStringAnsi _Str;
    }

    // Interop
    [StructLayout(LayoutKind.Sequential)]
    public struct StlStringAnsi
    {
      public _Container_base12 _Mybase;
      /// <summary>
      /// Small-buffer union: up to 15 characters plus the terminator sit inline, or, once _Myres
      /// reaches 16, the first bytes hold the heap pointer.
      /// </summary>
      public fixed byte _Bx[16];
      /// <summary>
      /// _Mysize is the character count without the terminator; _Myres is the capacity, which is 15
      /// for an inline string.
      /// </summary>
      public uint _Mysize;
      public uint _Myres;

      public string Property
      {
        get
        {
          fixed (byte* bx = _Bx)
          {
            // Reads up to the first zero byte and doesn't consult _Mysize. A 10-character string
            // with _Myres 15 is read from _Bx itself, while a 40-character one is read through the
            // pointer stored in _Bx.
            if (_Myres >= 16)
              return Marshal.PtrToStringAnsi(*(IntPtr*)bx);
            else
              return Marshal.PtrToStringAnsi(new IntPtr(bx));
          }
        }
      }
    }

    #endregion

    #region Methods

    [DllImport("msvcr100.dll", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* memmove(void* _Dst, void* _Src, uint _Size);

    [DllImport("msvcr100.dll", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint strlen(sbyte* _Str);

    /// <summary>
    /// Imported by entry-point name. Blocks it returns are released through delete on the same
    /// runtime, as the string and vector helpers do.
    /// </summary>
    [DllImport("msvcr100.dll", EntryPoint = "??2@YAPAXI@Z", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* @new(uint _Size);

    [DllImport("msvcr100.dll", EntryPoint = "??3@YAXPAX@Z", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void delete(void* _Ptr);

    #endregion

  } // static class std

} // Namespace RadioRecorder.Interop

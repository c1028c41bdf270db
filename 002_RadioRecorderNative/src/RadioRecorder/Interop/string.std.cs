/*
 * Emulates the standard string's operations on StlStringAnsi, plus small char_traits and allocator
 * helpers. NewString first resets a string to the empty inline state (capacity 15, size 0,
 * terminator in _Bx), and Module.gl then fills it. DeleteString frees any heap buffer and returns
 * the string to that empty state. The accessors choose between the inline bytes and the stored
 * heap pointer by testing _Myres against 16. The allocator and traits helpers forward to memmove,
 * strlen, new and delete, and the remaining ones return their argument. The time and locale
 * helpers copy a pointer between records.
 */
using System.Security;
using System.Runtime.InteropServices;

namespace RadioRecorder.Interop
{
  internal static unsafe partial class std
  {
    #region char_traits

    public static void CharTraitsAssign(sbyte* _Left, sbyte* _Right)
    {
      *_Left = *_Right;
    }

    public static sbyte* CharTraitsMove(sbyte* _First1, sbyte* _First2, uint _Count)
    {
      return (sbyte*)memmove(_First1, _First2, _Count);
    }

    public static uint CharTraitsLength(sbyte* _First)
    {
      return strlen(_First);
    }

    public static char_traits* AssignCharTraits(char_traits* @this, char_traits* _Right)
    {
      return @this;
    }

    #endregion

    #region basic_string

    /// <summary>
    /// Writes the empty state without freeing anything, so it belongs on uninitialised memory or
    /// after DeleteString; applied over a heap string, it drops that string's pointer.
    /// </summary>
    public static StlStringAnsi* NewString(StlStringAnsi* @this)
    {
      @this->_Myres = 15;
      @this->_Mysize = 0;
      @this->_Bx[0] = 0;
      return @this;
    }

    public static StlStringAnsi* NewString(StlStringAnsi* @this, StlStringAnsi* _Right)
    {
      NewString(@this);
      Module.gl(@this, _Right, 0u, uint.MaxValue);
      return @this;
    }

    /// <summary>
    /// _Ptr must be NUL-terminated, since strlen sets the length passed on.
    /// </summary>
    public static StlStringAnsi* NewString(StlStringAnsi* @this, sbyte* _Ptr)
    {
      NewString(@this);
      uint length = strlen(_Ptr);
      Module.gl(@this, _Ptr, length);
      return @this;
    }

    public static void DeleteString(StlStringAnsi* @this)
    {
      // Frees only when _Myres says the buffer is on the heap. The reset that follows leaves
      // _Myres at 15, so a second call frees nothing.
      if (16u <= @this->_Myres)
      {
        delete(*(void**)@this->_Bx);
      }
      @this->_Myres = 15;
      @this->_Mysize = 0;
      @this->_Bx[0] = 0;
    }

    public static uint StringSize(StlStringAnsi* @this)
    {
      return @this->_Mysize;
    }

    public static sbyte* StringCStr(StlStringAnsi* @this)
    {
      // The three pointer accessors share this test: a capacity of 16 or more means _Bx holds a
      // heap pointer, otherwise it holds the characters themselves.
      return 16u <= @this->_Myres ? *(sbyte**)@this->_Bx : (sbyte*)@this->_Bx;
    }

    public static sbyte* StringMyptr(StlStringAnsi* @this)
    {
      return 16u <= @this->_Myres ? *(sbyte**)@this->_Bx : (sbyte*)@this->_Bx;
    }

    public static sbyte* StringData(StlStringAnsi* @this)
    {
      return 16u <= @this->_Myres ? *(sbyte**)@this->_Bx : (sbyte*)@this->_Bx;
    }

    public static uint StringMaxSize(StlStringAnsi* @this)
    {
      // uint.MaxValue minus one.
      return 4294967294u;
    }

    public static StlStringAnsi* AssignString(StlStringAnsi* @this, sbyte* _Ptr)
    {
      uint length = strlen(_Ptr);
      return Module.gl(@this, _Ptr, length);
    }

    public static StlStringAnsi* StringAssign(StlStringAnsi* @this, sbyte* _Ptr)
    {
      uint length = strlen(_Ptr);
      return Module.gl(@this, _Ptr, length);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool StringInside(StlStringAnsi* @this, sbyte* _Ptr)
    {
      sbyte* myptr = StringMyptr(@this);
      // True only for an address within the current characters. With size 5, myptr through myptr+4
      // qualify, but myptr+5, the terminator's slot, does not.
      if (_Ptr < myptr || myptr + @this->_Mysize <= _Ptr)
      {
        return false;
      }
      return true;
    }

    #endregion

    #region allocator

    public static _String_val* NewStringVal(_String_val* @this, allocator* _Al)
    {
      return @this;
    }

    public static allocator* NewAllocator(allocator* @this, allocator* _Right)
    {
      return @this;
    }

    public static allocator* NewAllocator(allocator* @this)
    {
      return @this;
    }

    public static void AllocatorDeallocate(allocator* @this, sbyte* _Ptr, uint _Count)
    {
      // _Count is ignored; delete frees the whole block.
      delete(_Ptr);
    }

    public static sbyte* AllocatorAllocate(allocator* @this, uint _Count)
    {
      return (sbyte*)@new(_Count);
    }

    public static uint AllocatorMaxSize(allocator* @this)
    {
      return uint.MaxValue;
    }

    public static sbyte* AllocateChars(uint _Count, sbyte* _Type)
    {
      return (sbyte*)@new(_Count);
    }

    #endregion

    #region Miscellaneous

    public static sbyte* LogicErrorWhat(logic_error* @this)
    {
      return StringCStr(&@this->_Str);
    }

    public static _Timevec* NewTimevec(_Timevec* @this, _Timevec* _Right)
    {
      @this->_Timeptr = _Right->_Timeptr;
      // Clears the source after copying, so only one record holds the time pointer.
      _Right->_Timeptr = null;
      return @this;
    }

    public static _Timevec* AssignTimevec(_Timevec* @this, _Timevec* _Right)
    {
      @this->_Timeptr = _Right->_Timeptr;
      _Right->_Timeptr = null;
      return @this;
    }

    public static locale* NewLocale(locale* @this, locale* _Right)
    {
      void* ptr = _Right->_Ptr;
      @this->_Ptr = ptr;
      // The pointer is stored in the new record before being handed to Module.gg.
      Module.gg(ptr);
      return @this;
    }

    #endregion
  }
}

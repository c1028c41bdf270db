/*
 * Implements a growable array of RecordingDeviceInformationNative pointers in the native vector
 * layout. _Myfirst starts the allocated array, _Mylast follows the last stored element and _Myend
 * follows the allocated capacity, so size is _Mylast − _Myfirst and capacity is _Myend − _Myfirst.
 * Init allocates the array with new, and Tidy or Clear release it with delete. Both leave all
 * three pointers null, the state that Size and Capacity report as 0. Elements are raw pointers, so
 * the destroy methods do nothing, and releasing the array never frees the device records it points
 * to. Allocation and copy sizes count 4 bytes per element, and the fill and copy helpers write
 * slots directly or through memmove.
 */
using System.Security;
using System.Runtime.InteropServices;

namespace RadioRecorder.Interop
{
  using RadioRecorderNative;

  internal static unsafe partial class std
  {
    [StructLayout(LayoutKind.Sequential)]
    public struct vector
    {
      public _Container_base12 _Mybase;
      /// <summary>
      /// The methods here that set these pointers set all three together: either all null, or all
      /// into one allocation with _Myfirst ≤ _Mylast ≤ _Myend.
      /// </summary>
      public RecordingDeviceInformationNative** _Myfirst;
      public RecordingDeviceInformationNative** _Mylast;
      public RecordingDeviceInformationNative** _Myend;

      #region Structs

      [StructLayout(LayoutKind.Sequential)]
      public struct _Vector_val
      {
      }

      [StructLayout(LayoutKind.Sequential)]
      public struct allocator
      {
      }

      /// <summary>
      /// An iterator wraps a single element pointer, so it no longer refers to live memory once the
      /// array is freed.
      /// </summary>
      [StructLayout(LayoutKind.Sequential)]
      public struct iterator
      {
        public RecordingDeviceInformationNative** _Ptr;
      }

      [StructLayout(LayoutKind.Sequential)]
      public struct const_iterator
      {
        public RecordingDeviceInformationNative** _Ptr;
      }

      #endregion

      #region Methods

      // Member-Functions
      public static vector* NewVector(vector* @this)
      {
        // An empty vector with no allocation; Size and Capacity both return 0 through their null
        // checks.
        @this->_Myfirst = null;
        @this->_Mylast = null;
        @this->_Myend = null;
        return @this;
      }

      public static void DeleteVector(vector* @this)
      {
        // Destruction is the same as Tidy: it frees the array but not the records it points to.
        Tidy(@this);
      }

      public static void Tidy(vector* @this)
      {
        if (@this->_Myfirst != null)
        {
          delete(@this->_Myfirst);
        }
        @this->_Myfirst = null;
        @this->_Mylast = null;
        @this->_Myend = null;
      }

      public static uint Size(vector* @this)
      {
        if (@this->_Myfirst == null)
        {
          return 0;
        }
        // Pointer subtraction counts elements, not bytes: three stored pointers give 3.
        return (uint)(@this->_Mylast - @this->_Myfirst);
      }

      public static iterator* Begin(vector* @this, iterator* result)
      {
        result->_Ptr = @this->_Myfirst;
        return result;
      }

      public static iterator* End(vector* @this, iterator* result)
      {
        // End is _Mylast, one past the last stored element, not _Myend, the end of capacity.
        result->_Ptr = @this->_Mylast;
        return result;
      }

      public static uint Capacity(vector* @this)
      {
        if (@this->_Myfirst == null)
        {
          return 0;
        }
        return (uint)(@this->_Myend - @this->_Myfirst);
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public static bool Init(vector* @this, uint _Capacity)
      {
        // Resets first, so on the zero-capacity path the vector is left empty and false is
        // returned without allocating.
        @this->_Myfirst = null;
        @this->_Mylast = null;
        @this->_Myend = null;
        if (_Capacity == 0)
        {
          return false;
        }
        // Max_Size is 1073741823, the largest count whose byte size (count × 4 = 4294967292) still
        // fits in a uint. Larger requests go to Module.jt before the allocation.
        if (Max_Size(@this) < _Capacity)
        {
          Module.jt(@this);
        }
        // Init(3) allocates 12 bytes, puts _Myfirst and _Mylast at the start and _Myend three
        // slots later, giving Size 0 and Capacity 3.
        RecordingDeviceInformationNative** _Ptr = (RecordingDeviceInformationNative**)@new(_Capacity * 4u);
        @this->_Myend = _Ptr + _Capacity;
        @this->_Myfirst = _Ptr;
        @this->_Mylast = _Ptr;
        return true;
      }

      public static void Clear(vector* @this)
      {
        // Same as Tidy: afterwards the vector holds no allocation, and Init is needed again before
        // storing.
        if (@this->_Myfirst != null)
        {
          delete(@this->_Myfirst);
        }
        @this->_Myfirst = null;
        @this->_Mylast = null;
        @this->_Myend = null;
      }

      public static RecordingDeviceInformationNative** Ufill(vector* @this, RecordingDeviceInformationNative** _Ptr, uint _Count, RecordingDeviceInformationNative** _Val)
      {
        _Scalar_ptr_iterator_tag tag = default(_Scalar_ptr_iterator_tag);
        // The vector's address fills the allocator argument only to match the signature;
        // UninitFillN doesn't read it.
        UninitFillN(_Ptr, _Count, _Val, (allocator*)@this, tag);
        // Returns the slot after the last one written: filling 2 from _Ptr returns _Ptr + 2.
        return _Ptr + _Count;
      }

      public static uint Max_Size(vector* @this) { return 1073741823u; }

      /// <summary>
      /// Empty because the elements are plain pointers with nothing to destroy.
      /// </summary>
      public static void Destroy(vector* @this, RecordingDeviceInformationNative** _First, RecordingDeviceInformationNative** _Last)
      {
      }

      public static RecordingDeviceInformationNative** Ucopy(vector* @this, RecordingDeviceInformationNative** _First, RecordingDeviceInformationNative** _Last, RecordingDeviceInformationNative** _Ptr)
      {
        _Scalar_ptr_iterator_tag tag = default(_Scalar_ptr_iterator_tag);
        // Returns the end of the destination range, where the caller continues writing.
        return UninitCopy(_First, _Last, _Ptr, (allocator*)@this, tag);
      }

      public static _Vector_val* NewVectorVal(_Vector_val* @this, allocator* _Al)
      {
        return @this;
      }

      // Allocator
      public static allocator* NewAllocator(allocator* @this, allocator* _Right)
      {
        return @this;
      }

      public static allocator* NewAllocator(allocator* @this)
      {
        return @this;
      }

      public static void AllocatorDeallocate(allocator* @this, RecordingDeviceInformationNative** _Ptr, uint _Count)
      {
        delete(_Ptr);
      }

      public static RecordingDeviceInformationNative** AllocatorAllocate(allocator* @this, uint _Count)
      {
        return (RecordingDeviceInformationNative**)@new(_Count << 2);
      }

      public static uint AllocatorMaxSize(allocator* @this)
      {
        return 1073741823u;
      }

      // Iterators
      public static iterator* NewIterator(iterator* @this, RecordingDeviceInformationNative** _Ptr)
      {
        @this->_Ptr = _Ptr;
        return @this;
      }

      public static RecordingDeviceInformationNative** IteratorPointer(iterator* @this)
      {
        return @this->_Ptr;
      }

      public static iterator* IteratorAdd(iterator* @this, int _Off)
      {
        // _Off counts elements and may be negative to move backward; no bounds are checked.
        @this->_Ptr += _Off;
        return @this;
      }

      public static const_iterator* NewConstIterator(const_iterator* @this, RecordingDeviceInformationNative** _Ptr)
      {
        @this->_Ptr = _Ptr;
        return @this;
      }

      public static RecordingDeviceInformationNative** ConstIteratorPointer(const_iterator* @this)
      {
        return @this->_Ptr;
      }

      public static int ConstIteratorDifference(const_iterator* @this, const_iterator* _Right)
      {
        // Element count between the two positions, narrowed to int; it is negative when _Right is
        // later.
        return (int)(@this->_Ptr - _Right->_Ptr);
      }

      // Algorithms
      public static void UninitializedFillN(RecordingDeviceInformationNative** _First, uint _Count, RecordingDeviceInformationNative** _Val, allocator* _Al)
      {
        _Scalar_ptr_iterator_tag tag = default(_Scalar_ptr_iterator_tag);
        UninitFillN(_First, _Count, _Val, _Al, tag);
      }

      public static void DestroyRange(RecordingDeviceInformationNative** _First, RecordingDeviceInformationNative** _Last, allocator* _Al)
      {
      }

      public static void DestroyRange(RecordingDeviceInformationNative** _First, RecordingDeviceInformationNative** _Last, allocator* _Al, _Scalar_ptr_iterator_tag _Cat)
      {
      }

      public static void Fill(RecordingDeviceInformationNative** _First, RecordingDeviceInformationNative** _Last, RecordingDeviceInformationNative** _Val)
      {
        // Stops only when _First equals _Last, so _Last must be reachable by stepping forward from
        // _First; equal inputs write nothing.
        while (_First != _Last)
        {
          *_First = *_Val;
          _First++;
        }
      }

      public static void FillN(RecordingDeviceInformationNative** _First, uint _Count, RecordingDeviceInformationNative** _Val)
      {
        // Writes exactly _Count slots, rereading *_Val each time; a count of 0 writes nothing.
        for (uint count = _Count; count > 0u; count--)
        {
          *_First = *_Val;
          _First++;
        }
      }

      public static RecordingDeviceInformationNative** CopyBackward(RecordingDeviceInformationNative** _First, RecordingDeviceInformationNative** _Last, RecordingDeviceInformationNative** _Dest)
      {
        _Scalar_ptr_iterator_tag tag = default(_Scalar_ptr_iterator_tag);
        return CopyBackwardOpt(_First, _Last, _Dest, tag);
      }

      public static RecordingDeviceInformationNative** CopyBackwardOpt(RecordingDeviceInformationNative** _First, RecordingDeviceInformationNative** _Last, RecordingDeviceInformationNative** _Dest, _Scalar_ptr_iterator_tag _Cat)
      {
        // _Dest is the end of the destination, so the block lands in [_Dest − count, _Dest), and
        // memmove copies overlapping ranges correctly. Three elements go to _Dest − 3 as 12 bytes,
        // and that start is returned.
        long count = _Last - _First;
        uint bytes = (uint)(count * 4);
        return (RecordingDeviceInformationNative**)memmove(_Dest - count, _First, bytes);
      }

      public static RecordingDeviceInformationNative** Allocate(uint _Count, RecordingDeviceInformationNative** _Type)
      {
        return (RecordingDeviceInformationNative**)@new(_Count << 2);
      }

      public static _Scalar_ptr_iterator_tag PtrCat(RecordingDeviceInformationNative** _First, RecordingDeviceInformationNative** _Dest)
      {
        // The tag carries no data; its type alone selects the overload that takes
        // _Scalar_ptr_iterator_tag.
        return default(_Scalar_ptr_iterator_tag);
      }

      public static void UninitFillN(RecordingDeviceInformationNative** _First, uint _Count, RecordingDeviceInformationNative** _Val, allocator* _Al, _Scalar_ptr_iterator_tag _Cat)
      {
        RecordingDeviceInformationNative** ptr = _First;
        for (uint count = _Count; count > 0u; count--)
        {
          *ptr = *_Val;
          ptr++;
        }
      }

      public static RecordingDeviceInformationNative** UninitializedMove(RecordingDeviceInformationNative** _First, RecordingDeviceInformationNative** _Last, RecordingDeviceInformationNative** _Dest, allocator* _Al)
      {
        _Scalar_ptr_iterator_tag tag = default(_Scalar_ptr_iterator_tag);
        // Moving a pointer means copying it, so this is UninitCopy. Source and destination then
        // hold the same pointers.
        return UninitCopy(_First, _Last, _Dest, _Al, tag);
      }

      public static RecordingDeviceInformationNative** UninitCopy(RecordingDeviceInformationNative** _First, RecordingDeviceInformationNative** _Last, RecordingDeviceInformationNative** _Dest, allocator* _Al, _Scalar_ptr_iterator_tag _Cat)
      {
        // The byte count is taken at 4 per element, so two elements give 8 bytes. memmove returns
        // _Dest, so the result is _Dest advanced by that many bytes.
        uint bytes = (uint)((_Last - _First) * 4);
        return (RecordingDeviceInformationNative**)((byte*)memmove(_Dest, _First, bytes) + bytes);
      }

      #endregion
    }
  }
}

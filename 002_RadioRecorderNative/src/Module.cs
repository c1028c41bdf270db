using RadioRecorder.Interop;

/// <summary>
/// Global functions of the native part: std::string assignment, the vector's length error and
/// the locale's reference take.
/// </summary>
internal static unsafe class Module
{
  /// <summary>
  /// std::string::assign(const char*, size_t). Text that lies inside the string itself is taken
  /// as a part of it; above 15 characters the text goes to a heap buffer, whose predecessor is
  /// freed.
  /// </summary>
  internal static std.StlStringAnsi* gl(std.StlStringAnsi* @this, sbyte* _Ptr, uint _Count)
  {
    if (std.StringInside(@this, _Ptr))
    {
      return gl(@this, @this, (uint)(_Ptr - std.StringMyptr(@this)), _Count);
    }
    if (@this->_Myres < _Count)
    {
      sbyte* _Newptr = std.AllocateChars(_Count + 1u, null);
      if (16u <= @this->_Myres)
      {
        std.delete(*(void**)@this->_Bx);
      }
      *(sbyte**)@this->_Bx = _Newptr;
      @this->_Myres = _Count < 16u ? 16u : _Count;
    }
    sbyte* _Myptr = std.StringMyptr(@this);
    if (_Count != 0u)
    {
      std.CharTraitsMove(_Myptr, _Ptr, _Count);
    }
    @this->_Mysize = _Count;
    _Myptr[_Count] = 0;
    return @this;
  }

  /// <summary>
  /// std::string::assign(const string&amp;, size_t pos, size_t count): the count is cut at the end
  /// of _Right; assigning a part of the string to itself moves that part to the front.
  /// </summary>
  internal static std.StlStringAnsi* gl(std.StlStringAnsi* @this, std.StlStringAnsi* _Right, uint _Roff, uint _Count)
  {
    uint _Rsize = std.StringSize(_Right);
    if (_Rsize < _Roff)
    {
      _Roff = _Rsize;
    }
    if (_Rsize - _Roff < _Count)
    {
      _Count = _Rsize - _Roff;
    }
    if (@this != _Right)
    {
      return gl(@this, std.StringMyptr(_Right) + _Roff, _Count);
    }
    sbyte* _Myptr = std.StringMyptr(@this);
    std.CharTraitsMove(_Myptr, _Myptr + _Roff, _Count);
    @this->_Mysize = _Count;
    _Myptr[_Count] = 0;
    return @this;
  }

  /// <summary>
  /// std::_Xlength_error("vector&lt;T&gt; too long").
  /// </summary>
  internal static void jt(std.vector* @this)
  {
    throw new System.ArgumentOutOfRangeException("_Capacity", "vector<T> too long");
  }

  /// <summary>
  /// locale::facet::_Incref: the reference count follows the facet's vtable pointer.
  /// </summary>
  internal static void gg(void* _Ptr)
  {
    if (_Ptr != null)
    {
      System.Threading.Interlocked.Increment(ref *(int*)((void**)_Ptr + 1));
    }
  }
}

/*
 * Abstract Stream base that adds what each concrete binary stream must supply: a null flag, a data
 * hash, typed and untyped ordering, typed equality and creation of a fresh clone.
 */
using System;
using System.IO;
using SelsaRen.Common;

namespace SelsaRen.Engine
{
  public abstract class BinaryStream : Stream, IEquatable<BinaryStream>, IComparable<BinaryStream>, IComparable
  {
    public abstract bool   IsNull   { get; }
    public abstract byte[] DataHash { get; }

    public abstract int CompareTo(BinaryStream other);
    public abstract int CompareTo(object other);
    public abstract BinaryStream CreateFreshCloneStream();

    public abstract bool Equals(BinaryStream other);
  }
}

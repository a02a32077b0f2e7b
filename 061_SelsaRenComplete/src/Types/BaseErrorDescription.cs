/*
 * Wraps a SyntaxError for display. Line, column and message are read from the wrapped error on
 * each access, and subclasses decide DisplayColumn. Ordering and equality both use the error's
 * start location, while Number is a separate value that plays no part in either.
 */
using System;
using SelsaRen.Common.Formatting.SyntaxHighlighting;

namespace SelsaRen.Complete.Types
{
   public abstract class BaseErrorDescription : IComparable<BaseErrorDescription>
   {
      private readonly SyntaxError m_error;
      private int m_number;

      public abstract int DisplayColumn
      {
         get;
      }

      [CLSCompliant(false)]
      protected BaseErrorDescription(SyntaxError syntaxError)
      {
         m_error = syntaxError;
      }

      [CLSCompliant(false)]
      public SyntaxError Error
      {
         get
         {
            return m_error;
         }
      }

      public string Description
      {
         get
         {
            return m_error.Message;
         }
      }

      public int Line
      {
         get
         {
            return m_error.BeginLocation.Line;
         }
      }

      public int Column
      {
         get
         {
            return m_error.BeginLocation.Column;
         }
      }

      public int Number
      {
         get
         {
            return m_number;
         }
         set
         {
            m_number = value;
         }
      }

      /// <summary>
      /// Delegates to the start locations, so sorting a list of these orders errors by position in
      /// the text.
      /// </summary>
      public int CompareTo(BaseErrorDescription other)
      {
         return m_error.BeginLocation.CompareTo(other.m_error.BeginLocation);
      }

      public override bool Equals(object obj)
      {
         BaseErrorDescription item = obj as BaseErrorDescription;
         if (item != null)
         {
            // Two descriptions at the same start location count as equal even if their messages
            // differ. Any other object falls back to reference equality.
            return m_error.BeginLocation.Equal(item.m_error.BeginLocation);
         }
         return base.Equals(obj);
      }

      public override int GetHashCode()
      {
         // The hash comes from the error's starting location, matching what Equals compares.
         return Line ^ (Column << 16);
      }

      public override string ToString()
      {
         return Error.ToString();
      }
   }
}

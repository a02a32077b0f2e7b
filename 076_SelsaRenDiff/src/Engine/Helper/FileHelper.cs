/*
 * Path helpers for the diff engine: one creates a directory only when it is absent, one swaps
 * characters that file names cannot hold for substitutes, and one shortens long
 * backslash-separated paths for menu display. The menu overloads all end in
 * GetFilePathForMenu(string, int), with 50 as the default length.
 */
using System;
using System.IO;
using System.Security;
using System.Text;

namespace SelsaRen.Diff.Engine.Helper
{
  public abstract class FileHelper
  {
    /// <summary>
    /// An existing directory is left as it is; any of the listed exceptions is held and rethrown to
    /// the caller after the try block.
    /// </summary>
    public static void CreateDirectory( string path )
    {
      Exception exception = null;
      try {
        if (!Directory.Exists(path)) Directory.CreateDirectory( path );
      }
      catch ( ArgumentException argEx )
      {
        exception = argEx;
      }
      catch ( DirectoryNotFoundException dirEx )
      {
        exception = dirEx;
      }
      catch ( PathTooLongException pathEx )
      {
        exception = pathEx;
      }
      catch ( IOException ioEx )
      {
        exception = ioEx;
      }
      catch ( UnauthorizedAccessException ua )
      {
        exception = ua;
      }
      catch ( SecurityException secEx )
      {
        exception = secEx;
      }
      catch ( NotSupportedException ns )
      {
        exception = ns;
      }
      if( exception != null )
        throw exception;
    }


    // some characters are not aceptable in file name
    public static string EncodeFileName( string fileName )
    {
      // Maps each character that file names cannot hold to a fixed substitute, so "a:b?" becomes
      // "a-b;".
      StringBuilder builder = new StringBuilder( fileName );
      
      builder.Replace(":", "-");
      builder.Replace(">", "}");
      builder.Replace("<", "{");
      builder.Replace(((char)34).ToString(), "'");
      builder.Replace("\\", "@");
      builder.Replace("/", "&");
      builder.Replace("|", "^");
      builder.Replace("*", "%");
      builder.Replace("?", ";");

      return builder.ToString();
    }

    // GetFilePathForMenu()
    //
    // Returns a string that identifies file path
    // Has length 50 char by default
    // param: filePath is the actual path to the file that should be identified
    //
    public static string GetFilePathForMenu( string filePath )
    {
      return GetFilePathForMenu( filePath, 50 );
    }

    /// <summary>
    /// The "&amp;n " prefix is added before shortening, so it counts toward the 50-character limit.
    /// </summary>
    public static string GetFilePathForMenu( int i, string filePath )
    {
      return GetFilePathForMenu( "&" + i.ToString() + " " + filePath );
    }

    // method that actually does all the work, cutting out the (in case of) the 
    // middle part of the path, and fetch the marked parts with identifiers
    public static string GetFilePathForMenu( string filePath, int maxLength )
    {
      if (maxLength < 1)
        throw new ArgumentException("Parameter must be greater than 0.", "maxLength");
      
      if( string.IsNullOrEmpty( filePath ) )
        return string.Empty;

      if( filePath.Length <= maxLength )
        return filePath;

      string [] parts = filePath.Split('\\');
      
      // A path without a backslash is returned unchanged, even if it is too long.
      if( parts.Length <= 1 )
        return filePath;

      StringBuilder builder = new StringBuilder();
      int sizeOfFile = parts[ parts.Length - 1 ].Length;

      builder.Append( parts[0] );
      builder.Append( '\\' );

      int iterEnd = parts.Length - 1;

      // Keeps leading folders while there is still room for the file name and 5 more characters;
      // at the first folder that does not fit, iterEnd records where the gap starts.
      for( int i = 1; i < parts.Length -1; ++i )
      {
        if( builder.Length + parts[ i ].Length + 5 + sizeOfFile < maxLength )
        {
          builder.Append( parts[i] );
          builder.Append( '\\' );
        }
        else
        {
          iterEnd = i;
          break;
        }
      }

      // Then it inserts trailing folders back to front at one position, so they keep their
      // original order. For "C:\aaaa\bbbb\cccc\file.txt" with maxLength 22: "C:\aaaa\" fits
      // (3+4+5+8=20<22), bbbb does not, and cccc fails 12+4+1+8≥22, giving "C:\aaaa\...\file.txt".
      // The file name is always kept whole, so the result can exceed maxLength.
      if( iterEnd <= parts.Length - 2 )
      {
        builder.Append( "...\\" );
        int insertAt = builder.Length;

        for( int i = parts.Length - 2; i > iterEnd; --i )
        {
          if( builder.Length + parts[ i ].Length + 1 + sizeOfFile >= maxLength )
          break; 
          builder.Insert( insertAt, '\\' );
          builder.Insert( insertAt, parts[i] );
        }
      }

      builder.Append( parts[ parts.Length - 1 ] );
      return builder.ToString();
    }
  }
}

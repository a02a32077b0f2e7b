/*
 * Models one file belonging to a SQL Server assembly and writes the script pieces for it.
 * ExistsStatement looks the file up by its own name and its parent assembly's name. ScriptCreate
 * writes either the file bytes as hex or only the quoted file name, depending on the
 * ScriptAssemblyFiles option. ScriptAlter adds the file to the parent assembly with ALTER ASSEMBLY
 * ... ADD FILE FROM.
 */
namespace SelsaRen.Common.Scripting
{
   using System;
   using System.IO;
   using SelsaRen.Common.Scripting.Types;

   public class Sql2005AssemblyFile : SqlSubObject
   {
      #region Class Constants

      public const string CLASS_NAME = "AssemblyFileName";

      #endregion

      #region Internal fields

      internal Sql2005AssemblyFile() {}

      #endregion

      #region Properties

      private int id = 0;
      [XmlSerializable]
      public int Id
      {
         get
         {
            return this.id;
         }
         set
         {
            this.id = value;
         }
      }

      private byte[] content = null;
      /// <summary>
      /// Holds the raw file bytes, which both scripting methods pass to Bytes2HEXByBlocks with a
      /// block size of 1024 whenever ScriptAssemblyFiles is on.
      /// </summary>
      [XmlSerializableByteArray("Content")]
      public byte[] Content
      {
         get
         {
            return this.content;
         }
         set
         {
            this.content = value;
         }
      }

      #endregion

      #region Override

      public override string ObjectClassName
      {
         get
         {
            return CLASS_NAME;
         }
      }

      public override string ExistsStatement
      {
         get {
            // Matches on both the file name and the parent assembly name, so a file with the same
            // name under another assembly is not counted.
            return string.Format(
               "EXISTS(SELECT [file_id] "+
               "FROM sys.assembly_files t1 "+
               "INNER JOIN sys.assemblies t2 "+
               "ON t1.[assembly_id]=t2.[assembly_id] "+
               "WHERE t1.[name]=N{0} AND t2.[name]=N{1})"
               , this.Formater.SqlQuoted(this.Name)
               , this.Formater.SqlQuoted(this.ParentName)
               );
         }
      }

      public override bool ScriptCreate(StreamWriter script)
      {
         // Writes only a value fragment, with no statement keyword or delimiter: the hex of
         // Content when files are scripted, otherwise the quoted name.
         if (this.Formater.Options.ScriptAssemblyFiles)
         {
            script.Write(
               Formater.Bytes2HEXByBlocks(this.Content, 1024));
         }
         else
         {
            script.Write(Formater.SqlQuoted(this.Name));
         }
         return true;
      }

      public override bool ScriptAlter(object anotherObject, System.IO.StreamWriter script)
      {
         // With ScriptAssemblyFiles off there are no bytes to add, so nothing is written and false
         // is returned.
         if (!this.Formater.Options.ScriptAssemblyFiles)
            return false;

         // The existence check comes first, then ALTER ASSEMBLY <parent>, a line break, a tab, ADD
         // FILE FROM <hex> AS N'<name>'.
         this.ScriptCheckBeforeCreate(script);
         script.Write(
            "ALTER ASSEMBLY {0}{1}"
            , this.Parent.QualifiedName
            , this.Formater.Cr
            );
         script.Write(
            "{0}ADD FILE FROM "
            , this.Formater.Tab
            );
         script.Write(
            Formater.Bytes2HEXByBlocks(this.Content, 1024)
            );
         script.Write(
            " AS N{0}"
            , this.Formater.SqlQuoted(this.Name)
            );
         return true;
      }

      public override bool ScriptDrop(System.IO.StreamWriter script)
      {
         // A single file cannot be dropped through this object; callers get an exception rather
         // than a false result.
         throw new NotSupportedException("Dropping an assembly file is not supported.");
      }
      #endregion

   }// end class Sql2005AssemblyFile
}//end ns AssemblyFile

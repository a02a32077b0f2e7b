namespace SelsaRen.Common.Scripting
{
   using System.IO;

   /// <summary>
   /// Class for representing a network protocol.
   /// </summary>
   public abstract class Sql2005EndpointProtocol : SqlSubObject
   {
      #region Methods

      internal abstract string GetScript();

      #endregion

      #region Implementation of IScriptableObject

      /// <summary>
      /// Not implemented, returns true.
      /// </summary>
      /// <param name="script">TextWriter object</param>
      /// <returns>True</returns>
      public override bool ScriptCreate(StreamWriter script)
      {
         return true;
      }

      /// <summary>
      /// Not implemented, returns true.
      /// </summary>
      /// <param name="anotherObject">Another object.</param>
      /// <param name="script">TextWriter object</param>
      /// <returns>True</returns>
      public override bool ScriptAlter(object anotherObject, StreamWriter script)
      {
         return true;
      }

      /// <summary>
      /// Not implemented, returns true.
      /// </summary>
      /// <param name="script">TextWriter object</param>
      /// <returns>True</returns>
      public override bool ScriptDrop(StreamWriter script)
      {
         return true;
      }

      #endregion
   }
}

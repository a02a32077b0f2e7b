using System;
using System.Runtime.Serialization;
using System.Reflection;

namespace SelsaRen.DataDiff.Common
{
   /// <summary>
   /// Exception related with DataDiff project.
   /// </summary>
   [Serializable, Obfuscation(Exclude = true, ApplyToMembers = false)]
   public class ProjectException : Exception
   {
      /// <summary>
      /// Initializes a new instance of the 
      /// <see cref="SelsaRen.DataDiff.Common.ProjectException"/> class.
      /// </summary>
      /// <param name="message"></param>
      public ProjectException(string message)
         : base(message)
      {}

      /// <summary>
      /// Initializes a new instance of the 
      /// <see cref="SelsaRen.DataDiff.Common.ProjectException"/> class.
      /// </summary>
      public ProjectException()
      {}

      /// <summary>
      /// Initializes a new instance of the 
      /// <see cref="SelsaRen.DataDiff.Common.ProjectException"/> class.
      /// </summary>
      /// <param name="message"></param>
      /// <param name="ex"></param>
      public ProjectException(string message, Exception ex)
         : base(message, ex)
      {}

      /// <summary>
      /// Initializes a new instance of the 
      /// <see cref="SelsaRen.DataDiff.Common.ProjectException"/> class.
      /// </summary>
      /// <param name="info"></param>
      /// <param name="context"></param>
      protected ProjectException(SerializationInfo info, StreamingContext context)
         : base(info, context)
      {}
   }
}

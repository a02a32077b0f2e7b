// The marker attribute the options' change notifier carries.
using System;

namespace SelsaRen.SourceControlTool.Annotations
{
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
  {
  }
}

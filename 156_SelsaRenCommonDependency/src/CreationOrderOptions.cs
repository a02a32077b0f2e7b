/*
 * Options for ServerParser.EstablishCreationOrder: which objects to order, presort classes and
 * direction.
 */
using SelsaRen.Common.Dependency;

namespace SelsaRen.Common.Dependency
{
  public struct CreationOrderOptions
  {
    public ObjectRef[] ForObjects { get; set; }

    public ItemClass[] ForObjectsClasses { get; set; }

    public ItemClass[] GeneralPresort {get; set;} 
    
    public bool ReverseOrder { get; set; }

  }
}

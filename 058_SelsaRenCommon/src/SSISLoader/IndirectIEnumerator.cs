/*
 * Lets code enumerate collection objects that expose Count and an Item indexer but are not
 * IEnumerable, reading both through SsisLibraryManager by name, and maps SSIS precedence
 * constraints to the executables they link. GetIEnumerable adds the wrapper only when it is
 * needed. The enumerator keeps just a position and rereads Count on every MoveNext and Current.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.SsisLoader
{	
	/// <summary>
	/// Implementation of IEnumerable for indirect accessing and enumerating objects of some ienumerable type.
	/// </summary>
	class IndirectIEnumerable : IEnumerable
	{
		private readonly Type type;
        
		public IndirectIEnumerable(Object obj, Type type)
		{
			this.Obj = obj;
			this.type = type;
		}

		public Object Obj { get; }

		public IEnumerator GetEnumerator()
		{
			return new IndirectIEnumerator(Obj, type);
		}

		/// <summary>
		/// Null gives null, and an object that is already IEnumerable is returned unchanged; only
		/// other objects get wrapped.
		/// </summary>
		public static IEnumerable GetIEnumerable(Object obj, Type type)
		{
			if (obj == null) return null;
            
			if (obj is IEnumerable ienumerable) return ienumerable;
            
			return new IndirectIEnumerable(obj, type);
		}
	}
    
	/// <summary>
	/// Implementation of IEnumerator for indirect accessing and enumerating objects.
	/// </summary>
	class IndirectIEnumerator : IEnumerator
	{
		private readonly Object obj;
		private readonly Type type;
		private Int32 current = -1;
        
		public IndirectIEnumerator(Object obj, Type type)
		{
			this.obj = obj;
			this.type = type;
		}

		/// <summary>
		/// Count is read through the helper by property name on every use, so it follows the live
		/// collection rather than a snapshot.
		/// </summary>
		private Int32 Count => (Int32)SsisLibraryManager.GetPropertyValue(type, obj, "Count");

		private Object this[int index] => SsisLibraryManager.GetPropertyValue(type,
			obj, "Item", new Object[] { index });

		public Object Current
		{
			get
			{
				// Valid positions are 0 to Count-1, so reading Current before the first MoveNext
				// (position -1) or past the end throws.
				if ((current < 0) || (current >= Count)) throw new InvalidOperationException();
                
				return this[current];
			}
		}

		public Boolean MoveNext()
		{
			var count = Count;
			// With Count 2, the position goes from -1 to 0 (true), then 1 (true), then 2 (false);
			// further calls leave it at 2 and keep returning false.
			if (current < count) ++current;
			return current < count;
		}

		public void Reset()
		{
			current = -1;
		}
	}
    
	#region SsisEventHandler

	public static class SsisEventHandler
	{
		private const string ConstrainedExecutable = "ConstrainedExecutable";
		private const string PrecedenceExecutable = "PrecedenceExecutable";

		public static List<ExecutablesMappingModel> GetExecutablesMappings(Element eventHandlerElement)
		{
			var executablesMappingFromNodes = eventHandlerElement.Elements["Executables"];
			var precedenceConstraintsCollection = eventHandlerElement.Elements["PrecedenceConstraints"];

			var result = new List<ExecutablesMappingModel>();

			// Builds one model per constraint, in constraint order. FirstOrDefault takes the first
			// executable whose name matches and leaves Source or Destination null when none does.
			foreach (Element precedenceConstraint in precedenceConstraintsCollection)
			{
				var precedenceExecutableName = precedenceConstraint.GetStringPropertyValue(PrecedenceExecutable);
				var constrainedExecutableName = precedenceConstraint.GetStringPropertyValue(ConstrainedExecutable);

				var newModel = new ExecutablesMappingModel();

				newModel.Properties = precedenceConstraint.Properties;
				newModel.SourceExecutable = executablesMappingFromNodes
					.FirstOrDefault(x => x.GetName() == precedenceExecutableName);
				newModel.DestinationExecutable = executablesMappingFromNodes
					.FirstOrDefault(x => x.GetName() == constrainedExecutableName);

				result.Add(newModel);
			}

			return result;
		}
	}

	public class ExecutablesMappingModel
	{
		public Element DestinationExecutable { get; set; }

		public PropertyHashTable Properties { get; set; }

		public Element SourceExecutable { get; set; }
	}

	#endregion //SsisEventHandler
}

using SelsaRen.Common.DependencyViewer.Shared;

namespace SelsaRen.Common.DependencyViewer.UI.Controls
{
	#region Used for storing display parameters

	internal class UserDisplayItem
	{
		//this is to determine which objects display (Simple, Schema or Server display modes)
		public DependencyDisplayType displayType;
		//layout of this display
		public LayoutType layoutType;
		//objects that are displayed
		public string[] objects;

		/// <summary>
		/// Hash is per instance while Equals compares values, so two equal items can hash
		/// differently; using this type as a dictionary key or in a hash set will not match them.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			UserDisplayItem comp2 = obj as UserDisplayItem;

			if (comp2 == null)
			{
				return false;
			}

			//check values for equality
			//display type
			if (comp2.displayType != displayType)
			{
				return false;
			}

			//layout type
			if (comp2.layoutType != layoutType)
			{
				return false;
			}

			//null check
			if ((comp2.objects == null && objects != null) || (comp2.objects != null && objects == null))
			{
				return false;
			}

			//array of display items
			if (comp2.objects != null && objects != null)
			{
				// Arrays are compared element by element in order, so the same names in a
				// different order count as a different display.
				if (comp2.objects.Length != objects.Length)
				{
					return false;
				}

				for (int i = 0; i < objects.Length; i++)
				{
					if (comp2.objects[i] != objects[i])
					{
						return false;
					}
				}

			}

			// Both arrays null counts as equal when type and layout match.
			return true;
		}
	}

	#endregion
}

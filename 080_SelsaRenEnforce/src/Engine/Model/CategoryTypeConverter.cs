/*
 * Lets a property grid expand a category and offer the categories held by Controller.Instance as a
 * pick list, which is read again on each request.
 */
using System.ComponentModel;
using SelsaRen.Enforce.Engine.Model;

namespace SelsaRen.Enforce.Engine.Model
{
	internal class CategoryTypeConverter : ExpandableObjectConverter
	{
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new StandardValuesCollection(Controller.Instance.Categories);
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
	}
}

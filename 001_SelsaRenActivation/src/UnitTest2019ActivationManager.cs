using System;
using System.ComponentModel;
using System.Reflection;

namespace SelsaRen.Activation
{
    /// <summary>
    /// The Unit Test add-in's licence: the product named "SelsaRen Unit Test" among 001's products. 001 holds no such
    /// product, so the manager is refused (InvalidOperationException), as the factory refuses other products it does not hold.
    /// </summary>
    public sealed class UnitTest2019ActivationManager : ActivationManager
    {
        private const string PRODUCT_NAME = "SelsaRen Unit Test";

        public UnitTest2019ActivationManager() : base(FindProduct()) { }

        private static SelsaRenProducts FindProduct()
        {
            foreach (FieldInfo field in typeof(SelsaRenProducts).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var description = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
                if (description != null && description.Description == PRODUCT_NAME)
                    return (SelsaRenProducts)field.GetValue(null);
            }
            throw new InvalidOperationException(string.Format("No licensed product is named by {0}.", PRODUCT_NAME));
        }
    }
}

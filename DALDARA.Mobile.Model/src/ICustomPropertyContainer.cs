using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
    public interface ICustomPropertyContainer
    {
        string DisplayName { get; }
        Signal<ICustomPropertyContainer> OnICustomPropertyContainerUpdated { get; } 
        Signal<CustomProperty> OnCustomPropertyAdded { get; }
        Signal<CustomProperty> OnCustomPropertyRemoved { get; }

        /// <summary>
        /// Get or fetch custom properties, optionally sorting the returned collection using an IComparer to compare properties.
        /// </summary>
        /// <param name="comparison">Compares two CustomProperty instances. Returns value less than zero if first argument should appear before second argument.</param>
        IList<CustomProperty> GetCustomProperties(IComparer<CustomProperty> comparison);

        bool ValidateCustomPropertyName(string name, CustomProperty customProperty);
        void AddCustomProperty(string name, string value);
    }
}

using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
    /// <summary>
    /// Provides means of managing tag from a tag list container.
    /// </summary>
    public interface ITagContainer
    {
        /// <summary>
        /// Gets the display name (label) of the tag list.
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Called when the contents of the ITagContainer is successfully updated.
        /// This event is raised after OnTagAssigned or OnTagUnassigned event.
        /// </summary>
        Signal<ITagContainer> OnITagContainerUpdated { get; }

        /// <summary>
        /// Called when a catalog tag is assigned in the ITagContainer.
        /// The assigned tag will be available in Tags collection.
        /// </summary>
        Signal<TagItem> OnTagAssigned { get; }

        /// <summary>
        /// Called when an existing assigned catalog tag is unassigned in the ITagContainer.
        /// The unassigned tag will be unavailable in Tags collection.
        /// </summary>
        Signal<TagItem> OnTagUnassigned { get; }

        /// <summary>
        /// Returns the tags of the current tag container, ordered using the specified comparer.
        /// </summary>
        IList<TagItem> GetTags(IComparer<TagItem> comparison);

        /// <summary>
        /// This is part of two way tag validation. Checks if the specified tag item can be assigned
        /// in the current tag container.
        /// </summary>
        /// <param name="tagItem">Tag item to be validated.</param>
        bool ValidateTagAssignability(TagItem tagItem);

        /// <summary>
        /// Assigns a tag item to the current tag container. Successful assignment must raise the OnTagAssigned
        /// and OnITagContainerUpdated events.
        /// </summary>
        /// <param name="tagItem">Tag item to be assigned to the tag list container.</param>
        void AssignTagToEquipment(TagItem tagItem);

        /// <summary>
        /// Unassign an existing tag item in the current tag container. Successful unassignment must raise
        /// the OnTagUnassigned and OnITagContainerUpdated events.
        /// </summary>
        /// <param name="tagItem">Tag item to be unassigned in the tag list container.</param>
        void UnassignTagFromEquipment(TagItem tagItem);
    }
}

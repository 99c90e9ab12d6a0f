// Stand-in for Prism (Prism.Core/Prism.Wpf): only the members this program calls.
namespace Prism.Constants
{
    /// <summary>The texts of the exceptions the stand-in throws (Prism keeps them as resources).</summary>
    public static class ErrorMessages
    {
        internal const string RegionNotFound = "The region manager does not contain the {0} region.";
        internal const string RegionNameExists = "Region with the given name is already registered: {0}";
        internal const string RegionViewExists = "View already exists in region.";
        internal const string RegionViewNameExists = "View with name '{0}' already exists in the region.";
        internal const string ViewNotInRegion = "The region does not contain the specified view.";
        internal const string NoRegionAdapter = "The RegionAdapterMappings class does not contain a mapping for type {0}: a region host must be a ContentControl or an ItemsControl.";
        internal const string ContentControlHasContent = "ContentControl's Content property is not empty. This control is being associated with a region, but the control is already bound to something else.";
        internal const string ItemsControlHasItems = "ItemsControl's ItemsSource property is not empty. This control is being associated with a region, but the control is already bound to something else.";
        internal const string DeactivateNotAllowed = "Deactivation is not possible in this type of region.";
        internal const string NavigationTargetNotCreated = "Cannot create navigation target '{0}'.";
        internal const string NoContainer = "No container is set: start the program through PrismApplication or call ContainerLocator.SetContainerExtension.";
        internal const string DialogContentNotFrameworkElement = "A dialog's content must be a FrameworkElement";
        internal const string DialogViewModelNotDialogAware = "A dialog's ViewModel must implement the IDialogAware interface";
    }
}

/*
 * Prism module that, on initialization, resolves DataManager from the container, has it prepare
 * the database, and then merges the module's theme dictionary into the application-wide resources.
 */
using Scales.Main.Data;
using System;
using System.Windows;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using Scales.Main.Enums;
using Scales.Main.Services;
using Scales.Main.ViewModel;
using Shared.Util;

namespace Scales.Main
{
    [Module(ModuleName = "ScalesModule")]
    public partial class ScalesModule : IModule//模块
    {
        private readonly IContainerProvider _containerProvider;
        public ScalesModule(IContainerProvider containerProvider)
        {
            _containerProvider = containerProvider;
        }
        public void OnInitialized(IContainerProvider containerProvider)
        {
            // The database is prepared before the module's resources are merged.
            DataManager dataManager=containerProvider.Resolve<DataManager>();
            dataManager.PrepareDb();
            LoadResources();
        }

        private void LoadResources()
        {
            // Each entry is a relative pack URI naming a XAML dictionary inside the Scales.Main
            // assembly; every entry added here is merged the same way.
            string[] definitions = {
                              "/Scales.Main;component/Resource/Themes/Generic.xaml"
            };
            foreach (string definition in definitions)
            {
                // A dictionary that fails to load is ignored, so module start-up continues without
                // it.
                try
                {
                    var dictionary = new ResourceDictionary();
                    // Setting Source loads and parses the XAML, so a bad path or bad markup throws
                    // here, before anything is added.
                    dictionary.Source = new Uri(definition, UriKind.Relative);
                    // Dictionaries merged later win on duplicate keys, so this theme overrides
                    // same-named resources merged before it.
                    Application.Current.Resources.MergedDictionaries.Add(dictionary);
                }
                catch (Exception ex)
                {

                }
            }
        }
    }
}

/*
 * Prism module for the member features: OnInitialized does no work once the container is built,
 * and LoadGlobalResources merges the member theme dictionary into the application-wide resources.
 */
using Cashier.Common;
using Member.Main.Views;
using Prism.Ioc;
using Prism.Modularity;
using System;
using System.Linq;
using System.Windows;
using Prism.Events;
using Prism.Regions;
using Member.Main.ViewModels.Right;
using Member.Main.Views.Pay;
using Member.Main.Views.Right;
using Member.Main.ViewModels.MemberReport;
using Member.Main.Views.Member;
using Member.Main.Views.MemberReport;
using Member.Main.Views.RegisterLogin;
using Shared.Language;
using Shared.Util;

namespace Member.Main
{
    [Module(ModuleName = nameof(MemberMainModule))]
    public partial class MemberMainModule : IModule
    {
        public void OnInitialized(IContainerProvider containerProvider)
        {
        }

        private void LoadGlobalResources()
        {
            // Matching on the Source text keeps the theme from being merged twice if this runs
            // again; a dictionary with no Source fails the test through ?. and == true.
            if (!Application.Current.Resources.MergedDictionaries
                .Any(rd => rd.Source?.ToString().Contains("MemberThemes.xaml") == true))
            {
                var resourceDict = new ResourceDictionary();
                resourceDict.Source = new Uri("pack://application:,,,/Member.Main;component/Themes/MemberThemes.xaml");
                Application.Current.Resources.MergedDictionaries.Add(resourceDict);
            }
        }
    }
}

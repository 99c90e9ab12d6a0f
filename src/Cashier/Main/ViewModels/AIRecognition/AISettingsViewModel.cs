/*
 * Switches the AI settings screen between its tabs: setting SelectedSettingTab navigates the
 * AiSetting region to the learning, camera or recognition settings view. The learning tab also
 * opens the guide view in MaskHost while IProductAIService reports a first-time AI setup.
 */
using Cashier.Common.Enums;
using Cashier.Main.Mask;
using Cashier.Main.Views.AIRecognition;
using Prism.Regions;
using Product.Core.Interfaces;

namespace Cashier.Main.ViewModels.AIRecognition;

public class AISettingsViewModel : MiveDorViewModelBase, INavigationAware
{
    private readonly IProductAIService _iProductAIService;
    private readonly NavManager _navManager;

    /// <summary>
    /// 选择的Tab
    /// </summary>
    public AISettingTab SelectedSettingTab
    {
        get => _selectedSettingTab;
        set
        {
            if (_selectedSettingTab == value)
            {
                return;
            }

            // Navigation happens only when SetProperty reports a change, so picking the current
            // tab again does nothing. Tab values outside the three cases change the property
            // without navigating.
            if (this.SetProperty(ref _selectedSettingTab, value))
            {
                switch (value)
                {
                    case AISettingTab.LearnManagement:
                        ShowLearnMethod();
                        break;
                    case AISettingTab.CameraSettings:
                        _navManager.RequestNavigate<AICameraSettingsView>("AiSetting");
                        break;
                    case AISettingTab.RecognitionSetting:
                        _navManager.RequestNavigate<AIRecognitionSettingsView>("AiSetting");
                        break;
                }
            }
        }
    }


    /// <summary>
    /// 选择的Tab
    /// </summary>
    private AISettingTab _selectedSettingTab;

    public AISettingsViewModel(IRegionManager regionManager,
        NavManager navManager,
        IProductAIService productAIService) : base(null)
    {
        _iProductAIService = productAIService;
        _navManager = navManager;
    }

    /// <summary>
    /// 跳转学习教程界面 - 如果是首次配置AI识别
    /// </summary>
    private void ShowLearnMethod()
    {
        // AiSetting is navigated first and MaskHost second, so the guide appears in addition to
        // the learn view rather than in its place.
        _navManager.RequestNavigate<AILearnView>("AiSetting");
        if (_iProductAIService.IsFirstGuideAI())
        {
            _navManager.RequestNavigate<AIGuideView>("MaskHost");
        }
    }


    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
        return true;
    }

    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
    }

    public void OnNavigatedTo(NavigationContext navigationContext)
    {
        // ShowLearnMethod is also called directly, because the setter returns early when the tab
        // is already LearnManagement and would then skip navigation on a repeat visit.
        SelectedSettingTab = AISettingTab.LearnManagement;
        ShowLearnMethod();
    }
}

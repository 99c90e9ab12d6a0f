/*
 * Backs the AI recognition settings page. Each navigation reloads the AIRecognitionSetting from
 * PosSettingService and sets the explanatory AiText for its efficiency mode. Save and reset write
 * the bound setting object back through the same service, and the display-mode command opens a
 * view in the mask region for the chosen mode. The commands read AiRecognitionSetting directly, so
 * they rely on OnNavigatedTo having loaded it first.
 */
using System;
using System.ComponentModel;
using Cashier.Model.Sys.Ai;
using Cashier.Service.Sys.Setting;
using Cashier.UIPro.Prompt;
using Prism.Commands;
using Prism.Ioc;
using Prism.Regions;
using Product.Core.Interfaces;

namespace Cashier.Main.ViewModels.AIRecognition;

public class AIRecognitionSettingsViewModel : MiveDorViewModelBase, INavigationAware
{
    private readonly IContainerProvider _containerProvider;
    private readonly PosSettingService _posSettingService = new PosSettingService();

    private DelegateCommand<string> _displayModeShowCommand;

    private AIRecognitionSetting _aiRecognitionSetting;

    public DelegateCommand<string> DisplayModeShowCommand
    {
        get => _displayModeShowCommand;
        set
        {
            if (Equals(_displayModeShowCommand, value))
            {
                return;
            }

            _displayModeShowCommand = value;
            this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(DisplayModeShowCommand)));
        }
    }

    public DelegateCommand SavaSelectCmd { get; }

    public DelegateCommand ReSelectCmd { get; }

    public DelegateCommand CheckAiTextCmd { get; }

    public AIRecognitionSetting AiRecognitionSetting
    {
        get => _aiRecognitionSetting;
        set
        {
            if (Equals(_aiRecognitionSetting, value))
            {
                return;
            }

            _aiRecognitionSetting = value;
            this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(AiRecognitionSetting)));
        }
    }

    private string _aiText; // 防误识别 - 文案

    public string AiText
    {
        get => _aiText;
        set
        {
            if (string.Equals(_aiText, value, StringComparison.Ordinal))
            {
                return;
            }

            this.SetProperty(ref _aiText, value, "AiText");
        }
    }

    private IRegionManager _regionManager;

    public IRegionManager TRegionManager
    {
        get => _regionManager;
        set
        {
            if (Equals(_regionManager, value))
            {
                return;
            }

            this.SetProperty(ref _regionManager, value, "TRegionManager");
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
        // The setting is reloaded on every visit, which replaces the instance that any unsaved
        // edits were made on.
        AiRecognitionSetting = _posSettingService.GetAIRecognitionSetting(true);
        CheckAiText();
    }

    /// <summary>
    /// The region manager goes both to the base class and to TRegionManager. The container is kept
    /// so INavRegionManager can be resolved later, when a display mode is shown.
    /// </summary>
    public AIRecognitionSettingsViewModel(IContainerProvider containerProvider, IRegionManager regionManager) : base(
        regionManager)
    {
        _containerProvider = containerProvider;
        TRegionManager = regionManager;
        DisplayModeShowCommand = new DelegateCommand<string>(ShowAIDisplayMode);
        SavaSelectCmd = new DelegateCommand(SavaSelect);
        ReSelectCmd = new DelegateCommand(ReSelect);
        CheckAiTextCmd = new DelegateCommand(CheckAiText);
    }

    private void ShowAIDisplayMode(string displayMod)
    {
        // The command parameter from the view is forwarded unchanged as the AIDisplayMode
        // navigation parameter of ShowAIDisplayModeView, which is opened in MaskHost.
        NavigationParameters navigationParameters = new NavigationParameters
        {
            { "AIDisplayMode", displayMod }
        };
        //加载蒙版视图（原商品视图）
        var navRegionManager = _containerProvider.Resolve<INavRegionManager>();
        navRegionManager.NavProductRegion("MaskHost", "", "ShowAIDisplayModeView",
            "", "", navigationParameters);
    }

    /// <summary>
    /// Resets to the efficient mode with a minimum weighing weight of 20 and saves at once, without
    /// a separate Save. AiText is not recomputed here; CheckAiTextCmd does that.
    /// </summary>
    private void ReSelect()
    {
        AiRecognitionSetting.IsEfficient = true;
        AiRecognitionSetting.MinimumWeighingWeight = 20;
        _posSettingService.SaveAIRecognitionSetting(AiRecognitionSetting);
        Toast.Show("重置成功");
    }

    /// <summary>
    /// Persists the bound AiRecognitionSetting instance as it stands; no values are checked or
    /// copied here.
    /// </summary>
    private void SavaSelect()
    {
        _posSettingService.SaveAIRecognitionSetting(AiRecognitionSetting);
        Toast.Show("保存成功");
    }

    /// <summary>
    /// Chooses between two fixed texts by IsEfficient. True gives the low-overhead note; false
    /// gives the warning that the live camera preview needs a stronger device.
    /// </summary>
    private void CheckAiText()
    {
        if (AiRecognitionSetting.IsEfficient)
        {
            AiText =
                "AI 识别时不展示识别预览效果，不占用过多性能，日常收银场景更高效更实用";
        }
        else
        {
            AiText =
                "视频展示模式显示摄像头实时画面，对设备性能要求较高，低性能设备可能影响收银流畅度";
        }
    }
}

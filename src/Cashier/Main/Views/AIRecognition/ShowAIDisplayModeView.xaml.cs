/*
 * Prism navigation target that shows an image and a caption for the AI display mode passed as
 * "AIDisplayMode". The mode picks an image base name, GetImageNameForCulture adds a suffix for the
 * current localization culture, and the file loads as a pack resource from the Cashier assembly,
 * retrying without the suffix if that throws. Closing only hides the view.
 */
using Prism.Commands;
using Prism.Common;
using Prism.Regions;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace Cashier.Main.Views.AIRecognition;

/// <summary>
/// ShowAIDisplayModeView.xaml 的交互逻辑
/// </summary>
public partial class ShowAIDisplayModeView : UserControl, INavigationAware
{
	public ShowAIDisplayModeView()
	{
		InitializeComponent();
	}

	public ICommand CloseCmd => new DelegateCommand(OnClose);

	/// <summary>
	/// Returning true lets the region reuse this one instance, so OnNavigatedTo runs again on the
	/// same view with each new mode.
	/// </summary>
	public bool IsNavigationTarget(NavigationContext navigationContext)
	{
		return true;
	}

	public void OnNavigatedFrom(NavigationContext navigationContext)
	{
		// 不需要处理
	}

	public void OnNavigatedTo(NavigationContext navigationContext)
	{
		if (navigationContext.Parameters.ContainsKey("AIDisplayMode"))
		{
			string mode = navigationContext.Parameters.GetValue<string>("AIDisplayMode");
			
			// 根据当前语言设置图片
			string imageBaseName = "HighEfficiencyDisplayMode";
			// Only "2" selects the video image; any other value keeps the high-efficiency image.
			if (mode == "2")
			{
				imageBaseName = "VideoDisplayMode";
			}
			
			// 使用语言相关的图片名称
			LoadLocalizedDisplayModeImage(imageBaseName);
			
			// 设置模式文本
			txtDisplayMode.Text = mode == "1" ? Shared.Language.Strings.Strings.高效展示模式 : Shared.Language.Strings.Strings.视频展示模式;
		}
	}
	
	/// <summary>
	/// 根据当前语言加载本地化的展示模式图片
	/// </summary>
	/// <param name="baseImageName">基础图片名称</param>
	private void LoadLocalizedDisplayModeImage(string baseImageName)
	{
		string currentCulture = WPFLocalizeExtension.Engine.LocalizeDictionary.CurrentCulture.Name;
		string imageName = GetImageNameForCulture(baseImageName, currentCulture);
		
		try
		{
			// Example: base "VideoDisplayMode" under en-US resolves to
			// Images/AISetting/VideoDisplayMode_en.png inside the Cashier assembly.
			string assemblyUri = $"pack://application:,,,/Cashier;component/Images/AISetting/{imageName}";
			imgDisplayMode.Source = new BitmapImage(new Uri(assemblyUri, UriKind.Absolute));
		}
		catch (Exception)
		{
			// 如果找不到本地化版本，使用默认中文版本
			try
			{
				// The fallback drops the culture suffix, which is the same name zh-CN and
				// unmatched cultures already requested. If this also throws, the previous Source
				// is left in place.
				string assemblyUri = $"pack://application:,,,/Cashier;component/Images/AISetting/{baseImageName}.png";
				imgDisplayMode.Source = new BitmapImage(new Uri(assemblyUri, UriKind.Absolute));
			}
			catch (Exception)
			{
				// 如果还是找不到，保持原有图片
			}
		}
	}
	
	/// <summary>
	/// 根据语言代码获取对应的图片文件名
	/// </summary>
	/// <param name="baseImageName">基础图片名称</param>
	/// <param name="cultureName">语言代码</param>
	/// <returns>完整的图片文件名</returns>
	private string GetImageNameForCulture(string baseImageName, string cultureName)
	{
		// 如果是中文简体，使用默认的中文图片
		if (cultureName == "zh-CN")
		{
			return $"{baseImageName}.png";
		}
		// 如果是繁体中文
		else if (cultureName == "zh-HK")
		{
			return $"{baseImageName}_zh-HK.png";
		}
		// 如果是英文
		else if (cultureName.StartsWith("en"))
		{
			// Prefix match: en-US, en-GB and plain en all get _en, and the id check below works
			// the same way. zh-HK and ms-MY need exact names.
			return $"{baseImageName}_en.png";
		}
		// 如果是马来文
		else if (cultureName == "ms-MY")
		{
			return $"{baseImageName}_ms-MY.png";
		}
		// 如果是印尼文
		else if (cultureName.StartsWith("id"))
		{
			return $"{baseImageName}_id.png";
		}
		// 其他语言默认使用中文图片
		else
		{
			// Any culture not matched above, such as zh-TW, fr-FR or an empty name, uses the
			// unsuffixed image.
			return $"{baseImageName}.png";
		}
	}

	private void OnClose()
	{
		base.Visibility = Visibility.Hidden;
	}
}

/*
 * Exposes an AI recognition interface over SFAIHttpHelper, routing each call by an AI type string
 * stored at initialization. Recognition returns the helper's JObject results, and the input image
 * is deleted after recognition. Learning confirms a recognized requestId under a product id and
 * name. Pictures arrive as base64 strings and are decoded into WPF BitmapImage objects. The
 * licence methods build a signed parameter dictionary and POST it as JSON to the core address or
 * to a configured override host. Only the "SFAI" type reaches the helper for recognition; the
 * other names either succeed without doing anything or return false or null.
 */
using Cashier.Common;
using Cashier.Common.Global;
using Cashier.Common.Http;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Cashier.Common.Toast;
using Cashier.Common.Util;
using Cashier.Interfaces.AIR;
using Newtonsoft.Json.Linq;
using NLog;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Cashier.Common.Config;

namespace Cashier.Service.AIR;

public class AIRecognitionService : IAIRecognitionService
{
    private readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

    private readonly SFAIHttpHelper _sFAIHelper;
    /// <summary>
    /// Drives every switch below. If InitializeAsync is never called, SFAI is assumed.
    /// </summary>
    private string _aiType = "SFAI"; // 默认使用 SFAI

    public AIRecognitionService(SFAIHttpHelper sFAIHelper)
    {
        _sFAIHelper = sFAIHelper;
    }

    public bool GetAiStatus => _sFAIHelper.IsRunning;
    public event EventHandler<JObject> OnRecognitionCompleted;

    /// <summary>
    /// The type is stored before the switch, so an unknown name that returns false still replaces
    /// the previous type. After that, the recognition methods log it as unsupported and return
    /// null.
    /// </summary>
    public async Task<bool> InitializeAsync(string AiType)
    {
        _aiType = AiType;

        switch (AiType)
        {
            case "SFAI":
                return await _sFAIHelper.InitAI();
            // The two non-SFAI names report success without contacting any engine.
            case "牛魔AI":
                return true;
            case "未来AI":
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Returns null without deleting anything when the path is empty or the file is absent. After a
    /// recognition attempt the image is deleted whether or not a result came back, including for
    /// unsupported types. If recognition throws, the outer catch skips deletion.
    /// </summary>
    public async Task<JObject> RecognizeObjAsync(string imagePath)
    {
        JObject result = null;
        try
        {
            if (string.IsNullOrEmpty(imagePath) || !File.Exists(imagePath))
            {
                _logger.Warn("无效的图片路径: {ImagePath}", imagePath);
                return null;
            }

            switch (_aiType)
            {
                case "SFAI":
                    result = await _sFAIHelper.RecognizeObj(20, false, imagePath);
                    break;
                default:
                    _logger.Warn("不支持的 AI 类型: {AiType}", _aiType);
                    break;
            }

            // 删除临时图片
            try
            {
                // Only IOException and UnauthorizedAccessException are caught here, so an
                // already-obtained result is still returned. Any other exception from the delete
                // falls to the outer catch and yields null.
                FileHelper.DeleteFile(imagePath);
                _logger.Info("识别成功，已删除照片: {ImagePath}", imagePath);
            }
            catch (IOException ex)
            {
                _logger.Error("删除照片失败: ImagePath={ImagePath}, Error={Error}", imagePath, ex.Message);
            }
            catch (UnauthorizedAccessException ex)
            {
                _logger.Error("无权限删除照片: ImagePath={ImagePath}, Error={Error}", imagePath, ex.Message);
            }

            return result;
        }
        catch (Exception ex)
        {
            _logger.Error(
                "识别失败: AiType={AiType}, ImagePath={ImagePath}, Error={Error}, StackTrace={StackTrace}",
                _aiType, imagePath, ex.Message, ex.StackTrace);

            return null;
        }
    }

    /// <summary>
    /// For SFAI this returns the helper's result, which may be null. Other types return null, and
    /// exceptions are logged at Info level and also give null.
    /// </summary>
    public async Task<JObject> RecognizeAsync(bool IsEfficient)
    {
        try
        {
            switch (_aiType)
            {
                case "SFAI":
                    var result = await _sFAIHelper.recongnize(20, IsEfficient);
                    if (result != null)
                    {
                        _logger.Info("识别成功: SFAI: {0}", result.ToJson());
                        return result;
                    }
                    else
                    {
                        _logger.Info("识别失败 {0}", result.ToJson());
                        return result;
                    }
                default:
                    _logger.Warn("不支持的 AI 类型: {AiType}", _aiType);
                    break;
            }

            return null;
        }
        catch (Exception ex)
        {
            _logger.Info("识别失败 {0}", ex);
        }

        return null;
    }

    public string GetAIType() => _aiType;

    public void Stop() => _sFAIHelper.stop();

    public async Task<bool> ActivateAsync(string activate)
    {
        // Three fixed identifier strings are passed together with the caller's activation code.
        return await _sFAIHelper.activation("SN-5MNF43", "SN-5MNF43",
            "SN-5MNF43", activate);
    }

    public async Task<bool> IsActivated() => await _sFAIHelper.isActive();

    /// <summary>
    /// async void: callers cannot await completion or observe the outcome.
    /// </summary>
    public async void ClearLearnData(string code)
    {
        await _sFAIHelper.cleanLearnData(code);
    }

    public async void Learn(string code, string imgPath)
    {
        await _sFAIHelper.learn(code, imgPath);
    }

    /// <summary>
    /// Captures a frame with the efficient flag set, confirms it as a new item through
    /// LearnNewAsync, and returns the captured image only if learning succeeded. A missing
    /// requestId is sent as an empty string. A null result, a missing "img" or a failed
    /// confirmation each show a toast and return null.
    /// </summary>
    public async Task<ImageSource?> LearnWithOutImage(string name, long id)
    {
        string? imgUrl = null;
        var result = await _sFAIHelper.recongnize(20, true);
        if (result == null)
        {
            Toast.ShowTwo("学习失败");
            return null;
        }

        var requestId = "";
        if (result.ContainsKey("requestId"))
        {
            requestId = result.GetValue("requestId").ToString();
        }

        bool learnStatus = await LearnNewAsync(requestId, name, id);

        if (result.ContainsKey("img"))
        {
            imgUrl = result["img"].ToString();
        }

        // Decoded before the learning status is checked; an invalid base64 string throws
        // FormatException here, because this method has no catch.
        var imgBytes = imgUrl != null ? Convert.FromBase64String(imgUrl) : null;
        if (result != null && imgUrl != null && learnStatus) //学习成功
        {
            using var ms = new MemoryStream(imgBytes);
            var image = new Bitmap(ms);
            using (MemoryStream memoryStream = new MemoryStream())
            {
                image.Save(memoryStream, ImageFormat.Png);
                // The Bitmap constructor has read ms, so the stream is rewound before BitmapImage
                // reads the same bytes.
                ms.Seek(0, SeekOrigin.Begin);
                var bitmapImg = new BitmapImage();
                bitmapImg.BeginInit();
                bitmapImg.StreamSource = ms;
                // OnLoad makes EndInit read the whole stream, so the image stays usable after the
                // using statement disposes ms.
                bitmapImg.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImg.EndInit();
                //创建BitmapImg
                return bitmapImg;
            }
        }
        else
        {
            Toast.ShowTwo("学习失败");
        }

        return null;
    }

    /// <summary>
    /// 获取图片
    /// </summary>
    /// <returns></returns>
    public async Task<ImageSource?> GetPrcture(string imgUrl = "")
    {
        try
        {
            if (string.IsNullOrEmpty(imgUrl))
            {
                var imgJson = await _sFAIHelper.GetPicture();
                var value = imgJson?["img"]?.ToString();
                if (value != null && !string.IsNullOrEmpty(value))
                {
                    imgUrl = value;
                }
                else
                {
                    return null;
                }
            }

            var imgBytes = Convert.FromBase64String(imgUrl);

            BitmapImage? imageSource = null;
            // 显示图片
            Application.Current.Dispatcher.Invoke(() =>
            {
                using var ms = new MemoryStream(imgBytes);
                imageSource = new BitmapImage();
                imageSource.BeginInit();
                imageSource.StreamSource = ms;
                imageSource.CacheOption = BitmapCacheOption.OnLoad;
                imageSource.EndInit();
                // Freezing lets a caller on another thread use the image created on the UI
                // dispatcher.
                imageSource.Freeze();
                return;
            });
            return imageSource;
        }
        catch (FormatException)
        {
            // 非有效的base64字符串时返回空
            return null;
        }
        catch (Exception ex)
        {
            _logger.Info("获取图片失败: " + ex.Message);
        }

        return null;
    }

    /// <summary>
    /// Any negative origin or non-positive size falls back to the whole bitmap. For example, (-1,
    /// 10, 50, 50, 640, 480) sends (0, 0, 640, 480), while (5, 5, 50, 50, …) is passed through
    /// unchanged.
    /// </summary>
    public async Task<bool> SetPicture(int x, int y, double w, double h, double bitmapWidth,
        double bitmapHeight)
    {
        if (x < 0 || y < 0 || w <= 0 || h <= 0)
        {
            return await _sFAIHelper.SetPositionAndSize(0, 0, bitmapWidth,
                bitmapHeight);
        }

        return await _sFAIHelper.SetPositionAndSize(x, y, w, h);
    }

    public async Task<JObject> getUsedCamearInfo()
    {
        return await _sFAIHelper.getUsedCamearInfo();
    }

    /// <summary>
    /// Here "未来AI" reaches the default branch and returns false, although InitializeAsync accepts
    /// that name.
    /// </summary>
    public Task<bool> LearnNewAsync(string requestId, string name, long id)
    {
        switch (_aiType)
        {
            case "SFAI":
                return _sFAIHelper.confirmNew(requestId, id.ToString(), name);
            case "牛魔AI":
                return Task.FromResult(true);
            default:
                return Task.FromResult(false);
        }
    }

    /// <summary>
    /// The host defaults to the core address, and a non-empty "Ai" config value replaces it.
    /// trace_no is a fresh GUID in "N" format, 32 hex digits with no hyphens. The whole dictionary
    /// is sent as a JSON body with the login token as the Authorization header. The response-string
    /// task is returned without being awaited.
    /// </summary>
    public Task<string> GetLicence()
    {
        string host = ApplicationConfig.CoreAddress;
        // 获取ai的key/value
        string key = ConfigUtils.GetConfig("Ai");
        if (!string.IsNullOrEmpty(key))
        {
            host = key;
        }

        var url = UrlHelper.CreateUrl(host, "/open/base/device/getLicence");
        var dict = new Dictionary<string, string>();
        dict.Add("api_ver", "100");
        dict.Add("trace_no", System.Guid.NewGuid().ToString("N"));
        dict.Add("pos_no", PosInfo.PosNo);
        dict.Add("user_id", Global.UserInfo.userId);
        dict.Add("sign_type", "4");
        dict.Add("data", new
        {
            device_type = 2, device_id = "04"
        }.ToJson());
        // Added last so that the signature is computed over every other field; a field added after
        // this line would not be covered.
        dict.Add("key_sign", KeySignUtil.KeySign(dict, PosInfo.PosToken));
        var content = dict.ToJson();

        var header = new Dictionary<string, string>
        {
            {
                "Authorization", Global.UserInfo.loginToken
            }
        };
        var cashResult = MiveDorHttpClient.SendAsync(HttpMethod.Post, url, content, header);
        return cashResult;
    }

    /// <summary>
    /// Same request shape and signing as GetLicence; only the path differs, and data carries the
    /// licence code where GetLicence sends device_id.
    /// </summary>
    public Task<string> ApplyLicence(string code)
    {
        string host = ApplicationConfig.CoreAddress;
        // 获取ai的key/value
        string key = ConfigUtils.GetConfig("Ai");
        if (!string.IsNullOrEmpty(key))
        {
            host = key;
        }

        var url = UrlHelper.CreateUrl(host, "/open/base/device/applyLicence");
        var dict = new Dictionary<string, string>();
        dict.Add("api_ver", "100");
        dict.Add("trace_no", System.Guid.NewGuid().ToString("N"));
        dict.Add("pos_no", PosInfo.PosNo);
        dict.Add("user_id", Global.UserInfo.userId);
        dict.Add("sign_type", "4");
        dict.Add("data", new
        {
            device_type = 2, license = code
        }.ToJson());
        dict.Add("key_sign", KeySignUtil.KeySign(dict, PosInfo.PosToken));
        var content = dict.ToJson();

        var header = new Dictionary<string, string>
        {
            {
                "Authorization", Global.UserInfo.loginToken
            }
        };
        var cashResult = MiveDorHttpClient.SendAsync(HttpMethod.Post, url, content, header);
        return cashResult;
    }
}

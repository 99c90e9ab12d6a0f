using Newtonsoft.Json.Linq;
using System;
using System.Threading.Tasks;
using System.Windows.Media;

namespace Cashier.Interfaces.AIR
{
    /// <summary>
    /// Wraps the AI recognition service. The Recognize calls return JObject, and
    /// OnRecognitionCompleted carries the same type. LearnNewAsync takes the request id of an
    /// earlier recognition, so a recognition must come before learning. Learn, ClearLearnData and
    /// ApplyLicence all take the same TKAI code. SetPicture takes the region as integer x and y
    /// with double w and h, plus the size of the bitmap that the region refers to.
    /// </summary>
    public interface IAIRecognitionService
    {
        /// <summary>
        /// 初始化.
        /// </summary>
        /// <param name="AiType">识别类型</param>
        Task<bool> InitializeAsync(string AiType);

        /// <summary>
        /// 识别.
        /// </summary>
        /// <param name="imagePath">图片路径</param>
        Task<JObject> RecognizeObjAsync(string imagePath);

        /// <summary>
        /// 是否是连续拍照识别模式.
        /// </summary>
        bool GetAiStatus { get; }

        /// <summary>
        /// 识别.
        /// </summary>
        /// <param name="IsEfficient">是否是连续拍照识别模式</param>
        Task<JObject> RecognizeAsync(bool IsEfficient);

        /// <summary>
        /// 学习新商品.
        /// </summary>
        /// <param name="requestId">识别的请求id</param>
        /// <param name="name">商品的名称</param>
        /// <param name="id">商品的id</param>
        Task<bool> LearnNewAsync(string requestId, string name, long id);

        /// <summary>
        /// 检查识别服务识别是否已经激活.
        /// </summary>
        Task<bool> IsActivated();

        /// <summary>
        /// 激活识别服务端.
        /// </summary>
        Task<bool> ActivateAsync(string activate);

        /// <summary>
        /// 停止
        /// </summary>
        void Stop();

        /// <summary>
        /// 获取识别类型
        /// </summary>
        string GetAIType();

        /// <summary>
        /// 当识别完成就通知.
        /// </summary>
        event EventHandler<JObject> OnRecognitionCompleted;

        /// <summary>
        /// 标记为完成并清除学习到的数据.
        /// </summary>
        /// <param name="code">TKAI码</param>
        void ClearLearnData(string code);

        /// <summary>
        /// 增加一个学习数据.
        /// </summary>
        /// <param name="code">TKAI码</param>
        /// <param name="imgPath">图片的地址</param>
        void Learn(string code, string imgPath);

        /// <summary>
        /// 使用当前图片作为学习数据.
        /// </summary>
        /// <param name="name">商品的名称</param>
        /// <param name="id">商品ID</param>
        Task<ImageSource> LearnWithOutImage(string name, long id);

        /// <summary>
        /// 获取图片.
        /// </summary>
        /// <param name="imgUrl">图片地址</param>
        Task<ImageSource> GetPrcture(string imgUrl = "");

        /// <summary>
        /// 设置窗口.
        /// </summary>
        Task<bool> SetPicture(int x,int y, double w, double h, double bitmapWidth, double bitmapHeight);

        /// <summary>
        /// 获取当前camear信息.
        /// </summary>
        Task<JObject> getUsedCamearInfo();

        /// <summary>
        /// 获取licence.
        /// </summary>
        Task<string> GetLicence();

        /// <summary>
        /// 申请licence.
        /// </summary>
        /// <param name="code">TKAI码</param>
        Task<string> ApplyLicence(string code);
    }
}

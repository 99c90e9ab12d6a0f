/*
 * Lets the user mark a rectangular area on a picture from the AI recognition camera, then stores
 * it and passes it to the recognition service. On each navigation to the page, Init reads the
 * camera resolution into targetWidth and targetHeight, fetches the picture, and restores the saved
 * corners or the defaults. SavaSelect stores the current corners and turns them, through
 * GetBoundingRectangle, into a rectangle in camera pixels. ReSelect restores the default corners
 * and hands the whole frame to the service. AiBitmapWidth and AiBitmapHeight give the displayed
 * picture size that the corners are measured in.
 */
using Cashier.Interfaces.AIR;
using Cashier.Service.Sys.Setting;
using Cashier.UIPro.Prompt;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Prism.Commands;
using Prism.Regions;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;

namespace Cashier.Main.ViewModels.AIRecognition
{
    public class AICameraSettingsViewModel : MiveDorViewModelBase, INavigationAware
    {
        /// <summary>
        /// Source of the camera information and the picture, and the receiver of the chosen area in
        /// both SavaSelect and ReSelect.
        /// </summary>
        private readonly IAIRecognitionService _aiRecogn;
        private ImageSource aiBitmap;
        public ImageSource AiBitmap
        {
            get { return aiBitmap; }
            set
            {
                if (Equals(aiBitmap, value))
                {
                    return;
                }
                SetProperty(ref aiBitmap, value);
            }
        }

        private double aiBitmapWidth;
        public double AiBitmapWidth
        {
            get { return aiBitmapWidth; }
            set
            {
                if (aiBitmapWidth == value) return;
                SetProperty(ref aiBitmapWidth, value);
            }
        }

        private double aiBitmapHeight;
        public double AiBitmapHeight
        {
            get { return aiBitmapHeight; }
            set
            {
                if (aiBitmapHeight == value) return;
                SetProperty(ref aiBitmapHeight, value);
            }
        }

        private PointCollection points;
        public PointCollection Points
        {
            get { return points; }
            set
            {
                if (Equals(points, value))
                {
                    return;
                }
                SetProperty(ref points, value);
            }
        }

        public DelegateCommand SavaSelectCmd { get; }

        public DelegateCommand ReSelectCmd { get; }

        /// <summary>
        /// Default corners, clockwise from top-left, in displayed-picture coordinates. They are
        /// used when no selection has been saved and on reset.
        /// </summary>
        private PointCollection originPoints = new PointCollection
        {
            new Point(330, 100),
            new Point(950, 100),
            new Point(950, 510),
            new Point(330, 510)
        };

        private readonly PosSettingService _posSettingService = new PosSettingService();
        /// <summary>
        /// Camera resolution in pixels, filled in by Init. It is zero until Init has run, so
        /// SetPicture would get a zero area before that.
        /// </summary>
        private double targetWidth;
        private double targetHeight;

        public AICameraSettingsViewModel(IAIRecognitionService aIRecognitionService)
        {
            _aiRecogn = aIRecognitionService;
            SavaSelectCmd = new DelegateCommand(SavaSelect); ;
            ReSelectCmd = new DelegateCommand(ReSelect);
        }
        /// <summary>
        /// Restores and stores the default corners, then gives the service the full camera resolution,
        /// (0, 0, target width, target height), as the area.
        /// </summary>
        private void ReSelect()
        {
            Points = originPoints;
            _posSettingService.SaveSelectImg(Points);
            // The last two arguments pass the displayed size along with the area, so the service
            // gets both coordinate spaces.
            _aiRecogn.SetPicture(0, 0, targetWidth, targetHeight, AiBitmapWidth, AiBitmapHeight);
            Toast.Show("重置成功", IconTypeEnum.Success);
        }
        private void SavaSelect()
        {
            // The raw display-space corners are stored, not the scaled rectangle, so Init can
            // restore exactly what the user drew.
            _posSettingService.SaveSelectImg(Points);
            var bouding = GetBoundingRectangle(this.Points, targetWidth, targetHeight);
            // GetBoundingRectangle returns (0, 0, 0, 0) on any invalid input, and that empty
            // rectangle is passed to SetPicture unchanged.
            _aiRecogn.SetPicture(bouding.X, bouding.Y, bouding.Width, bouding.Height, AiBitmapWidth, AiBitmapHeight);
            Toast.Show("保存成功", IconTypeEnum.Success);
        }
                #region NavigationInvoke
        /// <summary>
        /// 判定实例化的对象是否为目标页面
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <returns>False，则不实例化需要显示的页面</returns>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true makes Prism reuse this one instance, so fields such as targetWidth
            // persist between visits.
            return true;
        }

        /// <summary>
        /// 导航离开时执行
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {

        }

        /// <summary>
        /// 导航到页面时执行
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Init is not awaited, so navigation completes while the camera data and picture are
            // still loading.
            Init();
        }
        #endregion

        private async Task Init()
        {
            try
            {
                JObject getCameraInfo = await _aiRecogn.getUsedCamearInfo();
                if (getCameraInfo != null)
                {
                    // A resolution such as "1920x1080" splits into "1920" and "1080". Any other
                    // number of parts uses the fallback below.
                    string[] getResolutionAry = getCameraInfo["data"]["resolution"].ToString().Split('x');
                    if (getResolutionAry.Count() == 2)
                    {
                        targetWidth = getResolutionAry[0].ToInt();
                        targetHeight = getResolutionAry[1].ToInt();
                    }
                    else
                    {
                        // AiBitmap here is the picture held before this call fetches a new one at
                        // the end of Init.
                        targetWidth = AiBitmap.Width;
                        targetHeight = AiBitmap.Height;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"获取AI程序所使用的摄像头信息异常: {ex}");
                // If the lookup or parsing throws, the size falls back to the held picture, or to
                // 0 when there is none.
                targetWidth = AiBitmap?.Width ?? 0;
                targetHeight = AiBitmap?.Height ?? 0;
            }

            var selectPoints = _posSettingService.GetSelectImg();
            // The empty argument is passed as it stands.
            AiBitmap = await _aiRecogn.GetPrcture("");
            if (selectPoints == null)
            {
                // With no saved selection, the default corners are shown.
                Points = originPoints;
            }
            else
            {
                Points = selectPoints;
            }
        }

        public System.Drawing.Rectangle GetBoundingRectangle(PointCollection points, double targetWidth = 1250, double targetHeight = 610)
        {
            // 验证输入参数
            if (points == null || points.Count != 4) {
                return new System.Drawing.Rectangle(0, 0, 0, 0);
            }

            if (targetWidth <= 0 || targetHeight <= 0) {
                return new System.Drawing.Rectangle(0, 0, 0, 0);
            }

            try
            {
                // 计算缩放比例
                double scaleX = targetWidth / AiBitmapWidth;
                // Example: camera 1920x1080 and display 1280x720 give scaleX = scaleY = 1.5.
                double scaleY = targetHeight / AiBitmapHeight;
                // 缩放坐标点
                var scaledPoints = points.Select(p => new Point(
                    p.X * scaleX,
                    p.Y * scaleY)).ToList();

                // 提取所有X和Y坐标
                double[] xCoords = scaledPoints.Select(p => p.X).ToArray();
                double[] yCoords = scaledPoints.Select(p => p.Y).ToArray();

                // 找出坐标的最小值和最大值
                double minX = xCoords.Min();
                // With the default corners, the scaled points span X 495 to 1425 and Y 150 to 765.
                double maxX = xCoords.Max();
                double minY = yCoords.Min();
                double maxY = yCoords.Max();

                // 计算矩形区域的左上角坐标（确保不小于0）
                int x = (int)Math.Max(0, Math.Min(minX, targetWidth - 1));
                // The top-left is clamped into [0, size - 1]. If minX exceeds the frame, x becomes
                // targetWidth - 1.
                int y = (int)Math.Max(0, Math.Min(minY, targetHeight - 1));

                // 计算矩形区域的宽度和高度（确保不超过边界）
                int width = (int)Math.Min(maxX - minX, targetWidth - x);
                // Here width = min(930, 1920 - 495) = 930 and height = min(615, 1080 - 150) = 615,
                // giving (495, 150, 930, 615). The int casts truncate fractions.
                int height = (int)Math.Min(maxY - minY, targetHeight - y);

                // 确保最终结果有效
                if (width <= 0 || height <= 0) {
                    // A zero or negative size, for example from a flat quad, is reported as the
                    // empty rectangle.
                    return new System.Drawing.Rectangle(0, 0, 0, 0);
                }

                return new System.Drawing.Rectangle(x, y, width, height);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                _logger.Error($"计算边界矩形时发生异常：{ex.Message}");
                // Errors are logged and never thrown to the caller, which always gets a rectangle.
                return new System.Drawing.Rectangle(0, 0, 0, 0);
            }
            catch (Exception ex)
            {
                _logger.Error($"计算边界矩形失败：{ex.Message}");
                return new System.Drawing.Rectangle(0, 0, 0, 0);
            }
        }
    }
}

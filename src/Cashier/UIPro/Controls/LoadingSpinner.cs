/*
 * Draws an animated ring of dots and rebuilds it whenever a setting changes. Each dependency
 * property change and each Loaded event goes through RebuildAnimation. RebuildAnimation stops the
 * running storyboard, and StartAnimation then replaces the layout root's children with a new
 * canvas of dots and a new storyboard. The dots get smaller around the ring, each pulses in
 * opacity and size after a delay set by its index, and the whole canvas spins once per Duration.
 * Unloaded stops the storyboard, which _currentStoryboard keeps so it can be stopped later.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace Cashier.UIPro.Controls
{
    /// <summary>
    /// LoadingSpinner.xaml 的交互逻辑
    /// </summary>
    public partial class LoadingSpinner : UserControl
    {
        // 依赖属性
        public static readonly DependencyProperty ColorProperty =
            DependencyProperty.Register("Color", typeof(Brush), typeof(LoadingSpinner),
            new PropertyMetadata(new SolidColorBrush(System.Windows.Media.Color.FromRgb(30, 144, 255)), OnPropertyChanged));

        /// <summary>
        /// Duration sets the time for one full turn and also the full pulse cycle of each dot,
        /// because each pulse runs for half of it and then reverses.
        /// </summary>
        public static readonly DependencyProperty DurationProperty =
            DependencyProperty.Register("Duration", typeof(TimeSpan), typeof(LoadingSpinner),
            new PropertyMetadata(TimeSpan.FromSeconds(1.5), OnPropertyChanged));

        /// <summary>
        /// DotCount sets the ring radius, how fast the dots shrink and how far apart their start
        /// delays are, so it is a divisor throughout StartAnimation.
        /// </summary>
        public static readonly DependencyProperty DotCountProperty =
            DependencyProperty.Register("DotCount", typeof(int), typeof(LoadingSpinner),
            new PropertyMetadata(7, OnPropertyChanged));

        public static readonly DependencyProperty DotSizeProperty =
            DependencyProperty.Register("DotSize", typeof(double), typeof(LoadingSpinner),
            new PropertyMetadata(20.0, OnPropertyChanged));

        /// <summary>
        /// Scale is applied as a render transform on the canvas, so it enlarges the drawn ring
        /// without changing the space the canvas takes in layout.
        /// </summary>
        public static readonly DependencyProperty ScaleProperty =
            DependencyProperty.Register("Scale", typeof(double), typeof(LoadingSpinner),
            new PropertyMetadata(1.0, OnPropertyChanged)); // 缩放属性

        // 公开属性
        public Brush Color
        {
            get { return (Brush)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        public TimeSpan Duration
        {
            get { return (TimeSpan)GetValue(DurationProperty); }
            set { SetValue(DurationProperty, value); }
        }

        public int DotCount
        {
            get { return (int)GetValue(DotCountProperty); }
            set { SetValue(DotCountProperty, value); }
        }

        public double DotSize
        {
            get { return (double)GetValue(DotSizeProperty); }
            set { SetValue(DotSizeProperty, value); }
        }

        public double Scale
        {
            get { return (double)GetValue(ScaleProperty); }
            set { SetValue(ScaleProperty, value); }
        }

        private Canvas _dotsCanvas;
        /// <summary>
        /// Only StartAnimation sets this and StopAnimation clears it, so it is null while no
        /// animation runs.
        /// </summary>
        private Storyboard _currentStoryboard;

        public LoadingSpinner()
        {
            InitializeComponent();
            Loaded += (s, e) => RebuildAnimation();
            Unloaded += (s, e) => StopAnimation();
        }

        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // A change that arrives before the control is loaded only stores the value, and the
            // Loaded handler builds with whatever values are current at that point.
            if (d is LoadingSpinner spinner && spinner.IsLoaded)
            {
                spinner.RebuildAnimation();
            }
        }

        private void RebuildAnimation()
        {
            // Stopping first removes the old storyboard's effect before the elements it animates
            // are replaced.
            StopAnimation();
            StartAnimation();
        }

        private void StartAnimation()
        {
            // 获取容器并清空现有内容
            var rootGrid = FindName("LayoutRoot") as Grid;
            // When no element named LayoutRoot is found, a new Grid becomes the Content and
            // replaces whatever the control held before.
            if (rootGrid == null)
            {
                // 如果没有找到，创建容器
                rootGrid = new Grid();
                Content = rootGrid;
            }

            // Clearing removes the canvas left by an earlier build, so repeated rebuilds leave a
            // single ring.
            rootGrid.Children.Clear();

            // 创建动画容器，直接添加到LayoutRoot
            _dotsCanvas = new Canvas();
            rootGrid.Children.Add(_dotsCanvas);

            // 根据圆点数量调整动画半径
            double animationRadius = DotSize / (2 * Math.Sin(Math.PI / DotCount)) * 1.3;
            // The radius makes the chord between neighbouring dot centers 1.3 times DotSize. With
            // the defaults 20 and 7 it is 20 / (2 × sin(π/7)) × 1.3 ≈ 30, so the canvas is (30 +
            // 20) × 2 ≈ 100 wide and high.
            double canvasSize = (animationRadius + DotSize) * 2;
            _dotsCanvas.Width = canvasSize;
            _dotsCanvas.Height = canvasSize;

            // 设置旋转中心点为画布中心
            _dotsCanvas.RenderTransformOrigin = new Point(0.5, 0.5);

            // 创建变换组
            var transformGroup = new TransformGroup();

            // 先添加缩放变换
            var scalelTransform = new ScaleTransform(Scale, Scale);
            // The scale must stay first and the rotation second, because the rotation animation
            // reaches its RotateTransform through index 1 of this group.
            transformGroup.Children.Add(scalelTransform);

            // 再添加旋转变换
            var rotateTransform = new RotateTransform();
            transformGroup.Children.Add(rotateTransform);

            _dotsCanvas.RenderTransform = transformGroup;

            // 计算画布中心点
            double centerX = canvasSize / 2;
            double centerY = canvasSize / 2;

            // 创建动画故事板
            _currentStoryboard = new Storyboard();

            // 创建圆点
            for (int i = 0; i < DotCount; i++)
            {
                // 计算圆点位置 (按顺时针排列)
                double angle = (360.0 / DotCount) * i * Math.PI / 180;
                // Angles start on the positive X axis, and screen Y grows downward, so a rising i
                // places the dots clockwise. Subtracting half of DotSize turns each center into a
                // top-left corner for Canvas placement.
                double x = centerX + animationRadius * Math.Cos(angle) - DotSize / 2;
                double y = centerY + animationRadius * Math.Sin(angle) - DotSize / 2;

                // 创建大小递减的圆点
                double dotSize = DotSize - (i * (DotSize * 0.6 / DotCount));
                // Each dot is 0.6 × DotSize / DotCount smaller than the one before. With the
                // defaults that is about 1.71, so the seventh dot is about 9.7, and no dot is made
                // smaller than 2.
                if (dotSize < 2) dotSize = 2;

                // Fill takes the Color brush at build time, so a Color change needs a rebuild.
                // Each ellipse gets its own ScaleTransform so the ScaleX and ScaleY paths below
                // resolve on it.
                var circle = new Ellipse
                {
                    Width = dotSize,
                    Height = dotSize,
                    Fill = Color,
                    Opacity = 1.0,
                    RenderTransformOrigin = new Point(0.5, 0.5),
                    RenderTransform = new ScaleTransform(1, 1)
                };

                Canvas.SetLeft(circle, x);
                Canvas.SetTop(circle, y);
                _dotsCanvas.Children.Add(circle);

                // 为该圆点创建闪烁、膨胀收缩动画
                var startTime = TimeSpan.FromMilliseconds((Duration.TotalMilliseconds / DotCount) * i);

                // 闪烁动画 (透明度变化)
                var opacityAnimation = new DoubleAnimation(1.0, 0.2, TimeSpan.FromMilliseconds(Duration.TotalMilliseconds / 2))
                {
                    AutoReverse = true,
                    BeginTime = startTime,
                    RepeatBehavior = RepeatBehavior.Forever
                };
                // All three animations of dot i start after i × Duration / DotCount, about 214 ms
                // apart with the defaults, so the pulse travels around the ring.
                Storyboard.SetTarget(opacityAnimation, circle);
                Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath(UIElement.OpacityProperty));

                // 膨胀收缩动画 (X方向缩放)
                var scaleXAnimation = new DoubleAnimation(1.2, 0.8, TimeSpan.FromMilliseconds(Duration.TotalMilliseconds / 2))
                {
                    AutoReverse = true,
                    BeginTime = startTime,
                    RepeatBehavior = RepeatBehavior.Forever
                };
                Storyboard.SetTarget(scaleXAnimation, circle);
                Storyboard.SetTargetProperty(scaleXAnimation, new PropertyPath("(UIElement.RenderTransform).(ScaleTransform.ScaleX)"));

                // 膨胀收缩动画 (Y方向缩放)
                var scaleYAnimation = new DoubleAnimation(1.2, 0.8, TimeSpan.FromMilliseconds(Duration.TotalMilliseconds / 2))
                {
                    AutoReverse = true,
                    BeginTime = startTime,
                    RepeatBehavior = RepeatBehavior.Forever
                };
                Storyboard.SetTarget(scaleYAnimation, circle);
                Storyboard.SetTargetProperty(scaleYAnimation, new PropertyPath("(UIElement.RenderTransform).(ScaleTransform.ScaleY)"));

                // All animations share one storyboard, so a single Stop ends all of them together.
                _currentStoryboard.Children.Add(opacityAnimation);
                _currentStoryboard.Children.Add(scaleXAnimation);
                _currentStoryboard.Children.Add(scaleYAnimation);
            }

            // 创建整体旋转动画
            var rotationAnimation = new DoubleAnimation(0, 360, Duration)
            {
                RepeatBehavior = RepeatBehavior.Forever
            };
            // The angle runs from 0 to 360 without reversing, and 360 looks the same as 0, so the
            // spin appears continuous.
            Storyboard.SetTarget(rotationAnimation, _dotsCanvas);
            Storyboard.SetTargetProperty(rotationAnimation, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[1].(RotateTransform.Angle)"));

            _currentStoryboard.Children.Add(rotationAnimation);

            // 开始动画
            _currentStoryboard.Begin(this, true);
        }

        private void StopAnimation()
        {
            if (_currentStoryboard != null)
            {
                // Stop(this) takes effect because Begin was called on this control as
                // controllable. Clearing the field makes a second call do nothing.
                _currentStoryboard.Stop(this);
                _currentStoryboard = null;
            }
        }
    }
}

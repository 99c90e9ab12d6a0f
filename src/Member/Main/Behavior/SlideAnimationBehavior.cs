/*
 * Animates the Height or Width of the attached element between two values whenever AnimationSwitch
 * changes. The change callback calls ChangedAnimation, which builds a fresh Storyboard on each
 * call. True animates toward EndPoint, false animates back toward StartPoint, over Time seconds
 * with a quadratic ease-out. Direction picks the dimension: Height for TopBottom, Width otherwise.
 * No From value is set, so each run starts from the element's current size, and a reversal
 * mid-animation continues from wherever the size has reached.
 */
using Microsoft.Xaml.Behaviors;
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Member.Main.Behavior
{
    /// <summary>
    /// 滑动动画Behavior
    /// </summary>
    public class SlideAnimationBehavior : Microsoft.Xaml.Behaviors.Behavior<FrameworkElement>
    {
        /// <summary>
        /// 滑动起点
        /// </summary>
        public static readonly DependencyProperty StartPointProperty =
          DependencyProperty.Register("StartPoint", typeof(double), typeof(SlideAnimationBehavior));

        /// <summary>
        /// 滑动终点
        /// </summary>
        public static readonly DependencyProperty EndPointProperty =
          DependencyProperty.Register("EndPoint", typeof(double), typeof(SlideAnimationBehavior));

        /// <summary>
        /// 动画时间
        /// </summary>
        public static readonly DependencyProperty TimeProperty =
            DependencyProperty.Register("Time", typeof(double), typeof(SlideAnimationBehavior), new PropertyMetadata(0.2));

        /// <summary>
        /// 滑动方向
        /// </summary>
        public static readonly DependencyProperty DirectionProperty =
            DependencyProperty.Register("Direction", typeof(Direction), typeof(SlideAnimationBehavior));


        /// <summary>
        /// 开关动画
        /// </summary>
        public static readonly DependencyProperty AnimationSwitchProperty =
            DependencyProperty.Register("AnimationSwitch", typeof(bool), typeof(SlideAnimationBehavior), new PropertyMetadata(false, OnAnimationSwitch));

        /// <summary>
        /// 加载中
        /// </summary>
        public bool IsLoading { get; set; } = false;

        /// <summary>
        /// 滑动起点
        /// </summary>
        public double StartPoint
        {
            get { return (double)GetValue(StartPointProperty); }
            set { SetValue(StartPointProperty, value); }
        }

        /// <summary>
        /// 滑动终点
        /// </summary>
        public double EndPoint
        {
            get { return (double)GetValue(EndPointProperty); }
            set { SetValue(EndPointProperty, value); }
        }

        /// <summary>
        /// 时间
        /// </summary>
        public double Time
        {
            get { return (double)GetValue(TimeProperty); }
            set { SetValue(TimeProperty, value); }
        }

        /// <summary>
        /// 滑动方向
        /// </summary>
        public Direction Direction
        {
            // Direction has no metadata default, so an unset value is the enum's first member,
            // LeftRight, and Width is animated.
            get { return (Direction)GetValue(DirectionProperty); }
            set { SetValue(DirectionProperty, value); }
        }

        /// <summary>
        /// 开关动画
        /// </summary>
        public bool AnimationSwitch
        {
            get { return (bool)GetValue(AnimationSwitchProperty); }
            set { SetValue(AnimationSwitchProperty, value); }
        }

        /// <summary>
        /// WPF runs this callback only when AnimationSwitch actually changes value, so assigning
        /// true twice in a row does not replay the expansion. The property is registered on this
        /// class, so d is always a SlideAnimationBehavior.
        /// </summary>
        private static void OnAnimationSwitch(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SlideAnimationBehavior sc = d as SlideAnimationBehavior;
            sc.ChangedAnimation();
        }

        /// <summary>
        /// Loaded is subscribed here and removed in OnDetaching, and the two must stay paired so a
        /// detached behavior leaves no handler on the element.
        /// </summary>
        protected override void OnAttached()
        {
            AssociatedObject.Loaded += AssociatedObject_Loaded;
            base.OnAttached();
        }

        /// <summary>
        /// 开关动画
        /// </summary>
        public void ChangedAnimation()
        {
            // Being public, this can also be called directly to rerun the animation for the
            // current switch value, for example after StartPoint or EndPoint change.
            if (AnimationSwitch)
            {
                StartStoryboard();
            }
            else
            {
                EndStoryboard();
            }
        }

        /// <summary>
        /// 收起
        /// </summary>
        private void EndStoryboard()
        {
            // Collapse mirrors StartStoryboard except that the target is StartPoint. With
            // StartPoint left at 0 and the default Time of 0.2, the element shrinks from its
            // current size to 0 over 200 ms.
            Storyboard storyboard = new Storyboard();
            DoubleAnimation animation = new DoubleAnimation()
            {
                Duration = new Duration(TimeSpan.FromSeconds(Time)),
                To = StartPoint,
                EasingFunction = new QuadraticEase { EasingMode = EasingMode.EaseOut },
            };
            Storyboard.SetTarget(animation, AssociatedObject);
            // Only TopBottom selects Height; every other Direction value, including LeftRight,
            // animates Width.
            if (Direction == Direction.TopBottom)
            {
                Storyboard.SetTargetProperty(animation, new PropertyPath(FrameworkElement.HeightProperty));
            }
            else
            {
                Storyboard.SetTargetProperty(animation, new PropertyPath(FrameworkElement.WidthProperty));
            }
            storyboard.Children.Add(animation);
            //动画1开始播放
            storyboard.Begin();
        }

        /// <summary>
        /// 展开
        /// </summary>
        private void StartStoryboard()
        {
            // The Storyboard keeps its default HoldEnd fill, so the animated value stays in force
            // after it finishes and overrides local sets of Height or Width until another
            // animation replaces it. Example: EndPoint=300, Time=0.5 and a current Height of 0
            // give a 0 to 300 ease-out over half a second.
            Storyboard storyboard = new Storyboard();
            DoubleAnimation animation = new DoubleAnimation()
            {
                Duration = new Duration(TimeSpan.FromSeconds(Time)),
                To = EndPoint,
                EasingFunction = new QuadraticEase { EasingMode = EasingMode.EaseOut },
            };
            // The target is set by object reference, so the Storyboard needs no name scope and can
            // be started with a plain Begin().
            Storyboard.SetTarget(animation, AssociatedObject);
            if (Direction == Direction.TopBottom)
            {
                Storyboard.SetTargetProperty(animation, new PropertyPath(FrameworkElement.HeightProperty));
            }
            else
            {
                Storyboard.SetTargetProperty(animation, new PropertyPath(FrameworkElement.WidthProperty));
            }
            storyboard.Children.Add(animation);
            //动画1开始播放
            storyboard.Begin();
        }

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Only the Loaded handler is removed; a Storyboard that is already running keeps animating
        /// the element.
        /// </summary>
        protected override void OnDetaching()
        {
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
        }
    }

    /// <summary>
    /// 滑动方向
    /// </summary>
    public enum Direction
    {
        /// <summary>
        /// 左右
        /// </summary>
        LeftRight,
        /// <summary>
        /// 上下
        /// </summary>
        TopBottom,
    }
}

/*
 * Slides a FrameworkElement open or closed by animating its Height when Direction is TopBottom,
 * and its Width otherwise. A change to AnimationSwitch fires the static property callback, which
 * calls ChangedAnimation. ChangedAnimation builds a fresh one-animation Storyboard that heads
 * toward EndPoint when the switch is true, or toward StartPoint when it is false, and begins it at
 * once. Time, Direction and both points are read only when the switch flips, so editing them
 * affects the next slide, not one already running.
 */
using System.Windows;
using System.Windows.Media.Animation;
using Microsoft.Xaml.Behaviors;
using Member.Main.Behavior;

namespace Cashier.UIPro.Behavior
{
    /// <summary>
    /// Animates Height when Direction is TopBottom and Width for any other direction, between
    /// StartPoint and EndPoint, each time AnimationSwitch changes.
    /// </summary>
    public class SlideAnimationBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// StartPoint and EndPoint have no metadata, so both default to 0 and the element slides to
        /// a size of 0 unless they are set.
        /// </summary>
        public static readonly DependencyProperty StartPointProperty = DependencyProperty.Register("StartPoint", typeof(double), typeof(SlideAnimationBehavior));//开始点
        //动画的属性依赖
        public static readonly DependencyProperty EndPointProperty = DependencyProperty.Register("EndPoint", typeof(double), typeof(SlideAnimationBehavior));//结束点
        /// <summary>
        /// Duration in seconds; default 0.2.
        /// </summary>
        public static readonly DependencyProperty TimeProperty = DependencyProperty.Register("Time", typeof(double), typeof(SlideAnimationBehavior), new PropertyMetadata(0.2));//时间
        public static readonly DependencyProperty DirectionProperty = DependencyProperty.Register("Direction", typeof(Direction), typeof(SlideAnimationBehavior));//动画方向
        /// <summary>
        /// The callback runs only when the value changes, so setting the same value again does not
        /// replay. With the default of false, nothing runs until the first switch to true.
        /// </summary>
        public static readonly DependencyProperty AnimationSwitchProperty = DependencyProperty.Register("AnimationSwitch", typeof(bool), typeof(SlideAnimationBehavior), new PropertyMetadata(false, new PropertyChangedCallback(OnAnimationSwitch)));
        public bool IsLoading { get; set; } = false;
        //开始值
        public double StartPoint
        {
            get => (double)GetValue(StartPointProperty);
            set { SetValue(StartPointProperty, value); }
        }
        //结束值
        public double EndPoint
        {
            get => (double)GetValue(EndPointProperty);
            set { SetValue(EndPointProperty, value); }
        }
        /// <summary>
        /// Time is read each time a storyboard is built. A value of 0 gives a zero-length duration,
        /// so the property jumps straight to its target.
        /// </summary>
        public double Time
        {
            get => (double)GetValue(TimeProperty);
            set => SetValue(TimeProperty, value);
        }
        public Direction Direction
        {
            get => (Direction)GetValue(DirectionProperty);
            set { SetValue(DirectionProperty, value); }
        }

        public bool AnimationSwitch
        {
            get => (bool)GetValue(AnimationSwitchProperty);
            set { SetValue(AnimationSwitchProperty, value); }
        }
        /// <summary>
        /// Every change of AnimationSwitch, whether to true or to false, is forwarded to
        /// ChangedAnimation on the behavior whose value changed.
        /// </summary>
        private static void OnAnimationSwitch(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var behavior = d as SlideAnimationBehavior;
            behavior.ChangedAnimation();
        }

        /// <summary>
        /// Loaded is subscribed here and removed again in OnDetaching, so the element keeps no
        /// handler after the behavior is detached.
        /// </summary>
        protected override void OnAttached()
        {
            AssociatedObject.Loaded += AssociatedObject_Loaded;
            base.OnAttached();
        }
        //View层的AnimationSwitch绑定后执行该方法.
        public void ChangedAnimation()
        {
            // For example, with StartPoint 0 and EndPoint 200, true slides the size toward 200 and
            // false slides it back toward 0.
            if (AnimationSwitch)
                StartStoryboard();
            else
                EndStoryboard();
        }


        private void EndStoryboard()
        {
            // A finished animation keeps holding its end value, so a local Height or Width set
            // later stays hidden while it holds.
            Storyboard storyboard = new Storyboard();
            // No From is set, so the slide starts at the property's current, possibly still
            // animating, value. Flipping the switch mid-slide therefore reverses smoothly from
            // wherever it is. For example, turning the switch off when the width has reached 120
            // animates from 120 down to StartPoint over Time seconds, on an ease-out curve.
            DoubleAnimation endAnimation = new DoubleAnimation
            {
                Duration = new Duration(TimeSpan.FromSeconds(Time)),
                EasingFunction = new QuadraticEase { EasingMode = EasingMode.EaseOut },
                To = StartPoint,
            };


            //将需要做动画的对象放入S
            Storyboard.SetTarget(endAnimation, AssociatedObject);

            //做高度动画
            if (Direction == Direction.TopBottom)
                Storyboard.SetTargetProperty(endAnimation, new PropertyPath(FrameworkElement.HeightProperty));
            else
                Storyboard.SetTargetProperty(endAnimation, new PropertyPath(FrameworkElement.WidthProperty));
            //添加动画
            storyboard.Children.Add(endAnimation);
            //播放动画
            storyboard.Begin();
        }

        /// <summary>
        /// Matches EndStoryboard step for step except that its target is EndPoint. Any change to
        /// targeting, duration or easing in one must also be made in the other, or the two
        /// directions will behave differently.
        /// </summary>
        private void StartStoryboard()
        {
            Storyboard storyboard = new Storyboard();
            DoubleAnimation startAnimation = new DoubleAnimation
            {
                Duration = new Duration(TimeSpan.FromSeconds(Time)),
                EasingFunction = new QuadraticEase { EasingMode = EasingMode.EaseOut },
                To = EndPoint,
            };

            //将需要做动画的对象放入
            Storyboard.SetTarget(startAnimation, AssociatedObject);

            //做高度动画
            if (Direction == Direction.TopBottom)
                Storyboard.SetTargetProperty(startAnimation, new PropertyPath(FrameworkElement.HeightProperty));
            else
                Storyboard.SetTargetProperty(startAnimation, new PropertyPath(FrameworkElement.WidthProperty));

            //添加动画
            storyboard.Children.Add(startAnimation);
            //播放动画
            storyboard.Begin();
        }


        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
        }
        protected override void OnDetaching()
        {
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
        }
    }
}

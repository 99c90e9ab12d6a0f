/*
 * Lets the user zoom and pan an image by changing two shared render transforms, one scale and one
 * translation. Mouse-wheel zoom scales around the cursor and copies the new scale into a slider,
 * while moving the slider sets both scales directly. Mouse moves add to the translation while a
 * drag flag is set, and loading the control resets both transforms to identity.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace Order.Main.Views.TakeOrder
{
    /// <summary>
    /// Interaction logic for ThumbnailView.xaml
    /// </summary>
    public partial class ThumbnailView : UserControl
    {
        /// <summary>
        /// Container position from the previous move event, so each move adds only the change since
        /// then to the translation.
        /// </summary>
        private Point _lastMousePosition;
        private bool _isDragging;

        public ThumbnailView()
        {
            InitializeComponent();
            ImageContainer.MouseWheel += ImageContainer_MouseWheel;
            ImageContainer.MouseLeftButtonDown += ImageContainer_MouseLeftButtonDown;
        }

        private void ResetView()
        {
            ImageScaleTransform.ScaleX = 1;
            ImageScaleTransform.ScaleY = 1;
            ImageTranslateTransform.X = 0;
            ImageTranslateTransform.Y = 0;
        }

        private void ImageContainer_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            Point mousePos = e.GetPosition(MainImage);
            // Each wheel event multiplies the scale by 1.1 to zoom in or by 0.9 to zoom out, so
            // zooming out once and then in once gives 0.99, not exactly the starting scale.
            double zoomFactor = e.Delta > 0 ? 1.1 : 0.9;

            double newScaleX = ImageScaleTransform.ScaleX * zoomFactor;
            double newScaleY = ImageScaleTransform.ScaleY * zoomFactor;

            // A step that would leave the 0.1 to 10 range is dropped whole. Only ScaleX is tested
            // because the code shown always sets both scales together.
            if (newScaleX < 0.1 || newScaleX > 10) return;

            // Shifts the image so the point under the cursor stays in place. Going from scale 1 to
            // 1.1 with the cursor at X = 50, the translation drops by 50 × 0.1 = 5.
            ImageTranslateTransform.X -= mousePos.X * (newScaleX - ImageScaleTransform.ScaleX);
            ImageTranslateTransform.Y -= mousePos.Y * (newScaleY - ImageScaleTransform.ScaleY);

            ImageScaleTransform.ScaleX = newScaleX;
            ImageScaleTransform.ScaleY = newScaleY;
            // Keeps the slider showing the scale that the wheel set.
            ZoomSlider.Value = newScaleX;

            e.Handled = true;
        }

        private void ImageContainer_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            
            // Marks the click as handled so it does not bubble up to parent elements.
            e.Handled = true;
        }

        private void ImageContainer_MouseMove(object sender, MouseEventArgs e)
        {
            if (_isDragging)
            {
                Point currentPos = e.GetPosition(ImageContainer);
                Vector delta = currentPos - _lastMousePosition;

                ImageTranslateTransform.X += delta.X;
                ImageTranslateTransform.Y += delta.Y;
                _lastMousePosition = currentPos;
            }
        }

        private void ImageContainer_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Ends the drag, restores the normal cursor and releases the mouse capture held by the
            // image.
            _isDragging = false;
            ImageContainer.Cursor = Cursors.Arrow;
            MainImage.ReleaseMouseCapture();
        }

        private void ZoomSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            double newScale = e.NewValue;
            // Sets both axes to the slider value and leaves the translation unchanged.
            ImageScaleTransform.ScaleX = newScale;
            ImageScaleTransform.ScaleY = newScale;
        }

        // 加载时重置视图
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Each load starts at scale 1 with no offset.
            ResetView();
        }
    }
}

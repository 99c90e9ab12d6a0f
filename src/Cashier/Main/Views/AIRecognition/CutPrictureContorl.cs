/*
 * Crop overlay in which four draggable corners define a quadrilateral and everything outside it is
 * shaded. Setting Points, four points in clockwise order, copies them into Point1, Point2, Point4
 * and Point3 and onto the polygon, then asks for a repaint. Dragging a thumb moves one corner
 * inside its own quadrant and assigns a new Points collection, which runs back through the same
 * change callback. OnRender fills the control's outline and the quadrilateral as one geometry, and
 * the even-odd fill leaves the crop area clear.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Cashier.Main.Views.AIRecognition;

/// <summary>
/// CutPrictureContorl.xaml 的交互逻辑
/// </summary>
public partial class CutPrictureContorl : UserControl
{
	/// <summary>
	/// Only Points has a change callback; the four corner properties are not marked to affect
	/// rendering, so redraws come from Changed calling InvalidateVisual.
	/// </summary>
	public static readonly DependencyProperty PointsProperty = DependencyProperty.Register("Points", typeof(PointCollection), typeof(CutPrictureContorl), new PropertyMetadata(OnPointsChanged));

	public static readonly DependencyProperty Point1Property = DependencyProperty.Register("Point1", typeof(Point), typeof(CutPrictureContorl));

	public static readonly DependencyProperty Point2Property = DependencyProperty.Register("Point2", typeof(Point), typeof(CutPrictureContorl));

	public static readonly DependencyProperty Point3Property = DependencyProperty.Register("Point3", typeof(Point), typeof(CutPrictureContorl));

	public static readonly DependencyProperty Point4Property = DependencyProperty.Register("Point4", typeof(Point), typeof(CutPrictureContorl));

	public CutPrictureContorl()
	{
        InitializeComponent();
	}

	public PointCollection Points
	{
		get    {
			return (PointCollection)GetValue(PointsProperty);
		}
		set    {
			SetValue(PointsProperty, value);
		}
	}

	private static void OnPointsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		(d as CutPrictureContorl).Changed();
	}

	/// <summary>
	/// Points needs at least four entries or the indexing throws; null is ignored. Index 2 is the
	/// bottom-right corner (Point4) and index 3 the bottom-left (Point3), giving the order TL, TR,
	/// BR, BL.
	/// </summary>
	private void Changed()
	{
		if (Points != null)
		{
			Point1 = Points[0];
			Point2 = Points[1];
			Point4 = Points[2];
			Point3 = Points[3];
			polygon.Points = Points;
			InvalidateVisual();
		}
	}

	public Point Point1
	{
		get    {
			return (Point)GetValue(Point1Property);
		}
		set    {
			SetValue(Point1Property, value);
		}
	}

	public Point Point2
	{
		get    {
			return (Point)GetValue(Point2Property);
		}
		set    {
			SetValue(Point2Property, value);
		}
	}

	public Point Point3
	{
		get    {
			return (Point)GetValue(Point3Property);
		}
		set    {
			SetValue(Point3Property, value);
		}
	}

	public Point Point4
	{
		get    {
			return (Point)GetValue(Point4Property);
		}
		set    {
			SetValue(Point4Property, value);
		}
	}

	/// <summary>
	/// Each thumb's Tag picks a corner, and that corner is clamped to its quadrant with a 16-pixel
	/// margin: tag 0 is top-left, 1 top-right, 2 bottom-left, 3 bottom-right. Example with a
	/// 400×300 control, Point1 at (20,20), dragged by (-10,+200): x = max(10,16) = 16, y =
	/// max(220,16) = 220, then min(16,200) = 16 and min(220,150) = 150, giving (16,150).
	/// </summary>
	private void Right_DragDelta(object sender, DragDeltaEventArgs e)
	{
		string cornerTag = (sender as Thumb).Tag.ToString();
		double cornerX = 16.0;
		double cornerY = 0.0;
		switch (cornerTag)
		{
		case "0":
			cornerX = System.Math.Max(Point1.X + e.HorizontalChange, cornerX);
			cornerY = System.Math.Max(Point1.Y + e.VerticalChange, 16.0);
			cornerX = System.Math.Min(cornerX, base.ActualWidth / 2.0);
			cornerY = System.Math.Min(cornerY, base.ActualHeight / 2.0);
			Point1 = new Point(cornerX, cornerY);
			break;
		case "1":
			cornerX = System.Math.Max(Point2.X + e.HorizontalChange, base.ActualWidth / 2.0);
			cornerY = System.Math.Max(Point2.Y + e.VerticalChange, 16.0);
			cornerX = System.Math.Min(cornerX, base.ActualWidth - 16.0);
			cornerY = System.Math.Min(cornerY, base.ActualHeight / 2.0);
			Point2 = new Point(cornerX, cornerY);
			break;
		case "2":
			cornerX = System.Math.Max(Point3.X + e.HorizontalChange, 16.0);
			cornerY = System.Math.Max(Point3.Y + e.VerticalChange, base.ActualHeight / 2.0);
			cornerX = System.Math.Min(cornerX, base.ActualWidth / 2.0);
			cornerY = System.Math.Min(cornerY, base.ActualHeight - 16.0);
			Point3 = new Point(cornerX, cornerY);
			break;
		case "3":
			cornerX = System.Math.Max(Point4.X + e.HorizontalChange, base.ActualWidth / 2.0);
			cornerY = System.Math.Max(Point4.Y + e.VerticalChange, base.ActualHeight / 2.0);
			cornerX = System.Math.Min(cornerX, base.ActualWidth - 16.0);
			cornerY = System.Math.Min(cornerY, base.ActualHeight - 16.0);
			Point4 = new Point(cornerX, cornerY);
			break;
		}
		// A new collection changes the property's reference, so OnPointsChanged fires and updates
		// the polygon and the repaint. Changed writes the same corner values back into Point1 to
		// Point4.
		Points = new PointCollection { Point1, Point2, Point4, Point3 };
	}

	protected override void OnRender(DrawingContext drawingContext)
	{
		PathGeometry pathGeometry = new PathGeometry();
		// The outer figure runs along the control's bounds from the origin and rounds the
		// top-right corner with an 8-pixel arc.
		PathFigure figure = new PathFigure(new Point(0.0, 0.0), new List<PathSegment>
		{
			new LineSegment(new Point(base.ActualWidth - 8.0, 0.0), isStroked: true),
			new ArcSegment(new Point(base.ActualWidth, 8.0), new Size(8.0, 8.0), 0.0, isLargeArc: false, SweepDirection.Clockwise, isStroked: true),
			new LineSegment(new Point(base.ActualWidth, base.ActualHeight), isStroked: true),
			new LineSegment(new Point(0.0, base.ActualHeight), isStroked: true)
		}, closed: true);
		pathGeometry.Figures.Add(figure);
		// The inner figure is the crop quadrilateral in clockwise order. PathGeometry fills with
		// the even-odd rule by default, so the overlap stays unshaded and only the area around it
		// is dimmed.
		PathFigure figure2 = new PathFigure(Point1, new List<PathSegment>
		{
			new LineSegment(Point2, isStroked: true),
			new LineSegment(Point4, isStroked: true),
			new LineSegment(Point3, isStroked: true)
		}, closed: true);
		pathGeometry.Figures.Add(figure2);
		// Black at alpha 128 of 255, roughly half opacity.
		SolidColorBrush brush = new SolidColorBrush(Color.FromArgb(128, 0, 0, 0));
		drawingContext.DrawGeometry(brush, null, pathGeometry);
    }
}

/*
 * Draws a filled four-cornered polygon whose corners are draggable red handles that spring back to
 * a fixed rectangle. The constructor first builds the rest points and the polygon, then copies
 * them into current positions and adds one handle per corner. A DispatcherTimer moves each corner
 * that is not held by a damped spring step and redraws. Pressing a handle selects it, mouse moves
 * pin its corner to the cursor, and releasing clears the selection. _points, _currentPoints,
 * _decays and _ellipse are parallel arrays indexed by corner.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

using System.Windows.Threading;
using System.Collections.Generic;

namespace SilverlightApplicationImageElastic
{
	public partial class ImageElastic : UserControl
	{
		private Color FILL_COLOR	= Colors.Blue;
		private Color STROKE_COLOR	= Colors.White;
		private double STROKE_WIDTH = 2.0;
		private double ELLIPSE_RADIUS = 20.0;
		private Color ELLIPSE_COLOR = Colors.Red;
		private double SPRINGNESS	= 0.2;
		private double DECAY		= 0.9;
		private double WIDTH = 150.0;
		private double HEIGHT = 200.0;
		private int FPS = 24;
        private DispatcherTimer _timer = new DispatcherTimer();

		private Point[] _points			= new Point[4];
		private Point[] _decays			= new Point[4];
		private Point[] _currentPoints;

		private Ellipse[] _ellipse;
		private Polygon _polygon;
		private Ellipse _selectedEllipse;

        public ImageElastic()
        {
            InitializeComponent();

            // createEllipses copies _points, so createRectangle must run first.
            createRectangle();
          	createEllipses();

			_timer = new DispatcherTimer();
			// Integer division gives 1000 / 24 = 41 ms, about 24 ticks a second.
			_timer.Interval = new TimeSpan(0, 0, 0, 0, (1000 / FPS));
			_timer.Tick += new EventHandler(_timer_Tick);
			_timer.Start();

			this.MouseMove += new MouseEventHandler(ImageElastic_MouseMove);
            // Release is also handled on the whole control, so letting go away from a handle still
            // ends the drag.
            this.MouseLeftButtonUp += new MouseButtonEventHandler(ellipse_MouseLeftButtonUp);
        }

		private void _timer_Tick(object sender, EventArgs e)
		{
			_polygon.Points.Clear();
			// The polygon is removed and later reinserted at index 0, so it draws beneath the
			// handles.
			LayoutRoot.Children.Remove(_polygon);

			for (int i = 0; i < _points.Length; i++)
			{
				Point current	= _currentPoints[i];
				Point newPoint	= _points[i];
				Ellipse ellipse = _ellipse[i];

				// A held corner keeps the position set by the mouse, and its velocity is left
				// unchanged.
				if (_selectedEllipse == null || _selectedEllipse != ellipse)
				{
					_decays[i].X *= DECAY;
					_decays[i].Y *= DECAY;

					// This is a damped spring step: the velocity shrinks by DECAY, then gains
					// SPRINGNESS times the distance to rest. For example, 10 units from rest with
					// zero velocity gives a velocity of 2 (8 left). The next tick gives 1.8 + 1.6
					// = 3.4.
					_decays[i].X += (newPoint.X - current.X) * SPRINGNESS;
					_decays[i].Y += (newPoint.Y - current.Y) * SPRINGNESS;

					current.X += _decays[i].X;
					current.Y += _decays[i].Y;

					_currentPoints[i] = current;
				}
				
				// The handle's width is ELLIPSE_RADIUS, so subtracting half of it centres the
				// handle on the corner.
				ellipse.SetValue(Canvas.LeftProperty, current.X - ELLIPSE_RADIUS / 2);
				ellipse.SetValue(Canvas.TopProperty, current.Y - ELLIPSE_RADIUS / 2);

				_polygon.Points.Add(current);
			}

			LayoutRoot.Children.Insert(0, _polygon);
		}

		private void ellipse_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			_selectedEllipse = (Ellipse)sender;
		}

		private void ellipse_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			 _selectedEllipse = null;
		}

		private void ImageElastic_MouseMove(object sender, MouseEventArgs e)
		{
			if (_selectedEllipse != null)
			{
				double x = e.GetPosition(this).X;
				double y = e.GetPosition(this).Y;

				// Finds which corner the selected handle belongs to, using the parallel arrays.
				int index = Array.IndexOf<Ellipse>(_ellipse, _selectedEllipse);

				_currentPoints[index].X = x;
				_currentPoints[index].Y = y;
			}
		}

		private void createRectangle()
		{
			// Centres the WIDTH by HEIGHT rectangle in the control's size. A width of 400 gives
			// (400 - 150) / 2 = 125.
			double offsetX = (this.Width - WIDTH) / 2;
			double offsetY = (this.Height - HEIGHT) / 2;

			_points[0] = new Point(offsetX, offsetY);
			_points[1] = new Point(offsetX + WIDTH, offsetY);
			_points[2] = new Point(offsetX + WIDTH, offsetY + HEIGHT);
			_points[3] = new Point(offsetX, offsetY + HEIGHT);
			
			_polygon = new Polygon();
			_polygon.Fill = new SolidColorBrush(FILL_COLOR);
			_polygon.Stroke = new SolidColorBrush(STROKE_COLOR);
			_polygon.StrokeThickness = STROKE_WIDTH;
			
			LayoutRoot.Children.Add(_polygon);
		}

		private void createEllipses()
		{
			// Point is a struct, so the copied array changes independently of the rest positions.
			_currentPoints = _points.Clone() as Point[];
          	_ellipse = new Ellipse[_currentPoints.Length];
          	
          	for (int i = 0; i < _currentPoints.Length; i++)
          	{
				// Every corner starts at rest with zero velocity.
				_decays[i] = new Point(0.0, 0.0);

				Point point = _currentPoints[i];
				Ellipse ellipse = new Ellipse();
				
				ellipse.Width = ELLIPSE_RADIUS;
				ellipse.Height = ELLIPSE_RADIUS;
          		ellipse.Fill = new SolidColorBrush(ELLIPSE_COLOR);
				ellipse.SetValue(Canvas.LeftProperty, point.X - ELLIPSE_RADIUS / 2);
				ellipse.SetValue(Canvas.TopProperty, point.Y - ELLIPSE_RADIUS / 2);
				
				ellipse.Cursor = Cursors.Hand;
				ellipse.MouseLeftButtonDown += new MouseButtonEventHandler(ellipse_MouseLeftButtonDown);
				ellipse.MouseLeftButtonUp += new MouseButtonEventHandler(ellipse_MouseLeftButtonUp);
				
				LayoutRoot.Children.Add(ellipse);
				_ellipse[i] = ellipse;
			}
		}
	}
}

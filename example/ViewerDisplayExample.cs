/*
 * Gives the ViewerDisplay library a minimal display and a small program that uses it.
 * ExampleFactory builds the example subclasses, and it passes itself to each simulation it
 * creates. ExampleSimulation.Render clears to black, scales field units to the control's pixels,
 * then has each robot and then each munition draw itself on the shared Graphics. TakeScreenshot
 * runs that same Render into a bitmap. Program builds a two-robot scene, copies it, prints the
 * robots of both and saves a PNG to the path given as its first argument.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using ViewerDisplay;
namespace ViewerDisplayExample
{
	/// <summary>
	/// Factory of the example display
	/// </summary>
	public class ExampleFactory : IViewerDisplayFactory
	{
		public Simulation CreateSimulation(Control displayControl, double playingFieldWidth, double playingFieldHeight)
		{
			return new ExampleSimulation(this, displayControl, playingFieldWidth, playingFieldHeight);
		}
		public Simulation CreateSimulation(Simulation simulation)
		{
			// The tests expect a simulation copied here to hold ExampleRobot and ExampleMunition
			// objects, which is why the factory hands itself to the simulation.
			return new ExampleSimulation(this, simulation);
		}
		public Robot CreateRobot(int ID, string name, string owner, Color colour, double sensorRange, double sensorBeamWidth, double batteryCapacity)
		{
			return new ExampleRobot(ID, name, owner, colour, sensorRange, sensorBeamWidth, batteryCapacity);
		}
		public Robot CreateRobot(Robot robot)
		{
			return new ExampleRobot(robot);
		}
		public Munition CreateMunition(double positionX, double positionY, double orientation)
		{
			return new ExampleMunition(positionX, positionY, orientation);
		}
		public Munition CreateMunition(Munition munition)
		{
			return new ExampleMunition(munition);
		}
	}
	/// <summary>
	/// Draws its robots and munitions; zoom, pan, follow and explosions belong to a real display
	/// </summary>
	public class ExampleSimulation : Simulation
	{
		public ExampleSimulation(IViewerDisplayFactory viewerDisplayFactory, Control displayControl, double playingFieldWidth, double playingFieldHeight)
			: base(viewerDisplayFactory, displayControl, playingFieldWidth, playingFieldHeight)
		{
		}
		public ExampleSimulation(IViewerDisplayFactory viewerDisplayFactory, Simulation simulation)
			: base(viewerDisplayFactory, simulation)
		{
		}
		public override void AddNewExplosion(ExplosionType_e type, double positionX, double positionY)
		{
		}
		public override void FollowRobotID(int ID)
		{
		}
		public override void MouseDragged(MouseButtons button, Point delta)
		{
		}
		public override void MouseWheelMoved(int delta)
		{
		}
		public override void Render(PaintEventArgs paintEventArgs)
		{
			Graphics graphics = paintEventArgs.Graphics;
			graphics.Clear(Color.Black);
			// A 400 by 200 pixel control showing a 20 by 10 field gives 20 pixels per unit on both
			// axes, so a robot at 5, 5 is drawn centred on pixel 100, 100.
			graphics.ScaleTransform((float) (m_displayControl.Width / m_playingFieldWidth),
									(float) (m_displayControl.Height / m_playingFieldHeight));
			// The cast in this foreach holds only while every robot is an ExampleRobot; any other
			// Robot subclass throws InvalidCastException here.
			foreach (ExampleRobot robot in m_robots.Values)
			{
				robot.Draw(graphics);
			}
			// Munitions are drawn after the robots, so their dots stay on top.
			foreach (ExampleMunition munition in m_munitions)
			{
				munition.Draw(graphics);
			}
		}
		public override void TakeScreenshot(string filename)
		{
			using (Bitmap bitmap = new Bitmap(m_displayControl.Width, m_displayControl.Height))
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				// A Graphics from a new bitmap starts with no transform, so Render scales it the
				// same way as when painting the control.
				Render(new PaintEventArgs(graphics, m_displayControl.ClientRectangle));
				bitmap.Save(filename, ImageFormat.Png);
			}
		}
	}
	/// <summary>
	/// A robot drawn as a body in its colour with a white turret line
	/// </summary>
	public class ExampleRobot : Robot
	{
		public ExampleRobot(int ID, string name, string owner, Color colour, double sensorRange, double sensorBeamWidth, double batteryCapacity)
			: base(ID, name, owner, colour, sensorRange, sensorBeamWidth, batteryCapacity)
		{
		}
		public ExampleRobot(Robot robot)
			: base(robot)
		{
		}
		public void Draw(Graphics graphics)
		{
			// A robot whose dynamic data has not been set is not drawn at all.
			if (!m_hasDynamicData)
			{
				return;
			}
			// The transforms below stack on the shared Graphics. Restoring the saved state keeps
			// them from shifting whatever is drawn next.
			GraphicsState state = graphics.Save();
			graphics.TranslateTransform((float) m_positionX, (float) m_positionY);
			// Orientation is in radians and RotateTransform takes degrees, so π/6 becomes 30.
			graphics.RotateTransform((float) (m_orientation * 180 / Math.PI));
			using (Brush brush = new SolidBrush(m_colour))
			{
				// The rectangle is centred on the origin, so the body turns about the robot's
				// position.
				graphics.FillRectangle(brush, (float) -ROBOT_LENGTH / 2, (float) -ROBOT_WIDTH / 2, (float) ROBOT_LENGTH, (float) ROBOT_WIDTH);
			}
			// This rotation adds to the body's. With a body at 0 and a turret at π/6, the line
			// points 30 degrees off the x axis.
			graphics.RotateTransform((float) (m_turretOrientation * 180 / Math.PI));
			// A pen width of 0 draws one pixel wide at any scale, where a width in field units
			// would be multiplied by 20.
			using (Pen pen = new Pen(Color.White, 0))
			{
				graphics.DrawLine(pen, 0, 0, (float) TURRET_LENGTH, 0);
			}
			graphics.Restore(state);
		}
	}
	/// <summary>
	/// A munition drawn as a dot
	/// </summary>
	public class ExampleMunition : Munition
	{
		/// <summary>
		/// In field units, so at 20 pixels per unit the dot is 6 pixels across.
		/// </summary>
		private const float DOT_SIZE = 0.3f;

		public ExampleMunition(double positionX, double positionY, double orientation)
			: base(positionX, positionY, orientation)
		{
		}
		public ExampleMunition(Munition munition)
			: base(munition)
		{
		}
		public void Draw(Graphics graphics)
		{
			graphics.FillEllipse(Brushes.Yellow, (float) m_positionX - DOT_SIZE / 2, (float) m_positionY - DOT_SIZE / 2, DOT_SIZE, DOT_SIZE);
		}
	}
	internal class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			IViewerDisplayFactory factory = new ExampleFactory();
			Panel displayControl = new Panel();
			displayControl.Size = new Size(400, 200);
			Simulation simulation = factory.CreateSimulation(displayControl, 20, 10);
			Robot red = factory.CreateRobot(1, "Red", "Alex", Color.Red, 10, 60, 50);
			Robot blue = factory.CreateRobot(2, "Blue", "Sam", Color.DodgerBlue, 8, 45, 40);
			red.SetDynamicData(100, 5, 5, 0, 0, 50, Math.PI / 6, 0);
			blue.SetDynamicData(80, 15, 4, Math.PI / 2, 0, 30, 0, 1);
			simulation.Robots[red.ID] = red;
			simulation.Robots[blue.ID] = blue;
			simulation.Munitions.Add(factory.CreateMunition(10, 5, 0));
			// The tests expect the copied robots to report HasDynamicData as false, so the two
			// printed lists differ in that column.
			Simulation copy = factory.CreateSimulation(simulation);
			Print("Simulation", simulation);
			Print("Copy", copy);
			simulation.TakeScreenshot(args[0]);
		}
		private static void Print(string title, Simulation simulation)
		{
			Console.WriteLine(title);
			foreach (Robot robot in simulation.Robots.Values)
			{
				Console.WriteLine("  Robot {0}: {1}, owner {2}, HasDynamicData {3}", robot.ID, robot.Name, robot.Owner, robot.HasDynamicData);
			}
		}
	}
}

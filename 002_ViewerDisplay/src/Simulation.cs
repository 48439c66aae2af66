/*
 * Forms the abstract base of a viewer that keeps the playing-field size, the robots keyed by ID
 * and the active munitions, and draws them into a Windows Forms control. Derived classes provide
 * explosions, robot following, rendering, mouse input and screenshots. The copying constructor
 * rebuilds every robot and munition through the supplied factory but shares the display control.
 * Disposal follows the standard pattern, with an empty virtual Dispose(bool) for subclasses to
 * override.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
namespace ViewerDisplay
{
	/// <summary>
	/// Summary description for Simulation.
	/// </summary>
	public abstract class Simulation : IDisposable
	{
		private IViewerDisplayFactory m_viewerDisplayFactory;
		protected Control m_displayControl;
		protected double m_playingFieldWidth = 0.0;
		protected double m_playingFieldHeight = 0.0;
		/// <summary>
		/// Keyed by robot ID, so Values come out in ascending ID order and a robot stored under an
		/// existing ID replaces the earlier one.
		/// </summary>
		protected SortedList m_robots = new SortedList();
		protected ArrayList m_munitions = new ArrayList();
		public enum ExplosionType_e
		{
			eMunitionDetonation = 0,
			eRobotDestruction,
		};
		/// <summary>
		/// Constructor
		/// </summary>
		public Simulation(IViewerDisplayFactory viewerDisplayFactory,
		                  Control displayControl,
					      double playingFieldWidth,
					      double playingFieldHeight
					     )
		{
			m_viewerDisplayFactory = viewerDisplayFactory;
			m_displayControl = displayControl;
			m_playingFieldWidth = playingFieldWidth;
			m_playingFieldHeight = playingFieldHeight;
		}
		/// <summary>
		/// Copy constructor
		/// </summary>
		public Simulation(IViewerDisplayFactory viewerDisplayFactory,
						  Simulation simulation
		                 )
		{
			m_viewerDisplayFactory = viewerDisplayFactory;
			// The control is shared rather than duplicated, so both simulations draw into the same
			// control.
			m_displayControl = simulation.m_displayControl;
			m_playingFieldWidth = simulation.m_playingFieldWidth;
			m_playingFieldHeight = simulation.m_playingFieldHeight;
			foreach (Robot robot in simulation.m_robots.Values)
			{
				// Uses indexer assignment rather than Add, so each ID keeps only one entry.
				m_robots[robot.ID] = m_viewerDisplayFactory.CreateRobot(robot);
			}
			foreach (Munition munition in simulation.m_munitions)
			{
				m_munitions.Add(m_viewerDisplayFactory.CreateMunition(munition));
			}
		}
		~Simulation()
		{
			// Passing false marks a call from the finalizer, where the dispose pattern leaves
			// managed objects alone.
			Dispose(false);
		}
		public void Dispose()
		{
			Dispose(true);
			// Suppressing finalization stops the finalizer from later calling Dispose(false) on an
			// object that has already been disposed.
			GC.SuppressFinalize(this);
		}
		public virtual void Dispose(bool disposing)
		{
		}
		public double PlayingFieldWidth
		{
			get
			{
				return m_playingFieldWidth;
			}
			set
			{
				m_playingFieldWidth = value;
			}
		}
		public double PlayingFieldHeight
		{
			get
			{
				return m_playingFieldHeight;
			}
			set
			{
				m_playingFieldHeight = value;
			}
		}
		/// <summary>
		/// Returns the live list itself, so callers that add or remove entries change this
		/// simulation's robots.
		/// </summary>
		public SortedList Robots
		{
			get
			{
				return m_robots;
			}
		}
		public ArrayList Munitions
		{
			get
			{
				return m_munitions;
			}
		}
		public abstract void AddNewExplosion(ExplosionType_e type, double positionX, double positionY);
		public abstract void FollowRobotID(int ID);
		public abstract void Render(PaintEventArgs paintEventArgs);
		public abstract void MouseDragged(MouseButtons button, Point delta);
		public abstract void MouseWheelMoved(int delta);
		public abstract void TakeScreenshot(string filename);
	}
}

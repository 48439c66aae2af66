/*
 * Holds one robot's data for display in two groups. Name, owner, colour, sensor and battery values
 * are fixed by the constructor. Health, position, orientations, energy and kill count change
 * through SetDynamicData. HasDynamicData stays false until SetDynamicData first runs on an
 * instance. The copy constructor copies only the fixed group, so a copy needs its own
 * SetDynamicData call before its changing values mean anything. Sensor orientation, range and beam
 * width have no public getter and are read only by derived classes.
 */
using System.Drawing;
namespace ViewerDisplay
{
	/// <summary>
	/// Summary description for Robot.
	/// </summary>
	public abstract class Robot
	{
		/// <summary>
		/// Fixed body and turret dimensions shared by all robots and visible only to derived
		/// classes.
		/// </summary>
		protected const double ROBOT_WIDTH = 0.6;
		protected const double ROBOT_LENGTH = 1.0;
		protected const double TURRET_LENGTH = 1.0;

		protected int m_ID;
		protected string m_name;
		protected string m_owner;
		protected Color m_colour;
		/// <summary>
		/// These changing fields are written only by SetDynamicData and keep their zero defaults
		/// until it runs.
		/// </summary>
		protected double m_health;
		protected double m_positionX;
		protected double m_positionY;
		protected double m_orientation;
		protected double m_sensorOrientation;
		protected double m_sensorRange;
		protected double m_sensorBeamWidth;
		/// <summary>
		/// Unlike the other fields, energy, capacity and kill count are private, so derived classes
		/// reach them only through the public properties.
		/// </summary>
		private double m_energy;
		private double m_batteryCapacity;
		protected double m_turretOrientation;
		private int m_numKills;
		/// <summary>
		/// Shows whether SetDynamicData has run on this instance since it was constructed.
		/// </summary>
		protected bool m_hasDynamicData;

		/// <summary>
		/// Constructor
		/// </summary>
		public Robot(int ID, 
					 string name, 
					 string owner, 
		             Color colour,
					 double sensorRange,
					 double sensorBeamWidth,
					 double batteryCapacity
		            )
		{
			m_ID = ID;
			m_name = name;
			m_owner = owner;
			m_colour = colour;
			m_sensorRange = sensorRange;
			m_sensorBeamWidth = sensorBeamWidth;
			m_batteryCapacity = batteryCapacity;
			m_hasDynamicData = false;
		}
		/// <summary>
		/// Copy constructor
		/// </summary>
		public Robot(Robot robot)
		{
			m_ID = robot.m_ID;
			m_name = robot.m_name;
			m_owner = robot.m_owner;
			m_colour = robot.m_colour;
			m_sensorRange = robot.m_sensorRange;
			m_sensorBeamWidth = robot.m_sensorBeamWidth;
			m_batteryCapacity = robot.m_batteryCapacity;
			// A copy starts without dynamic data even if the source robot had it.
			m_hasDynamicData = false;
		}
		/// <summary>
		/// Sets the dynamic data
		/// </summary>
		public void SetDynamicData(double health,
								   double positionX,
								   double positionY,
								   double orientation,
								   double sensorOrientation,
								   double energy,
								   double turretOrientation,
								   int    numKills
		                          )
		{
			m_health = health;
			m_positionX = positionX;
			m_positionY = positionY;
			m_orientation = orientation;
			m_sensorOrientation = sensorOrientation;
			m_energy = energy;
			m_turretOrientation = turretOrientation;
			m_numKills = numKills;
			
			// Once this is true it stays true, because nothing in this class clears it.
			m_hasDynamicData = true;
		}
		public int ID
		{
			get
			{
				return m_ID;
			}
		}
		public string Name
		{
			get
			{
				return m_name;
			}
		}
		public string Owner
		{
			get
			{
				return m_owner;
			}
		}
		public Color Colour
		{
			get
			{
				return m_colour;
			}
		}
		public double Health
		{
			get
			{
				return m_health;
			}
		}
		public double PositionX
		{
			get
			{
				return m_positionX;
			}
		}
		public double PositionY
		{
			get
			{
				return m_positionY;
			}
		}
		public double Orientation
		{
			get
			{
				return m_orientation;
			}
		}
		public double Energy
		{
			get
			{
				return m_energy;
			}
		}
		public double BatteryCapacity
		{
			get
			{
				return m_batteryCapacity;
			}
		}
		public double TurretOrientation
		{
			get
			{
				return m_turretOrientation;
			}
		}
		public int NumKills
		{
			get
			{
				return m_numKills;
			}
		}
		/// <summary>
		/// Lets callers tell real values apart from the zero defaults that exist before the first
		/// SetDynamicData.
		/// </summary>
		public bool HasDynamicData
		{
			get
			{
				return m_hasDynamicData;
			}
		}
	}
}

/*
 * Declares how concrete Simulation, Robot and Munition objects are built, either from their
 * starting values or by copying an existing object; the copying constructor of Simulation uses the
 * copy overloads to duplicate its robots and munitions.
 */
using System.Drawing;
using System.Windows.Forms;
namespace ViewerDisplay
{
	/// <summary>
	/// Interface for creating Simulation and Robot derived classes
	/// </summary>
	public interface IViewerDisplayFactory
	{
		/// <summary>
		/// Takes the control the simulation draws into and the size of the playing field.
		/// </summary>
		Simulation CreateSimulation(Control displayControl,
							        double playingFieldWidth,
							        double playingFieldHeight
							       );
		Simulation CreateSimulation(Simulation simulation);
		Robot CreateRobot(int ID, 
						  string name, 
						  string owner, 
						  Color colour,
						  double sensorRange,
						  double sensorBeamWidth,
						  double batteryCapacity
						 );
		Robot CreateRobot(Robot robot);
		Munition CreateMunition(double positionX, 
							    double positionY, 
							    double orientation
							   );
		Munition CreateMunition(Munition munition);
	}
}

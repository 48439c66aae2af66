/*
 * Checks two things a viewer relies on: copying a simulation through the factory, and the robot
 * list keyed by ID. Both tests build their scenes with ExampleFactory and then inspect the
 * library's collections directly.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ViewerDisplay;
using ViewerDisplayExample;
using Xunit;
namespace Tests
{
	/// <summary>
	/// The ViewerDisplay library, called as a viewer calls it with the example's factory
	/// </summary>
	public class ViewerDisplayTests
	{
		private readonly IViewerDisplayFactory m_factory = new ExampleFactory();

		[Fact]
		public void CopyMakesEachRobotAndMunitionAnewThroughTheFactory()
		{
			Simulation simulation = m_factory.CreateSimulation(new Panel(), 20, 10);
			Robot second = m_factory.CreateRobot(2, "Blue", "Sam", Color.Blue, 8, 45, 40);
			Robot first = m_factory.CreateRobot(1, "Red", "Alex", Color.Red, 10, 60, 50);
			second.SetDynamicData(80, 15, 4, 1, 0, 30, 0, 1);
			simulation.Robots[second.ID] = second;
			// The robots go in as 2 then 1, and the test expects the copy to list them by
			// ascending ID.
			simulation.Robots[first.ID] = first;
			Munition munition = m_factory.CreateMunition(10, 5, 0);
			simulation.Munitions.Add(munition);

			Simulation copy = m_factory.CreateSimulation(simulation);

			Assert.IsType<ExampleSimulation>(copy);
			Assert.Equal(new object[] { 1, 2 }, copy.Robots.Keys.Cast<object>());
			foreach (Robot robot in simulation.Robots.Values)
			{
				Robot copied = Assert.IsType<ExampleRobot>(copy.Robots[robot.ID]);
				Assert.NotSame(robot, copied);
				Assert.Equal(robot.Name, copied.Name);
				Assert.Equal(robot.Owner, copied.Owner);
				Assert.Equal(robot.Colour, copied.Colour);
				Assert.Equal(robot.BatteryCapacity, copied.BatteryCapacity);
				// Static data is expected to carry over but dynamic data is not, even for the
				// robot that had it set.
				Assert.False(copied.HasDynamicData);
			}
			Assert.NotSame(munition, Assert.IsType<ExampleMunition>(Assert.Single(copy.Munitions)));
		}

		[Fact]
		public void RobotListKeepsOneRobotPerIDAndDynamicDataComesBack()
		{
			Simulation simulation = m_factory.CreateSimulation(new Panel(), 20, 10);
			Robot first = m_factory.CreateRobot(1, "Red", "Alex", Color.Red, 10, 60, 50);
			Robot replacement = m_factory.CreateRobot(1, "Green", "Sam", Color.Green, 8, 45, 40);
			simulation.Robots[first.ID] = first;
			// A second robot with ID 1 replaces the first instead of adding a second entry.
			simulation.Robots[replacement.ID] = replacement;
			Assert.Same(replacement, Assert.Single(simulation.Robots.Values.Cast<Robot>()));

			Assert.False(replacement.HasDynamicData);
			// The fifth argument, 0.25, is not among the values checked.
			replacement.SetDynamicData(90, 3, 4, 0.5, 0.25, 20, 0.1, 2);
			Assert.Equal(new double[] { 90, 3, 4, 0.5, 20, 0.1 },
						 new double[] { replacement.Health, replacement.PositionX, replacement.PositionY, replacement.Orientation, replacement.Energy, replacement.TurretOrientation });
			Assert.Equal(2, replacement.NumKills);
			Assert.True(replacement.HasDynamicData);
		}
	}
}

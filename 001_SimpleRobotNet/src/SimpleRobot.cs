/*
 * Reads an optional "/s host" argument, connects to a controller there, then creates, names and
 * equips a robot before entering the simulation, where it loops forever turning, sweeping its
 * turret and firing whenever the weapon is fully charged.
 */
using System;

namespace SimpleRobotNet {
	internal class SimpleRobot {
		[STAThread]
		static void Main(string[] args) {
			try {
				Console.WriteLine("Dumb Robot Sample\n");

				// Process arguments

				string strHost = "localhost";
				// Arguments are read as flag/value pairs, so an odd count is rejected before the
				// loop can read past the end with args[i + 1].
				if (args.Length % 2 != 0) {
					throw new Exception("Expected an even number of arguments");
				}
				for (int i = 0; i < args.Length; i += 2) {
					if (args[i] == "/s") {
						strHost = args[i + 1];
					}
					else {
						throw new Exception("Invalid argument " + args[i]);
					}
				}

				// Connect and create a robot

				ControllerNet.Controller controller = new ControllerNet.Controller();
				controller.Connect(strHost, 9386);
				int nID = controller.CreateRobot();
				Console.WriteLine("Robot ID is {0}", nID);

				// Personalize robot

				controller.SetName("Dumb Robot C#");
				controller.SetOwner("Alex");

				// Purchase equipment
				
				Console.WriteLine("Robot has ${0} to spend on equipment", controller.GetMoney());
				controller.PurchaseEngine(3, 75);
				controller.PurchaseSensor(10, 60, 60);
				controller.PurchaseBattery(50);
				controller.PurchaseTurret(60, 75);
				controller.PurchaseWeapon(1.3, 4, 2, 4.5);
				controller.PurchaseSolarPanel(1.5);
				Console.WriteLine("Robot has ${0} remaining after purchasing equipment", controller.GetMoney());

				// Set up robot in the simulation

				controller.EnterSimulation();
				controller.SetThrottle(100);

				// Run robot

				Console.WriteLine("\nUse ctrl+C to stop\n");
				// The loop has no exit; only Ctrl+C or an exception ends it.
				while (true) {
					// Rotate robot, sensor, and turret
					controller.SetDesiredOrientation(controller.GetOrientation() + Math.PI/2);
					controller.SetDesiredSensorOrientation(controller.GetSensorOrientation() + Math.PI/2);
					// Ticks are 100 ns units, so the sine advances one radian every half second;
					// cubing it sweeps the turret between -30 and +30 degrees, converted to
					// radians.
					controller.SetDesiredTurretOrientation(30 * Math.Pow(Math.Sin((double) DateTime.Now.Ticks / 5000000), 3) * Math.PI / 180);

					// Fire weapon if it's charged up
					if (controller.GetWeaponCharge() >= 100) {
						controller.FireWeapon();
					}
				}
			}
			catch(Exception ex) {
				// Bad arguments and controller failures alike end the program here with only the
				// message printed.
				Console.WriteLine("An exception occurred: {0}", ex.Message);
			}
		}
	}
}

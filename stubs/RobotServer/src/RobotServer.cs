// A plain stand-in for the game's robot simulation server, not the server itself: it lets the
// sample robot run here, with one robot per connection, and prints each robot event.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace RobotServer {
	/// <summary>
	/// One connection and its robot
	/// </summary>
	internal class RobotConnection {
		private const double START_MONEY = 1000;
		private const double COST_PER_UNIT = 2;
		private const double TURN_RATE = Math.PI;
		private const double CHARGE_PER_SECOND = 50;
		private static int s_lastID = 0;

		private int m_ID;
		private double m_money = START_MONEY;
		private bool m_entered = false;
		private double m_orientation = 0;
		private double m_desiredOrientation = 0;
		private double m_sensorOrientation = 0;
		private double m_desiredSensorOrientation = 0;
		private DateTime m_lastUpdate = DateTime.Now;
		private DateTime m_lastShot;

		static void Main(string[] args) {
			int port = args.Length > 0 ? int.Parse(args[0]) : 9386;
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Console.WriteLine("Robot server stand-in listening on 127.0.0.1:{0}", port);
			while (true) {
				TcpClient client = listener.AcceptTcpClient();
				new Thread(() => new RobotConnection().Run(client)).Start();
			}
		}

		private void Run(TcpClient client) {
			try {
				using (client) {
					StreamReader reader = new StreamReader(client.GetStream());
					StreamWriter writer = new StreamWriter(client.GetStream());
					writer.NewLine = "\n";
					writer.AutoFlush = true;
					string line;
					while ((line = reader.ReadLine()) != null) {
						string reply;
						try {
							string value = Handle(line.Split(' '));
							reply = value == "" ? "OK" : "OK " + value;
						}
						catch (Exception ex) {
							reply = "ERROR " + ex.Message;
						}
						writer.WriteLine(reply);
					}
				}
			}
			catch (IOException) {
				// The client went away mid-request
			}
		}

		private string Handle(string[] words) {
			DateTime now = DateTime.Now;
			double step = TURN_RATE * (now - m_lastUpdate).TotalSeconds;
			m_lastUpdate = now;
			m_orientation = Turn(m_orientation, m_desiredOrientation, step);
			m_sensorOrientation = Turn(m_sensorOrientation, m_desiredSensorOrientation, step);
			switch (words[0]) {
				case "CreateRobot":
					m_ID = Interlocked.Increment(ref s_lastID);
					Log("created");
					return m_ID.ToString();
				case "SetName":
					Log("is named " + string.Join(" ", words, 1, words.Length - 1));
					return "";
				case "SetOwner":
					Log("is owned by " + string.Join(" ", words, 1, words.Length - 1));
					return "";
				case "GetMoney":
					return Format(m_money);
				case "PurchaseEngine":
				case "PurchaseSensor":
				case "PurchaseBattery":
				case "PurchaseTurret":
				case "PurchaseWeapon":
				case "PurchaseSolarPanel":
					double cost = 0;
					for (int i = 1; i < words.Length; i++) {
						cost += COST_PER_UNIT * Number(words, i);
					}
					if (cost > m_money) {
						throw new Exception("Not enough money for " + words[0]);
					}
					m_money -= cost;
					Log(words[0] + " for $" + Format(cost) + ", $" + Format(m_money) + " left");
					return "";
				case "EnterSimulation":
					m_entered = true;
					m_lastShot = now;
					Log("entered the simulation");
					return "";
				case "SetThrottle":
				case "SetDesiredTurretOrientation":
					// Nothing here moves the robot or reads the turret, so these are only checked
					RequireEntered();
					Number(words, 1);
					return "";
				case "SetDesiredOrientation":
					RequireEntered();
					m_desiredOrientation = Number(words, 1);
					return "";
				case "SetDesiredSensorOrientation":
					RequireEntered();
					m_desiredSensorOrientation = Number(words, 1);
					return "";
				case "GetOrientation":
					return Format(m_orientation);
				case "GetSensorOrientation":
					return Format(m_sensorOrientation);
				case "GetWeaponCharge":
					return Format(Charge(now));
				case "FireWeapon":
					RequireEntered();
					if (Charge(now) < 100) {
						throw new Exception("Weapon is not charged");
					}
					m_lastShot = now;
					Log("fired");
					return "";
				default:
					throw new Exception("Unknown request " + words[0]);
			}
		}

		private double Charge(DateTime now) {
			return m_entered ? Math.Min(100, CHARGE_PER_SECOND * (now - m_lastShot).TotalSeconds) : 0;
		}
		private void RequireEntered() {
			if (!m_entered) {
				throw new Exception("Robot has not entered the simulation");
			}
		}
		private static double Turn(double orientation, double desired, double step) {
			return Math.Abs(desired - orientation) <= step ? desired : orientation + Math.Sign(desired - orientation) * step;
		}
		private static double Number(string[] words, int index) {
			return double.Parse(words[index], CultureInfo.InvariantCulture);
		}
		private static string Format(double value) {
			return value.ToString(CultureInfo.InvariantCulture);
		}
		private void Log(string text) {
			Console.WriteLine("Robot {0} {1}", m_ID, text);
		}
	}
}

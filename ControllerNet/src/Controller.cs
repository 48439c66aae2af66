/*
 * Speaks a line-based request and reply protocol for one robot over one TCP connection. Connect
 * must come first, because it creates the socket, reader and writer that every other call uses.
 * Each public method passes its request name and arguments to Request. Request writes one line,
 * blocks until one reply line arrives, and either returns the text after "OK" or throws with the
 * text after "ERROR". The getters parse that text with the invariant culture. Replies are paired
 * with requests only by their order on the stream, so calls must not overlap.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net.Sockets;

namespace ControllerNet {
	/// <summary>
	/// A robot's client of the robot simulation server. Each call after Connect is one request
	/// line, "Name arg arg...", answered by one line: "OK" with the value, or "ERROR" and a message.
	/// </summary>
	public class Controller {
		private TcpClient m_client;
		private StreamReader m_reader;
		private StreamWriter m_writer;

		public void Connect(string host, int port) {
			m_client = new TcpClient(host, port);
			m_reader = new StreamReader(m_client.GetStream());
			m_writer = new StreamWriter(m_client.GetStream());
			m_writer.NewLine = "\n";
			// Each request must leave the buffer at once, or Request would wait in ReadLine for a
			// reply to a line that was never sent.
			m_writer.AutoFlush = true;
		}
		public int CreateRobot() {
			return int.Parse(Request("CreateRobot"), CultureInfo.InvariantCulture);
		}
		public void SetName(string name) {
			Request("SetName", name);
		}
		public void SetOwner(string owner) {
			Request("SetOwner", owner);
		}
		public double GetMoney() {
			return double.Parse(Request("GetMoney"), CultureInfo.InvariantCulture);
		}
		public void PurchaseEngine(double power, double turnRate) {
			Request("PurchaseEngine", power, turnRate);
		}
		public void PurchaseSensor(double range, double beamWidth, double turnRate) {
			Request("PurchaseSensor", range, beamWidth, turnRate);
		}
		public void PurchaseBattery(double capacity) {
			Request("PurchaseBattery", capacity);
		}
		public void PurchaseTurret(double turnRate, double arc) {
			Request("PurchaseTurret", turnRate, arc);
		}
		public void PurchaseWeapon(double damage, double range, double reloadTime, double speed) {
			Request("PurchaseWeapon", damage, range, reloadTime, speed);
		}
		public void PurchaseSolarPanel(double power) {
			Request("PurchaseSolarPanel", power);
		}
		public void EnterSimulation() {
			Request("EnterSimulation");
		}
		public void SetThrottle(double throttle) {
			Request("SetThrottle", throttle);
		}
		public void SetDesiredOrientation(double orientation) {
			Request("SetDesiredOrientation", orientation);
		}
		public double GetOrientation() {
			return double.Parse(Request("GetOrientation"), CultureInfo.InvariantCulture);
		}
		public void SetDesiredSensorOrientation(double orientation) {
			Request("SetDesiredSensorOrientation", orientation);
		}
		public double GetSensorOrientation() {
			return double.Parse(Request("GetSensorOrientation"), CultureInfo.InvariantCulture);
		}
		public void SetDesiredTurretOrientation(double orientation) {
			Request("SetDesiredTurretOrientation", orientation);
		}
		public double GetWeaponCharge() {
			return double.Parse(Request("GetWeaponCharge"), CultureInfo.InvariantCulture);
		}
		public void FireWeapon() {
			Request("FireWeapon");
		}

		/// <summary>
		/// Sends one request and returns the value of its OK reply
		/// </summary>
		private string Request(string name, params object[] args) {
			foreach (object arg in args) {
				// The invariant culture writes 0.5 as "0.5" in any locale. Since the words of a
				// request are separated by spaces, a string argument that contains spaces reaches
				// the server as several words.
				name += " " + Convert.ToString(arg, CultureInfo.InvariantCulture);
			}
			m_writer.WriteLine(name);
			string reply = m_reader.ReadLine();
			if (reply == null) {
				throw new Exception("The server closed the connection");
			}
			if (reply.StartsWith("ERROR")) {
				// For "ERROR Weapon is not charged" the five letters are dropped and the rest is
				// trimmed, so the exception message is "Weapon is not charged".
				throw new Exception(reply.Substring(5).Trim());
			}
			// For "OK 42" this gives "42", and a bare "OK" gives an empty string.
			return reply.Substring(2).Trim();
		}
	}
}

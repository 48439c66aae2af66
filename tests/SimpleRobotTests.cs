/*
 * Runs RobotServer and the sample robot as separate mono processes and checks their console
 * output. The tests cover a robot that is created, equipped, entered and fires, and robots that
 * end with a message when something fails. RunningProgram starts a process, collects its output
 * and blocks until a given text appears; disposing it kills the process. The last test calls
 * Controller directly against RobotServer.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using ControllerNet;
using Xunit;

namespace Tests {
	/// <summary>
	/// The sample robot and the Controller against the server stand-in; one class, as every test
	/// here uses port 9386.
	/// </summary>
	public class SimpleRobotTests {
		[Fact]
		public void RobotIsCreatedEquippedEnteredAndFiresUntilTheServerStops() {
			using (RunningProgram server = new RunningProgram("RobotServer.exe", "listening"))
			using (RunningProgram robot = new RunningProgram("SimpleRobotNet.exe", "Use ctrl+C to stop")) {
				string ID = Regex.Match(robot.Output, @"Robot ID is (\d+)").Groups[1].Value;
				double before = double.Parse(Regex.Match(robot.Output, @"has \$(\S+) to spend").Groups[1].Value);
				// RobotServer charges 2 for each unit of each purchase argument, so any purchase
				// lowers the money the robot reports.
				double after = double.Parse(Regex.Match(robot.Output, @"has \$(\S+) remaining").Groups[1].Value);
				Assert.True(after < before);
				server.WaitFor("Robot " + ID + " entered the simulation");
				// RobotServer fires only at a charge of 100, which at 50 per second takes at least
				// two seconds after entering, well within the 20 second wait.
				server.WaitFor("Robot " + ID + " fired");

				// With the server gone, the test expects the robot's next request to fail and the
				// robot to print the error and exit within five seconds. The second Dispose, at
				// the end of the using block, does nothing because the process has already exited.
				server.Dispose();
				robot.WaitFor("An exception occurred: ");
				Assert.True(robot.WaitForExit());
			}
		}

		[Theory]
		[InlineData("/s", "An exception occurred: Expected an even number of arguments")]
		[InlineData("/x host", "An exception occurred: Invalid argument /x")]
		[InlineData("", "An exception occurred: ")]
		public void BadArgumentsOrNoServerEndWithTheMessage(string args, string message) {
			using (RunningProgram robot = new RunningProgram("SimpleRobotNet.exe " + args, message)) {
				Assert.True(robot.WaitForExit());
			}
		}

		[Fact]
		public void RefusedRequestThrowsTheServersMessage() {
			using (new RunningProgram("RobotServer.exe", "listening")) {
				Controller controller = new Controller();
				controller.Connect("localhost", 9386);
				controller.CreateRobot();
				// 1000 units at 2 each cost 2000, more than the 1000 a new robot has. RobotServer
				// replies "ERROR Not enough money for PurchaseBattery", and Controller throws with
				// that text.
				Exception ex = Assert.Throws<Exception>(() => controller.PurchaseBattery(1000));
				Assert.StartsWith("Not enough money", ex.Message);
			}
		}

		/// <summary>
		/// A program of this project run under mono until it prints the text given, its output
		/// collected
		/// </summary>
		private class RunningProgram : IDisposable {
			private readonly Process m_process = new Process();
			private readonly StringBuilder m_output = new StringBuilder();

			public RunningProgram(string commandLine, string text) {
				m_process.StartInfo = new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, commandLine));
				m_process.StartInfo.UseShellExecute = false;
				m_process.StartInfo.RedirectStandardOutput = true;
				// The handler runs on another thread, hence the lock here and in Output.
				m_process.OutputDataReceived += (sender, e) => { lock (m_output) m_output.AppendLine(e.Data); };
				m_process.Start();
				m_process.BeginOutputReadLine();
				WaitFor(text);
			}
			public string Output {
				get {
					lock (m_output) return m_output.ToString();
				}
			}
			public bool WaitForExit() {
				return m_process.WaitForExit(5000);
			}
			public void WaitFor(string text) {
				// Polls every 100 ms up to 200 times, about 20 seconds; if the text never appears,
				// the assertion fails and shows the output.
				for (int i = 0; i < 200 && !Output.Contains(text); i++) {
					Thread.Sleep(100);
				}
				Assert.Contains(text, Output);
			}
			public void Dispose() {
				if (!m_process.HasExited) {
					m_process.Kill();
					m_process.WaitForExit();
				}
			}
		}
	}
}

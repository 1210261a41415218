/*
 * Runs the relay programs end to end: Relay_Control.exe is started against a pseudo-terminal that
 * socat copies to its standard output, and the Role_Test form's button is pressed while a local
 * TCP listener stands in for the controller.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Role_Test;
using Xunit;

namespace Relay.Tests
{
  public class ProgramTests
  {
    private static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;

    /// <summary>
    /// Runs Relay_Control.exe under mono with the ioctl library preloaded, as the README does,
    /// against the stand-in board that socat makes, and returns what the board received.
    /// </summary>
    private static string Run_Relay_Control(string Arguments, int Exit_Code = 0)
    {
      // A new GUID makes each run's link path unique, so runs never share a terminal.
      string Port = Path.Combine(Path.GetTempPath(), "relay-board-" + Guid.NewGuid().ToString("N"));
      // "-u" copies only from the terminal to standard output, and raw with echo=0 passes the
      // bytes through unchanged.
      ProcessStartInfo Board_Info = new ProcessStartInfo("socat", "-u PTY,link=" + Port + ",raw,echo=0 STDOUT");
      Board_Info.UseShellExecute = false;
      Board_Info.RedirectStandardOutput = true;
      using (Process Board = Process.Start(Board_Info))
      {
        // Waits at most 100 × 50 ms = 5 s for socat to create the link.
        for (int i = 0; i < 100 && !File.Exists(Port); i++) Thread.Sleep(50);
        // The "PORT" placeholder in the arguments becomes the link path.
        ProcessStartInfo Info = new ProcessStartInfo("mono", "\"" + Path.Combine(Dir, "Relay_Control.exe") + "\" " + Arguments.Replace("PORT", Port));
        Info.UseShellExecute = false;
        Info.EnvironmentVariables["LD_PRELOAD"] = Path.Combine(Dir, "libpty_tiocm.so");
        using (Process Program = Process.Start(Info))
        {
          Program.WaitForExit();
          Assert.Equal(Exit_Code, Program.ExitCode);
        }
        // The pause lets socat pass on the last bytes before it is killed and its output read.
        Thread.Sleep(200);
        Board.Kill();
        return Board.StandardOutput.ReadToEnd();
      }
    }

    [Fact]
    public void Relay_Control_writes_the_command_and_a_carriage_return_to_the_board()
    {
      Assert.Equal("ON1\r", Run_Relay_Control("ON1 PORT"));
      // With no arguments the program exits with code 1 and writes nothing.
      Assert.Equal("", Run_Relay_Control("", 1));
    }

    [Fact]
    public void Role_Test_button_sends_the_relay_text_to_the_controller()
    {
      // The listener starts before the form, so the button's connection is queued and accepted
      // after the form is disposed.
      TcpListener Controller = new TcpListener(IPAddress.Loopback, 5000);
      Controller.Start();
      try
      {
        using (FormMain Form = new FormMain())
          typeof(FormMain).GetMethod("Btn_Trigger_Relay_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, new object[] { null, null });
        using (TcpClient Client = Controller.AcceptTcpClient())
        using (StreamReader Reader = new StreamReader(Client.GetStream(), Encoding.ASCII))
          Assert.Equal("<RL_BEGIN>  <RL0>1000</RL0>  <RL1>2000</RL1></RL_END>", Reader.ReadToEnd());
      }
      finally
      {
        // Stopping in finally frees port 5000 even when the assertion fails.
        Controller.Stop();
      }
    }
  }
}

using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Norremex.Communication;

namespace Norremex.Logger.Tests
{
    /// <summary>
    /// A socat pseudo-terminal pair; the flight-controller stand-in on one end when a log is given,
    /// and a Communicator with its CommunicationProcess (Global.commProcess) on the other.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        private readonly string dir = Directory.CreateTempSubdirectory("logger").FullName;
        private readonly Process socat;
        private Process device;

        public string HostEnd { get { return Path.Combine(dir, "host"); } }
        public string DeviceEnd { get { return Path.Combine(dir, "device"); } }
        public Communicator Comm { get; private set; }

        public StandIn(byte id = 0, byte[] info = null, byte[] flash = null, string state = "application")
        {
            socat = Process.Start("socat", "pty,raw,echo=0,link=" + HostEnd + " pty,raw,echo=0,link=" + DeviceEnd);
            // socat creates the links after it starts, so this polls every 20 ms until both exist.
            while (!File.Exists(HostEnd) || !File.Exists(DeviceEnd))
                Thread.Sleep(20);
            if (info != null)
            {
                File.WriteAllBytes(Path.Combine(dir, "info.bin"), info);
                File.WriteAllBytes(Path.Combine(dir, "flash.bin"), flash);
                ProcessStartInfo start = new ProcessStartInfo("dotnet");
                foreach (string arg in new[] { Path.Combine(AppContext.BaseDirectory, "FlightController.dll"), DeviceEnd, id.ToString(),
                    Path.Combine(dir, "info.bin"), Path.Combine(dir, "flash.bin"), state })
                    start.ArgumentList.Add(arg);
                start.RedirectStandardOutput = true;
                device = Process.Start(start);
                device.StandardOutput.ReadLine();
            }
            Comm = new Communicator(HostEnd, null, null);
            Comm.Open();
            Global.commProcess = new CommunicationProcess(Comm);
        }

        /// <summary>
        /// Ends the stand-in, as when the device stops answering.
        /// </summary>
        public void StopDevice()
        {
            // Only usable when a log was given; otherwise no device process was started.
            device.Kill();
            device.WaitForExit();
        }

        public void Dispose()
        {
            Comm.Close();
            // The HasExited check keeps a device already stopped by a test from being killed
            // twice.
            if (device != null && !device.HasExited)
                StopDevice();
            socat.Kill();
            socat.WaitForExit();
            Directory.Delete(dir, true);
        }
    }
}

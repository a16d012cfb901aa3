using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace SuperMultiMode.Tests
{
    /// <summary>The pipette stand-in (stubs/pipetty) on its own pty in the test's working directory.</summary>
    public sealed class Pipette : IDisposable
    {
        private readonly Process m_Process;
        private readonly List<string> m_Lines = new List<string>();

        public Pipette(params string[] args)
        {
            // Runs the program named by PIPETTY_STANDIN under mono with the given arguments. The
            // path is quoted so that spaces in it survive.
            var info = new ProcessStartInfo("mono", "\"" + Environment.GetEnvironmentVariable("PIPETTY_STANDIN") + "\" " + string.Join(" ", args))
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = Ui.Dir,
            };
            // The child does not inherit whatever library the test host preloads.
            info.EnvironmentVariables.Remove("LD_PRELOAD");
            m_Process = Process.Start(info);
            // Output lines arrive on another thread, so every access to m_Lines holds its lock. A
            // null Data marks the end of output.
            m_Process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (m_Lines) m_Lines.Add(e.Data); };
            m_Process.BeginOutputReadLine();
            // The constructor throws unless a line starting with "ready" appears within 10 s.
            if (!Ui.Until(() => Lines.Any(l => l.StartsWith("ready")), 10000)) throw new TimeoutException("pipette stand-in did not start");
        }

        /// <summary>What the stand-in printed: "ready", then one line a command it received.</summary>
        public string[] Lines
        {
            get { lock (m_Lines) return m_Lines.ToArray(); }
        }

        /// <summary>The commands received with this code, as "cmd 12-32-00-01".</summary>
        public string[] Commands(byte cmd)
        {
            // Matches by prefix, with the code as two upper-case hex digits; for example 0x1F
            // gives "cmd 1F".
            return Lines.Where(l => l.StartsWith("cmd " + cmd.ToString("X2"))).ToArray();
        }

        /// <summary>Types a line on the stand-in's input, e.g. "absorb 12.5".</summary>
        public void Type(string strLine)
        {
            m_Process.StandardInput.WriteLine(strLine);
            m_Process.StandardInput.Flush();
        }

        public void Dispose()
        {
            // The output is saved to pipetty.log in the test directory before the process stops.
            File.WriteAllLines(Path.Combine(Ui.Dir, "pipetty.log"), Lines);
            m_Process.StandardInput.Close();
            // Closing standard input comes first; the process is killed if it has not exited
            // within 5 s.
            if (!m_Process.WaitForExit(5000)) m_Process.Kill();
        }
    }
}

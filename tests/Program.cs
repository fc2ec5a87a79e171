using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using XGDExtract.Core;
using Xunit;

namespace XGDExtract.Tests
{
    static class Program
    {
        /// <summary>
        /// Run by the tests under Mono, so that Application.StartupPath is this folder, where config/ and langs/
        /// are copied (in the test host it is the host's). With arguments: runs FormMain on them, as XGDExtract.exe
        /// does, and answers No (or OK) to each question or message it shows. Without: ReadConfigs then InitGUI on
        /// a form with a label in a panel; prints the label's text, [Global] $SystemUpdate and Message04.
        /// </summary>
        static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                // This is a Windows Forms timer, so every 300 ms it runs on the UI thread. Setting
                // DialogResult on the first modal form found closes it with No.
                Timer timer = new Timer() { Interval = 300 };
                timer.Tick += (sender, e) =>
                {
                    foreach (Form open in Application.OpenForms)
                        if (open.Modal) { open.DialogResult = DialogResult.No; break; }
                };
                timer.Start();
                // Returns when FormMain closes. RunMono then requires exit code 0.
                Application.Run(new FormMain(args));
                return;
            }
            Global.ReadConfigs();
            // The label sits inside a panel, so the printed text shows whether InitGUI reaches
            // controls nested in containers.
            Label label = new Label() { Name = "LblFrom" };
            Panel panel = new Panel();
            panel.Controls.Add(label);
            Form form = new Form();
            form.Controls.Add(panel);
            Global.InitGUI(form);
            Console.WriteLine(label.Text + "|" + Global.glvConfGlobal["$SystemUpdate"] + "|" + Global.glvLang["Message04"]);
        }

        /// <summary>Runs a program of this folder under Mono with MONO_IOMAP=all; fails unless it exits by itself with 0.</summary>
        public static string RunMono(string program, string arguments)
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, program) + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            // MONO_IOMAP=all lets Mono resolve the backslash paths and case differences the
            // program uses.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process process = Process.Start(start))
            {
                // Both pipes are drained before waiting, so a full output buffer cannot block the
                // child until the timeout.
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEndAsync();
                // After 60 s the process is killed, and the assert below then fails.
                if (!process.WaitForExit(60000)) process.Kill();
                Assert.True(process.HasExited && process.ExitCode == 0, program + " did not exit by itself: " + error.Result);
                return output.Result;
            }
        }
    }
}

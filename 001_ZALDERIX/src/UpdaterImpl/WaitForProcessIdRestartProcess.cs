/*
 * Restarts the program by starting a new copy of the executable with the current process's id,
 * main module path and start ticks as arguments, then exiting this process with the given code.
 */
using System;
using System.Diagnostics;
using ZALDERIX.Services.Update;

namespace ZALDERIX.UpdaterImpl
{
    internal sealed class WaitForProcessIdRestartProcess : IRestartProcess
    {
        public void RestartProcessNow(int exitCode = 0)
        {
            var currentProcess = Process.GetCurrentProcess();

            var waitPid = currentProcess.Id;
            var waitFilename = currentProcess.MainModule!.FileName;
            var waitStartTime = currentProcess.StartTime.Ticks;

            // The module path is quoted so a path containing spaces stays a single argument.
            ProcessStartInfo startInfo = new ProcessStartInfo()
            {
                UseShellExecute = true,
                WorkingDirectory = Environment.CurrentDirectory,
                FileName = System.Windows.Forms.Application.ExecutablePath,
                Arguments = $"--wait-for-process-id={waitPid} " +
                            $"--wait-for-process-filename=\"{waitFilename}\" " +
                            $"--wait-for-process-starttime={waitStartTime}",
            };

            Process.Start(startInfo);
            Environment.Exit(exitCode);
        }
    }
}

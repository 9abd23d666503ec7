using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace map2obj.Tests {
    static class Terminal {
        /// <summary>
        /// Starts the built program in a terminal (util-linux script) in the given folder, sends a key
        /// and a newline, and returns its exit code and what it showed on the screen.
        /// </summary>
        public static (int ExitCode, string Screen) Run(string folder) {
            var dll = Path.Combine(AppContext.BaseDirectory, "map2obj.dll");
            var start = new ProcessStartInfo("script", ["-qec", "dotnet \"" + dll + "\"", "/dev/null"]) {
                WorkingDirectory = folder,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            using var process = Process.Start(start)!;
            var screen = process.StandardOutput.ReadToEndAsync();
            process.StandardInput.WriteLine("x");
            if (!process.WaitForExit(60000)) {
                process.Kill(true);
                Assert.Fail("map2obj did not end after a key press: " + screen.Result);
            }
            return (process.ExitCode, screen.Result);
        }
    }
}

/*
 * Runs the site for the test class by launching start.sh through bash, polling the address until
 * it answers, and on Dispose signalling the script and waiting for it to exit.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace webCalcVALVAREX.Tests;

// Starts ./start.sh (build, fastcgi-mono-server4 and nginx) once for the tests and stops it with SIGTERM,
// which makes start.sh stop both servers.
public sealed class SiteFixture : IDisposable
{
    public const string Address = "http://127.0.0.1:8080/";
    public HttpClient Client { get; } = new() { BaseAddress = new Uri(Address) };
    private readonly Process _start;

    public SiteFixture()
    {
        var root = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(root.FullName, "start.sh"))) root = root.Parent!;
        _start = Process.Start(new ProcessStartInfo("bash", "start.sh") { WorkingDirectory = root.FullName })!;
        var deadline = DateTime.Now.AddMinutes(3);
        while (true)
        {
            try
            {
                // Blocking on .Result wraps connection failures in AggregateException, which is
                // swallowed so polling retries every 500 ms for up to three minutes.
                if (Client.GetAsync("").Result.IsSuccessStatusCode) return;
            }
            catch (AggregateException) { }
            if (_start.HasExited || DateTime.Now > deadline)
            {
                // A throwing constructor returns no object, so nothing else could stop the started
                // script.
                Dispose();
                throw new InvalidOperationException("start.sh did not serve " + Address);
            }
            Thread.Sleep(500);
        }
    }

    [DllImport("libc")]
    private static extern int kill(int pid, int signal);

    public void Dispose()
    {
        if (!_start.HasExited) kill(_start.Id, 15);
        // If the script has not exited after 30 seconds, the whole process tree is killed.
        if (!_start.WaitForExit(30000)) _start.Kill(true);
        Client.Dispose();
    }
}

// Stand-in for the installer of a new FENNEDOR for Windows version, which the service stand-in
// serves as its update download: it installs nothing and only notes, beside itself, that it ran.
using System;
using System.IO;
using System.Reflection;

static class Setup
{
    static void Main()
    {
        var marker = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "installed.txt");
        File.WriteAllText(marker, "FENNEDOR installer stand-in ran at " + DateTime.Now.ToString("s") + "\n");
        Console.WriteLine("FENNEDOR installer stand-in: nothing to install.");
    }
}

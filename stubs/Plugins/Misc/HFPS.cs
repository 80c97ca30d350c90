// Stand-in for the test-mode log plug-in's HFPS (device log): writes each line to the console.
public static class HFPS
{
    public static void Log(string message)
    {
        System.Console.Out.WriteLine("[hfps] " + message);
    }
}

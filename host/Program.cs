// The host's start: `dotnet run --project host [-- --seed N]`, then one command a line on standard input.
using System;

public static class Program
{
    public static void Main(string[] aArgs)
    {
        int iSeed = -1;
        int iSeedArg = Array.IndexOf(aArgs, "--seed");
        if (iSeedArg >= 0 && iSeedArg + 1 < aArgs.Length) iSeed = int.Parse(aArgs[iSeedArg + 1]);
        CHost.start(iSeed);
        string szLine;
        while ((szLine = Console.ReadLine()) != null)
        {
            Console.Write(CHost.command(szLine));
        }
    }
}

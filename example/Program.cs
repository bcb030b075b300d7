// The start: dotnet run --project example -- [--service local|mock|web] [--url FORMAT] [--data DIR],
// then commands on standard input (see README).
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        CommandReader reader;
        try { reader = new CommandReader(args, Console.Out); }
        catch (ArgumentException e) { Console.Error.WriteLine(e.Message); return 2; }
        reader.Run(Console.In);
        return 0;
    }
}

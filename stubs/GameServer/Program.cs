// Starts the game server stand-in: dotnet run --project stubs/GameServer -- --port 7001 --seed FILE
// (by default port 7001 and seed.json beside this file). It runs until stopped.
using System;
using System.IO;
using System.Threading;

public static class Program
{
    public static void Main(string[] args)
    {
        int port = 7001;
        string seed = Path.Combine(AppContext.BaseDirectory, "seed.json");
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--port")
            {
                port = int.Parse(args[i + 1]);
            }
            else if (args[i] == "--seed")
            {
                seed = args[i + 1];
            }
        }
        GameServer server = new GameServer(port, seed);
        server.Start();
        Console.WriteLine("game server stand-in on 127.0.0.1:" + server.Port);
        Thread.Sleep(Timeout.Infinite);
    }
}

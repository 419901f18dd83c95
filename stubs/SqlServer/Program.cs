// Stand-in for Microsoft SQL Server, for running the data layer where SQL Server can't be had.
// Usage: dotnet run --project stubs/SqlServer -- <port> <script>
using System;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: SqlServer <port> <script>");
                Environment.Exit(2);
            }
            TdsServer server = TdsServer.Start(int.Parse(args[0]), args[1]);
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}

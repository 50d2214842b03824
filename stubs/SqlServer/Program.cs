// Stand-in for SQL Server: mono SqlServerStandIn.exe [port] [dataFolder] [scriptFolder...]
// serves TDS on 127.0.0.1:port (default 1433) with the catalogs in dataFolder (default ./data)
// until the process is killed.
using System;
using System.Linq;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
            new TdsServer(port, args.Length > 1 ? args[1] : "data", args.Skip(2).ToArray()).Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}

// Stand-in for SQL Server, for running and testing the program on a machine without it.
// It listens on 127.0.0.1, speaks enough TDS 7.4 for the managed System.Data.SqlClient (Tds.cs),
// and hands each SQL batch, sp_executesql call and stored procedure call to SqlEngine, which runs
// it on SQLite in the file it is given.
// Usage: SqlServer <databaseFile> <schemaFile> [port]   (port 1433 by default; 0 = any free port)
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: SqlServer <databaseFile> <schemaFile> [port]");
                return 2;
            }
            int port = args.Length > 2 ? int.Parse(args[2]) : 1433;
            var engine = new SqlEngine(args[0], args[1]);
            var engineLock = new object();
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            Console.Out.Flush();
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                var thread = new Thread(() => new TdsConnection(client, engine, engineLock).Run());
                thread.IsBackground = true;
                thread.Start();
            }
        }
    }
}

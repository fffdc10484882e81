// The host's part: what a COM client program does with KSlInsrpBD.KSlInsrp.
// Client.exe [host] [port] [user] [input...]
using System;
using System.Linq;
using KSlInsrpBD;

namespace Client
{
    static class Program
    {
        static void Main(string[] args)
        {
            // Arguments are positional (host, port, user, then the input values), and each missing
            // one falls back to its default.
            string host = args.Length > 0 ? args[0] : "localhost";
            string port = args.Length > 1 ? args[1] : "8090";
            string user = args.Length > 2 ? args[2] : "ana";
            // Skip(3) with three or fewer arguments yields an empty array, so EjecutarSQL then
            // receives object[0].
            object input = args.Skip(3).ToArray<object>();

            var server = new KSlInsrp();
            try
            {
                server.Set_Appserver(host, port);
                object loginOut;
                string error;
                int login = server.ProgramLogin(new object[] { user }, out loginOut, out error);
                Console.WriteLine("ProgramLogin: " + login);
                // A result of 1 counts as refusal: the reason is in error, and no further call is
                // made.
                if (login == 1)
                {
                    Console.WriteLine("Refused: " + error);
                    return;
                }
                Console.WriteLine("BuscarFechaServidor: " + server.BuscarFechaServidor());
                object output;
                int result = server.EjecutarSQL(input, out output, out error);
                Console.WriteLine("EjecutarSQL: " + result + " [" + string.Join(", ", (object[])output) + "] " + error);
            }
            finally
            {
                // Runs also on the early return after a refused login, or when a call throws.
                server.Dispose();
            }
        }
    }
}

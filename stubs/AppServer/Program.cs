// Stand-in for the application server, a whole business server with its database that can't be
// had here. It serves the IKSlInsrpWCF contract on localhost, and each answer is built from what
// the call received, so that KSlInsrp's jobs can run end to end.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;
using KSlInsrpBD.ServiceReference;

namespace AppServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession)]
    public class KSlInsrpService : IKSlInsrpWCF
    {
        // Provider name to the last Delta applied, shared by every session.
        static readonly Dictionary<string, object> providers = new Dictionary<string, object>();
        bool loggedIn;

        void RequireLogin()
        {
            if (!loggedIn)
                throw new FaultException("Sesion sin ingreso");
        }

        int Answer(string operation, object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            RequireLogin();
            pDataOUT = new object[] { operation }.Concat(pDataIN).ToArray();
            pStError = "";
            return pDataIN.Length;
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            string user = pDataIN != null && pDataIN.Length > 0 ? Convert.ToString(pDataIN[0]) : "";
            pDataOUT = new object[] { user };
            if (user == "")
            {
                pStError = "Usuario requerido";
                return 1;
            }
            loggedIn = true;
            pStError = "";
            return 0;
        }

        public DateTime BuscarFechaServidor()
        {
            return DateTime.Now;
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            string error;
            return Answer("Generic", pDataIN, out pDataOUT, out error);
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            return Answer("EjecutarSQL", pDataIN, out pDataOUT, out pStError);
        }

        public int Procedimientos(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            return Answer("Procedimientos", pDataIn, out pDataOut, out pStError);
        }

        public int ManejoTransac(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            return Answer("ManejoTransac", pDataIn, out pDataOut, out pStError);
        }

        public int LocalQuery(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            return Answer("LocalQuery", pDataIn, out pDataOut, out pStError);
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            RequireLogin();
            pDataOUT = pArrPrograma.Concat(new object[] { pStParams, pStTipUsua, pStCodUsua }).ToArray();
        }

        public int GenerarRMT(object[] pDataIN)
        {
            RequireLogin();
            return pDataIN.Length;
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            RequireLogin();
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            RequireLogin();
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            RequireLogin();
            lock (providers)
                providers[ProviderName] = Delta;
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            RequireLogin();
            RecsOut = Params.Length;
            OwnerData = CommandText;
            object records;
            lock (providers)
                providers.TryGetValue(ProviderName, out records);
            return records;
        }

        // The contract gives this operation no known types, so the names go back as one
        // comma-separated string rather than an object[].
        public object AS_GetProviderNames()
        {
            RequireLogin();
            lock (providers)
                return string.Join(",", providers.Keys);
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            RequireLogin();
            return OwnerData;
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            RequireLogin();
            return Row;
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            RequireLogin();
            return Data;
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            RequireLogin();
            OwnerData = CommandText;
        }
    }

    public static class Program
    {
        /// <summary>
        /// Opens the service at net.tcp://localhost:{port}/IKSlInsrpWCF, with the binding and the
        /// known-types behaviour that KactusDiscovery.ServiceWrapper uses on the client.
        /// </summary>
        public static ServiceHost Open(int port)
        {
            var host = new ServiceHost(typeof(KSlInsrpService));
            var endpoint = host.AddServiceEndpoint(typeof(IKSlInsrpWCF), new NetTcpBinding(SecurityMode.None),
                "net.tcp://localhost:" + port + "/IKSlInsrpWCF");
            KactusDiscovery.KnownTypesBehavior.ApplyTo(endpoint);
            // Without it Mono sends every fault with a generic text instead of its reason.
            host.Description.Behaviors.Find<ServiceDebugBehavior>().IncludeExceptionDetailInFaults = true;
            host.Open();
            return host;
        }

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8090;
            Open(port);
            Console.WriteLine("Serving net.tcp://localhost:" + port + "/IKSlInsrpWCF");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}

/*
 * Exposes a COM-visible object that forwards the IAppServer provider calls and the IKSlInsrp
 * operations to a sessionful WCF channel. It also converts COM variants such as DBNull and loosely
 * typed arrays into the object[] arguments the contract expects. Set_Appserver must run first to
 * create the channel, and ProgramLogin next, because the login input it stores is what a reconnect
 * replays. Some methods catch a communication or timeout failure, call InicializaServer to build a
 * new channel and log in again, then retry the call once; most others turn such failures into a
 * COMException carrying the shared Message text. Server faults are never retried and come back as
 * a COMException with the fault text, and Dispose closes the channel or aborts it when faulted.
 */
using System;



using System.Runtime.InteropServices;

using Midas;



namespace  KSlInsrpBD

{

    /// <summary>
    /// COM-facing contract in which every payload is a plain object (a variant on the COM side);
    /// KSlInsrp casts these to the object[] shapes of IKSlInsrpWCF before forwarding.
    /// </summary>
    [Guid("1A8D055C-3E9A-4922-A81C-F590FC08772D")]    
    [ComVisible(true)]
    public interface IKSlInsrp
    {
        void Set_Appserver(string valueA, string valueB);
        /// <summary>
        /// InicializaServer reads a return value of 1 as a failed login and raises p_txtError; any
        /// other value counts as success.
        /// </summary>
        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
        int Generic(object pDataIN, out object pDataOUT);
        DateTime BuscarFechaServidor();
        void ActualizarSalidas(string pStCodProg);
        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
        int GenerarRMT(object pDataIN);
        void AsignaEmpresa(object pDataIN);
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
        int Procedimientos(object pDataIn, out object pDataOut, out string pStError);
        int ManejoTransac(object pDataIn, out object pDataOut, out string pStError);
        int LocalQuery(object pDataIn, out object pDataOut, out string pStError);
    }

}




namespace KSlInsrpBD
{
    /// <summary>
    /// Holds a single WCF channel per instance, and every member forwards to it, so an instance is
    /// usable only after Set_Appserver has assigned that channel.
    /// </summary>
    [ComVisible(true)]
    [Guid("2C0F6B8C-76FC-477E-BC38-550B1B8DF1EC")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("KSlInsrpBD.KSlInsrp")]
    public class KSlInsrp : IKSlInsrp, IAppServer, IDisposable
    {
        /// <summary>
        /// Replaced, never mutated, by Set_Appserver; each forwarding method reads it at call time,
        /// so a retry after InicializaServer automatically uses the new channel.
        /// </summary>
        ServiceReference.IKSlInsrpWCF com;
        /// <summary>
        /// Login input saved by ProgramLogin and sent again by InicializaServer on a new channel;
        /// it stays null until ProgramLogin has been called once.
        /// </summary>
        object g_data_in;
        /// <summary>
        /// Receives the output of a replayed login; nothing in the class reads it afterwards.
        /// </summary>
        object g_data_out;
        /// <summary>
        /// Error text from the replayed login, used as the COMException message when that login
        /// returns 1.
        /// </summary>
        string g_Txterror;
        /// <summary>
        /// Endpoint pair from the last Set_Appserver call, kept so InicializaServer can rebuild the
        /// channel without the caller.
        /// </summary>
        string g_valueA;
        string g_valueB;

        /// <summary>
        /// Appended to the exception type name when a communication or timeout failure is not
        /// retried, so the COM caller sees this text instead of the WCF message.
        /// </summary>
        string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";

        #region AppServer de la interface 'IAppSever'
        /// <summary>
        /// A null result from the server is returned as DBNull.Value, which COM interop hands to
        /// the caller as a null variant rather than an empty object reference.
        /// </summary>
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            try
            {
                object obj = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (obj == null)
                    return DBNull.Value;
                else
                    return obj;
            }
            catch (System.ServiceModel.FaultException ex)
            {
                // FaultException derives from CommunicationException, so this clause must stay
                // above the next one; otherwise a server-side fault would be treated as a dropped
                // connection and the update replayed.
                throw (new System.Runtime.InteropServices.COMException(ex.Message));
            }
            catch (System.ServiceModel.CommunicationException)
            {
                // An exception from InicializaServer or from the retried call is not caught by the
                // sibling clauses, so it leaves the method as thrown rather than wrapped.
                InicializaServer();
                object obj = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (obj == null)
                    return DBNull.Value;
                else
                    return obj;
            }
            catch (System.TimeoutException)
            {
                // Timeouts are retried here as well, the same as in AS_GetRecords and EjecutarSQL;
                // most other members report them without retrying.
                InicializaServer();
                object obj = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (obj == null)
                    return DBNull.Value;
                else
                    return obj;
            }
            catch (System.Exception ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message));
            }
        }
        /// <summary>
        /// Normalises CommandText and Params into the non-null string and object[] the contract
        /// takes, then forwards, retrying once on a communication failure or a timeout.
        /// </summary>
        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
        {

            if (CommandText == null)
            {
                CommandText = "";
            }
            // DBNull becomes "", which the next step wraps, so the server receives a
            // single-element array holding "".
            if (Params is DBNull)
            {
                Params = "";
            }
            object[] pDataIN;
            // An object[] is passed through as is; any other value, including null, is wrapped,
            // e.g. 5 becomes {5} and null becomes {null}.
            if ((Params is object[]) && !(Params is DBNull))
                pDataIN = (object[])Params;
            else
            {
                 pDataIN = new object[1];
                pDataIN[0] = Params;
            }
            try
            {
                object records = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref pDataIN, ref OwnerData);
                // The caller's ref Params always comes back as "", so any array the server returns
                // through pDataIN is not passed back to COM.
                Params = "";
                return records;
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.Message));
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                object records = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref pDataIN, ref OwnerData);
                Params = "";
                return records;
            }
            catch (System.TimeoutException)
            {
                InicializaServer();
                object records = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref pDataIN, ref OwnerData);
                Params = "";
                return records;
            }
            catch (System.Exception ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message));
            }
        }
        /// <summary>
        /// Forwards a data request, reconnecting and retrying once on a communication failure; a
        /// timeout is reported without retry.
        /// </summary>
        public object AS_DataRequest(string ProviderName, object Data)
        {
            object[] pDataIN;
            // The cast runs before the try, so a value that is neither DBNull nor an array throws
            // InvalidCastException straight to the caller; null passes through as a null array.
            if (!(Data is DBNull))
                pDataIN = (object[])Data;
            else
            {
                pDataIN = new object[1];
                pDataIN[0] = "";
            }
            try
            {
                return com.AS_DataRequest(ProviderName, pDataIN);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.Message));
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                return com.AS_DataRequest(ProviderName, pDataIN);
            }
            catch (System.TimeoutException ex)
            {
                // The message is the type name followed directly by Message with no separator,
                // unlike the IKSlInsrp members, which insert two spaces.
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message));
            }
            catch (System.Exception ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message));
            }
        }
        /// <summary>
        /// Reconnects and retries once only on a communication failure.
        /// </summary>
        public object AS_GetProviderNames()
        {
            try
            {
                return com.AS_GetProviderNames();
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.Message));
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                return com.AS_GetProviderNames();
            }
            catch (System.TimeoutException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message));
            }
            catch (System.Exception ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message));
            }
        }
        /// <summary>
        /// Same reconnect-and-retry-once pattern as AS_GetProviderNames, with OwnerData
        /// round-tripped by ref.
        /// </summary>
        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try
            {
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.Message));
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (System.TimeoutException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message));
            }
            catch (System.Exception ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message));
            }
        }
        /// <summary>
        /// Same pattern as AS_GetParams, retrying on a communication failure only.
        /// </summary>
        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.Message));
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (System.TimeoutException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message));
            }
            catch (System.Exception ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message));
            }
        }
        /// <summary>
        /// Not retried on any failure.
        /// </summary>
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            try
            {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.Message));
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                // Unlike the other members, this passes on the communication exception's own
                // message and not the shared Message text.
                throw (new System.Runtime.InteropServices.COMException(ex.Message));
            }
            catch (System.TimeoutException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message));
            }
            catch (System.Exception ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message));
            }
        }
        #endregion

        #region IKSlInsrp Members
        /// <summary>
        /// Forwards the login and maps communication and timeout failures to a return of 1 instead
        /// of an exception.
        /// </summary>
        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {
            try
            {
                // Stored before the cast and the call, so the input is kept even when this login
                // fails, and InicializaServer replays it as given.
                g_data_in = p_data_in;
                object[] pDataIN = (object[])p_data_in;
                object[] pDataOUT;
                int nResult = com.ProgramLogin(pDataIN, out pDataOUT, out p_txtError);
                p_data_out = pDataOUT;
                return nResult;
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.Message));
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                // On a communication or timeout failure the login does not throw. It sets
                // p_data_out to 0, passes the message out through p_txtError, and returns 1, the
                // failed-login result, so a reconnect-driven login that cannot reach the server
                // stops InicializaServer with that message.
                p_data_out = 0;
                p_txtError = ex.Message;
                return 1;
            }
            catch (System.TimeoutException ex)
            {
                p_data_out = 0;
                p_txtError = ex.Message;
                return 1;
            }
            catch (System.Exception ex)
            {
                // Other errors keep only their message, without the type-name prefix most members
                // add.
                throw (new System.Runtime.InteropServices.COMException(ex.Message));
            }
        }
        /// <summary>
        /// Forwards without reconnecting; DBNull input is sent as a one-element array.
        /// </summary>
        public int Generic(object pDataIN, out object pDataOUT)
        {
            object[] pData;
            // The cast is outside the try, so a non-array, non-DBNull input throws
            // InvalidCastException unwrapped.
            if (pDataIN is DBNull)
            {
                pData = new object[1];
                pData[0] = "";
            }
            else
                pData = (object[])pDataIN;
            try
            {
                object[] pDataOUT1;
                int nResult = com.Generic(pData, out pDataOUT1);
                pDataOUT = pDataOUT1;
                return nResult;
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.Message));
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                // No reconnect here: a dropped channel stays dropped until a retrying member or
                // Set_Appserver replaces it.
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message));
            }
            catch (System.TimeoutException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message));
            }
            catch (System.Exception ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message));
            }
        }
        public System.DateTime BuscarFechaServidor()
        {
            try
            {
                return com.BuscarFechaServidor();
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.Message));
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                // The text reads as the type name, two spaces, then Message, e.g.
                // "System.TimeoutException  " followed by the shared text.
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message));
            }
            catch (System.TimeoutException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message));
            }
            catch (System.Exception ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message));
            }
        }
        /// <summary>
        /// Fire-and-forget forward; failures surface only as a COMException.
        /// </summary>
        public void ActualizarSalidas(string pStCodProg)
        {
            try
            {
                com.ActualizarSalidas(pStCodProg);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.Message));
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message));
            }
            catch (System.TimeoutException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message));
            }
            catch (System.Exception ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message));
            }
        }
        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
        {
            try
            {
                // The cast is inside the try, so a wrongly shaped input becomes a COMException
                // whose text starts with System.InvalidCastException.
                object[] pArr = (object[])pArrPrograma;
                object[] pDataOUT1;
                com.BuscarPathProgramaArreglo(pArr, pStParams, pStTipUsua, pStCodUsua, out pDataOUT1);
                pDataOUT = pDataOUT1;
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.Message));
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message));
            }
            catch (System.TimeoutException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message));
            }
            catch (System.Exception ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message));
            }
        }
        /// <summary>
        /// Returns the server's int unchanged; no retry.
        /// </summary>
        public int GenerarRMT(object pDataIN)
        {
            try
            {
                object[] pData = (object[])pDataIN;
                return com.GenerarRMT(pData);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.Message));
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message));
            }
            catch (System.TimeoutException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message));
            }
            catch (System.Exception ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message));
            }
        }
        /// <summary>
        /// Same forwarding as GenerarRMT, without a result.
        /// </summary>
        public void AsignaEmpresa(object pDataIN)
        {
            try
            {
                object[] pData = (object[])pDataIN;
                com.AsignaEmpresa(pData);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.Message));
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message));
            }
            catch (System.TimeoutException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message));
            }
            catch (System.Exception ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message));
            }
        }
        /// <summary>
        /// The only IKSlInsrp member that reconnects and retries once on a communication failure or
        /// a timeout.
        /// </summary>
        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
        {
            try
            {
                object[] pData = (object[])pDataIN;
                object[] pDataOUT1;
                int nResult = com.EjecutarSQL(pData, out pDataOUT1, out pStError);
                pDataOUT = pDataOUT1;
                return nResult;
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.Message));
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                // The cast is repeated because the try block's pData is out of scope in the catch.
                object[] pData = (object[])pDataIN;
                object[] pDataOUT1;
                int nResult = com.EjecutarSQL(pData, out pDataOUT1, out pStError);
                pDataOUT = pDataOUT1;
                return nResult;
            }
            catch (System.TimeoutException)
            {
                InicializaServer();
                object[] pData = (object[])pDataIN;
                object[] pDataOUT1;
                int nResult = com.EjecutarSQL(pData, out pDataOUT1, out pStError);
                pDataOUT = pDataOUT1;
                return nResult;
            }
            catch (System.Exception ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message));
            }
        }
        /// <summary>
        /// Plain forward; the caller's out values come only from the server.
        /// </summary>
        public int Procedimientos(object pDataIn, out object pDataOut, out string pStError)
        {
            try
            {
                object[] pData = (object[])pDataIn;
                object[] pDataOUT1;
                int nResult = com.Procedimientos(pData, out pDataOUT1, out pStError);
                pDataOut = pDataOUT1;
                return nResult;
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.Message));
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message));
            }
            catch (System.TimeoutException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message));
            }
            catch (System.Exception ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message));
            }
        }
        /// <summary>
        /// Plain forward like Procedimientos.
        /// </summary>
        public int ManejoTransac(object pDataIn, out object pDataOut, out string pStError)
        {
            try
            {
                object[] pData = (object[])pDataIn;
                object[] pDataOUT1;
                int nResult = com.ManejoTransac(pData, out pDataOUT1, out pStError);
                pDataOut = pDataOUT1;
                return nResult;
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.Message));
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message));
            }
            catch (System.TimeoutException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message));
            }
            catch (System.Exception ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message));
            }
        }
        /// <summary>
        /// Plain forward like Procedimientos.
        /// </summary>
        public int LocalQuery(object pDataIn, out object pDataOut, out string pStError)
        {
            try
            {
                object[] pData = (object[])pDataIn;
                object[] pDataOUT1;
                int nResult = com.LocalQuery(pData, out pDataOUT1, out pStError);
                pDataOut = pDataOUT1;
                return nResult;
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.Message));
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message));
            }
            catch (System.TimeoutException ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message));
            }
            catch (System.Exception ex)
            {
                throw (new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message));
            }
        }
        #endregion

        /// <summary>
        /// The channel is rebuilt before the login, so the replayed login goes over the new
        /// channel; callers retry only if this returns without throwing.
        /// </summary>
        void InicializaServer()
        {
            // Aborts the channel that just failed and creates a new one from the stored endpoint
            // pair.
            Set_Appserver(g_valueA, g_valueB);
            // InicializaServer treats a return of 1 from ProgramLogin as a failed re-login, including
            // a communication or timeout failure, and raises the stored error text. Any other value
            // lets the caller go on with the retry.
            if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
            {
                throw (new System.Runtime.InteropServices.COMException(g_Txterror));
            }
        }

        /// <summary>
        /// Must be called before any forwarding member; until then com is null and a forwarded call
        /// fails with a NullReferenceException wrapped in a COMException.
        /// </summary>
        public void Set_Appserver(string valueA, string valueB)
        {
            g_valueA = valueA;
            g_valueB = valueB;
            // Each call replaces com with a new channel and aborts the previous one, which after a
            // dropped connection can't be closed. The two values are also kept for InicializaServer.
            if (com != null)
            {
                ((System.ServiceModel.IClientChannel)(com)).Abort();
            }
            // Only the Channel of the wrapper is kept; the class has no other reference to the
            // endpoint.
            com = new KactusDiscovery.ServiceWrapper<ServiceReference.IKSlInsrpWCF>(valueA, valueB).Channel;
        }

        private void OnChannelFaulted(object sender, EventArgs e)
        {
        }

        #region IDisposable Members

        /// <summary>
        /// Leaves com assigned, so the object should not be used after disposal.
        /// </summary>
        public void Dispose()
        {
            if (com != null)
            {
                // Close on a faulted WCF channel throws, so a faulted channel is aborted instead.
                if (((System.ServiceModel.IClientChannel)(com)).State == System.ServiceModel.CommunicationState.Faulted)
                {
                    ((System.ServiceModel.IClientChannel)(com)).Abort();
                }
                else
                {
                    ((System.ServiceModel.IClientChannel)(com)).Close();
                }
            }
        }

        #endregion
    }

}

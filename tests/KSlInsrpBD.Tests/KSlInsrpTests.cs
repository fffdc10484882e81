using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.ServiceModel;
using KSlInsrpBD;
using Xunit;

public class KSlInsrpTests
{
    /// <summary>
    /// Text expected after the exception type name in the COMException of members that do not retry
    /// after a lost session.
    /// </summary>
    const string Inactivity = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";

    // The stand-in server opened on a free port of localhost, and a KSlInsrp set to it as the
    // client program does.
    sealed class Session : IDisposable
    {
        /// <summary>
        /// Kept so that Drop can reopen the host where the client is already pointed.
        /// </summary>
        readonly int port;
        ServiceHost host;
        public readonly KSlInsrp Server = new KSlInsrp();

        public Session(bool login = true)
        {
            // Port 0 makes the system choose a free port. The listener is stopped at once so that
            // the host can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            host = AppServer.Program.Open(port);
            Server.Set_Appserver("localhost", port.ToString());
            object output;
            string error;
            if (login)
                Assert.Equal(0, Server.ProgramLogin(new object[] { "ana" }, out output, out error));
        }

        // Closes the host and opens it again on the same port: the client's session is lost.
        public void Drop()
        {
            host.Close();
            // Reopening on the stored port lets the client reach the server again without a new
            // Set_Appserver.
            host = AppServer.Program.Open(port);
        }

        public void Dispose()
        {
            Server.Dispose();
            host.Close();
        }
    }

    [Fact]
    public void SetAppserver_ReachesTheServer_AndReadsItsDate()
    {
        using (var s = new Session(login: false))
            Assert.InRange(s.Server.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
    }

    [Fact]
    public void ProgramLogin_ReturnsTheServersAnswer()
    {
        using (var s = new Session(login: false))
        {
            object output;
            string error;
            Assert.Equal(0, s.Server.ProgramLogin(new object[] { "ana" }, out output, out error));
            Assert.Equal(new object[] { "ana" }, output);
            Assert.Equal(1, s.Server.ProgramLogin(new object[] { "" }, out output, out error));
            Assert.Equal("Usuario requerido", error);
        }
    }

    [Fact]
    public void ApplyUpdates_ThenGetRecords_ReturnsTheServersRecords()
    {
        using (var s = new Session())
        {
            int errors, recs;
            object owner = null, param = new object[] { 1, 2 };
            Assert.Equal(DBNull.Value, s.Server.AS_ApplyUpdates("clientes", new object[] { 7, "x" }, 0, out errors, ref owner));
            Assert.Equal(0, errors);
            // The records are the Delta stored under "clientes" by the call above. recs 2 is the
            // length of param {1, 2}, owner becomes the CommandText, and param is expected back as
            // an empty string.
            Assert.Equal(new object[] { 7, "x" }, s.Server.AS_GetRecords("clientes", -1, out recs, 0, "SELECT", ref param, ref owner));
            Assert.Equal(2, recs);
            Assert.Equal("SELECT", owner);
            Assert.Equal("", param);
        }
    }

    [Fact]
    public void GetRecords_SendsScalarAndDBNullParamsAsOneElement()
    {
        using (var s = new Session())
        {
            int recs;
            object owner = null;
            foreach (object value in new object[] { 5, DBNull.Value })
            {
                object param = value;
                s.Server.AS_GetRecords("vacio", -1, out recs, 0, null, ref param, ref owner);
                Assert.Equal(1, recs);
                Assert.Equal("", param);
            }
        }
    }

    [Fact]
    public void ProviderRequests_ReturnTheServersAnswers_AndCarryOwnerData()
    {
        using (var s = new Session())
        {
            int errors;
            object owner = null;
            s.Server.AS_ApplyUpdates("empleados", new object[] { 1 }, 0, out errors, ref owner);
            // The provider map is static and shared by every session, so it may hold providers
            // left by other tests. That is why this checks Contains rather than equality on the
            // comma-separated names.
            Assert.Contains("empleados", ((string)s.Server.AS_GetProviderNames()).Split(','));
            owner = new object[] { "o" };
            Assert.Equal(new object[] { "o" }, s.Server.AS_GetParams("empleados", ref owner));
            Assert.Equal(new object[] { 3 }, s.Server.AS_RowRequest("empleados", new object[] { 3 }, 0, ref owner));
            Assert.Equal(new object[] { 1, "b" }, s.Server.AS_DataRequest("empleados", new object[] { 1, "b" }));
            // DBNull.Value as Data is expected to reach the server as a one-element array holding
            // an empty string.
            Assert.Equal(new object[] { "" }, s.Server.AS_DataRequest("empleados", DBNull.Value));
            object param = new object[] { 4 };
            s.Server.AS_Execute("empleados", "UPDATE", ref param, ref owner);
            Assert.Equal("UPDATE", owner);
        }
    }

    [Fact]
    public void Generic_ReturnsResultAndOutput_AndSendsDBNullAsEmpty()
    {
        using (var s = new Session())
        {
            object output;
            Assert.Equal(2, s.Server.Generic(new object[] { 1, "a" }, out output));
            Assert.Equal(new object[] { "Generic", 1, "a" }, output);
            // DBNull.Value goes over as {""}, so the result is 1 and the output is {"Generic",
            // ""}.
            Assert.Equal(1, s.Server.Generic(DBNull.Value, out output));
            Assert.Equal(new object[] { "Generic", "" }, output);
        }
    }

    /// <summary>
    /// Maps a member name to its call so that one Theory covers the four SQL members, which share a
    /// signature. Any other name falls through to LocalQuery.
    /// </summary>
    static int Call(KSlInsrp server, string member, object input, out object output, out string error)
    {
        switch (member)
        {
            case "EjecutarSQL": return server.EjecutarSQL(input, out output, out error);
            case "Procedimientos": return server.Procedimientos(input, out output, out error);
            case "ManejoTransac": return server.ManejoTransac(input, out output, out error);
            default: return server.LocalQuery(input, out output, out error);
        }
    }

    [Theory]
    [InlineData("EjecutarSQL")]
    [InlineData("Procedimientos")]
    [InlineData("ManejoTransac")]
    [InlineData("LocalQuery")]
    public void SqlMembers_ReturnResultOutputAndError(string member)
    {
        using (var s = new Session())
        {
            object output;
            string error;
            // Worked case: {"SELECT 1", 5} gives the input length 2 and the output {member,
            // "SELECT 1", 5}.
            Assert.Equal(2, Call(s.Server, member, new object[] { "SELECT 1", 5 }, out output, out error));
            Assert.Equal(new object[] { member, "SELECT 1", 5 }, output);
            Assert.Equal("", error);
        }
    }

    [Fact]
    public void ProgramMembers_ReachTheServer()
    {
        using (var s = new Session())
        {
            object output;
            s.Server.ActualizarSalidas("NM001");
            s.Server.AsignaEmpresa(new object[] { "01" });
            s.Server.BuscarPathProgramaArreglo(new object[] { "NM001" }, "p", "A", "ana", out output);
            Assert.Equal(new object[] { "NM001", "p", "A", "ana" }, output);
            // GenerarRMT answers with the input length, here 3.
            Assert.Equal(3, s.Server.GenerarRMT(new object[] { 1, 2, 3 }));
        }
    }

    [Theory]
    [InlineData("AS_ApplyUpdates")]
    [InlineData("AS_GetRecords")]
    [InlineData("EjecutarSQL")]
    public void DroppedSession_RetryingMembers_LogInAgainAndRepeatTheCall(string member)
    {
        using (var s = new Session())
        {
            // The client's session is gone after this, and each of these three members is expected
            // to log in again and repeat the call.
            s.Drop();
            int count;
            object owner = null, param = "", output;
            string error;
            // The server answers only a logged-in session, so an answer shows the replayed login.
            if (member == "AS_ApplyUpdates")
                Assert.Equal(DBNull.Value, s.Server.AS_ApplyUpdates("caida", 1, 0, out count, ref owner));
            else if (member == "AS_GetRecords")
            {
                s.Server.AS_GetRecords("caida", -1, out count, 0, "SELECT", ref param, ref owner);
                // owner is set to the CommandText only by the server, so this shows that the
                // repeated call reached it.
                Assert.Equal("SELECT", owner);
            }
            else
            {
                // {"SELECT 1"} gives 1 and the output {"EjecutarSQL", "SELECT 1"}.
                Assert.Equal(1, s.Server.EjecutarSQL(new object[] { "SELECT 1" }, out output, out error));
                Assert.Equal(new object[] { "EjecutarSQL", "SELECT 1" }, output);
            }
        }
    }

    [Fact]
    public void DroppedSession_RefusedRelogin_RaisesTheServersReason()
    {
        using (var s = new Session())
        {
            object output;
            string error;
            // The last login the client made is this refused one with an empty user. The replay
            // after Drop is refused too, and its reason becomes the COMException message.
            Assert.Equal(1, s.Server.ProgramLogin(new object[] { "" }, out output, out error));
            s.Drop();
            var ex = Assert.Throws<COMException>(() => s.Server.EjecutarSQL(new object[] { 1 }, out output, out error));
            Assert.Equal("Usuario requerido", ex.Message);
        }
    }

    [Theory]
    [InlineData("Generic", "")]
    [InlineData("BuscarFechaServidor", "  ")]
    public void DroppedSession_NonRetryingMembers_ReportInactivity(string member, string separator)
    {
        using (var s = new Session())
        {
            s.Drop();
            object output;
            var ex = Assert.Throws<COMException>(() =>
            {
                if (member == "Generic")
                    s.Server.Generic(new object[] { 1 }, out output);
                else
                    s.Server.BuscarFechaServidor();
            });
            Assert.Equal("System.TimeoutException" + separator + Inactivity, ex.Message);
        }
    }

    [Fact]
    public void DroppedSession_ProgramLogin_ReturnsOneWithTheErrorText()
    {
        using (var s = new Session())
        {
            s.Drop();
            object output;
            string error;
            // A lost session does not make ProgramLogin throw. It returns 1, with output 0 and a
            // non-empty error.
            Assert.Equal(1, s.Server.ProgramLogin(new object[] { "ana" }, out output, out error));
            Assert.Equal(0, output);
            Assert.False(string.IsNullOrEmpty(error));
        }
    }

    [Fact]
    public void ServerFault_BecomesCOMExceptionWithItsMessageAlone()
    {
        using (var s = new Session(login: false))
        {
            object output;
            var ex = Assert.Throws<COMException>(() => s.Server.Generic(new object[] { 1 }, out output));
            Assert.Equal("Sesion sin ingreso", ex.Message);
        }
    }

    [Fact]
    public void BadInput_IsReportedAsEachMemberWritesIt()
    {
        using (var s = new Session())
        {
            object output;
            string error;
            // A string where an array is expected: EjecutarSQL reports the cast failure as a
            // COMException whose message starts with the type name and two spaces. AS_DataRequest
            // lets the InvalidCastException through unwrapped.
            var ex = Assert.Throws<COMException>(() => s.Server.EjecutarSQL("SELECT 1", out output, out error));
            Assert.StartsWith("System.InvalidCastException  ", ex.Message);
            Assert.Throws<InvalidCastException>(() => s.Server.AS_DataRequest("p", 5));
        }
    }

    [Fact]
    public void Dispose_ClosesTheChannel()
    {
        using (var s = new Session())
        {
            // After this the Session's own Dispose disposes the client a second time, once the
            // test body ends.
            s.Server.Dispose();
            var ex = Assert.Throws<COMException>(() => s.Server.BuscarFechaServidor());
            // The disposed channel's exception type leads the message, as in the other wrapped
            // failures.
            Assert.StartsWith("System.ObjectDisposedException", ex.Message);
        }
    }
}

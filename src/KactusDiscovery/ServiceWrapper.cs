using System.ServiceModel;

namespace KactusDiscovery
{
    /// <summary>
    /// Opens a channel of contract T to the application server at host valueA and port valueB.
    /// Net.tcp, because the contract needs a session, which basic HTTP can't carry.
    /// </summary>
    public class ServiceWrapper<T>
    {
        public T Channel { get; private set; }

        public ServiceWrapper(string valueA, string valueB)
        {
            var factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None),
                new EndpointAddress("net.tcp://" + valueA + ":" + valueB + "/" + typeof(T).Name));
            KnownTypesBehavior.ApplyTo(factory.Endpoint);
            Channel = factory.CreateChannel();
        }
    }
}

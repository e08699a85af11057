// Stand-in for Unity's legacy Network, over real TCP: InitializeServer listens on the port, Connect
// connects, each link measures its ping, and the messages Unity sends (OnServerInitialized,
// OnConnectedToServer, OnFailedToConnect, OnPlayerConnected, OnPlayerDisconnected,
// OnDisconnectedFromServer) reach every active behaviour in the next frame.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum NetworkPeerType
    {
        Disconnected,
        Server,
        Client,
        Connecting
    }

    public enum NetworkConnectionError
    {
        NoError,
        CreateSocketOrThreadFailure,
        ConnectionFailed
    }

    public enum NetworkDisconnection
    {
        LostConnection,
        Disconnected
    }

    public struct NetworkPlayer
    {
        public string ipAddress;
        public int port;
    }

    public struct NetworkMessageInfo
    {
        public NetworkPlayer sender;
    }

    public class BitStream
    {
    }

    public static class Network
    {
        sealed class Link
        {
            public TcpClient client;
            public NetworkPlayer player;
            public long pingSentAt;
            public int ping = -1;
            public bool closing;
        }

        static readonly List<Link> links = new List<Link>();
        static readonly ConcurrentQueue<(string message, object value)> messages = new ConcurrentQueue<(string, object)>();
        static TcpListener listener;
        static Task connecting;

        /// <summary>
        /// useNat is never read in this stub, unlike Unity, where it turns on NAT punchthrough for
        /// the server and its clients.
        /// </summary>
        public static bool useNat;
        public static NetworkPeerType peerType { get; private set; }

        public static NetworkPlayer[] connections
        {
            get
            {
                lock (links)
                    return links.Select(l => l.player).ToArray();
            }
        }

        public static NetworkConnectionError InitializeServer(int connections, int listenPort)
        {
            try
            {
                listener = new TcpListener(IPAddress.Any, listenPort);
                // The connections count only sets the listen backlog here, so more clients than
                // that can still join, while Unity refuses incoming connections past this limit.
                listener.Start(connections);
            }
            catch (SocketException)
            {
                return NetworkConnectionError.CreateSocketOrThreadFailure;
            }
            peerType = NetworkPeerType.Server;
            messages.Enqueue(("OnServerInitialized", null));
            Accept(listener);
            return NetworkConnectionError.NoError;
        }

        static async void Accept(TcpListener server)
        {
            try
            {
                while (true)
                {
                    var client = await server.AcceptTcpClientAsync();
                    var remote = (IPEndPoint)client.Client.RemoteEndPoint;
                    var link = Open(client, new NetworkPlayer { ipAddress = remote.Address.ToString(), port = remote.Port });
                    messages.Enqueue(("OnPlayerConnected", link.player));
                }
            }
            catch (Exception)
            {
                // The listener was stopped.
            }
        }

        public static NetworkConnectionError Connect(string IP, int remotePort)
        {
            peerType = NetworkPeerType.Connecting;
            connecting = ConnectTo(IP, remotePort);
            return NetworkConnectionError.NoError;
        }

        static async Task ConnectTo(string ip, int port)
        {
            var client = new TcpClient();
            try
            {
                await client.ConnectAsync(ip, port);
            }
            catch (Exception)
            {
                client.Dispose();
                messages.Enqueue(("OnFailedToConnect", NetworkConnectionError.ConnectionFailed));
                return;
            }
            Open(client, new NetworkPlayer { ipAddress = ip, port = port });
            messages.Enqueue(("OnConnectedToServer", null));
        }

        static Link Open(TcpClient client, NetworkPlayer player)
        {
            var link = new Link { client = client, player = player };
            lock (links)
                links.Add(link);
            Read(link);
            Ping(link);
            return link;
        }

        static void Write(Link link, byte b)
        {
            lock (link)
                link.client.GetStream().Write(new[] { b }, 0, 1);
        }

        /// <summary>Byte 1 asks for a ping reply, byte 2 is the reply.</summary>
        static async void Read(Link link)
        {
            var buffer = new byte[1];
            try
            {
                while (await link.client.GetStream().ReadAsync(buffer, 0, 1) == 1)
                {
                    if (buffer[0] == 1)
                        Write(link, 2);
                    else if (buffer[0] == 2)
                        link.ping = (int)((Stopwatch.GetTimestamp() - link.pingSentAt) * 1000 / Stopwatch.Frequency);
                }
            }
            catch (Exception)
            {
                // The link broke or was closed.
            }
            Close(link);
        }

        static async void Ping(Link link)
        {
            try
            {
                while (!link.closing)
                {
                    link.pingSentAt = Stopwatch.GetTimestamp();
                    Write(link, 1);
                    await Task.Delay(1000);
                }
            }
            catch (Exception)
            {
                // The reader notices the broken link.
            }
        }

        static void Close(Link link)
        {
            lock (links)
                if (!links.Remove(link))
                    return;
            link.client.Dispose();
            if (link.closing)
                return;
            if (peerType == NetworkPeerType.Server)
                messages.Enqueue(("OnPlayerDisconnected", link.player));
            else
                messages.Enqueue(("OnDisconnectedFromServer", NetworkDisconnection.LostConnection));
        }

        /// <summary>
        /// The ping is the round trip of the last reply alone, so this gives the latest single
        /// sample rather than Unity's average.
        /// </summary>
        public static int GetAveragePing(NetworkPlayer player)
        {
            lock (links)
                return links.FirstOrDefault(l => l.player.ipAddress == player.ipAddress && l.player.port == player.port)?.ping ?? -1;
        }

        /// <summary>
        /// The timeout is ignored and every link is closed at once, whereas Unity waits up to that
        /// many milliseconds to tell peers of the disconnect.
        /// </summary>
        public static void Disconnect(int timeout)
        {
            bool wasLinked = peerType != NetworkPeerType.Disconnected;
            Shutdown();
            if (wasLinked)
                messages.Enqueue(("OnDisconnectedFromServer", NetworkDisconnection.Disconnected));
        }

        internal static void Shutdown()
        {
            listener?.Stop();
            listener = null;
            List<Link> open;
            lock (links)
                open = links.ToList();
            foreach (var link in open)
            {
                link.closing = true;
                Close(link);
            }
            while (messages.TryDequeue(out _))
            {
            }
            peerType = NetworkPeerType.Disconnected;
        }

        /// <summary>Called by the host each frame: hands the queued messages to the scripts.</summary>
        internal static void Dispatch()
        {
            // A pending connect here stalls the frame for up to five seconds, which Unity's
            // non-blocking Connect does not do.
            connecting?.Wait(TimeSpan.FromSeconds(5));
            connecting = null;
            while (messages.TryDequeue(out var m))
            {
                if (m.message == "OnConnectedToServer")
                    peerType = NetworkPeerType.Client;
                else if (m.message == "OnFailedToConnect" || (m.message == "OnDisconnectedFromServer" && peerType == NetworkPeerType.Client))
                    peerType = NetworkPeerType.Disconnected;
                Host.Broadcast(m.message, m.value);
            }
        }
    }
}

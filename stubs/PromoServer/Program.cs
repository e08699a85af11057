// Stand-in for the game maker's promotion server (http://promo.example/...): serves the files of a
// folder over HTTP on a loopback port, so that WWW's proxy setting can route the game's requests here.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class PromoServerProgram
{
    public static int Main(string[] args)
    {
        int port;
        if (args.Length < 1 || !int.TryParse(args[0], out port))
        {
            Console.Error.WriteLine("usage: PromoServer <port> [folder]");
            return 2;
        }
        string folder = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "data");
        folder = Path.GetFullPath(folder);

        TcpListener listener = Serve(port, folder);
        int boundPort = ((IPEndPoint)listener.LocalEndpoint).Port;
        Console.WriteLine("PromoServer listening on http://127.0.0.1:" + boundPort + "/ serving " + folder);
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }

    /// <summary>
    /// Starts serving folder on 127.0.0.1:port in the background (port 0 picks a free port; read it
    /// from the listener's LocalEndpoint). Stop the listener to stop serving.
    /// </summary>
    public static TcpListener Serve(int port, string folder)
    {
        string root = Path.TrimEndingDirectorySeparator(Path.GetFullPath(folder));
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Task.Run(() => AcceptLoop(listener, root));
        return listener;
    }

    private static void AcceptLoop(TcpListener listener, string root)
    {
        while (true)
        {
            TcpClient client;
            try
            {
                client = listener.AcceptTcpClient();
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                return;
            }
            Task.Run(() => Handle(client, root));
        }
    }

    private static void Handle(TcpClient client, string root)
    {
        using (client)
        {
            try
            {
                client.ReceiveTimeout = 5000;
                NetworkStream stream = client.GetStream();
                string target = ReadRequestTarget(stream);
                string path = target == null ? null : FindFile(root, target);
                if (target == null)
                {
                    Reply(stream, "400 Bad Request", "text/plain", new byte[0]);
                }
                else if (path == null)
                {
                    Reply(stream, "404 Not Found", "text/plain", new byte[0]);
                }
                else
                {
                    Reply(stream, "200 OK", ContentType(path), File.ReadAllBytes(path));
                }
                client.Client.Shutdown(SocketShutdown.Send);
            }
            catch (Exception e) when (e is IOException || e is SocketException)
            {
            }
        }
    }

    /// <summary>
    /// Reads the request up to its blank line and returns the request line's target, or null.
    /// </summary>
    private static string ReadRequestTarget(NetworkStream stream)
    {
        MemoryStream head = new MemoryStream();
        byte[] buffer = new byte[4096];
        while (head.Length < 65536 && !EndsHeaders(head))
        {
            int read = stream.Read(buffer, 0, buffer.Length);
            if (read <= 0)
            {
                break;
            }
            head.Write(buffer, 0, read);
        }

        string text = Encoding.ASCII.GetString(head.ToArray());
        int lineEnd = text.IndexOf("\r\n", StringComparison.Ordinal);
        string requestLine = lineEnd < 0 ? text : text.Substring(0, lineEnd);
        string[] parts = requestLine.Split(' ');
        return parts.Length == 3 ? parts[1] : null;
    }

    private static bool EndsHeaders(MemoryStream head)
    {
        byte[] bytes = head.GetBuffer();
        for (long i = 3; i < head.Length; i++)
        {
            if (bytes[i - 3] == '\r' && bytes[i - 2] == '\n' && bytes[i - 1] == '\r' && bytes[i] == '\n')
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Maps a plain path ("/a/b") or a proxy-style absolute URI ("http://host/a/b") to a file under
    /// root; null when there is none.
    /// </summary>
    private static string FindFile(string root, string target)
    {
        string path;
        Uri uri;
        if (target.StartsWith("/", StringComparison.Ordinal))
        {
            path = target.Split('?', '#')[0];
        }
        else if (Uri.TryCreate(target, UriKind.Absolute, out uri))
        {
            path = uri.AbsolutePath;
        }
        else
        {
            return null;
        }

        string relative = Uri.UnescapeDataString(path).TrimStart('/');
        string full = Path.GetFullPath(Path.Combine(root, relative));
        if (!full.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.Ordinal) || !File.Exists(full))
        {
            return null;
        }
        return full;
    }

    private static string ContentType(string path)
    {
        switch (Path.GetExtension(path).ToLowerInvariant())
        {
            case ".json":
                return "application/json";
            case ".png":
                return "image/png";
            case ".jpg":
            case ".jpeg":
                return "image/jpeg";
            default:
                return "application/octet-stream";
        }
    }

    private static void Reply(NetworkStream stream, string status, string contentType, byte[] body)
    {
        string head = "HTTP/1.1 " + status + "\r\n"
            + "Content-Type: " + contentType + "\r\n"
            + "Content-Length: " + body.Length + "\r\n"
            + "Connection: close\r\n\r\n";
        byte[] headBytes = Encoding.ASCII.GetBytes(head);
        stream.Write(headBytes, 0, headBytes.Length);
        stream.Write(body, 0, body.Length);
    }
}

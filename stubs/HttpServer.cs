// A stand-in for the HttpServer library.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using HttpServer.Modules;
using HttpServer.Resources;

namespace HttpServer
{
    /// <summary>
    /// Accepts TCP connections, reads only the path from the request line and skips the header
    /// lines, then passes a RequestContext to each module in order until one returns other than
    /// Continue; FileModule answers a path under a registered prefix with that file's bytes after
    /// only a 200 status and Content-Length, and the connection closes after one request.
    /// </summary>
    public enum ProcessingResult
    {
        Continue,
        Abort
    }

    public class HttpContext
    {
        public Stream Stream;
    }

    public class RequestContext
    {
        public HttpContext HttpContext = new HttpContext();
        public MemoryStream Response = new MemoryStream();
        public string Path;
    }

    static class HttpListener
    {
        public static TcpListener Create(System.Net.IPAddress address, int port)
        {
            return new TcpListener(address, port);
        }
    }

    class Server : List<IModule>
    {
        public static string uad = AppDomain.CurrentDomain.BaseDirectory;
        private TcpListener listener;

        public void Add(TcpListener listener)
        {
            this.listener = listener;
        }

        public void Start(int backlog)
        {
            listener.Start(backlog);
            listener.BeginAcceptTcpClient(Serve, null);
        }

        private void Serve(IAsyncResult accepted)
        {
            listener.BeginAcceptTcpClient(Serve, null);
            TcpClient connection = listener.EndAcceptTcpClient(accepted);
            try
            {
                RequestContext context = new RequestContext();
                context.HttpContext.Stream = connection.GetStream();
                StreamReader reader = new StreamReader(context.HttpContext.Stream);
                context.Path = reader.ReadLine().Split(' ')[1];
                while (reader.ReadLine().Length > 0)
                {
                }
                foreach (IModule module in this)
                {
                    if (module.Process(context) != ProcessingResult.Continue)
                    {
                        break;
                    }
                }
            }
            catch
            {
            }
            connection.Close();
        }
    }
}

namespace HttpServer.Modules
{
    public interface IModule
    {
        ProcessingResult Process(RequestContext context);
    }

    class FileModule : IModule
    {
        public List<FileResources> Resources = new List<FileResources>();

        public ProcessingResult Process(RequestContext context)
        {
            foreach (FileResources resources in Resources)
            {
                string file = resources.DiskPath + context.Path.Substring(resources.UriPath.Length);
                if (context.Path.StartsWith(resources.UriPath) && File.Exists(file))
                {
                    context.Response = new MemoryStream(File.ReadAllBytes(file));
                    new Messages.ResponseWriter().SendHeaders(context.HttpContext, context.Response);
                    context.Response.WriteTo(context.HttpContext.Stream);
                    return ProcessingResult.Abort;
                }
            }
            return ProcessingResult.Continue;
        }
    }
}

namespace HttpServer.Resources
{
    class FileResources
    {
        public string UriPath;
        public string DiskPath;

        public FileResources(string uriPath, string diskPath)
        {
            UriPath = uriPath;
            DiskPath = diskPath;
        }
    }
}

namespace HttpServer.Messages
{
    class ResponseWriter
    {
        public void SendHeaders(HttpContext context, MemoryStream response)
        {
            byte[] headers = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + response.Length + "\r\n\r\n");
            context.Stream.Write(headers, 0, headers.Length);
        }
    }
}

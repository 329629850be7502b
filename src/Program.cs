/*
 * Starts an HttpServer with a file module that maps the root URL path to an ocr folder, a listener
 * on every local address at port 8085, and the Streamer module. It then blocks on console input,
 * and prints any startup exception.
 */
using System;
using HttpServer;
using HttpServer.Modules;
using HttpServer.Resources;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace CustomModule
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                Server server = new Server();
                FileModule fileModule = new FileModule();
                fileModule.Resources.Add(new FileResources("/", HttpServer.Server.uad + "ocr//"));
                server.Add(fileModule);
                // Add a listener that will listen on any IP, port 8085
                server.Add(HttpServer.HttpListener.Create(IPAddress.Any, 8085));
                // Add your own module that will process requests/responses
                Streamer streamer = new Streamer();
                server.Add(streamer);

                server.Start(5);
                // The loop never exits, so Main never returns and the server keeps running.
                while (true)
                {
                    Console.ReadLine();
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }

        }
    }
}

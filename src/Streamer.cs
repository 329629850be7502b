/*
 * Serves as a request module that sends the headers of the current response on the connection and
 * no body.
 */
using HttpServer;

namespace CustomModule
{
    public class Streamer: HttpServer.Modules.IModule
    {
        /// <summary>
        /// Write the response headers directly to the stream
        /// </summary>
        /// <param name="context">Request context.</param>
        /// <returns>
        /// <see cref="ProcessingResult.Abort"/> since the response has already been written.
        /// </returns>
        public ProcessingResult Process(RequestContext context)
        {
            HttpServer.Messages.ResponseWriter writer = new HttpServer.Messages.ResponseWriter();
          
            // The headers come from whatever context.Response already holds, and no body is
            // written after them.
            writer.SendHeaders(context.HttpContext, context.Response);

            return ProcessingResult.Abort;
        }
    }
}

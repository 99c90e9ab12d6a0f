/*
 * WebApiClientCore filter that writes one log line before a request is sent and one after its
 * answer. Both lines go to the context's logger at the level given to the attribute.
 */
using Microsoft.Extensions.Logging;
using WebApiClientCore;
using WebApiClientCore.Attributes;

namespace Order.Core.Infrastructure.WebApiClientCore;

/// <summary>
/// Logs each request (method, URL, body) and its answer (status and body, or the failure) at the
/// given level.
/// </summary>
public sealed class LogFilterAttribute : ApiFilterAttribute
{
    public LogFilterAttribute(LogLevel logLevel)
    {
        LogLevel = logLevel;
    }

    public LogLevel LogLevel { get; }

    public override async Task OnRequestAsync(ApiRequestContext context)
    {
        // If the context has no logger, nothing is logged and the body is never read.
        if (context.Logger == null) return;
        var request = context.RequestMessage;
        // A request without content, such as a GET, logs a null body.
        var body = request.Content == null ? null : await request.Content.ReadAsStringAsync();
        context.Logger.Log(LogLevel, "HTTP {Method} {Uri} {Body}", request.Method, request.RequestUri, body);
    }

    public override async Task OnResponseAsync(ApiResponseContext context)
    {
        var logger = context.RequestContext?.Logger;
        if (logger == null) return;
        var request = context.RequestContext.RequestMessage;
        var response = context.HttpContext.ResponseMessage;
        // A null response message means the send failed, so the exception from the context is
        // logged in place of a status.
        if (response == null)
        {
            logger.Log(LogLevel, context.Exception, "HTTP {Method} {Uri} failed", request.Method, request.RequestUri);
            return;
        }
        var responseBody = await response.Content.ReadAsStringAsync();
        // StatusCode is cast to int so the log shows 200 rather than OK.
        logger.Log(LogLevel, "HTTP {Method} {Uri} answered {Status} {Body}", request.Method, request.RequestUri, (int)response.StatusCode, responseBody);
    }
}

/*
 * The request hook starts an Activity and a stopwatch and stores the pair in the request context's
 * Properties, keyed by this attribute instance. The response hook takes the pair back, ends the
 * Activity and logs the elapsed milliseconds at Debug.
 */
using System.Diagnostics;
using Microsoft.Extensions.Logging;
using WebApiClientCore;
using WebApiClientCore.Attributes;

namespace Order.Core.Infrastructure.WebApiClientCore;

/// <summary>
/// Runs the request inside a System.Diagnostics Activity named Name and logs how long it took.
/// </summary>
public sealed class TraceFilterAttribute : ApiFilterAttribute
{
    private static readonly ActivitySource ActivitySource = new ActivitySource("Order.Core.Http");

    public string Name { get; set; }

    public override Task OnRequestAsync(ApiRequestContext context)
    {
        // StartActivity returns null when nothing listens to this source, so the stored pair may
        // hold a null Activity.
        context.Properties[this] = (ActivitySource.StartActivity(Name, ActivityKind.Client), Stopwatch.StartNew());
        return Task.CompletedTask;
    }

    public override Task OnResponseAsync(ApiResponseContext context)
    {
        if (context.RequestContext?.Properties.TryGetValue(this, out var value) == true
            && value is (Activity activity, Stopwatch watch))
        {
            activity?.Dispose();
            context.RequestContext.Logger?.LogDebug("{TraceName} took {Elapsed} ms", Name, watch.ElapsedMilliseconds);
        }
        return Task.CompletedTask;
    }
}

using WebApiClientCore.Attributes;

namespace Order.Core.Infrastructure.WebApiClientCore;

/// <summary>
/// Answers a repeat of the same request (method, URL and body) from the last successful response
/// for Expiration milliseconds.
/// </summary>
public sealed class CachedAttribute : ApiCacheAttribute
{
    public double Expiration { get; set; }

    public override TimeSpan GetExpiration() => TimeSpan.FromMilliseconds(Expiration);
}

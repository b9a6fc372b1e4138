/*
 * Declares the transport calls the BIM client sends through: each HTTP verb takes a Uri, a
 * symbolic timeout level and optionally a cancellation token, and returns the HttpResponseMessage
 * itself instead of a parsed body.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using ModelExchanger.BimPlus.Client.Contracts;

namespace ModelExchanger.BimPlus.Client.Implementation
{
    /// <summary>
    /// Thin layer over HttpClient that adds a per-call timeout choice, so tests can replace the
    /// transport.
    /// </summary>
    internal interface IHttpClientWrapper
    {
        /// <summary>
        /// Get-only, so the base address cannot be swapped through this interface.
        /// </summary>
        Uri BaseAddress { get; }
        HttpRequestHeaders DefaultRequestHeaders { get; }

        /// <summary>
        /// Overloads without a token default to the Medium timeout.
        /// </summary>
        Task<HttpResponseMessage> GetAsync(Uri url, HttpClientTimeout timeout = HttpClientTimeout.Medium);
        /// <summary>
        /// Overloads that take a token give the timeout no default, so a caller who cancels must
        /// pick a timeout level.
        /// </summary>
        Task<HttpResponseMessage> GetAsync(Uri url, HttpClientTimeout timeout, CancellationToken cancellationToken);

        Task<HttpResponseMessage> PostAsync(Uri url, HttpContent content, HttpClientTimeout timeout = HttpClientTimeout.Medium);
        Task<HttpResponseMessage> PostAsync(Uri url, HttpContent content, HttpClientTimeout timeout, CancellationToken cancellationToken);

        Task<HttpResponseMessage> PutAsync(Uri url, HttpContent content, HttpClientTimeout timeout = HttpClientTimeout.Medium);
        Task<HttpResponseMessage> PutAsync(Uri url, HttpContent content, HttpClientTimeout timeout, CancellationToken cancellationToken);

        Task<HttpResponseMessage> DeleteAsync(Uri url, HttpClientTimeout timeout = HttpClientTimeout.Medium);
        Task<HttpResponseMessage> DeleteAsync(Uri url, HttpClientTimeout timeout, CancellationToken cancellationToken);

        /// <summary>
        /// HEAD has a single overload, with no defaults, so both timeout and token are required.
        /// </summary>
        Task<HttpResponseMessage> HeadAsync(Uri url, HttpClientTimeout timeout, CancellationToken cancellationToken);
    }
}

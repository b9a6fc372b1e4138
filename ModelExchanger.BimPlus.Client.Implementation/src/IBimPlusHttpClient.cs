/*
 * Internal contract for an HTTP client that carries an access token with its expiry time and
 * exposes typed GET, POST, PUT, DELETE and HEAD calls against a URL. Most verbs come in three
 * overloads: the first takes neither option, the second adds a HttpClientTimeout, and the third
 * adds a CancellationToken as well. Generic parameters name the type of the request body to send
 * and the type the reply is read into. File uploads go through PostAsFileAsync, which takes either
 * a file name or a Stream.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using ModelExchanger.BimPlus.Client.Contracts;

namespace ModelExchanger.BimPlus.Client.Implementation
{
    internal interface IBimPlusHttpClient
    {
        /// <summary>
        /// Token and expiry are settable, so the client instance holds authentication state that is
        /// shared between calls.
        /// </summary>
        DateTime AccessTokenExpiresOn { get; set; }
        string AccessToken { get; set; }

        Task<TResponse> GetAsync<TResponse>(string url);
        Task<TResponse> GetAsync<TResponse>(string url, HttpClientTimeout timeout);
        Task<TResponse> GetAsync<TResponse>(string url, HttpClientTimeout timeout, CancellationToken cancellationToken);

        Task<TResponse> PostAsync<TRequest, TResponse>(string url, TRequest request);
        Task<TResponse> PostAsync<TRequest, TResponse>(string url, TRequest request, HttpClientTimeout timeout);
        Task<TResponse> PostAsync<TRequest, TResponse>(string url, TRequest request, HttpClientTimeout timeout, CancellationToken cancellationToken);

        /// <summary>
        /// These overloads send a request body but return a plain Task with no typed response.
        /// </summary>
        Task PostAsync<TRequest>(string url, TRequest request);
        Task PostAsync<TRequest>(string url, TRequest request, HttpClientTimeout timeout);
        Task PostAsync<TRequest>(string url, TRequest request, HttpClientTimeout timeout, CancellationToken cancellationToken);

        /// <summary>
        /// These POST overloads send no body of their own, only a URL, and return a typed response.
        /// </summary>
        Task<TResponse> PostAsync<TResponse>(string url);
        Task<TResponse> PostAsync<TResponse>(string url, HttpClientTimeout timeout);
        Task<TResponse> PostAsync<TResponse>(string url, HttpClientTimeout timeout, CancellationToken cancellationToken);

        /// <summary>
        /// Two forms return only a bool; the generic form also sends a request object and returns a
        /// typed response.
        /// </summary>
        Task<bool> PostAsFileAsync(string url, string name, string fileName, HttpClientTimeout timeout, CancellationToken cancellationToken);
        Task<bool> PostAsFileAsync(string url, string name, Stream contents, HttpClientTimeout timeout, CancellationToken cancellationToken);
        Task<TResponse> PostAsFileAsync<TRequest, TResponse>(string url, string name, string fileName, TRequest request, HttpClientTimeout timeout, CancellationToken cancellationToken);

        Task<TResponse> PutAsync<TRequest, TResponse>(string url, TRequest request);
        Task<TResponse> PutAsync<TRequest, TResponse>(string url, TRequest request, HttpClientTimeout timeout);
        Task<TResponse> PutAsync<TRequest, TResponse>(string url, TRequest request, HttpClientTimeout timeout, CancellationToken cancellationToken);

        Task PutAsync<TRequest>(string url, TRequest request);
        Task PutAsync<TRequest>(string url, TRequest request, HttpClientTimeout timeout);
        Task PutAsync<TRequest>(string url, TRequest request, HttpClientTimeout timeout, CancellationToken cancellationToken);

        Task DeleteAsync(string url);
        Task DeleteAsync(string url, HttpClientTimeout timeout);
        Task DeleteAsync(string url, HttpClientTimeout timeout, CancellationToken cancellationToken);

        /// <summary>
        /// HEAD returns the response headers as a dictionary from each header name to its values,
        /// with no body.
        /// </summary>
        Task<System.Collections.Generic.IDictionary<string, System.Collections.Generic.IEnumerable<string>>> HeadAsync(string url, HttpClientTimeout timeout, CancellationToken cancellationToken);
    }
}

/*
 * Sends HTTP requests through a wrapped HttpClient, taking each request's time limit from a
 * symbolic HttpClientTimeout level instead of the client's own Timeout. The constructor turns the
 * client-wide timeout off. Each request instead gets a token linked from a fresh timer-based
 * source and the caller's token, so the request is cancelled by whichever fires first. Overloads
 * without a token pass CancellationToken.None, which leaves only the timeout. BaseAddress and
 * DefaultRequestHeaders expose the wrapped client's own settings.
 */
using ModelExchanger.BimPlus.Client.Contracts;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace ModelExchanger.BimPlus.Client.Implementation
{
    internal sealed class HttpClientWrapper : IHttpClientWrapper
    {
        private readonly HttpClient client;
        private readonly ITimeoutToTimeSpanConverter converter;

        public HttpClientWrapper(HttpClient client, ITimeoutToTimeSpanConverter converter)
        {
            this.client = client;
            this.converter = converter;
            // Without this, HttpClient's default 100-second limit would still cancel requests that
            // a longer timeout level is meant to allow.
            this.client.Timeout = Timeout.InfiniteTimeSpan;
        }

        public Uri BaseAddress => client.BaseAddress;

        public HttpRequestHeaders DefaultRequestHeaders => client.DefaultRequestHeaders;

        public Task<HttpResponseMessage> GetAsync(Uri url, HttpClientTimeout timeout)
        {
            return GetAsync(url, timeout, CancellationToken.None);
        }

        public Task<HttpResponseMessage> GetAsync(Uri url, HttpClientTimeout timeout, CancellationToken cancellationToken)
        {
            return client.GetAsync(url, GetToken(timeout, cancellationToken));
        }

        public Task<HttpResponseMessage> PostAsync(Uri url, HttpContent content, HttpClientTimeout timeout)
        {
            return PostAsync(url, content, timeout, CancellationToken.None);
        }

        public Task<HttpResponseMessage> PostAsync(Uri url, HttpContent content, HttpClientTimeout timeout, CancellationToken cancellationToken)
        {
            return client.PostAsync(url, content, GetToken(timeout, cancellationToken));
        }

        public Task<HttpResponseMessage> PutAsync(Uri url, HttpContent content, HttpClientTimeout timeout)
        {
            return PutAsync(url, content, timeout, CancellationToken.None);
        }

        public Task<HttpResponseMessage> PutAsync(Uri url, HttpContent content, HttpClientTimeout timeout, CancellationToken cancellationToken)
        {
            return client.PutAsync(url, content, GetToken(timeout, cancellationToken));
        }

        public Task<HttpResponseMessage> DeleteAsync(Uri url, HttpClientTimeout timeout)
        {
            return DeleteAsync(url, timeout, CancellationToken.None);
        }

        public Task<HttpResponseMessage> DeleteAsync(Uri url, HttpClientTimeout timeout, CancellationToken cancellationToken)
        {
            return client.DeleteAsync(url, GetToken(timeout, cancellationToken));
        }

        public Task<HttpResponseMessage> HeadAsync(Uri url, HttpClientTimeout timeout, CancellationToken cancellationToken)
        {
            // HttpClient has no HEAD shortcut, so a request message is built and sent directly.
            return client.SendAsync(new HttpRequestMessage(HttpMethod.Head, url), GetToken(timeout, cancellationToken));
        }

        /// <summary>
        /// The timer starts when this method runs, as the request method is called, so the span
        /// covers sending the request and receiving the response. Whether it ever fires depends on
        /// the converter's span: Timeout.InfiniteTimeSpan never fires.
        /// </summary>
        private CancellationToken GetToken(HttpClientTimeout timeout, CancellationToken cancellationToken)
        {
            CancellationTokenSource tokenSourceTimeout = new CancellationTokenSource(converter.ToTimeSpan(timeout));
            var tokenSourceCombined = CancellationTokenSource.CreateLinkedTokenSource(tokenSourceTimeout.Token, cancellationToken);
            return tokenSourceCombined.Token;
        }
    }
}

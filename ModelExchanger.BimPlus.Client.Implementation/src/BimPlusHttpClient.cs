/*
 * Sends JSON and multipart requests to BIM+ through an HTTP client wrapper and turns the responses
 * into typed objects. The public Get, Post, Put, Delete and Head overloads fill in a timeout and a
 * cancellation token. They then funnel into DoRequestAsync, which serializes any request object as
 * camel-case JSON. The content-based DoRequestAsync refreshes the authorization header, resolves a
 * Default timeout per method, dispatches to the wrapper and throws on non-success statuses. File
 * uploads go through PostFileAsync, which builds a one-part multipart form from a file, a stream
 * or a JSON request. AccessToken and AccessTokenExpiresOn are shared state that PrepareHttpClient
 * copies onto the wrapper's default headers before every request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GarveNor.CodeContracts;
using GarveNor.Events;
using GarveNor.Exceptions;
using ModelExchanger.BimPlus.Client.Contracts;
using ModelExchanger.BimPlus.Client.Implementation.FromSDK;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace ModelExchanger.BimPlus.Client.Implementation
{
    /// <summary>
    /// The only mutable state is the two token properties and the wrapper's default headers, which
    /// every request reads and may rewrite.
    /// </summary>
    internal sealed class BimPlusHttpClient : IBimPlusHttpClient
    {
        /// <summary>
        /// Receives Trace, Debug and Error log events, including full request and response
        /// payloads.
        /// </summary>
        private readonly IEventService eventService;
        /// <summary>
        /// Performs the actual HTTP calls; its DefaultRequestHeaders carry the authorization for
        /// all requests made through it.
        /// </summary>
        private readonly IHttpClientWrapper client;

        #region Constructor

        /// <summary>
        /// Both dependencies pass through Guard and the values it returns are stored;
        /// AccessTokenExpiresOn stays DateTime.MinValue until set, so the header is treated as
        /// expired by default.
        /// </summary>
        public BimPlusHttpClient(IHttpClientWrapper client, IEventService eventService)
        {
            this.client = Guard.IsNotNull(client, nameof(client));
            this.eventService = Guard.IsNotNull(eventService, nameof(eventService));
        }

        #endregion

        #region IBimPlusHttpClient implementation

        #region Getters and Setters

        /// <inheritdoc />
        public DateTime AccessTokenExpiresOn { get; set; }

        /// <inheritdoc />
        public string AccessToken { get; set; }

        #endregion

        #region Helpers for getting data from BIM+ based on the HTTP request it is doing

        #region HTTP GET

        /// <summary>
        /// GET is the one verb whose short overloads default to Short; POST, PUT and DELETE default
        /// to Medium.
        /// </summary>
        public Task<TResponse> GetAsync<TResponse>(string url)
        {
            return GetAsync<TResponse>(url, HttpClientTimeout.Short, CancellationToken.None);
        }

        public Task<TResponse> GetAsync<TResponse>(string url, HttpClientTimeout timeout)
        {
            return GetAsync<TResponse>(url, timeout, CancellationToken.None);
        }

        public async Task<TResponse> GetAsync<TResponse>(string url, HttpClientTimeout timeout, CancellationToken cancellationToken)
        {
            Guard.IsNotNullOrWhiteSpace(url, nameof(url));

            // DoRequestAsync returns only on a success status, so the body read below is always a
            // success payload.
            var response = await DoRequestAsync(HttpMethod.Get, url, cancellationToken, timeout: timeout).ConfigureAwait(false);
            var payload = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

            this.eventService.Publish(LogEvent.Debug($"Response payload for GET request on {url}: {payload}"));

            // Only GET passes MatrixConverter; the POST and PUT paths deserialize with default
            // Json.NET settings.
            return JsonConvert.DeserializeObject<TResponse>(payload, new MatrixConverter());
        }

        #endregion

        #region HTTP POST

        /// <summary>
        /// Defaults to Medium explicitly, so GetDefaultTimeout is consulted only when a caller
        /// passes HttpClientTimeout.Default.
        /// </summary>
        public Task<TResponse> PostAsync<TRequest, TResponse>(string url, TRequest request)
        {
            return PostAsync<TRequest, TResponse>(url, request, HttpClientTimeout.Medium, CancellationToken.None);
        }

        public Task<TResponse> PostAsync<TRequest, TResponse>(string url, TRequest request, HttpClientTimeout timeout)
        {
            return PostAsync<TRequest, TResponse>(url, request, timeout, CancellationToken.None);
        }

        public async Task<TResponse> PostAsync<TRequest, TResponse>(string url, TRequest request, HttpClientTimeout timeout, CancellationToken cancellationToken)
        {
            Guard.IsNotNullOrWhiteSpace(url, nameof(url));

            var response = await DoRequestAsync(HttpMethod.Post, url, cancellationToken, request, timeout).ConfigureAwait(false);
            var payload = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

            // Deserialization runs before the log, so a payload that fails to parse throws before
            // it is logged.
            var data = JsonConvert.DeserializeObject<TResponse>(payload);
            this.eventService.Publish(LogEvent.Debug($"Response payload for POST request on {url}: {payload}"));

            return data;
        }

        public Task PostAsync<TRequest>(string url, TRequest request)
        {
            return PostAsync(url, request, HttpClientTimeout.Medium, CancellationToken.None);
        }

        public Task PostAsync<TRequest>(string url, TRequest request, HttpClientTimeout timeout)
        {
            return PostAsync(url, request, timeout, CancellationToken.None);
        }

        /// <summary>
        /// Because this overload is not async, anything Guard throws reaches the caller directly
        /// instead of being stored in the returned Task; the response body is never read.
        /// </summary>
        public Task PostAsync<TRequest>(string url, TRequest request, HttpClientTimeout timeout, CancellationToken cancellationToken)
        {
            Guard.IsNotNullOrWhiteSpace(url, nameof(url));

            return DoRequestAsync(HttpMethod.Post, url, cancellationToken, request, timeout);
        }

        public Task<TResponse> PostAsync<TResponse>(string url)
        {
            return PostAsync<TResponse>(url, HttpClientTimeout.Medium, CancellationToken.None);
        }

        public Task<TResponse> PostAsync<TResponse>(string url, HttpClientTimeout timeout)
        {
            return PostAsync<TResponse>(url, timeout, CancellationToken.None);
        }

        public async Task<TResponse> PostAsync<TResponse>(string url, HttpClientTimeout timeout, CancellationToken cancellationToken)
        {
            Guard.IsNotNullOrWhiteSpace(url, nameof(url));

            // With no request object, DoRequestAsync sends the fallback "{}" JSON body.
            var response = await DoRequestAsync(HttpMethod.Post, url, cancellationToken, timeout: timeout).ConfigureAwait(false);
            var payload = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

            var data = JsonConvert.DeserializeObject<TResponse>(payload);
            this.eventService.Publish(LogEvent.Debug($"Response payload for POST request on {url}: {payload}"));

            return data;
        }

        /// <summary>
        /// Posts a file as multipart form data.
        /// </summary>
        /// <param name="url">The URL to POST to</param>
        /// <param name="name">The name of the form data field</param>
        /// <param name="fileName">Path to the file to be attached to the HTTP request</param>
        /// <param name="timeout">Allowed timeout for the request</param>
        /// <param name="cancellationToken">Cancellation token to halt execution</param>
        /// <returns>A Task object that represents whether this operation was successful or not.</returns>
        public async Task<bool> PostAsFileAsync(string url, string name, string fileName, HttpClientTimeout timeout, CancellationToken cancellationToken)
        {
            Guard.IsNotNullOrWhiteSpace(url, nameof(url));

            // A null request means that, when nothing exists at fileName, the form part carries
            // the JSON serialization of null instead of file bytes.
            var response = await PostFileAsync(fileName, name, null, url, timeout, cancellationToken).ConfigureAwait(false);
            if (response == null)
            {
                this.eventService.Publish(LogEvent.Error($"No response for POST request on {url}"));
                return false;
            }

            // Non-success statuses throw inside DoRequestAsync, so they surface as exceptions, not
            // as false.
            return response.IsSuccessStatusCode;
        }

        /// <summary>
        /// Posts the contents of a stream as multipart form data.
        /// </summary>
        /// <param name="url">The URL to POST to</param>
        /// <param name="name">The name of the form data field, also used as its file name</param>
        /// <param name="contents">The stream whose contents are attached to the HTTP request</param>
        /// <param name="timeout">Allowed timeout for the request</param>
        /// <param name="cancellationToken">Cancellation token to halt execution</param>
        /// <returns>A Task object that represents whether this operation was successful or not.</returns>
        public async Task<bool> PostAsFileAsync(string url, string name, Stream contents, HttpClientTimeout timeout, CancellationToken cancellationToken)
        {
            Guard.IsNotNullOrWhiteSpace(url, nameof(url));

            // name is also the path probed with File.Exists; if a file exists at that path its
            // bytes are sent and contents is neither read nor disposed.
            var response = await PostFileAsync(name, name, contents, url, timeout, cancellationToken).ConfigureAwait(false);
            if (response == null)
            {
                this.eventService.Publish(LogEvent.Error($"No response for POST request on {url}"));
                return false;
            }

            return response.IsSuccessStatusCode;
        }

        /// <summary>
        /// Posts a file as multipart form data, or the request serialized as JSON if no such file exists.
        /// </summary>
        /// <typeparam name="TRequest">Type of the request body</typeparam>
        /// <typeparam name="TResponse">Type of the response body</typeparam>
        /// <param name="url">The URL to POST to</param>
        /// <param name="name">The name of the form data field</param>
        /// <param name="fileName">Path to the file to be attached to the HTTP request</param>
        /// <param name="request">Payload sent as JSON when the file does not exist</param>
        /// <param name="timeout">Allowed timeout for the request</param>
        /// <param name="cancellationToken">Cancellation token to halt execution</param>
        /// <returns>A Task object that represents the object returned from the server</returns>
        public async Task<TResponse> PostAsFileAsync<TRequest, TResponse>(string url, string name, string fileName, TRequest request, HttpClientTimeout timeout, CancellationToken cancellationToken)
        {
            Guard.IsNotNullOrWhiteSpace(url, nameof(url));

            // The request is sent only when no file exists at fileName. Otherwise the file's bytes
            // are sent and the request is ignored.
            var response = await PostFileAsync(fileName, name, request, url, timeout, cancellationToken).ConfigureAwait(false);
            // Returns default(TResponse), null for reference types, when the wrapper produced no
            // response, after logging an error.
            if (response == null)
            {
                this.eventService.Publish(LogEvent.Error($"No response for POST request on {url}"));
                return default(TResponse);
            }
            var payload = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

            var data = JsonConvert.DeserializeObject<TResponse>(payload);
            this.eventService.Publish(LogEvent.Debug($"Response payload for POST request on {url}: {payload}"));

            return data;
        }

        /// <summary>
        /// Builds a single-part form, e.g. fileName "C:\data\model.ifc" yields the part file name
        /// "model.ifc", while a non-existent path or stream name is used as given. The form content
        /// is disposed when the using block ends, after the response has been awaited.
        /// </summary>
        private async Task<HttpResponseMessage> PostFileAsync(string fileName, string name, object request, string url, HttpClientTimeout timeout, CancellationToken cancellationToken)
        {
            // Prepare multi-part form data request
            HttpResponseMessage response = null;
            using (var content = new MultipartFormDataContent())
            {
                // File.Exists returns false for a null or malformed path instead of throwing, so
                // such values fall through to the stream or JSON branches.
                var isFile = File.Exists(fileName);
                var contents = GetContentsForMultipartFormDataContent(isFile, fileName, request, url);
                // A file or stream is sent as its raw bytes. Any other request is sent as UTF-8
                // encoded JSON.
                content.Add(new ByteArrayContent(contents), name,
                            isFile ? Path.GetFileName(fileName) : fileName);
                // Uses the content overload directly, so the multipart body is not wrapped in the
                // JSON serialization of the other overload.
                response = await DoRequestAsync(HttpMethod.Post, url, content, cancellationToken, timeout).ConfigureAwait(false);
            }

            return response;
        }

        /// <summary>
        /// Produces the body of the single form part: file bytes, stream bytes, or the request as
        /// JSON, in that order of preference.
        /// </summary>
        private byte[] GetContentsForMultipartFormDataContent(bool isFile, string fileName, object request, string url)
        {
            // Stays null until the JSON branch; the file and stream branches return before
            // reaching the final conversion.
            string payload = null;

            if (isFile)
            {
                // If it's a file, read from the file
                var fileBytes = File.ReadAllBytes(fileName);
                // Logs only the byte count and path, never the file contents.
                this.eventService.Publish(
                    LogEvent.Debug(
                        $"Request MultipartFormDataContent payload for POST request on {url}: {fileBytes.Length} bytes from {fileName}"));
                return fileBytes;
            }
            else
            {
                // A Stream request is read to its end as bytes and then disposed, so the
                // caller's stream is closed afterwards.
                var stream = request as Stream;
                if (stream != null)
                {
                    // Stream to bytes
                    using (stream)
                    using (var buffer = new MemoryStream())
                    {
                        // Copies from the stream's current position, so bytes before that position
                        // are not sent.
                        stream.CopyTo(buffer);
                        var streamBytes = buffer.ToArray();
                        this.eventService.Publish(
                            LogEvent.Debug(
                                $"Request MultipartFormDataContent payload for POST request on {url}: {streamBytes.Length} bytes from stream"));
                        return streamBytes;
                    }
                }
                else
                {
                    // Serialize everything else
                    payload = JsonConvert.SerializeObject(request,
                                                          Formatting.None,
                                                          new JsonSerializerSettings
                                                          {
                                                              NullValueHandling = NullValueHandling.Ignore,
                                                              ContractResolver = new CamelCasePropertyNamesContractResolver()
                                                          });
                }
            }

            // Unlike the file and stream branches, logs the full JSON text.
            this.eventService.Publish(
                LogEvent.Debug(
                    $"Request MultipartFormDataContent payload for POST request on {url}: {payload}"));

            // Only the serialized JSON payload reaches this conversion.
            return Encoding.UTF8.GetBytes(payload);
        }

        #endregion

        #region HTTP PUT

        /// <summary>
        /// PUT short overloads also default to Medium, not the Long that GetDefaultTimeout assigns
        /// to PUT.
        /// </summary>
        public Task<TResponse> PutAsync<TRequest, TResponse>(string url, TRequest request)
        {
            return PutAsync<TRequest, TResponse>(url, request, HttpClientTimeout.Medium, CancellationToken.None);
        }

        public Task<TResponse> PutAsync<TRequest, TResponse>(string url, TRequest request, HttpClientTimeout timeout)
        {
            return PutAsync<TRequest, TResponse>(url, request, timeout, CancellationToken.None);
        }

        public async Task<TResponse> PutAsync<TRequest, TResponse>(string url, TRequest request, HttpClientTimeout timeout, CancellationToken cancellationToken)
        {
            Guard.IsNotNullOrWhiteSpace(url, nameof(url));

            var response = await DoRequestAsync(HttpMethod.Put, url, cancellationToken, request, timeout).ConfigureAwait(false);
            var payload = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

            // Parsed before logging, as in the POST overloads.
            var data = JsonConvert.DeserializeObject<TResponse>(payload);
            this.eventService.Publish(LogEvent.Debug($"Response payload for PUT request on {url}: {payload}"));

            return data;
        }

        public Task PutAsync<TRequest>(string url, TRequest request)
        {
            return PutAsync(url, request, HttpClientTimeout.Medium, CancellationToken.None);
        }

        public Task PutAsync<TRequest>(string url, TRequest request, HttpClientTimeout timeout)
        {
            return PutAsync(url, request, timeout, CancellationToken.None);
        }

        public Task PutAsync<TRequest>(string url, TRequest request, HttpClientTimeout timeout, CancellationToken cancellationToken)
        {
            Guard.IsNotNullOrWhiteSpace(url, nameof(url));

            return DoRequestAsync(HttpMethod.Put, url, cancellationToken, request, timeout);
        }

        #endregion

        #region HTTP DELETE

        /// <summary>
        /// DELETE defaults to Medium here; Long applies only when Default is passed explicitly.
        /// </summary>
        public Task DeleteAsync(string url)
        {
            return DeleteAsync(url, HttpClientTimeout.Medium, CancellationToken.None);
        }

        public Task DeleteAsync(string url, HttpClientTimeout timeout)
        {
            return DeleteAsync(url, timeout, CancellationToken.None);
        }

        public Task DeleteAsync(string url, HttpClientTimeout timeout, CancellationToken cancellationToken)
        {
            Guard.IsNotNullOrWhiteSpace(url, nameof(url));

            // The "{}" body built by DoRequestAsync is ignored, because the DELETE dispatch passes
            // no content to the wrapper.
            return DoRequestAsync(HttpMethod.Delete, url, cancellationToken, timeout: timeout);
        }

        #endregion

        #region HTTP HEAD

        /// <summary>
        /// Returns the response headers keyed by name. Content headers such as Content-Length
        /// belong to response.Content.Headers and are not included.
        /// </summary>
        public async Task<IDictionary<string, IEnumerable<string>>> HeadAsync(string url, HttpClientTimeout timeout, CancellationToken cancellationToken)
        {
            Guard.IsNotNullOrWhiteSpace(url, nameof(url));

            var response = await DoRequestAsync(HttpMethod.Head, url, cancellationToken, timeout: timeout).ConfigureAwait(false);
            if (response.IsSuccessStatusCode)
                return response.Headers.ToDictionary(x => x.Key, y => y.Value);

            return new Dictionary<string, IEnumerable<string>>();
        }

        #endregion

        #endregion

        #endregion

        #region Helpers

        /// <summary>
        /// Syncs the wrapper's Authorization header with the token. E.g. token "abc" with expiry in
        /// the future yields "BimPlus abc"; the header is replaced whenever its scheme or parameter
        /// differ. A blank token leaves any existing header untouched.
        /// </summary>
        private void PrepareHttpClient()
        {
            if (!string.IsNullOrWhiteSpace(AccessToken))
            {
                if (client.DefaultRequestHeaders.Authorization == null)
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("BimPlus", AccessToken);

                if (client.DefaultRequestHeaders.Authorization.Parameter != AccessToken || client.DefaultRequestHeaders.Authorization.Scheme != "BimPlus")
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("BimPlus", AccessToken);
            }

            // Checked after the set step, so an expired token is first written and then removed in
            // the same call. Compared against local DateTime.Now, so AccessTokenExpiresOn must be
            // in local time; left at MinValue it clears the header on every request.
            if (AccessTokenExpiresOn < DateTime.Now && client.DefaultRequestHeaders.Authorization != null)
            {
                client.DefaultRequestHeaders.Authorization = null;
            }
        }

        /// <summary>
        /// Serializes request as compact JSON, omitting nulls and camel-casing property names, so a
        /// ProjectId of 5 with a null Name becomes {"projectId":5}.
        /// </summary>
        private Task<HttpResponseMessage> DoRequestAsync(HttpMethod method, string url, CancellationToken cancellationToken, object request = null, HttpClientTimeout timeout = HttpClientTimeout.Medium)
        {
            // Fallback body when request is null; only POST and PUT actually send it.
            var content = new StringContent("{}", Encoding.UTF8, "application/json");
            if (request != null)
            {
                var payload = JsonConvert.SerializeObject(request,
                                                          Formatting.None,
                                                          new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore, ContractResolver = new CamelCasePropertyNamesContractResolver() });
                content = new StringContent(payload, Encoding.UTF8, "application/json");

                // Logs the full serialized request, so anything in it reaches the event service.
                this.eventService.Publish(LogEvent.Debug($"Request payload for {method} request on {url}: {payload}"));
            }

            return DoRequestAsync(method, url, content, cancellationToken, timeout);
        }

        /// <summary>
        /// Central path for every request: header refresh, timeout resolution, method dispatch and
        /// status check, in that order.
        /// </summary>
        private async Task<HttpResponseMessage> DoRequestAsync(HttpMethod method, string url, HttpContent content, CancellationToken cancellationToken, HttpClientTimeout timeout = HttpClientTimeout.Medium)
        {
            // Runs before each request so token changes made between calls take effect
            // immediately.
            PrepareHttpClient();

            // The Uri(string) constructor requires an absolute URL and throws UriFormatException
            // for a relative one.
            var uri = new Uri(url);
            this.eventService.Publish(LogEvent.Trace($"Performing {method} request on {url}"));

            // Resolved before dispatch, so an unsupported method with Default timeout fails inside
            // GetDefaultTimeout rather than in the dispatch below.
            if (timeout == HttpClientTimeout.Default)
                timeout = GetDefaultTimeout(method);

            HttpResponseMessage response;

            // Only POST and PUT forward content; GET, DELETE and HEAD drop it.
            if (method == HttpMethod.Get)
            {
                response = await client.GetAsync(uri, timeout, cancellationToken).ConfigureAwait(false);
            }
            else if (method == HttpMethod.Post)
            {
                response = await client.PostAsync(uri, content, timeout, cancellationToken).ConfigureAwait(false);
            }
            else if (method == HttpMethod.Put)
            {
                response = await client.PutAsync(uri, content, timeout, cancellationToken).ConfigureAwait(false);
            }
            else if (method == HttpMethod.Delete)
            {
                response = await client.DeleteAsync(uri, timeout, cancellationToken).ConfigureAwait(false);
            }
            else if (method == HttpMethod.Head)
            {
                response = await client.HeadAsync(uri, timeout, cancellationToken).ConfigureAwait(false);
            }
            else
            {
                // Thrown before any network call, so no trace of a response is logged.
                throw new ModelExchangerException($"Requested HTTP method {method.Method} is not supported.");
            }

            // Logged for every response, success or not, as numeric status and reason phrase.
            this.eventService.Publish(LogEvent.Trace($"Response for {method} request on {url}: {(int) response.StatusCode} - {response.ReasonPhrase}"));

            if (response.IsSuccessStatusCode)
                return response;

            // The error body is read only here, for logging and for the inner exception message.
            var error = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            this.eventService.Publish(LogEvent.Debug($"Response payload for {method} request on {url}: {error}"));

            // E.g. a 404 with reason "Not Found" produces "Error communicating with BIM+: 404 -
            // Not Found"; the inner HttpRequestException holds the body as its message and carries
            // HttpStatusCode 404 and Reason in Data.
            throw new ModelExchangerException($"Error communicating with BIM+: {(int) response.StatusCode} - {response.ReasonPhrase}", new HttpRequestException(error)
            {
                Data = { { "HttpStatusCode", (int) response.StatusCode }, { "Reason", response.ReasonPhrase } }
            });
        }        

        /// <summary>
        /// Maps methods to timeout classes: GET and HEAD to Short, POST to Medium, PUT and DELETE
        /// to Long.
        /// </summary>
        private HttpClientTimeout GetDefaultTimeout(HttpMethod method)
        {
            // Short
            if (method == HttpMethod.Get || method == HttpMethod.Head)
            {
                return HttpClientTimeout.Short;
            }

            // Medium
            if (method == HttpMethod.Post)
            {
                return HttpClientTimeout.Medium;
            }

            // Long
            if (method == HttpMethod.Put || method == HttpMethod.Delete)
            {
                return HttpClientTimeout.Long;
            }

            // Any other method has no timeout class and is rejected with the same message as the
            // dispatch in DoRequestAsync.
            throw new ModelExchangerException($"Requested HTTP method {method.Method} is not supported.");
        }

        #endregion
    }
}

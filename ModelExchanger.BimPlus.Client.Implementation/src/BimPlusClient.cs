/*
 * Wraps a remote BIM REST API behind IBimPlusClient. Each public operation checks its arguments
 * with guard extensions, builds a URL from the url-constants object and the current TeamSlug,
 * calls the shared HTTP client wrapper, and maps the response DTOs onto the Api model types.
 * AuthenticateAsync or CrossAuthenticateAsync has to run before the team-scoped calls, because it
 * sets the API base URL, the team slug and the access token that later requests depend on. Most
 * operations come in pairs: a short form passes CancellationToken.None to an async form that does
 * the work. Geometry downloads run in parallel and are handed to the injected converter, and
 * progress and warnings go out through the event service.
 */
namespace ModelExchanger.BimPlus.Client.Implementation
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Net;
  using System.Net.Http;
  using System.Net.Http.Headers;
  using System.Text;
  using System.Threading;
  using System.Threading.Tasks;
  using GarveNor.CodeContracts;
  using GarveNor.Events;
  using GarveNor.Exceptions;
  using Communication;
  using Communication.Geometry;
  using Communication.CustomTable;
  using Contracts;
  using GeometryImport;
  using Models;
  using Models.DataTable;
  using Models.GeometryTemplate;
  using Newtonsoft.Json;
  using Newtonsoft.Json.Serialization;
  using FromSDK;
  using UnitsNet;

  /// <summary>
  ///   <para>Class to connect to BIM+</para>
  /// </summary>
  public sealed class BimPlusClient : IBimPlusClient
  {
    #region Fields

    /// <summary>
    /// Not null-checked in the constructor. MergeGeometry checks it when it is used, and the
    /// polyeder downloads call it directly.
    /// </summary>
    private readonly ISolidTemplateFormatConverter geometryConverter;
    /// <summary>
    /// Receives trace, info, warning and error log events from this class, and is also handed to
    /// the HTTP client wrapper.
    /// </summary>
    private readonly IEventService eventService;
    /// <summary>
    /// SetApiUrl is called on it during authentication, and every URL in this class is built from
    /// it afterwards.
    /// </summary>
    private readonly IBimPlusUrlConstants urlConstants;

    /// <summary>
    /// Holds the access token and its expiry, which every request after authentication depends on.
    /// It is internal and writable, so code in the same assembly can replace it.
    /// </summary>
    internal IBimPlusHttpClient httpClient;
    #endregion

    #region Constructors

    /// <summary>
    ///   <para>Creates a BimPlusClient instance</para>
    /// </summary>
    /// <param name="urlConstants">url constants object</param>
    /// <param name="geometryConverter"> The converter for the geometry from MiX to the right templates</param>
    /// <param name="eventService">service to publish and subscribe to events</param>
    public BimPlusClient(IBimPlusUrlConstants urlConstants, ISolidTemplateFormatConverter geometryConverter, IEventService eventService)
    {
      // IsNotNull returns the checked value, so checking and assigning happen in one expression.
      this.urlConstants = urlConstants.IsNotNull(nameof(urlConstants));
      // A null converter is accepted at this point and only fails once geometry is converted.
      this.geometryConverter = geometryConverter;
      this.eventService = eventService.IsNotNull(nameof(eventService));
      // The client builds its own HTTP stack: an HttpClient inside a wrapper that maps
      // HttpClientTimeout values to TimeSpans, inside the wrapper that carries the token. The same
      // event service is passed down so that the HTTP layer logs to the same place.
      this.httpClient = new BimPlusHttpClient(new HttpClientWrapper(new HttpClient(), new TimeoutToTimeSpanConverter()), eventService);
    }
    #endregion

    #region Public Properties

    /// <inheritdoc />
    public string TeamSlug { get; set; }
    /// <inheritdoc />
    public string AccessToken => this.httpClient.AccessToken;

    #endregion

    #region Public Methods and Operators

    #region Authentication

    /// <inheritdoc />
    public Task LogOut()
    {
      // Shorthand with no cancellation. The same pattern is used by the other non-async overloads
      // below.
      return this.LogOutAsync(CancellationToken.None);
    }

    /// <inheritdoc />
    public async Task LogOutAsync(CancellationToken cancellationToken)
    {
      // A ModelExchangerException whose inner exception is an HttpRequestException is downgraded
      // to a warning. Any other ModelExchangerException is rethrown, and exceptions of other types
      // propagate. In those cases the token reset below does not run.
      try
      {
        await this.httpClient.DeleteAsync(this.urlConstants.Authentication(), HttpClientTimeout.Default, cancellationToken).ConfigureAwait(false);
      }
      catch (ModelExchangerException exception)
      {
        if (exception.InnerException is HttpRequestException)
        {
          // Logout still completes locally after this warning, so a connection problem cannot
          // leave the client holding an old token.
          this.eventService.Publish(LogEvent.Warn($"Attempt to logout failed in BIM+ because: {exception.InnerException.Message}"));
        }
        else
        {
          throw;
        }
      }

      // The local token is cleared after the server call or the logged network failure. With a
      // null token, AuthenticateAsync skips its second branch whatever the expiry date says.
      this.httpClient.AccessToken = null;
      // The expiry is set to one hour before the current UTC time, next to the cleared token.
      this.httpClient.AccessTokenExpiresOn = DateTime.UtcNow.AddHours(-1);
    }

    /// <inheritdoc />
    public Task Authenticate(BimPlusApiConnectionInfo connectionInfo)
    {
      return this.AuthenticateAsync(connectionInfo, CancellationToken.None);
    }

    /// <inheritdoc />
    public async Task AuthenticateAsync(BimPlusApiConnectionInfo connectionInfo, CancellationToken cancellationToken)
    {
      // Three paths follow. A still-valid token on the connection info is adopted. Otherwise a
      // still-valid token already on this client is copied back to the caller. Otherwise a
      // username and password login is made.
      connectionInfo.IsNotNull(nameof(connectionInfo));
      this.eventService.Publish(LogEvent.Trace("Authenticating with BIM+"));
      // The API URL and team slug are set before the branches, so the token-reuse paths also
      // switch the client to the caller's API and team.
      this.urlConstants.SetApiUrl(connectionInfo.ApiUrl);
      this.TeamSlug = connectionInfo.TeamSlug;

      // Validity means a non-blank token and an expiry later than local now. For example, a token
      // that expires in ten minutes is reused without any network call, and one that expired a
      // minute ago falls through.
      if (!string.IsNullOrWhiteSpace(connectionInfo.AccessToken) && connectionInfo.AccessTokenExpiresOn > DateTime.Now)
      {
        this.httpClient.AccessToken = connectionInfo.AccessToken;
        this.httpClient.AccessTokenExpiresOn = connectionInfo.AccessTokenExpiresOn;
      }
      else if (!string.IsNullOrWhiteSpace(this.httpClient.AccessToken) && this.httpClient.AccessTokenExpiresOn > DateTime.Now)
      {
        // No request is needed here. The caller's connection info is updated with this client's
        // current token and expiry.
        this.SetAccessTokenToConnectionInfo(connectionInfo);
      }
      else
      {
        // Credentials are only required on this path, so callers that supply a valid token can
        // leave them empty.
        connectionInfo.UserName.IsNotNullOrWhiteSpace(nameof(connectionInfo.UserName));
        connectionInfo.Password.IsNotNullOrWhiteSpace(nameof(connectionInfo.Password));
        AuthenticationRequest authenticationRequest = new AuthenticationRequest
        {
          UserId = connectionInfo.UserName,
          Password = connectionInfo.Password,
          RememberMe = connectionInfo.RememberMe
        };

        // The credentials are posted. The returned token is stored on the HTTP client first and
        // then mirrored into the caller's connection info.
        IAuthenticationResponse authenticationResponse = await this.httpClient
          .PostAsync<AuthenticationRequest, AuthenticationResponse>(this.urlConstants.Authentication(), authenticationRequest, HttpClientTimeout.Default, cancellationToken)
          .ConfigureAwait(false);
        this.StoreAccessToken(authenticationResponse);
        this.SetAccessTokenToConnectionInfo(connectionInfo);
      }
    }

    /// <summary>
    /// Writes to the caller's connection info object, so the caller can persist the token and pass
    /// it back on the next AuthenticateAsync.
    /// </summary>
    private void SetAccessTokenToConnectionInfo(BimPlusApiConnectionInfo connectionInfo)
    {
      connectionInfo.AccessToken = this.httpClient.AccessToken;
      connectionInfo.AccessTokenExpiresOn = this.httpClient.AccessTokenExpiresOn;
    }

    /// <summary>
    /// Shared by password login and cross authentication. The expiry is computed locally from
    /// ExpiresIn seconds: a response with ExpiresIn 3600 received at 10:00 local time expires at
    /// 11:00.
    /// </summary>
    private void StoreAccessToken(IAuthenticationResponse response)
    {
      this.httpClient.AccessToken = response.AccessToken;
      this.httpClient.AccessTokenExpiresOn = DateTime.Now.AddSeconds(response.ExpiresIn);
    }

    /// <inheritdoc />
    public Task<string> RequestCrossTokenAsync()
    {
      return this.RequestCrossTokenAsync(CancellationToken.None);
    }

    /// <inheritdoc />
    public async Task<string> RequestCrossTokenAsync(CancellationToken cancellationToken)
    {
      // Posts to the cross-token URL with no request body and returns only the CrossToken field.
      // This PostAsync overload is called with just the URL.
      CrossTokenResponse response = await this.httpClient
                                          .PostAsync<CrossTokenResponse>(this.urlConstants.CrossToken())
                                          .ConfigureAwait(false);
      return response.CrossToken;
    }

    /// <inheritdoc />
    public Task CrossAuthenticateAsync(BimPlusApiCrossTokenConnectionInfo crossTokenInfo)
    {
      return this.CrossAuthenticateAsync(crossTokenInfo, CancellationToken.None);
    }

    /// <inheritdoc />
    public async Task CrossAuthenticateAsync(BimPlusApiCrossTokenConnectionInfo crossTokenInfo, CancellationToken cancellationToken)
    {
      crossTokenInfo.IsNotNull(nameof(crossTokenInfo));
      // The API URL is switched before the exchange, so the cross-authentication URL already
      // points at the target API.
      this.urlConstants.SetApiUrl(crossTokenInfo.APIUrl);

      // The cross token is exchanged for an access token, which StoreAccessToken keeps exactly
      // like a password login.
      var request = new CrossAuthenticationRequest(crossTokenInfo.CrossToken);
      var response = await this.httpClient
        .PostAsync<CrossAuthenticationRequest, CrossAuthenticationResponse>(this.urlConstants.CrossAuthentication(), request, HttpClientTimeout.Default, cancellationToken)
        .ConfigureAwait(false);
      this.StoreAccessToken(response);
      // The team slug is only changed after the exchange succeeds. A failed exchange throws and
      // leaves the previous slug in place.
      this.TeamSlug = crossTokenInfo.TeamSlug;
    }

    #endregion
    
    /// <inheritdoc />
    public async Task<BimPlusUserInfo> GetCurrentUserInfoAsync(CancellationToken cancellation = default(CancellationToken))
    {
      // Only the Id and Email of the current user are passed on to the result.
      var response = await this.httpClient.GetAsync<UserResponse>(this.urlConstants.CurrentUserInfo());

      return new BimPlusUserInfo(response.Id, response.Email);
    }

    #region Project and team

    /// <inheritdoc />
    public Task<BimPlusApiTeam[]> GetTeams()
    {
      return this.GetTeamsAsync(CancellationToken.None);
    }

    /// <inheritdoc />
    public Task<BimPlusApiTeam[]> GetTeamsAsync(CancellationToken cancellationToken)
    {
      // The team list is not scoped by TeamSlug, unlike the project and object calls.
      string url = this.urlConstants.Teams();
      return this.httpClient.GetAsync<BimPlusApiTeam[]>(url, HttpClientTimeout.Default, cancellationToken);
    }

    /// <inheritdoc />
    public Task<BimPlusApiTeam> GetCurrentTeam()
    {
      return this.GetCurrentTeamAsync(CancellationToken.None);
    }

    /// <inheritdoc />
    public Task<BimPlusApiTeam> GetCurrentTeamAsync(CancellationToken cancellationToken)
    {
      // Reads the team named by TeamSlug, which authentication sets.
      string url = this.urlConstants.Team(this.TeamSlug);
      return this.httpClient.GetAsync<BimPlusApiTeam>(url, HttpClientTimeout.Default, cancellationToken);
    }

    /// <inheritdoc />
    public Task<BimPlusApiProject[]> GetProjects()
    {
      return this.GetProjectsAsync(CancellationToken.None);
    }

    /// <inheritdoc />
    public async Task<BimPlusApiProject[]> GetProjectsAsync(CancellationToken cancellationToken)
    {
      string url = this.urlConstants.Projects(this.TeamSlug);
      var projects = await this.httpClient.GetAsync<ProjectResponse[]>(url, HttpClientTimeout.Default, cancellationToken);
      // Each project response goes through CreateProjectFromResponse, which also turns missing
      // rights into a default rights set.
      return projects.Select(this.CreateProjectFromResponse).ToArray();
    }

    /// <inheritdoc />
    public Task<BimPlusApiProject> GetProject(Guid projectId)
    {
      return this.GetProjectAsync(projectId, CancellationToken.None);
    }

    /// <inheritdoc />
    public async Task<BimPlusApiProject> GetProjectAsync(Guid projectId, CancellationToken cancellationToken)
    {
      string url = this.urlConstants.ProjectDetails(this.TeamSlug, projectId);
      var projectResponse = await this.httpClient.GetAsync<ProjectResponse>(url, HttpClientTimeout.Default, cancellationToken).ConfigureAwait(false);
      return this.CreateProjectFromResponse(projectResponse);
    }

    /// <inheritdoc />
    public Task<BimPlusApiProject> CreateProject(string projectName)
    {
      return this.CreateProjectAsync(projectName, CancellationToken.None);
    }

    /// <inheritdoc />
    public async Task<BimPlusApiProject> CreateProjectAsync(string projectName, CancellationToken cancellationToken)
    {
      // Creating a project takes two requests: a POST that creates the project, then a PUT that
      // writes a content attribute onto the new project's object.
      projectName.IsNotNullOrWhiteSpace(nameof(projectName));

      string url = this.urlConstants.Projects(this.TeamSlug);
      var request = new ProjectRequest {Name = projectName};

      var projectResponse = await this.httpClient.PostAsync<ProjectRequest, ProjectResponse>(url, request);

      // Writes a single fixed entry into the project object's "content" attribute group. The key
      // and the value are fixed GUID strings and are used as given.
      var objectRequest = new ObjectRequest
      {
        Type = "Project",
        Attributes = new Dictionary<string, Dictionary<string, object>>
        {
          {
            "content", new Dictionary<string, object>
            {
              {"3d7404a8-f2e7-4418-b87a-daf1597cfb49", "2afbee83-2e57-4690-814c-089819111366"}
            }
          }
        }
      };

      // The object URL uses the id returned by the POST. If this PUT fails, the project already
      // exists on the server, and the exception propagates without the project being returned.
      await this.httpClient.PutAsync(this.urlConstants.Object(this.TeamSlug, projectResponse.Id), objectRequest);
      return this.CreateProjectFromResponse(projectResponse);
    }

    /// <inheritdoc />
    public Task DeleteProject(Guid projectId)
    {
      return this.DeleteProjectAsync(projectId, CancellationToken.None);
    }

    /// <inheritdoc />
    public Task DeleteProjectAsync(Guid projectId, CancellationToken cancellationToken)
    {
      // Deletion sends DELETE to the same URL that GetProjectAsync reads from.
      string url = this.urlConstants.ProjectDetails(this.TeamSlug, projectId);
      return this.httpClient.DeleteAsync(url);
    }

    #endregion

    #region Division

    /// <inheritdoc />
    public Task<BimPlusApiDivision> GetDivision(Guid divisionId)
    {
      return this.GetDivisionAsync(divisionId, CancellationToken.None);
    }

    /// <inheritdoc />
    public async Task<BimPlusApiDivision> GetDivisionAsync(Guid divisionId, CancellationToken cancellationToken)
    {
      this.eventService.Publish(LogEvent.Trace($"Retrieving division with ID {divisionId}"));
      // Reading, updating and deleting a division all use the same division URL.
      string url = this.urlConstants.Division(this.TeamSlug, divisionId);
      var divisionResponse = await this.httpClient.GetAsync<DivisionResponse>(url, HttpClientTimeout.Default, cancellationToken).ConfigureAwait(false);
      return this.CreateDivisionFromResponse(divisionResponse);
    }

    /// <inheritdoc />
    public async Task<Guid> GetDivisionEtagAsync(Guid divisionId, CancellationToken cancellationToken)
    {
      this.eventService.Publish(LogEvent.Trace($"Retrieving E-Tag for division with ID {divisionId}"));
      string url = this.urlConstants.Division(this.TeamSlug, divisionId);
      // A HEAD request with the short timeout fetches only the headers, not the division body.
      var response = await this.httpClient.HeadAsync(url, HttpClientTimeout.Short, cancellationToken).ConfigureAwait(false);
      // The header name comes from the enum name, "ETag". The first value has its quotes removed
      // and is parsed as a Guid: "\"<guid>\"" becomes <guid>. A value that is not a Guid makes
      // Guid.Parse throw a FormatException.
      if (response.ContainsKey(HttpResponseHeader.ETag.ToString()))
      {
        return Guid.Parse(response[HttpResponseHeader.ETag.ToString()].First().Replace("\"", ""));
      }

      // Guid.Empty is returned when the response has no ETag header.
      return Guid.Empty;
    }

    /// <inheritdoc />
    public Task<BimPlusApiDivision[]> GetDivisions(Guid projectId)
    {
      return this.GetDivisionsAsync(projectId, CancellationToken.None);
    }

    /// <inheritdoc />
    public async Task<BimPlusApiDivision[]> GetDivisionsAsync(Guid projectId, CancellationToken cancellationToken)
    {
      string url = this.urlConstants.ProjectDivisions(this.TeamSlug, projectId);
      var divisions = await this.httpClient.GetAsync<DivisionResponse[]>(url, HttpClientTimeout.Default, cancellationToken).ConfigureAwait(false);
      // Each division response is mapped separately through CreateDivisionFromResponse, in the
      // order the server returned them.
      return divisions.Select(this.CreateDivisionFromResponse).ToArray();
    }

    /// <inheritdoc />
    [Obsolete("Use GetGeometryTemplatesAsync instead")]
    public async Task<IReadOnlyList<SolidTemplateAndTransformations>> GetDivisionGeometryObjectsAsync(Guid topologyId, int? revision, GeometryDownloadMethod downloadMethod = GeometryDownloadMethod.MeshPrecached, CancellationToken cancellationToken = default(CancellationToken))
    {
      // Delegates to GetGeometryTemplatesAsync and drops the project offset, returning only the
      // merged geometry.
      var templates = await this.GetGeometryTemplatesAsync(topologyId, revision, downloadMethod, cancellationToken);

      return templates.Geometry;
    }

    /// <inheritdoc />
    public async Task<BimPlusGeometryTemplates> GetGeometryTemplatesAsync(Guid topologyId, int? revision, GeometryDownloadMethod method = GeometryDownloadMethod.MeshPrecached, CancellationToken cancellationToken = default(CancellationToken))
    {
      // Revision 0 passes this range check, while GetStructuralModelObjectsAsync requires at least
      // 1.
      Guard.IsNotEmpty(topologyId, nameof(topologyId));
      if (revision != null)
      {
        Guard.IsInRange(revision.Value, 0, int.MaxValue, nameof(revision));
      }

      // The geometry request starts without being awaited, so it runs at the same time as the
      // template request below. A null element type means no element-type filter.
      var geometryObjectDownloadTask = this.httpClient.GetAsync<GeometryResponse>(this.urlConstants.ObjectGeometry(BimPlusGeometryFormat.Polyeder, this.TeamSlug, topologyId, revision, method, null), HttpClientTimeout.Long, cancellationToken);

      // When the method is not MeshPrecached, this task is already completed with an empty array,
      // and no template request is made.
      var templatesDownloadTask = this.GetGeometryTemplates(topologyId, revision, method, cancellationToken);

      // If either task fails, awaiting WhenAll rethrows. Reaching the next line means both Result
      // reads return immediately without blocking.
      await Task.WhenAll(geometryObjectDownloadTask, templatesDownloadTask).ConfigureAwait(false);

      // The project offset is taken from the geometry response. Its objects and the templates are
      // combined by the converter into one geometry list.
      return new BimPlusGeometryTemplates(ConvertToBimPlusProjectOffSet(geometryObjectDownloadTask.Result), this.MergeGeometry(geometryObjectDownloadTask.Result.Objects, templatesDownloadTask.Result));
    }

    /// <summary>
    /// Both GetGeometryTemplatesAsync overloads call this helper. Returning a completed empty task
    /// for the other download methods lets callers treat both requests the same way in
    /// Task.WhenAll.
    /// </summary>
    private Task<TemplateResponse[]> GetGeometryTemplates(Guid topologyId, int? revision, GeometryDownloadMethod downloadMethod, CancellationToken cancellationToken = default(CancellationToken))
    {
      if (downloadMethod != GeometryDownloadMethod.MeshPrecached)
      {
        return Task.FromResult(new TemplateResponse[] { });
      }

      // Concatenating a null string adds nothing. Revision 3 gives
      // ".../templates/meshblob?revision=3", and a null revision gives ".../templates/meshblob".
      return this.httpClient.GetAsync<TemplateResponse[]>(this.urlConstants.Object(this.TeamSlug, topologyId) + "/templates/meshblob" + (revision != null ? "?revision=" + revision.Value : null), HttpClientTimeout.Long, cancellationToken);
    }

    private IReadOnlyList<SolidTemplateAndTransformations> MergeGeometry(IReadOnlyList<GeometryObject> geometryObjects, IReadOnlyList<TemplateResponse> templates)
    {
      // The constructor does not validate the converter, so it is checked here before the first
      // geometry conversion.
      this.geometryConverter.IsNotNull("geometryConverter");

      return this.geometryConverter.Convert(geometryObjects, templates);
    }
    /// <inheritdoc />
    [Obsolete("Use GetGeometryTemplatesAsync instead")]
    public async Task<IReadOnlyList<SolidTemplateAndTransformations>> GetDivisionGeometryObjectsAsync(Guid topologyId, IReadOnlyCollection<Guid> disciplineIds, int? revision, GeometryDownloadMethod downloadMethod = GeometryDownloadMethod.MeshPrecached, CancellationToken cancellationToken = default(CancellationToken))
    {

      // Delegates to the discipline-filtered GetGeometryTemplatesAsync and drops the project
      // offset.
      var templates = await this.GetGeometryTemplatesAsync(topologyId, disciplineIds, revision, downloadMethod, cancellationToken);

      return templates.Geometry;
    }

    /// <inheritdoc />
    public async Task<BimPlusGeometryTemplates> GetGeometryTemplatesAsync(Guid topologyId, IReadOnlyCollection<Guid> disciplineIds, int? revision, GeometryDownloadMethod method = GeometryDownloadMethod.MeshPrecached, CancellationToken cancellationToken = default(CancellationToken))
    {
      Guard.IsNotEmpty(topologyId, nameof(topologyId));
      Guard.IsNotNull(disciplineIds, nameof(disciplineIds));
      // At least one discipline is required, because the offset below is read from the first
      // discipline's response.
      Guard.HasAtLeastNElements(disciplineIds, 1, nameof(disciplineIds));
      if (revision != null)
      {
        Guard.IsInRange(revision.Value, 0, int.MaxValue, nameof(revision));
      }

      // One geometry request per discipline, all started at once. ToArray runs the lazy Select a
      // single time. Without it, every later enumeration would start another round of requests.
      var responseTasks = disciplineIds.Select(disciplineId => this.httpClient.GetAsync<GeometryResponse>(this.urlConstants.ObjectDisciplineGeometry(BimPlusGeometryFormat.Polyeder, this.TeamSlug, topologyId, disciplineId, revision, method),HttpClientTimeout.Long, cancellationToken)).ToArray();

      var templatesResponseTask = this.GetGeometryTemplates(topologyId, revision, method, cancellationToken);
      
      // Cast<Task> lets the typed geometry tasks and the template task share a single WhenAll
      // call.
      await Task.WhenAll(responseTasks.Cast<Task>().Concat(new[] { templatesResponseTask })).ConfigureAwait(false);

      // The offset comes from the first discipline's response only. Objects from all disciplines
      // are flattened in disciplineIds order: two disciplines with 3 and 5 objects pass 8 objects
      // to the converter.
      return new BimPlusGeometryTemplates(ConvertToBimPlusProjectOffSet(responseTasks.First().Result), this.MergeGeometry(responseTasks.Select(t => t.Result).SelectMany(r => r.Objects).ToArray(), templatesResponseTask.Result));
    }

    /// <inheritdoc />
    public Task<BimPlusApiDivision> CreateDivision(BimPlusApiProject project, string divisionName)
    {
      return this.CreateDivisionAsync(project, divisionName, CancellationToken.None);
    }

    /// <inheritdoc />
    public Task<BimPlusApiDivision> CreateDivisionAsync(BimPlusApiProject project, string divisionName, CancellationToken cancellationToken)
    {
      // The project and the name are validated here before delegating to the overload that takes
      // the project id.
      project.IsNotNull(nameof(project));
      divisionName.IsNotNullOrWhiteSpace(nameof(divisionName));
      return this.CreateDivisionAsync(project.Id, divisionName, cancellationToken);
    }

    /// <inheritdoc />
    public async Task<BimPlusApiDivision> CreateDivisionAsync(Guid projectId, string divisionName, CancellationToken cancellationToken)
    {
      // The creation request carries only the division name. The server's response becomes the
      // returned division.
      var request = new DivisionRequest(divisionName);
      string url = this.urlConstants.ProjectDivisions(this.TeamSlug, projectId);
      var responseResult = await this.httpClient.PostAsync<DivisionRequest, DivisionResponse>(url, request, HttpClientTimeout.Default, cancellationToken).ConfigureAwait(false);
      return this.CreateDivisionFromResponse(responseResult);
    }

    /// <inheritdoc />
    public Task DeleteDivision(Guid divisionId)
    {
      return this.DeleteDivisionAsync(divisionId, CancellationToken.None);
    }

    /// <inheritdoc />
    public Task DeleteDivisionAsync(Guid divisionId, CancellationToken cancellationToken)
    {
      string url = this.urlConstants.Division(this.TeamSlug, divisionId);
      // Division deletion uses the long timeout, unlike project and object deletion.
      return this.httpClient.DeleteAsync(url, HttpClientTimeout.Long, cancellationToken);
    }

    /// <inheritdoc />
    public Task<BimPlusApiDivision> UpdateDivision(BimPlusApiDivision division)
    {
      return this.UpdateDivisionAsync(division, CancellationToken.None);
    }

    /// <inheritdoc />
    public async Task<BimPlusApiDivision> UpdateDivisionAsync(BimPlusApiDivision division, CancellationToken cancellationToken)
    {
      division.IsNotNull(nameof(division));

      // The update request carries only Name and TopologyId. Other fields of the division are not
      // sent.
      var requestBackend = this.CreateRequestFromDivision(division);
      string url = this.urlConstants.Division(this.TeamSlug, division.Id);
      var responseBackend = await this.httpClient.PutAsync<DivisionRequest, DivisionResponse>(url, requestBackend, HttpClientTimeout.Default, cancellationToken).ConfigureAwait(false);
      return this.CreateDivisionFromResponse(responseBackend);
    }

    /// <summary>
    /// Copies Id, Name, ProjectId and TopologyId from the response. It is used by every division
    /// read, create and update.
    /// </summary>
    private BimPlusApiDivision CreateDivisionFromResponse(DivisionResponse response)
    {
      var backendDivision = new BimPlusApiDivision
      {
        Id = response.Id,
        Name = response.Name,
        ProjectId = response.ProjectId,
        TopologyId = response.TopologyId
      };
      return backendDivision;
    }

    /// <summary>
    /// Builds the request body for division updates from the division's name and topology id.
    /// </summary>
    private DivisionRequest CreateRequestFromDivision(BimPlusApiDivision division)
    {
      return new DivisionRequest(division.Name)
      {
        TopologyId = division.TopologyId
      };
    }

    #endregion

    #region Revision

    /// <inheritdoc />
    public Task<BimPlusApiRevision> CreateDivisionRevision(Guid divisionId, string revisionName, string description = null)
    {
      return this.CreateDivisionRevisionAsync(divisionId, revisionName, CancellationToken.None, description);
    }

    /// <inheritdoc />
    public async Task<BimPlusApiRevision> CreateDivisionRevisionAsync(Guid divisionId, string revisionName, CancellationToken cancellationToken, string description = null)
    {
      // The trace is published before the name is validated, so an invalid name is still logged
      // before the guard rejects it.
      this.eventService.Publish(LogEvent.Trace($"Creating new division revision '{revisionName}'"));
      revisionName.IsNotNullOrWhiteSpace(nameof(revisionName));
      RevisionRequest revisionrequest = new RevisionRequest
      {
        Name = revisionName,
        Description = description
      };
      // Revisions are created under the division, and the response is mapped through
      // CreateRevisionFromResponse.
      string factoryUrl = this.urlConstants.DivisionRevisions(this.TeamSlug, divisionId);
      var response = await this.httpClient.PostAsync<RevisionRequest, RevisionResponse>(factoryUrl, revisionrequest, HttpClientTimeout.Default, cancellationToken).ConfigureAwait(false);
      return this.CreateRevisionFromResponse(response);
    }

    /// <inheritdoc />
    public async Task<BimPlusApiRevision> UpdateRevisionInfoAsync(Guid revisionId, string revisionName, string description = null, CancellationToken? cancellationToken = null)
    {
      this.eventService.Publish(LogEvent.Trace($"Update the revision info '{revisionName}'"));
      revisionId.IsNotEmpty(nameof(revisionId));
      revisionName.IsNotNullOrWhiteSpace(nameof(revisionName));
      var updateRevisionRequest = new RevisionRequest
      {
        Name = revisionName,
        Description = description
      };
      // The revision is addressed by its own id, not through its division. A null cancellation
      // token becomes CancellationToken.None.
      var response = await this.httpClient.PutAsync<RevisionRequest, RevisionResponse>(this.urlConstants.Revision(this.TeamSlug, revisionId), updateRevisionRequest, HttpClientTimeout.Default, cancellationToken ?? CancellationToken.None).ConfigureAwait(false);
      return this.CreateRevisionFromResponse(response);
    }

    /// <inheritdoc />
    public Task<BimPlusApiRevision[]> GetDivisionRevisions(Guid divisionId)
    {
      return this.GetDivisionRevisionsAsync(divisionId, CancellationToken.None);
    }

    /// <inheritdoc />
    public async Task<BimPlusApiRevision[]> GetDivisionRevisionsAsync(Guid divisionId, CancellationToken cancellationToken)
    {
      string url = this.urlConstants.DivisionRevisions(this.TeamSlug, divisionId);
      var revisions = await this.httpClient.GetAsync<RevisionResponse[]>(url, HttpClientTimeout.Default, cancellationToken);
      // Each revision response is mapped through CreateRevisionFromResponse, in the server's
      // order.
      return revisions.Select(this.CreateRevisionFromResponse).ToArray();
    }

    #endregion

    #region Discipline

    /// <inheritdoc />
    public Task<IReadOnlyList<BimPlusApiDiscipline>> GetDisciplines(Guid divisionId)
    {
      return this.GetDisciplinesAsync(divisionId, CancellationToken.None);
    }

    /// <inheritdoc />
    public async Task<IReadOnlyList<BimPlusApiDiscipline>> GetDisciplinesAsync(Guid divisionId, CancellationToken cancellationToken)
    {
      string url = this.urlConstants.DivisionDisciplines(this.TeamSlug, divisionId);
      var disciplines = await this.httpClient.GetAsync<DisciplineResponse[]>(url, HttpClientTimeout.Default, cancellationToken).ConfigureAwait(false);
      // Disciplines are mapped to (Id, Name) pairs in the server's order.
      return disciplines.Select(this.CreateBimPlusApiDisciplineFromResponse).ToArray();
    }

    private BimPlusApiDiscipline CreateBimPlusApiDisciplineFromResponse(DisciplineResponse response)
    {
      return new BimPlusApiDiscipline(response.Id, response.Name);
    }

    #endregion

    /// <summary>
    /// Maps the response's RevisionNr onto RevisionNumber. Creating, updating and listing revisions
    /// all share this mapping.
    /// </summary>
    private BimPlusApiRevision CreateRevisionFromResponse(RevisionResponse response)
    {
      var backendRevision = new BimPlusApiRevision
      {
        Id = response.Id,
        ProjectId = response.ProjectId,
        DivisionId = response.DivisionId,
        Name = response.Name,
        RevisionNumber = response.RevisionNr,
        Description = response.Description
      };
      return backendRevision;
    }

    #region Revision comparison

    /// <inheritdoc />
    public Task<BimPlusApiRevisionCompare> CalculateRevisionCompare(Guid divisionId, int higherRevisionNumber, int lowerRevisionNumber)
    {
      return this.CalculateRevisionCompareAsync(divisionId, higherRevisionNumber, lowerRevisionNumber, CancellationToken.None);
    }

    /// <inheritdoc />
    public async Task<BimPlusApiRevisionCompare> CalculateRevisionCompareAsync(Guid divisionId, int higherRevisionNumber, int lowerRevisionNumber, CancellationToken cancellationToken)
    {
      // The guard compares the two revision numbers before any URL is built, so bad arguments
      // never reach the server.
      higherRevisionNumber.IsLargerThanOtherArgument(lowerRevisionNumber, nameof(higherRevisionNumber), nameof(lowerRevisionNumber));
      string factoryUrl = this.urlConstants.RevisionComparison(this.TeamSlug, divisionId, higherRevisionNumber, lowerRevisionNumber);
      // Same URL as GetRevisionCompareAsync, but sent as a POST with no body, while that method
      // reads it with a GET. Both map the response the same way.
      var response = await this.httpClient.PostAsync<RevisionCompareResponse>(factoryUrl, HttpClientTimeout.Default, cancellationToken).ConfigureAwait(false);
      return this.CreateBimPlusApiRevisionCompareFromResponse(response);
    }

    /// <inheritdoc />
    public Task<BimPlusApiRevisionCompare> GetRevisionCompare(Guid divisionId, int higherRevisionNumber, int lowerRevisionNumber)
    {
      return this.GetRevisionCompareAsync(divisionId, higherRevisionNumber, lowerRevisionNumber, CancellationToken.None);
    }

    /// <inheritdoc />
    public async Task<BimPlusApiRevisionCompare> GetRevisionCompareAsync(Guid divisionId, int higherRevisionNumber, int lowerRevisionNumber, CancellationToken cancellationToken)
    {
      higherRevisionNumber.IsLargerThanOtherArgument(lowerRevisionNumber, nameof(higherRevisionNumber), nameof(lowerRevisionNumber));
      string factoryUrl = this.urlConstants.RevisionComparison(this.TeamSlug, divisionId, higherRevisionNumber, lowerRevisionNumber);
      // Reads the comparison result from the same URL that CalculateRevisionCompareAsync posts to.
      var response = await this.httpClient.GetAsync<RevisionCompareResponse>(factoryUrl, HttpClientTimeout.Default, cancellationToken);
      return this.CreateBimPlusApiRevisionCompareFromResponse(response);
    }

    /// <summary>
    /// Each of the four result groups is filled only when the response group is non-null and has at
    /// least one object. Otherwise the property keeps whatever BimPlusApiRevisionCompare
    /// initialises it to.
    /// </summary>
    private BimPlusApiRevisionCompare CreateBimPlusApiRevisionCompareFromResponse(RevisionCompareResponse response)
    {
      var revisionCompare = new BimPlusApiRevisionCompare
      {
        DivisionId = response.DivisionId,
        Status = response.Status,
        IsUpToDate = response.IsUpToDate,
        FirstRevision = response.FirstRevision,
        SecondRevision = response.SecondRevision
      };

      if (response.Inserted != null && response.Inserted.ResultObjects.Length > 0)
      {
        // Inserted entries map only the First side (first true, second false). Entries whose first
        // object is a connection type come back null and are filtered out.
        revisionCompare.Inserted = response.Inserted.ResultObjects.Select(x => this.CreateBimPlusApiRevisionComparisonFromResponse(x, true, false)).Where(x => x != null).ToArray();
      }

      if (response.Changed != null && response.Changed.ResultObjects.Length > 0)
      {
        // Changed entries map both sides, and either side being a connection type drops the entry.
        revisionCompare.Changed = response.Changed.ResultObjects.Select(x => this.CreateBimPlusApiRevisionComparisonFromResponse(x, true, true)).Where(x => x != null).ToArray();
      }

      if (response.ChangedGeometry != null && response.ChangedGeometry.ResultObjects.Length > 0)
      {
        // Geometry changes follow the same rule as Changed: both sides are mapped and either may
        // exclude the entry.
        revisionCompare.ChangedGeometry = response.ChangedGeometry.ResultObjects.Select(x => this.CreateBimPlusApiRevisionComparisonFromResponse(x, true, true)).Where(x => x != null).ToArray();
      }

      if (response.Deleted != null && response.Deleted.ResultObjects.Length > 0)
      {
        // Deleted entries map only the Second side (first false, second true), so response.First
        // is never read for them.
        revisionCompare.Deleted = response.Deleted.ResultObjects.Select(x => this.CreateBimPlusApiRevisionComparisonFromResponse(x, false, true)).Where(x => x != null).ToArray();
      }

      return revisionCompare;
    }

    /// <summary>
    /// Returns null for excluded entries, and the caller filters those out. Only the sides selected
    /// by the flags are read. For example, an Inserted entry whose First.Type is
    /// "RelConnectsStructuralMember" returns null without touching Second.
    /// </summary>
    private BimPlusApiRevisionComparison CreateBimPlusApiRevisionComparisonFromResponse(RevisionComparisonResultResponse response, bool first = true, bool second = true)
    {
      // Connection types are excluded from the comparison to avoid wrong object assignment
      if (first)
      {
        if (response.First.Type == "RelConnectsStructuralMember" || response.First.Type == "RelConnectsStructuralActivity")
        {
          return null;
        }
      }

      if (second)
      {
        if (response.Second.Type == "RelConnectsStructuralMember" || response.Second.Type == "RelConnectsStructuralActivity")
        {
          return null;
        }
      }
      // A side that was not selected is left as null in the result instead of being mapped from
      // the response.
      var comparison = new BimPlusApiRevisionComparison
      {
        ComparisonObjectId = response.ComparisonObjectId,
        DisciplineId = response.DisciplineId,
        LatestTopologyId = response.LastTopologyId,
        First = first ? new BimPlusApiRevisionComparisonObject
        {
          Id = response.First.Id,
          Name = response.First.Name,
          Type = response.First.Type
        } : null,
        Second = second ? new BimPlusApiRevisionComparisonObject
        {
          Id = response.Second.Id,
          Name = response.Second.Name,
          Type = response.Second.Type
        } : null
      };
      return comparison;
    }

    #endregion

    #region Object

    /// <inheritdoc />
    public Task<BimPlusApiObject> GetObject(Guid objectId)
    {
      // The shorthand passes no revision number, so the object is read at whatever revision the
      // server returns by default.
      return this.GetObjectAsync(objectId, CancellationToken.None);
    }

    /// <inheritdoc />
    public async Task<BimPlusApiObject> GetObjectAsync(Guid objectId, CancellationToken cancellationToken, int? revisionNumber = null)
    {
      this.eventService.Publish(LogEvent.Trace($"Retrieving object with ID {objectId}"));
      // The URL always starts with "?internal=true", so the revision can be appended with "&":
      // revision 4 gives "...?internal=true&revision=4".
      string url = this.urlConstants.Object(this.TeamSlug, objectId) + "?internal=true";
      if (revisionNumber != null)
      {
        url += $"&revision={revisionNumber}";
      }
      var response = await this.httpClient.GetAsync<ObjectResponse>(url, HttpClientTimeout.Default, cancellationToken).ConfigureAwait(false);
      // The object goes through the shared mapping, which also converts any children and relations
      // in the response.
      return this.CreateBimPlusObjectFromResponse(response);
    }

    /// <inheritdoc />
    public Task<BimPlusApiObject[]> GetObjects(Guid topologyId, string filter, GetObjectsFilterType filterType)
    {
      // The shorthand chain ends in GetObjectsAsync with no revision and no cancellation.
      return this.GetObjects(topologyId, filter, filterType, null);
    }

    /// <inheritdoc />
    public Task<BimPlusApiObject[]> GetObjectsAsync(Guid topologyId, string filter, GetObjectsFilterType filterType, CancellationToken cancellationToken)
    {
      return this.GetObjectsAsync(topologyId, filter, filterType, null, cancellationToken);
    }

    /// <inheritdoc />
    public Task<BimPlusApiObject[]> GetObjects(Guid topologyId, string filter, GetObjectsFilterType filterType, int? revisionNumber)
    {
      return this.GetObjectsAsync(topologyId, filter, filterType, revisionNumber, CancellationToken.None);
    }

    /// <inheritdoc />
    public async Task<BimPlusApiObject[]> GetObjectsAsync(Guid topologyId, string filter, GetObjectsFilterType filterType, int? revisionNumber, CancellationToken cancellationToken)
    {
      // A blank filter is rejected before any URL is built, and filterType must be a defined enum
      // value.
      filter.IsNotNullOrWhiteSpace(nameof(filter));
      filterType.IsDefined(nameof(filterType));
      StringBuilder urlExtension = new StringBuilder("?internal=true");
      // Layer adds "&layer=", while OfType and ElementType both add "&type=". Any other defined
      // value adds no filter. Layer with "Walls" gives "?internal=true&layer=Walls".
      switch (filterType)
      {
        case GetObjectsFilterType.Layer:
          urlExtension.Append("&layer=" + filter);
          break;
        case GetObjectsFilterType.OfType:
        case GetObjectsFilterType.ElementType:
          urlExtension.Append("&type=" + filter);
          break;
      }
      if (revisionNumber != null)
      {
        urlExtension.Append($"&revision={revisionNumber}");
      }
      // The filter text is appended exactly as the caller passed it. This GetAsync overload takes
      // only the URL.
      var structureObjectResponses = await this.httpClient.GetAsync<ObjectResponse[]>($"{this.urlConstants.Object(this.TeamSlug, topologyId)}{urlExtension}").ConfigureAwait(false);
      // After mapping, objects whose ElementType equals either of two fixed GUIDs are dropped from
      // the result.
      return structureObjectResponses.Select(this.CreateBimPlusObjectFromResponse).Where(x => x.ElementType != new Guid("352a7357-6ac5-4d2a-9d6d-a3ac3ab1f32b") && x.ElementType != new Guid("6f04cf6c-80a6-4170-ae66-1ee6c72a634b")).ToArray();
    }

    /// <inheritdoc />
    [Obsolete("Use GetObjectsGeometryDictionary instead")]
    public async Task<IDictionary<Guid, BimPlusBytePolyeder>> GetObjectsGeometryAsync(Guid topologyId, Guid elementType, int? revisionNumber, CancellationToken cancellationToken)
    {
      // Downloads polyeder blobs filtered by element type. ToDictionary copies the converter's
      // result into a new dictionary.
      var response = await this.httpClient.GetAsync<GeometryResponse>(this.urlConstants.ObjectGeometry(BimPlusGeometryFormat.Polyeder, this.TeamSlug, topologyId, revisionNumber, GeometryDownloadMethod.PolyederBlob, elementType), HttpClientTimeout.Long, cancellationToken);
      
      return this.geometryConverter.ConvertToPolyeders(response.Objects).ToDictionary(item => item.Key, item => item.Value);
    }

    /// <inheritdoc />
    public async Task<BimPlusGeometryPolyederDictionary> GetObjectsGeometryDictionary(Guid topologyId, Guid elementType, int? revisionNumber, CancellationToken cancellationToken = default(CancellationToken))
    {
      var response = await this.httpClient.GetAsync<GeometryResponse>(this.urlConstants.ObjectGeometry(BimPlusGeometryFormat.Polyeder, this.TeamSlug, topologyId, revisionNumber, GeometryDownloadMethod.PolyederBlob, elementType), HttpClientTimeout.Long, cancellationToken);

      // Same request as GetObjectsGeometryAsync, but the result also carries the project offset
      // from the response.
      return new BimPlusGeometryPolyederDictionary(ConvertToBimPlusProjectOffSet(response), this.geometryConverter.ConvertToPolyeders(response.Objects));
    }

    /// <inheritdoc />
    [Obsolete("Use GetObjectGeometryWithOffSetAsync instead")]
    public async Task<BimPlusBytePolyeder> GetObjectGeometryAsync(Guid objectId, CancellationToken cancellationToken)
    {
      // The object id is passed where a topology id goes, so geometry for just that object is
      // requested. The result is looked up by the same id and is null when it is absent.
      var response = await this.httpClient.GetAsync<GeometryResponse>(this.urlConstants.ObjectGeometry(BimPlusGeometryFormat.Polyeder, this.TeamSlug, objectId, null, GeometryDownloadMethod.PolyederBlob, null), HttpClientTimeout.Long, cancellationToken);
      var geometry = this.geometryConverter.ConvertToPolyeders(response.Objects);
      return geometry.ContainsKey(objectId) ? geometry[objectId] : null;
    }

    /// <inheritdoc />
    public async Task<BimPlusGeometryObject> GetObjectGeometryWithOffSetAsync(Guid objectId, CancellationToken cancellationToken = default(CancellationToken))
    {
      var response = await this.httpClient.GetAsync<GeometryResponse>(this.urlConstants.ObjectGeometry(BimPlusGeometryFormat.Polyeder, this.TeamSlug, objectId, null, GeometryDownloadMethod.PolyederBlob, null), HttpClientTimeout.Long, cancellationToken);
      var geometry = this.geometryConverter.ConvertToPolyeders(response.Objects);
      // Same lookup as GetObjectGeometryAsync, returned together with the project offset. The
      // geometry part is null when the object id is not among the converted polyeders.
      return new BimPlusGeometryObject(ConvertToBimPlusProjectOffSet(response), geometry.ContainsKey(objectId) ? geometry[objectId] : null);
    }

    /// <inheritdoc />
    public Task<BimPlusApiObject> GetStructuralModelObjectsAsync(Guid topologyId, int? revisionNumber = null)
    {
      // The shorthand passes no cancellation and forwards the optional revision number unchanged.
      return this.GetStructuralModelObjectsAsync(topologyId, CancellationToken.None, revisionNumber);
    }

    /// <inheritdoc />
    public async Task<BimPlusApiObject> GetStructuralModelObjectsAsync(Guid topologyId, CancellationToken cancellationToken, int? revisionNumber = null)
    {
      topologyId.IsNotEmpty(nameof(topologyId));
      if (revisionNumber != null)
      {
        // Revision numbers start at 1 here. 0 is rejected, unlike in the geometry download
        // methods.
        revisionNumber.Value.IsInRange(1, int.MaxValue, nameof(revisionNumber));
      }
      string revision = revisionNumber != null ? $"&revision={revisionNumber}" : null;
      // children=true returns the whole tree below the topology in one response. A null revision
      // appends nothing.
      var response = await this.httpClient.GetAsync<ObjectResponse>(this.urlConstants.Object(this.TeamSlug, topologyId) + "?children=true&internal=true" + revision, HttpClientTimeout.Default, cancellationToken).ConfigureAwait(false);
      return this.CreateBimPlusObjectFromResponse(response);
    }

    /// <inheritdoc />
    public Task<BimPlusApiObject> CreateObject(BimPlusApiObject obj)
    {
      return this.CreateObjectAsync(obj, CancellationToken.None);
    }

    /// <inheritdoc />
    public async Task<BimPlusApiObject> CreateObjectAsync(BimPlusApiObject obj, CancellationToken cancellationToken)
    {
      // The caller's Id is cleared on the passed object itself, so the request carries no id and
      // the server assigns one. The returned object holds the new id.
      obj.IsNotNull(nameof(obj));
      obj.Id = null;
      var request = this.CreateObjectRequestFromBimPlusObject(obj);
      string url = this.urlConstants.Objects(this.TeamSlug);
      // Object creation uses the long timeout, which allows large object trees with children.
      var response = await this.httpClient.PostAsync<ObjectRequest, ObjectResponse>(url, request, HttpClientTimeout.Long, cancellationToken).ConfigureAwait(false);
      return this.CreateBimPlusObjectFromResponse(response);
    }

    /// <inheritdoc />
    public Task<BimPlusApiObject> UpdateObject(BimPlusApiObject obj)
    {
      return this.UpdateObjectAsync(obj, CancellationToken.None);
    }

    /// <inheritdoc />
    public async Task<BimPlusApiObject> UpdateObjectAsync(BimPlusApiObject obj, CancellationToken cancellationToken)
    {
      obj.IsNotNull(nameof(obj));
      // An update needs an id, because obj.Id.Value builds the object URL below.
      obj.Id.IsNotNull(nameof(obj.Id));
      var request = this.CreateObjectRequestFromBimPlusObject(obj);
      // The request is built before the trace is published, so a failure while building it is not
      // logged as an update.
      this.eventService.Publish(LogEvent.Trace($"Updating object with ID {obj.Id}"));
      string url = this.urlConstants.Object(this.TeamSlug, obj.Id.Value);
      var response = await this.httpClient.PutAsync<ObjectRequest, ObjectResponse>(url, request, HttpClientTimeout.Default, cancellationToken).ConfigureAwait(false);
      return this.CreateBimPlusObjectFromResponse(response);
    }

    /// <inheritdoc />
    public Task DeleteObject(Guid objectId)
    {
      return this.DeleteObjectAsync(objectId, CancellationToken.None);
    }

    /// <inheritdoc />
    public Task DeleteObjectAsync(Guid objectId, CancellationToken cancellationToken)
    {
      string url = this.urlConstants.Object(this.TeamSlug, objectId);
      // Deletes one object by id with the default timeout.
      return this.httpClient.DeleteAsync(url, HttpClientTimeout.Default, cancellationToken);
    }

    /// <inheritdoc />
    public Task AlterObject(BimPlusApiObject obj)
    {
      return this.AlterObjectAsync(obj, CancellationToken.None);
    }

    /// <inheritdoc />
    public Task AlterObjectAsync(BimPlusApiObject obj, CancellationToken cancellationToken)
    {
      obj.IsNotNull(nameof(obj));
      obj.Id.IsNotNull(nameof(obj.Id));
      // Besides being non-null, the id must not be Guid.Empty, because the request body is the
      // only thing that carries it.
      obj.Id.Value.IsNotEmpty(nameof(obj.Id));

      var objectRequest = this.CreateObjectRequestFromBimPlusObject(obj);
      // The id is set explicitly on the request, since the Alter URL does not contain it.
      objectRequest.Id = obj.Id;
      // The request goes to the shared "/Alter" endpoint with an infinite timeout, and no response
      // body is read.
      return this.httpClient.PutAsync(this.urlConstants.Objects(this.TeamSlug) + "/Alter", objectRequest, HttpClientTimeout.Infinite, cancellationToken);
    }

    /// <summary>
    /// Maps a server object onto BimPlusApiObject. ElementType falls back to Guid.Empty, and
    /// Attributes is always non-null. Each known attribute group is turned back into JSON with
    /// ToString and deserialised into its typed form. Groups with other names are ignored.
    /// </summary>
    private BimPlusApiObject CreateBimPlusObjectFromResponse(ObjectResponse response)
    {
      var bimPlusObject = new BimPlusApiObject
      {
        Id = response.Id,
        ElementType = response.ElementType ?? Guid.Empty,
        ParentId = response.ParentId,
        Type = response.Type,
        Name = response.Name,
        Attributes = new BimPlusApiObjectAttributes()
      };

      if (response.Attributes != null)
      {
        if (response.Attributes.ContainsKey("content"))
        {
          // Content keys are parsed as Guids, so a content key that is not a Guid makes the
          // deserialisation throw.
          bimPlusObject.Attributes.Content = JsonConvert.DeserializeObject<Dictionary<Guid, object>>(response.Attributes["content"].ToString());
        }

        if (response.Attributes.ContainsKey("element"))
        {
          // If the element group cannot be read as BimPlusApiObjectElementAttributes, the
          // exception is swallowed and Element stays unset, while the other groups are still
          // mapped.
          try
          {
            bimPlusObject.Attributes.Element = JsonConvert.DeserializeObject<BimPlusApiObjectElementAttributes>(response.Attributes["element"].ToString());
          }
          catch (Exception)
          {
          }
        }

        if (response.Attributes.ContainsKey("general"))
        {
          bimPlusObject.Attributes.General = JsonConvert.DeserializeObject<BimPlusApiObjectGeneralAttributes>(response.Attributes["general"].ToString());
        }

        if (response.Attributes.ContainsKey("location"))
        {
          bimPlusObject.Attributes.Location = JsonConvert.DeserializeObject<Dictionary<string, object>>(response.Attributes["location"].ToString());
        }

        if (response.Attributes.ContainsKey("objectlog"))
        {
          bimPlusObject.Attributes.ObjectLog = JsonConvert.DeserializeObject<BimPlusApiObjectObjectLogAttributes>(response.Attributes["objectlog"].ToString());
        }
      }
      // Each relation dictionary is converted through a JSON round trip. When the response has no
      // relations, Relations keeps its default.
      if (response.Relations != null)
      {
        var relations = new List<BimPlusApiRelation>();
        foreach (Dictionary<string, object> relation in response.Relations)
        {
          relations.Add(this.ConvertDictionaryToBimPlusApiRelation(relation));
        }

        bimPlusObject.Relations = relations.ToArray();
      }

      // Children are mapped recursively through this same method. A missing child list becomes an
      // empty array, so Children is never null after mapping.
      bimPlusObject.Children = response.Children?.Select(this.CreateBimPlusObjectFromResponse).ToArray() ?? new BimPlusApiObject[] { };
      return bimPlusObject;
    }

    /// <summary>
    /// Builds the request body for create, update, alter, sub-topology and attachment calls.
    /// obj.Attributes is read without a null check, so callers must supply an attributes object.
    /// Each group is added only when present.
    /// </summary>
    private ObjectRequest CreateObjectRequestFromBimPlusObject(BimPlusApiObject obj)
    {
      var request = new ObjectRequest
      {
        ElementType = obj.ElementType,
        Type = obj.Type,
        ParentId = obj.ParentId,
        LayerId = obj.LayerId,
        Attributes = new Dictionary<string, Dictionary<string, object>>(),
        Name = obj.Name
      };

      // Guid.Empty counts as having no id, so such an object is sent without one.
      if (obj.Id != null && obj.Id != Guid.Empty)
      {
        request.Id = obj.Id;
      }

      if (obj.Children != null && obj.Children.Length > 0)
      {
        // Children are converted recursively with the same rules. A null or empty child array
        // leaves request.Children unset.
        request.Children = obj.Children.Select(this.CreateObjectRequestFromBimPlusObject).ToArray();
      }

      if (obj.Attributes.Content != null)
      {
        // Content keys are sent as strings. For example, a Guid key becomes its "D" format string.
        request.Attributes.Add("content", obj.Attributes.Content.ToDictionary(x => x.Key.ToString(), y => y.Value));
      }

      if (obj.Attributes.Element != null)
      {
        // divisionid is always written for the element group, and logparentid only when it has a
        // value.
        var attribute = new Dictionary<string, object>
        {
          {"divisionid", obj.Attributes.Element.DivisionId}
        };
        if (obj.Attributes.Element.LogParentId != null)
        {
          attribute.Add("logparentid", obj.Attributes.Element.LogParentId.Value);
        }
        request.Attributes.Add("element", attribute);
      }

      if (obj.Attributes.General != null)
      {
        request.Attributes.Add("general", new Dictionary<string, object>
        {
          {"name", obj.Attributes.General.Name},
          {"description", obj.Attributes.General.Description}
        });
      }

      // Geometry is sent only when both Geometry and its BytePolyeder are set. The polyeder is
      // serialised to bytes and then Base64-encoded so it can travel inside JSON.
      if (obj.Attributes.Geometry != null && obj.Attributes.Geometry.BytePolyeder != null)
      {
        request.Attributes.Add("geometry",
          new Dictionary<string, object>
          {
            {"bytepolyeder", Convert.ToBase64String(ProtoBufWrapper.SerializeBytePolyeder(obj.Attributes.Geometry.BytePolyeder))},
            {"compress", obj.Attributes.Geometry.Compress}
          });
      }

      if (obj.Attributes.Location != null)
      {
        // Location entries are copied into a new dictionary before being attached to the request.
        request.Attributes.Add("location", obj.Attributes.Location.ToDictionary(dictionary => dictionary.Key, dictionary => dictionary.Value));
      }

      if (obj.Attributes.Allplan != null)
      {
        // The "allplan" group is copied the same way as location.
        request.Attributes.Add("allplan", obj.Attributes.Allplan.ToDictionary(dictionary => dictionary.Key, dictionary => dictionary.Value));
      }

      // Relations are sent only when at least one exists. Each one is converted into the nested
      // dictionary shape below.
      if (obj.Relations != null && obj.Relations.Length > 0)
      {
        var relations = new List<Dictionary<string, object>>();
        foreach (var relation in obj.Relations)
        {
          relations.Add(this.ConvertBimPlusApiRelationToDictionary(relation));
        }
        request.Relations = relations.ToArray();
      }
      return request;
    }

    /// <summary>
    /// Produces { type, parent, attributes: { general: { name, ordernumber }, connections: {...} }
    /// }. relation.Attributes, its General part and Connections must all be non-null.
    /// </summary>
    private Dictionary<string, object> ConvertBimPlusApiRelationToDictionary(BimPlusApiRelation relation)
    {
      var general = new Dictionary<string, object>
      {
        { "name", relation.Attributes.General.Name},
        { "ordernumber", relation.Attributes.General.OrderNumber}
      };
      var connection = new Dictionary<string, object>();
      foreach (var item in relation.Attributes.Connections)
      {
        connection.Add(item.Key, item.Value);
      }

      var attributes = new Dictionary<string, object>
      {
        { "general", general},
        { "connections", connection}
      };

      var relationDictionary = new Dictionary<string, object>()
      {
        { "type", relation.Type},
        { "parent" , relation.ParentId},
        {"attributes", attributes}
      };
      return relationDictionary;
    }

    /// <summary>
    /// Serialising the dictionary and deserialising it lets Newtonsoft.Json map the keys onto
    /// BimPlusApiRelation properties.
    /// </summary>
    private BimPlusApiRelation ConvertDictionaryToBimPlusApiRelation(Dictionary<string, object> dictionary)
    {
      var teststringforDictionary = JsonConvert.SerializeObject(dictionary);
      return JsonConvert.DeserializeObject<BimPlusApiRelation>(teststringforDictionary);
    }

    #endregion

    #region Topology

    /// <inheritdoc />
    public Task<BimPlusApiObject> CreateTopology(Guid projectId, Guid divisionId, string name)
    {
      return this.CreateTopologyAsync(projectId, divisionId, name, CancellationToken.None);
    }

    /// <inheritdoc />
    public Task<BimPlusApiObject> CreateTopologyAsync(Guid projectId, Guid divisionId, string name, CancellationToken cancellationToken)
    {
      // A topology is an ordinary object with a fixed element type GUID, type "TopologyDivision",
      // the project as parent, and the division id in its element attributes.
      var obj = new BimPlusApiObject
      {
        ElementType = new Guid("e003e080-f21b-4f8a-8c4c-4c9c5026cf50"),
        Type = "TopologyDivision",
        ParentId = projectId,
        Attributes = new BimPlusApiObjectAttributes
        {
          Element = new BimPlusApiObjectElementAttributes {DivisionId = divisionId},
          General = new BimPlusApiObjectGeneralAttributes {Name = name}
        }
      };
      this.eventService.Publish(LogEvent.Trace($"Creating topology with name '{name}' for project with ID {projectId} and division with ID {divisionId}"));
      // Created through CreateObjectAsync, which clears the Id and uses the long timeout.
      return this.CreateObjectAsync(obj, cancellationToken);
    }

    /// <inheritdoc />
    public async Task<BimPlusApiSubTopology> CreateSubTopologyAsync(Guid parentTopologyId, Guid projectId, Guid divisionId, string name, bool createOnServer, CancellationToken cancellationToken)
    {
      var bimPlusApiSubTopology = new BimPlusApiSubTopology(name, parentTopologyId, projectId, divisionId);
      // Without server creation, a local sub-topology with Guid.Empty as its id is returned and no
      // request is sent.
      if (!createOnServer)
      {
        bimPlusApiSubTopology.Id = Guid.Empty;
        return bimPlusApiSubTopology;
      }

      // The sub-topology is sent as an ordinary object, using the same request builder as
      // CreateObjectAsync.
      var request = this.CreateObjectRequestFromBimPlusObject(bimPlusApiSubTopology);
      string url = this.urlConstants.Objects(this.TeamSlug);
      var response = await this.httpClient.PostAsync<ObjectRequest, ObjectResponse>(url, request, HttpClientTimeout.Default, cancellationToken).ConfigureAwait(false);
      // Reading ParentId.Value requires the response to contain a parent. A new instance is built
      // from the server's id and name.
      return new BimPlusApiSubTopology(response.Id, response.Name, response.ParentId.Value, projectId, divisionId);
    }

    /// <inheritdoc />
    public async Task<BimPlusApiSubTopology[]> GetSubTopologiesAsync(Guid rootTopologyId, Guid projectId, Guid divisionId, int? revisionNumber, CancellationToken cancellationToken)
    {
      // hideElements=true is always sent. Revision 2 gives "?hideElements=true&revision=2".
      string revision = "?hideElements=true";
      if (revisionNumber != null)
      {
        revision += $"&revision={revisionNumber}";
      }
      string url = this.urlConstants.ObjectTopology(this.TeamSlug, rootTopologyId) + revision;
      var rootObjectResponse = await this.httpClient.GetAsync<ObjectResponse>(url, HttpClientTimeout.Default, cancellationToken).ConfigureAwait(false);
      // Only the direct children of the root become sub-topologies. Each child needs a ParentId,
      // and project and division ids come from the arguments.
      BimPlusApiSubTopology[] bimPlusSubTopologiesBeforeFetchingElements = rootObjectResponse.Children.Select(response => new BimPlusApiSubTopology(response.Id, response.Name, response.ParentId.Value, projectId, divisionId)).ToArray();
      return bimPlusSubTopologiesBeforeFetchingElements;
    }

    #endregion

    #region Free Attribute

    /// <inheritdoc />
    public Task<BimPlusApiFreeAttribute> GetFreeAttribute(Guid id)
    {
      return this.GetFreeAttributeAsync(id, CancellationToken.None);
    }

    /// <inheritdoc />
    public async Task<BimPlusApiFreeAttribute> GetFreeAttributeAsync(Guid id, CancellationToken cancellationToken)
    {
      id.IsNotEmpty(nameof(id));
      string url = this.urlConstants.FreeAttributes(this.TeamSlug);
      // The attribute is read from the free-attributes URL with its id appended as a path segment.
      var response = await this.httpClient.GetAsync<FreeAttributeResponse>($"{url}/{id}", HttpClientTimeout.Default, cancellationToken).ConfigureAwait(false);
      return this.CreateFreeAttributeFromResponse(response);
    }

    /// <inheritdoc />
    public Task<BimPlusApiFreeAttribute[]> GetFreeAttributes(string filter = null)
    {
      return this.GetFreeAttributesAsync(CancellationToken.None, filter);
    }

    /// <inheritdoc />
    public async Task<BimPlusApiFreeAttribute[]> GetFreeAttributesAsync(CancellationToken cancellationToken, string filter = null)
    {
      string url = this.urlConstants.FreeAttributes(this.TeamSlug);
      // A blank filter sends no query, which lists every free attribute of the team.
      if (!string.IsNullOrWhiteSpace(filter))
      {
        url += "?filter=" + filter;
      }

      var freeAttributeResponses = await this.httpClient.GetAsync<FreeAttributeResponse[]>(url, HttpClientTimeout.Default, cancellationToken).ConfigureAwait(false);
      // Each free attribute response goes through CreateFreeAttributeFromResponse, which turns the
      // numeric flags into booleans.
      return freeAttributeResponses.Select(this.CreateFreeAttributeFromResponse).ToArray();
    }
    
    /// <inheritdoc />
    public Task<IReadOnlyList<BimPlusApiObjectIdValue<TValue>>> GetValuesForAttributeAsync<TValue>(Guid projectId, Guid attributeId, int? revisionNumber = null)
    {
      // The shorthand forwards the revision number and passes no cancellation.
      return GetValuesForAttributeAsync<TValue>(projectId, attributeId, CancellationToken.None, revisionNumber);
    }

    /// <inheritdoc />
    public async Task<IReadOnlyList<BimPlusApiObjectIdValue<TValue>>> GetValuesForAttributeAsync<TValue>(Guid projectId, Guid attributeId, CancellationToken cancellationToken, int? revisionNumber = null)
    {
      this.eventService.Publish(LogEvent.Trace($"Downloading values for attribute '{attributeId}' in project '{projectId}'"));

      projectId.IsNotEmpty(nameof(projectId));
      attributeId.IsNotEmpty(nameof(attributeId));

      // Appended with "&", so revision 7 adds "&revision=7", and a null revision adds nothing.
      string revision = revisionNumber != null ? $"&revision={revisionNumber}" : null;

      // The response maps object ids to raw attribute values. A null response produces an empty
      // list instead of failing.
      var response = await this.httpClient.GetAsync<Dictionary<Guid, object>>(this.urlConstants.GetObjectValuesForAttribute(TeamSlug, projectId, attributeId) + revision, HttpClientTimeout.Default, cancellationToken);

      var result = new List<BimPlusApiObjectIdValue<TValue>>();
      if (response != null)
      {
        foreach (var entry in response)
        {
          // Each raw value is converted to TValue. A value that cannot be converted throws and
          // stops the whole method.
          var attributeValue = this.ConvertAttributeValue<TValue>(entry.Value);
          result.Add(new BimPlusApiObjectIdValue<TValue>(entry.Key, attributeValue));
        }
      }

      return result;
    }

    /// <inheritdoc />
    public async Task<BimPlusApiFreeAttribute> CreateFreeAttributeAsync(BimPlusApiFreeAttribute attribute, CancellationToken cancellationToken)
    {
      attribute.IsNotNull(nameof(attribute));
      var request = this.CreateFreeAttributeRequest(attribute);
      // The new attribute is posted to the team's free-attribute collection, and the server's
      // version is returned.
      var response = await this.httpClient.PostAsync<FreeAttributeRequest, FreeAttributeResponse>(this.urlConstants.FreeAttributes(this.TeamSlug), request, HttpClientTimeout.Default, cancellationToken).ConfigureAwait(false);
      return this.CreateFreeAttributeFromResponse(response);
    }

    /// <inheritdoc />
    public async Task<BimPlusApiFreeAttribute> UpdateFreeAttributeAsync(BimPlusApiFreeAttribute attribute, CancellationToken cancellationToken)
    {
      attribute.IsNotNull(nameof(attribute));
      var request = this.CreateFreeAttributeRequest(attribute);
      string url = this.urlConstants.FreeAttributes(this.TeamSlug);
      // The update is addressed by attribute.Id appended to the collection URL, with the full
      // attribute in the body.
      var response = await this.httpClient.PutAsync<FreeAttributeRequest, FreeAttributeResponse>($"{url}/{attribute.Id}", request, HttpClientTimeout.Default, cancellationToken).ConfigureAwait(false);
      return this.CreateFreeAttributeFromResponse(response);
    }

    /// <inheritdoc />
    public async Task<IDictionary<string, Guid>> GetNameWithAdmIdMappingForModelAsync(Guid modelId, int? revisionNumber, CancellationToken cancellationToken = default(CancellationToken))
    {
      // Builds a lookup from object name to an id value read from a fixed attribute, for the
      // topology of the given division.
      modelId.IsNotEmpty(nameof(modelId));
      var division = await this.GetDivisionAsync(modelId, cancellationToken).ConfigureAwait(false);
      // A division without a topology returns an empty map without downloading attributes.
      if (division.TopologyId == Guid.Empty)
      {
        return new Dictionary<string, Guid>();
      }

      // Both attribute downloads are started before either is awaited, so they run in parallel.
      // The topology id is passed as the projectId argument, and both attribute ids are fixed
      // GUIDs.
      var fetchIds = this.GetValuesForAttributeAsync<Guid>(division.TopologyId, new Guid("f3e7c75d-490a-46b6-9663-92ed61d8c0ca"), cancellationToken, revisionNumber);
      var fetchNames = this.GetValuesForAttributeAsync<string>(division.TopologyId, new Guid("0d4d9ffb-4a5c-48cc-859b-c5ef430d3697"), cancellationToken, revisionNumber);
      await Task.WhenAll(fetchIds, fetchNames).ConfigureAwait(false);

      // Both tasks have completed, so these awaits only unwrap the results. The object ids are
      // unique dictionary keys in the response, so ToDictionary cannot collide here.
      var ids = (await fetchIds).ToDictionary(result => result.Id, result => result.Value);
      var names = (await fetchNames).ToDictionary(result => result.Id, result => result.Value);
      // Only objects that have both values are kept, and the result is keyed by name. Objects
      // A("W1", X) and B("W2", no id) give { "W1": X }. Two objects with the same name make
      // ToDictionary throw ArgumentException.
      return names.Where(result => ids.ContainsKey(result.Key)).ToDictionary(data => data.Value, data => ids[data.Key]);
    }

    /// <summary>
    /// Converts one raw value to TValue. Nullable types are unwrapped first, Guid strings are
    /// parsed, enums go through Enum.ToObject, and null becomes default. Anything else whose type
    /// differs is converted with Convert.ChangeType.
    /// </summary>
    private TValue ConvertAttributeValue<TValue>(object value)
    {
      var type = this.GetPropertyType(typeof(TValue));

      if (type == typeof(Guid))
      {
        if (value is string guidAsString)
        {
          // A string that is not a Guid makes Guid.Parse throw a FormatException.
          value = Guid.Parse(guidAsString);
        }
      }

      if (type.IsEnum)
      {
        // Enum.ToObject accepts the integral value from JSON, so a value of 2 for an enum type
        // becomes the member whose value is 2.
        value = value != null ? Enum.ToObject(type, value) : null;
      }

      if (value == null)
      {
        return default(TValue);
      }
      
      // Values that already have the target type are returned as they are. For TValue int? and a
      // long value of 5, the target type is int and ChangeType gives 5.
      return (TValue)(type == value.GetType() ? value : Convert.ChangeType(value, type));
    }
    
    /// <summary>
    ///   Gets the type of the corresponding property, in case of nullable types we determine
    ///   the underlying type.
    /// </summary>
    /// <param name="t"> The type of the property</param>
    /// <returns> The type of the property or the underlying type</returns>
    private Type GetPropertyType(Type t)
    {
      // int? gives int, while string and Guid are returned unchanged.
      return Nullable.GetUnderlyingType(t) ?? t;
    }


    /// <summary>
    /// Changeable and Visible are true only when the server sends exactly 1. Any other number maps
    /// to false.
    /// </summary>
    private BimPlusApiFreeAttribute CreateFreeAttributeFromResponse(FreeAttributeResponse response)
    {
      return new BimPlusApiFreeAttribute
      {
        Id = response.Id,
        Name = response.Name,
        ParentId = response.Parent,
        Type = response.Type,
        Description = response.Description,
        ControlType = response.ControlType,
        DefaultValue = response.DefaultValue,
        UnitId = response.UnitId,
        Changeable = response.Changeable == 1,
        EnumDefinition = response.EnumDefinition,
        Decimal = response.Decimal,
        Visible = response.Visible == 1,
        MaxValue = response.MaxValue,
        MinValue = response.MinValue,
        Unit = response.Unit
      };
    }

    /// <summary>
    /// The reverse of the response mapping: booleans are sent as 1 or 0.
    /// </summary>
    private FreeAttributeRequest CreateFreeAttributeRequest(BimPlusApiFreeAttribute attribute)
    {
      return new FreeAttributeRequest
      {
        Id = attribute.Id,
        Name = attribute.Name,
        Parent = attribute.ParentId,
        Type = attribute.Type,
        Description = attribute.Description,
        ControlType = attribute.ControlType,
        DefaultValue = attribute.DefaultValue,
        UnitId = attribute.UnitId,
        Unit = attribute.Unit,
        Changeable = attribute.Changeable ? 1 : 0,
        EnumDefinition = attribute.EnumDefinition,
        Decimal = attribute.Decimal,
        Visible = attribute.Visible ? 1 : 0,
        MaxValue = attribute.MaxValue,
        MinValue = attribute.MinValue
      };
    }

    #endregion

    #region Selection

    /// <inheritdoc />
    public Task<Guid> CreateSelection(Guid projectId, IReadOnlyCollection<Guid> selectedObjects)
    {
      return this.CreateSelectionAsync(projectId, selectedObjects, CancellationToken.None);
    }

    /// <inheritdoc />
    public async Task<Guid> CreateSelectionAsync(Guid projectId, IReadOnlyCollection<Guid> selectedObjects, CancellationToken cancellationToken)
    {
      projectId.IsNotEmpty(nameof(projectId));
      selectedObjects.IsNotNull(nameof(selectedObjects));
      // A selection needs at least one object id. The server's selection id is returned.
      selectedObjects.HasAtLeastNElements(1, nameof(selectedObjects));
      var request = new SelectionRequest(selectedObjects);
      var response = await this.httpClient.PostAsync<SelectionRequest, SelectionResponse>(this.urlConstants.CreateSelection(this.TeamSlug, projectId), request, HttpClientTimeout.Default, cancellationToken).ConfigureAwait(false);
      return response.Id;
    }

    /// <inheritdoc />
    public Task<IReadOnlyList<Guid>> GetSelection(Guid selectionId)
    {
      return this.GetSelectionAsync(selectionId, CancellationToken.None);
    }

    /// <inheritdoc />
    public async Task<IReadOnlyList<Guid>> GetSelectionAsync(Guid selectionId, CancellationToken cancellationToken)
    {
      selectionId.IsNotEmpty(nameof(selectionId));
      var response = await this.httpClient.GetAsync<SelectionResponse>(this.urlConstants.Selection(this.TeamSlug, selectionId), HttpClientTimeout.Default, cancellationToken).ConfigureAwait(false);
      // The element ids are returned exactly as the response holds them.
      return response.Elements;
    }

    /// <inheritdoc />
    public Task DeleteSelection(Guid selectionId)
    {
      return this.DeleteSelectionAsync(selectionId, CancellationToken.None);
    }

    /// <inheritdoc />
    public Task DeleteSelectionAsync(Guid selectionId, CancellationToken cancellationToken)
    {
      selectionId.IsNotEmpty(nameof(selectionId));
      // Deletes the selection under the current team, using the same URL the read uses.
      return this.httpClient.DeleteAsync(this.urlConstants.Selection(this.TeamSlug, selectionId), HttpClientTimeout.Default, cancellationToken);
    }

    #endregion

    /// <inheritdoc />
    public async Task<BimPlusApiElementType[]> GetElementTypes(Guid topologyOrProjectId)
    {
      // The parameter is used as given, for either a topology or a project. This GetAsync overload
      // takes only the URL.
      string url = this.urlConstants.ProjectElementTypes(this.TeamSlug, topologyOrProjectId);
      var elements = await this.httpClient.GetAsync<ElementTypeResponse[]>(url);
      // Copies Id, Name, Type, IfcType and Category onto each element type, in the server's order.
      return elements.Select(x => new BimPlusApiElementType
      {
        Id = x.Id,
        Name = x.Name,
        Type = x.Type,
        IfcType = x.IfcType,
        Category = x.Category
      }).ToArray();
    }

    /// <inheritdoc />
    public Task ConvertGeometry(Guid projectId)
    {
      return this.ConvertGeometryAsync(projectId, CancellationToken.None);
    }

    /// <inheritdoc />
    public Task ConvertGeometryAsync(Guid projectId, CancellationToken cancellationToken)
    {
      this.eventService.Publish(LogEvent.Trace($"Converting geometry for project with ID {projectId}"));
      // Posts with a null body and the long timeout. The returned task completes when the server
      // responds, and its body is not used.
      return this.httpClient.PostAsync<object>(this.urlConstants.ConvertGeometry(this.TeamSlug, projectId), null, HttpClientTimeout.Long, cancellationToken);
    }

    #region DataTable

    /// <inheritdoc />
    public async Task UpdateTableAsync(BimPlusApiCustomTableInfo tableInfo, CancellationToken cancellationToken = default(CancellationToken))
    {
      tableInfo.IsNotNull(nameof(tableInfo));

      UpdateCustomTableRequest request = new UpdateCustomTableRequest(tableInfo.RelatedId, tableInfo.Name, tableInfo.DataTable);
      // The request carries the related id, name and data table. A null URL becomes an empty
      // string, and the response is not used.
      await this.httpClient.PutAsync<UpdateCustomTableRequest, CustomTableResponse>(this.urlConstants.CustomTable(TeamSlug, tableInfo.Id) ?? "", request, HttpClientTimeout.Default, cancellationToken);
    }

    /// <inheritdoc />
    public async Task<IReadOnlyList<BimPlusApiCustomTableInfo>> GetTablesAsync(Guid relatedObjectId, CancellationToken cancellationToken = default(CancellationToken))
    {
      // Every returned table is stamped with relatedObjectId from the argument, not from the
      // response.
      var response = await this.httpClient.GetAsync<IReadOnlyList<CustomTableResponse>>(this.urlConstants.ObjectsCustomTable(TeamSlug, relatedObjectId) ?? "", HttpClientTimeout.Default, cancellationToken);

      return response.Select(responseRow => new BimPlusApiCustomTableInfo(responseRow.Id, responseRow.Name, relatedObjectId, responseRow.DataTable)).ToArray();
    }

    /// <inheritdoc />
    public async Task DeleteTableAsync(BimPlusApiCustomTableInfo tableInfo, CancellationToken cancellationToken = default(CancellationToken))
    {
      tableInfo.IsNotNull(nameof(tableInfo));
      
      // The table is deleted by tableInfo.Id alone. The other fields of tableInfo are not sent.
      await this.httpClient.DeleteAsync(this.urlConstants.CustomTable(TeamSlug, tableInfo.Id) ?? "", HttpClientTimeout.Default, cancellationToken);
    }

    /// <inheritdoc />
    public async Task<BimPlusApiCustomTableInfo> CreateTableAsync(Guid relatedId, string name, BimPlusDataTable dataTable, CancellationToken cancellationToken = default(CancellationToken))
    {
      relatedId.IsNotEmpty(nameof(relatedId));
      name.IsNotNullOrWhiteSpace(nameof(name));
      dataTable.IsNotNull(nameof(dataTable));

      // The name is sent with the table data. The returned info uses the argument name with the
      // server's id and data table.
      var request = new CreateCustomTableRequest(name, dataTable);
      var response = await this.httpClient.PostAsync<CreateCustomTableRequest, CustomTableResponse>(this.urlConstants.ObjectsCustomTable(TeamSlug, relatedId) ?? "", request, HttpClientTimeout.Default, cancellationToken);

      return new BimPlusApiCustomTableInfo(response.Id, name, relatedId, response.DataTable);
    }

    #endregion

    #region Job

    /// <inheritdoc />
    public async Task<BimPlusApiJob> CreateJobAsync(Guid projectId, Guid modelId, int fileCount, CancellationToken cancellationToken)
    {
      projectId.IsNotEmpty(nameof(projectId));
      modelId.IsNotEmpty(nameof(modelId));

      // A local job is built first, so the request is made from the same object that is returned.
      var job = new BimPlusApiJob(projectId, modelId, fileCount);

      var request = this.CreateJobRequest(job);

      JobResponse response = await this.httpClient.PostAsync<JobRequest, JobResponse>(this.urlConstants.Job(this.TeamSlug), request, HttpClientTimeout.Short, cancellationToken).ConfigureAwait(false);

      // The response values are copied into the local job, so it is returned with the server's id,
      // status, job number and lock state.
      this.CreateJobFromResponse(response, job);

      return job;
    }

    /// <inheritdoc />
    public async Task<BimPlusApiJob> UpdateJobAsync(BimPlusApiJob job, CancellationToken cancellationToken)
    {
      job.IsNotNull(nameof(job));

      JobRequest request = this.CreateJobRequest(job);

      // The job is updated with a PUT to the same job URL used for creation, and the job id
      // travels in the request body. The caller's job object is updated and returned.
      JobResponse response = await this.httpClient.PutAsync<JobRequest, JobResponse>(this.urlConstants.Job(this.TeamSlug), request, HttpClientTimeout.Short, cancellationToken);

      return this.CreateJobFromResponse(response, job);
    }

    /// <summary>
    /// Attachments are joined with "|": two attachments a and b give "a|b". No attachments gives a
    /// null JobData. Attachments must be non-null.
    /// </summary>
    private JobRequest CreateJobRequest(BimPlusApiJob job)
    {
      return new JobRequest
      {
        Id = job.Id,
        Type = job.Type,
        ProjectId = job.ProjectId,
        ModelId = job.ModelId,
        AlterObjectCount = job.AlterObjectCount,
        Status = job.Status,
        JobData = job.Attachments.Any() ? string.Join("|", job.Attachments.Select(x => x.ToString()).ToArray()) : null
      };
    }

    /// <summary>
    /// When no job is given, a new one is built from the response's project, model and
    /// AlterObjectCount. Id, Status, JobNumber and Locked are always overwritten, and other fields
    /// are kept.
    /// </summary>
    private BimPlusApiJob CreateJobFromResponse(JobResponse response, BimPlusApiJob job = null)
    {
      if (job == null)
      {
        job = new BimPlusApiJob(response.ProjectId, response.ModelId, response.AlterObjectCount);
      }
      job.Id = response.Id;
      job.Status = response.Status;
      job.JobNumber = response.JobNumber;
      job.Locked = response.Locked;
      return job;
    }

    #endregion

    #region JobAttachment

    /// <inheritdoc />
    public async Task<Guid> CreateJobAttachmentAsync(Guid rootTopologyId, BimPlusApiObject obj, string fileName, CancellationToken cancellationToken, bool createFile = false)
    {
      obj.IsNotNull(nameof(obj));
      obj.Id.IsNotNull(nameof(obj.Id));
      rootTopologyId.IsNotEmpty(nameof(rootTopologyId));
      fileName.IsNotNullOrWhiteSpace(nameof(fileName));

      // The request is built before the file, so it is both written to disk when createFile is set
      // and passed to the upload.
      var request = this.CreateObjectRequestFromBimPlusObject(obj);

      if (createFile)
      {
        // GetTempPath ends with a directory separator, so plain concatenation gives a full path
        // such as "<temp>\name.json". File.Create overwrites any existing file with that name.
        fileName = Path.GetTempPath() + fileName;

        this.eventService.Publish(LogEvent.Trace($"Creating file: {fileName}"));

        // UTF-8 without a byte order mark, since the upload sends the file's bytes as they are.
        using (FileStream fileStream = File.Create(fileName))
        using (StreamWriter sw = new StreamWriter(fileStream, new UTF8Encoding(false)))
        {
          // Compact camel-case JSON with null values left out.
          var jsonSettings =
            new JsonSerializerSettings {Formatting = Newtonsoft.Json.Formatting.None, NullValueHandling = NullValueHandling.Ignore, ContractResolver = new CamelCasePropertyNamesContractResolver()};
          JsonSerializer serializer = JsonSerializer.Create(jsonSettings);

          // The file is complete on disk once the using blocks end, which flush and close the
          // writer before the upload reads it.
          serializer.Serialize(sw, request);
        }
      }

      // Sent under a fixed part name. When createFile is false, fileName is passed on as the
      // caller gave it.
      var response = await this.httpClient.PostAsFileAsync<ObjectRequest, AttachmentResponse>(this.urlConstants.ObjectAttachments(this.TeamSlug, rootTopologyId), "AllplanDrawingJson", fileName, request, HttpClientTimeout.Default, cancellationToken);
      return response.Id;
    }
    #endregion

    #region CrossSections

    /// <inheritdoc />
    public async Task<IReadOnlyList<BimPlusApiCrossSection>> FilterCrossSectionByNameAsync(string filter, CancellationToken cancellationToken = default(CancellationToken))
    {
      // Returned exactly as deserialised. These cross-section URLs do not include the team slug.
      var response = await this.httpClient.GetAsync<BimPlusApiCrossSection[]>(this.urlConstants.CrossSectionsFilter(filter), HttpClientTimeout.Default, cancellationToken);

      return response;
    }

    /// <inheritdoc />
    public async Task<BimPlusApiCrossSectionDetail> GetCrossSectionAsync(Guid crossSectionId, CancellationToken cancellationToken = default(CancellationToken))
    {
      // Returned exactly as deserialised, with no mapping.
      var response = await this.httpClient.GetAsync<BimPlusApiCrossSectionDetail>(this.urlConstants.CrossSectionDetail(crossSectionId), HttpClientTimeout.Default, cancellationToken);

      return response;
    }

    #endregion

    #region Import

    /// <inheritdoc />
    public async Task<bool> UploadIFCAsync(Guid projectId, Guid modelId, string filePath, CancellationToken cancellationToken)
    {
      projectId.IsNotEmpty(nameof(projectId));
      modelId.IsNotEmpty(nameof(modelId));
      filePath.IsNotNullOrWhiteSpace(nameof(filePath));
      // The path must name an existing file. Only the file name, without its directory, is sent to
      // the server.
      filePath.IsExistingFile(nameof(filePath));

      using (FileStream fileStream = File.OpenRead(filePath))
      {
        // The await sits inside the using block, so the stream stays open until the upload has
        // finished reading it.
        return await this.UploadIFCAsync(projectId, modelId, Path.GetFileName(filePath), fileStream, cancellationToken).ConfigureAwait(false);
      }
    }

    /// <inheritdoc />
    public async Task<bool> UploadIFCAsync(Guid projectId, Guid modelId, string fileName, Stream file, CancellationToken cancellationToken)
    {
      projectId.IsNotEmpty(nameof(projectId));
      modelId.IsNotEmpty(nameof(modelId));
      file.IsNotNull(nameof(file));
      file.IsReadable(nameof(file));
      this.eventService.Publish(LogEvent.Info("Uploading IFC file."));
      // The upload's success flag decides which log event is published. A false result is returned
      // to the caller and does not throw.
      bool success = await this.httpClient.PostAsFileAsync(this.urlConstants.ImportAsync(this.TeamSlug, projectId, modelId), fileName, file, HttpClientTimeout.Default, cancellationToken).ConfigureAwait(false);
      if (success)
      {
        this.eventService.Publish(LogEvent.Info("Finished uploading IFC file."));
      }
      else
      {
        this.eventService.Publish(LogEvent.Error("Failed to upload IFC file."));
      }
      return success;
    }
    #endregion

    #region offset
    /// <inheritdoc />
    public async Task<BimPlusApiProjectOffset> GetProjectOffsetAsync(Guid projectId, CancellationToken cancellationToken = default(CancellationToken))
    {
      this.eventService.Publish(LogEvent.Trace($"Retrieving object with ID {projectId}"));
      // Reads the project object with free attributes, which is where the offset group lives.
      // response.Attributes is read without a null check.
      string url = $"{this.urlConstants.Object(this.TeamSlug, projectId)}?freeattributes=true&projectid={projectId}";
      var response = await this.httpClient.GetAsync<ObjectResponse>(url, HttpClientTimeout.Default, cancellationToken).ConfigureAwait(false);

      double offsetX = 0;
      double offsetY = 0;
      double offsetZ = 0;

      if (response.Attributes.ContainsKey("project offset"))
      {
        var offsets = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, object>>>(response.Attributes["project offset"].ToString());
        if (offsets != null)
        {
          // All three axes must be present, or the offset stays (0, 0, 0). The nested "value"
          // entry of each axis is converted to double.
          if (offsets.ContainsKey("offset x") && offsets.ContainsKey("offset y") && offsets.ContainsKey("offset z"))
          {
            offsetX = Convert.ToDouble(offsets["offset x"]["value"]);
            offsetY = Convert.ToDouble(offsets["offset y"]["value"]);
            offsetZ = Convert.ToDouble(offsets["offset z"]["value"]);
          }
        }
      }

      // The values are read as metres: an "offset x" value of 12.5 becomes 12.5 m.
      return new BimPlusApiProjectOffset(Length.FromMeters(offsetX), Length.FromMeters(offsetY), Length.FromMeters(offsetZ));
    }
    #endregion
    #endregion

    #region Private Methods

    private BimPlusApiProject CreateProjectFromResponse(ProjectResponse response)
    {
      var backendProject = new BimPlusApiProject
      {
        Id = response.Id,
        Name = response.Name,
        Rights = this.CreateRightsFromResponse(response.Rights)
      };

      return backendProject;
    }

    private BimPlusApiRights CreateRightsFromResponse(RightsResponse responseRights)
    {
      // With no rights in the response, the first four flags are false and only the fifth,
      // models-view-all, is true.
      if (responseRights == null)
      {
        return new BimPlusApiRights(false, false, false, false, true);
      }

      // Argument order: ProjectAdmin, ProjectDelete, ProjectEdit, ModelsCreate, ModelsViewAll.
      return new BimPlusApiRights
        (
          responseRights.ProjectAdmin,
          responseRights.ProjectDelete,
          responseRights.ProjectEdit,
          responseRights.ModelsCreate,
          responseRights.ModelsViewAll
        );
    }

    /// <summary>
    /// Static, because it only reads the response. ProjectOffset must be non-null, and its X, Y and
    /// Z are copied in order.
    /// </summary>
    private static BimPlusProjectOffset ConvertToBimPlusProjectOffSet(GeometryResponse response)
    {
      return new BimPlusProjectOffset(response.ProjectOffset.OffSetX, response.ProjectOffset.OffSetY, response.ProjectOffset.OffSetZ);
    }
    #endregion
  }
}

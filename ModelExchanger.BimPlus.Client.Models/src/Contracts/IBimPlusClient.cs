/*
 * Declares the contract of the BIM server client: sign-in and sign-out, then reads and writes of
 * teams, projects, divisions, revisions, objects, free attributes, selections, tables, jobs,
 * cross-sections and geometry. Many operations come as a pair, one without a cancellation token
 * and one with a CancellationToken, while newer ones take the token as an optional parameter
 * instead. Everything is addressed by Guid ids, and several reads take a nullable revision number.
 * The instance carries its token and team slug from one call to the next; the authenticate methods
 * set them and log-out clears the token again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using ModelExchanger.BimPlus.Client.Models;
using ModelExchanger.BimPlus.Client.Models.DataTable;
using ModelExchanger.BimPlus.Client.Models.GeometryTemplate;

namespace ModelExchanger.BimPlus.Client.Contracts
{
    /// <summary>
    /// Client for the BIM server's REST API. One instance holds one access token and one team, so
    /// it is meant to live for one scope.
    /// </summary>
    public interface IBimPlusClient
    {
        /// <summary>
        /// The team whose routes every team-scoped call uses; authentication sets it from the
        /// connection info.
        /// </summary>
        string TeamSlug { get; set; }

        /// <summary>
        /// The token the client currently sends, or null when signed out.
        /// </summary>
        string AccessToken { get; }

        /// <summary>
        /// Counterpart of LogOutAsync that takes no cancellation token, so the caller cannot abort
        /// it.
        /// </summary>
        Task LogOut();

        /// <summary>
        /// Ends the session on the server and drops the token held by the client.
        /// </summary>
        Task LogOutAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Takes the same connection info as AuthenticateAsync but no cancellation token.
        /// </summary>
        Task Authenticate(BimPlusApiConnectionInfo connectionInfo);

        /// <summary>
        /// Sets the API URL and team from the connection info, then reuses a valid token or signs
        /// in with user name and password; the token is written back into the connection info.
        /// </summary>
        Task AuthenticateAsync(BimPlusApiConnectionInfo connectionInfo, CancellationToken cancellationToken);

        /// <summary>
        /// Returns the cross token as a plain string; it fits the CrossToken property of
        /// BimPlusApiCrossTokenConnectionInfo.
        /// </summary>
        Task<string> RequestCrossTokenAsync();

        Task<string> RequestCrossTokenAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Signs in with the cross token, API URL and team slug held by the info, instead of user
        /// name and password.
        /// </summary>
        Task CrossAuthenticateAsync(BimPlusApiCrossTokenConnectionInfo crossTokenInfo);

        Task CrossAuthenticateAsync(BimPlusApiCrossTokenConnectionInfo crossTokenInfo, CancellationToken cancellationToken);

        /// <summary>
        /// The token is an optional parameter here, so this one method serves callers with and
        /// without cancellation.
        /// </summary>
        Task<BimPlusUserInfo> GetCurrentUserInfoAsync(CancellationToken cancellation = default(CancellationToken));

        Task<BimPlusApiTeam[]> GetTeams();

        Task<BimPlusApiTeam[]> GetTeamsAsync(CancellationToken cancellationToken);

        Task<BimPlusApiTeam> GetCurrentTeam();

        Task<BimPlusApiTeam> GetCurrentTeamAsync(CancellationToken cancellationToken);

        Task<BimPlusApiProject[]> GetProjects();

        Task<BimPlusApiProject[]> GetProjectsAsync(CancellationToken cancellationToken);

        Task<BimPlusApiProject> GetProject(Guid projectId);

        Task<BimPlusApiProject> GetProjectAsync(Guid projectId, CancellationToken cancellationToken);

        Task<BimPlusApiProject> CreateProject(string projectName);

        /// <summary>
        /// Creates a project in the current team and marks its project object.
        /// </summary>
        Task<BimPlusApiProject> CreateProjectAsync(string projectName, CancellationToken cancellationToken);

        Task DeleteProject(Guid projectId);

        Task DeleteProjectAsync(Guid projectId, CancellationToken cancellationToken);

        Task<BimPlusApiDivision> GetDivision(Guid divisionId);

        Task<BimPlusApiDivision> GetDivisionAsync(Guid divisionId, CancellationToken cancellationToken);

        /// <summary>
        /// Returns the division's ETag as a Guid rather than as a string.
        /// </summary>
        Task<Guid> GetDivisionEtagAsync(Guid divisionId, CancellationToken cancellationToken);

        Task<BimPlusApiDivision[]> GetDivisions(Guid projectId);

        Task<BimPlusApiDivision[]> GetDivisionsAsync(Guid projectId, CancellationToken cancellationToken);

        /// <summary>
        /// Returns a flat list of templates with their transformations, where the replacement
        /// returns BimPlusGeometryTemplates; the download method defaults to MeshPrecached.
        /// </summary>
        [Obsolete("Use GetGeometryTemplatesAsync instead")]
        Task<IReadOnlyList<SolidTemplateAndTransformations>> GetDivisionGeometryObjectsAsync(Guid topologyId, int? revision, GeometryDownloadMethod downloadMethod = GeometryDownloadMethod.MeshPrecached, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// A null revision passes no revision number; the method defaults to MeshPrecached and the
        /// token to none.
        /// </summary>
        Task<BimPlusGeometryTemplates> GetGeometryTemplatesAsync(Guid topologyId, int? revision, GeometryDownloadMethod method = GeometryDownloadMethod.MeshPrecached, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Obsolete overload that adds a collection of discipline ids.
        /// </summary>
        [Obsolete("Use GetGeometryTemplatesAsync instead")]
        Task<IReadOnlyList<SolidTemplateAndTransformations>> GetDivisionGeometryObjectsAsync(Guid topologyId, IReadOnlyCollection<Guid> disciplineIds, int? revision, GeometryDownloadMethod downloadMethod = GeometryDownloadMethod.MeshPrecached, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Same as the overload above, with a collection of discipline ids to narrow the download.
        /// </summary>
        Task<BimPlusGeometryTemplates> GetGeometryTemplatesAsync(Guid topologyId, IReadOnlyCollection<Guid> disciplineIds, int? revision, GeometryDownloadMethod method = GeometryDownloadMethod.MeshPrecached, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Takes the whole project, while one CreateDivisionAsync overload needs only the project
        /// id.
        /// </summary>
        Task<BimPlusApiDivision> CreateDivision(BimPlusApiProject project, string divisionName);

        Task<BimPlusApiDivision> CreateDivisionAsync(BimPlusApiProject project, string divisionName, CancellationToken cancellationToken);

        Task<BimPlusApiDivision> CreateDivisionAsync(Guid projectId, string divisionName, CancellationToken cancellationToken);

        Task DeleteDivision(Guid divisionId);

        Task DeleteDivisionAsync(Guid divisionId, CancellationToken cancellationToken);

        Task<BimPlusApiDivision> UpdateDivision(BimPlusApiDivision division);

        Task<BimPlusApiDivision> UpdateDivisionAsync(BimPlusApiDivision division, CancellationToken cancellationToken);

        /// <summary>
        /// Description is optional and defaults to null; in the async form it follows the token,
        /// because optional parameters must come last.
        /// </summary>
        Task<BimPlusApiRevision> CreateDivisionRevision(Guid divisionId, string revisionName, string description = null);

        Task<BimPlusApiRevision> CreateDivisionRevisionAsync(Guid divisionId, string revisionName, CancellationToken cancellationToken, string description = null);

        /// <summary>
        /// The token is a nullable parameter that defaults to null, so callers may leave it out.
        /// </summary>
        Task<BimPlusApiRevision> UpdateRevisionInfoAsync(Guid revisionId, string revisionName, string description = null, CancellationToken? cancellationToken = null);

        Task<BimPlusApiRevision[]> GetDivisionRevisions(Guid divisionId);

        Task<BimPlusApiRevision[]> GetDivisionRevisionsAsync(Guid divisionId, CancellationToken cancellationToken);

        /// <summary>
        /// Returns a read-only list, where most older reads return arrays.
        /// </summary>
        Task<IReadOnlyList<BimPlusApiDiscipline>> GetDisciplines(Guid divisionId);

        Task<IReadOnlyList<BimPlusApiDiscipline>> GetDisciplinesAsync(Guid divisionId, CancellationToken cancellationToken);

        /// <summary>
        /// Both revision numbers belong to the same division, and the higher one is passed first.
        /// </summary>
        Task<BimPlusApiRevisionCompare> CalculateRevisionCompare(Guid divisionId, int higherRevisionNumber, int lowerRevisionNumber);

        Task<BimPlusApiRevisionCompare> CalculateRevisionCompareAsync(Guid divisionId, int higherRevisionNumber, int lowerRevisionNumber, CancellationToken cancellationToken);

        /// <summary>
        /// Takes the same division and revision pair as CalculateRevisionCompare.
        /// </summary>
        Task<BimPlusApiRevisionCompare> GetRevisionCompare(Guid divisionId, int higherRevisionNumber, int lowerRevisionNumber);

        Task<BimPlusApiRevisionCompare> GetRevisionCompareAsync(Guid divisionId, int higherRevisionNumber, int lowerRevisionNumber, CancellationToken cancellationToken);

        /// <summary>
        /// Has no revision parameter, unlike GetObjectAsync, whose optional revisionNumber follows
        /// the token.
        /// </summary>
        Task<BimPlusApiObject> GetObject(Guid objectId);

        /// <summary>
        /// One object with its attributes, relations and children, optionally at a revision.
        /// </summary>
        Task<BimPlusApiObject> GetObjectAsync(Guid objectId, CancellationToken cancellationToken, int? revisionNumber = null);

        /// <summary>
        /// How the filter text is read depends on filterType.
        /// </summary>
        Task<BimPlusApiObject[]> GetObjects(Guid topologyId, string filter, GetObjectsFilterType filterType);

        /// <summary>
        /// The objects below a topology, filtered by layer, element type or type group as
        /// filterType says.
        /// </summary>
        Task<BimPlusApiObject[]> GetObjectsAsync(Guid topologyId, string filter, GetObjectsFilterType filterType, CancellationToken cancellationToken);

        /// <summary>
        /// Overload for a given revision; null passes no revision number.
        /// </summary>
        Task<BimPlusApiObject[]> GetObjects(Guid topologyId, string filter, GetObjectsFilterType filterType, int? revisionNumber);

        Task<BimPlusApiObject[]> GetObjectsAsync(Guid topologyId, string filter, GetObjectsFilterType filterType, int? revisionNumber, CancellationToken cancellationToken);

        /// <summary>
        /// Returns a plain dictionary from object id to polyeder, while the replacement returns
        /// BimPlusGeometryPolyederDictionary.
        /// </summary>
        [Obsolete("Use GetObjectsGeometryDictionary instead")]
        Task<IDictionary<Guid, BimPlusBytePolyeder>> GetObjectsGeometryAsync(Guid topologyId, Guid elementType, int? revisionNumber, CancellationToken cancellationToken);

        Task<BimPlusGeometryPolyederDictionary> GetObjectsGeometryDictionary(Guid topologyId, Guid elementType, int? revisionNumber, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Returns only the polyeder, while the replacement returns a BimPlusGeometryObject.
        /// </summary>
        [Obsolete("Use GetObjectGeometryWithOffSetAsync instead")]
        Task<BimPlusBytePolyeder> GetObjectGeometryAsync(Guid objectId, CancellationToken cancellationToken);

        Task<BimPlusGeometryObject> GetObjectGeometryWithOffSetAsync(Guid objectId, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Returns a single object rather than an array, so any further objects can come back only
        /// through its Children and Relations.
        /// </summary>
        Task<BimPlusApiObject> GetStructuralModelObjectsAsync(Guid topologyId, int? revisionNumber = null);

        Task<BimPlusApiObject> GetStructuralModelObjectsAsync(Guid topologyId, CancellationToken cancellationToken, int? revisionNumber = null);

        Task<BimPlusApiObject> CreateObject(BimPlusApiObject obj);

        Task<BimPlusApiObject> CreateObjectAsync(BimPlusApiObject obj, CancellationToken cancellationToken);

        Task<BimPlusApiObject> UpdateObject(BimPlusApiObject obj);

        Task<BimPlusApiObject> UpdateObjectAsync(BimPlusApiObject obj, CancellationToken cancellationToken);

        Task DeleteObject(Guid objectId);

        Task DeleteObjectAsync(Guid objectId, CancellationToken cancellationToken);

        /// <summary>
        /// Returns no object, unlike CreateObject and UpdateObject.
        /// </summary>
        Task AlterObject(BimPlusApiObject obj);

        Task AlterObjectAsync(BimPlusApiObject obj, CancellationToken cancellationToken);

        Task<BimPlusApiObject> CreateTopology(Guid projectId, Guid divisionId, string name);

        Task<BimPlusApiObject> CreateTopologyAsync(Guid projectId, Guid divisionId, string name, CancellationToken cancellationToken);

        /// <summary>
        /// Has no token-less overload, and createOnServer has no default, so each caller must
        /// choose it.
        /// </summary>
        Task<BimPlusApiSubTopology> CreateSubTopologyAsync(Guid parentTopologyId, Guid projectId, Guid divisionId, string name, bool createOnServer, CancellationToken cancellationToken);

        /// <summary>
        /// Takes the root topology together with project and division ids; a null revisionNumber
        /// passes no revision.
        /// </summary>
        Task<BimPlusApiSubTopology[]> GetSubTopologiesAsync(Guid rootTopologyId, Guid projectId, Guid divisionId, int? revisionNumber, CancellationToken cancellationToken);

        Task<BimPlusApiFreeAttribute> GetFreeAttribute(Guid id);

        Task<BimPlusApiFreeAttribute> GetFreeAttributeAsync(Guid id, CancellationToken cancellationToken);

        /// <summary>
        /// Filter defaults to null; in the async form it follows the token, because it is optional.
        /// </summary>
        Task<BimPlusApiFreeAttribute[]> GetFreeAttributes(string filter = null);

        Task<BimPlusApiFreeAttribute[]> GetFreeAttributesAsync(CancellationToken cancellationToken, string filter = null);

        /// <summary>
        /// The caller picks TValue to read each value as, and a TValue that does not match the
        /// attribute's type is not caught at compile time; each result pairs an object id with its
        /// value.
        /// </summary>
        Task<IReadOnlyList<BimPlusApiObjectIdValue<TValue>>> GetValuesForAttributeAsync<TValue>(Guid projectId, Guid attributeId, int? revisionNumber = null);

        Task<IReadOnlyList<BimPlusApiObjectIdValue<TValue>>> GetValuesForAttributeAsync<TValue>(Guid projectId, Guid attributeId, CancellationToken cancellationToken, int? revisionNumber = null);

        Task<BimPlusApiFreeAttribute> CreateFreeAttributeAsync(BimPlusApiFreeAttribute attribute, CancellationToken cancellationToken);

        Task<BimPlusApiFreeAttribute> UpdateFreeAttributeAsync(BimPlusApiFreeAttribute attribute, CancellationToken cancellationToken);

        /// <summary>
        /// Keys are name strings, so two entries with the same name cannot both appear in the
        /// returned dictionary.
        /// </summary>
        Task<IDictionary<string, Guid>> GetNameWithAdmIdMappingForModelAsync(Guid modelId, int? revisionNumber, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Returns the selection's Guid, which GetSelection and DeleteSelection take.
        /// </summary>
        Task<Guid> CreateSelection(Guid projectId, IReadOnlyCollection<Guid> selectedObjects);

        Task<Guid> CreateSelectionAsync(Guid projectId, IReadOnlyCollection<Guid> selectedObjects, CancellationToken cancellationToken);

        Task<IReadOnlyList<Guid>> GetSelection(Guid selectionId);

        Task<IReadOnlyList<Guid>> GetSelectionAsync(Guid selectionId, CancellationToken cancellationToken);

        Task DeleteSelection(Guid selectionId);

        Task DeleteSelectionAsync(Guid selectionId, CancellationToken cancellationToken);

        /// <summary>
        /// One Guid parameter takes either a topology id or a project id; there is no overload with
        /// a token.
        /// </summary>
        Task<BimPlusApiElementType[]> GetElementTypes(Guid topologyOrProjectId);

        Task ConvertGeometry(Guid projectId);

        Task ConvertGeometryAsync(Guid projectId, CancellationToken cancellationToken);

        /// <summary>
        /// The table info carries the Id and RelatedId, which CreateTableAsync and GetTablesAsync
        /// return.
        /// </summary>
        Task UpdateTableAsync(BimPlusApiCustomTableInfo tableInfo, CancellationToken cancellationToken = default(CancellationToken));

        Task<IReadOnlyList<BimPlusApiCustomTableInfo>> GetTablesAsync(Guid relatedObjectId, CancellationToken cancellationToken = default(CancellationToken));

        Task DeleteTableAsync(BimPlusApiCustomTableInfo tableInfo, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Returns table info that holds the new table's id, which UpdateTableAsync and
        /// DeleteTableAsync need.
        /// </summary>
        Task<BimPlusApiCustomTableInfo> CreateTableAsync(Guid relatedId, string name, BimPlusDataTable dataTable, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Returns a job whose instance UpdateJobAsync takes later.
        /// </summary>
        Task<BimPlusApiJob> CreateJobAsync(Guid projectId, Guid modelId, int fileCount, CancellationToken cancellationToken);

        Task<BimPlusApiJob> UpdateJobAsync(BimPlusApiJob job, CancellationToken cancellationToken);

        /// <summary>
        /// createFile defaults to false and follows the token, because it is optional; the Guid
        /// returned is of the kind BimPlusApiJob.Attachments holds.
        /// </summary>
        Task<Guid> CreateJobAttachmentAsync(Guid rootTopologyId, BimPlusApiObject obj, string fileName, CancellationToken cancellationToken, bool createFile = false);

        /// <summary>
        /// Returns summary entries whose Id GetCrossSectionAsync takes to read one of them in
        /// detail.
        /// </summary>
        Task<IReadOnlyList<BimPlusApiCrossSection>> FilterCrossSectionByNameAsync(string filter, CancellationToken cancellationToken = default(CancellationToken));

        Task<BimPlusApiCrossSectionDetail> GetCrossSectionAsync(Guid crossSectionId, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Result is a bool, one flag for the whole upload.
        /// </summary>
        Task<bool> UploadIFCAsync(Guid projectId, Guid modelId, string filePath, CancellationToken cancellationToken);

        /// <summary>
        /// Takes the file name separately, since a Stream carries no name of its own.
        /// </summary>
        Task<bool> UploadIFCAsync(Guid projectId, Guid modelId, string fileName, Stream file, CancellationToken cancellationToken);

        /// <summary>
        /// The project offset stored as free attributes on the project object, in metres; zero when
        /// none is stored.
        /// </summary>
        Task<BimPlusApiProjectOffset> GetProjectOffsetAsync(Guid projectId, CancellationToken cancellationToken = default(CancellationToken));
    }
}

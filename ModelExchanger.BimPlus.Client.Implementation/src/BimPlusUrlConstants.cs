/*
 * Builds the endpoint address strings for the remote API from one base address that can be
 * replaced at run time. Every builder ends up calling ApiVersion, which reads the current base
 * through ApiUrl, so a call to SetApiUrl changes every address built after it but not strings
 * already handed out. Many builders nest: Object goes through Objects, and the revisions,
 * divisions, geometry and attachment paths are appended to Division, ProjectDetails or Object, so
 * those inner calls run the argument checks. Team slugs and identifiers are inserted verbatim by
 * string concatenation.
 */
using GarveNor.CodeContracts;
using ModelExchanger.BimPlus.Client.Contracts;
using ModelExchanger.BimPlus.Client.Models;
using System;

namespace ModelExchanger.BimPlus.Client.Implementation
{
    public sealed class BimPlusUrlConstants : IBimPlusUrlConstants
    {
        /// <summary>
        /// Base address read by every builder through ApiUrl. Because ApiVersion appends "/v2"
        /// directly, a base ending in a slash produces "//v2".
        /// </summary>
        private string apiUrl = "https://api-dev.bimplus.net";

        /// <summary>
        /// The value is stored as given. Nothing caches derived addresses, so the new base shows up
        /// in every later call on this instance.
        /// </summary>
        public void SetApiUrl(string apiUrl)
        {
            this.apiUrl = apiUrl;
        }

        public string ApiUrl()
        {
            return apiUrl;
        }

        public string ApiVersion()
        {
            // Root of every other address: a base B yields B/v2.
            return ApiUrl() + "/v2";
        }

        public string Authentication()
        {
            return ApiVersion() + "/authorize";
        }

        public string Teams()
        {
            return ApiVersion() + "/teams";
        }

        public string Projects(string teamSlug)
        {
            Guard.IsNotNullOrWhiteSpace(teamSlug, nameof(teamSlug));

            return ApiVersion() + "/" + teamSlug + "/projects";
        }

        public string ProjectDetails(string teamSlug, Guid projectId)
        {
            Guard.IsNotNullOrWhiteSpace(teamSlug, nameof(teamSlug));
            Guard.IsNotEmpty(projectId, nameof(projectId));

            // The Guid is formatted in its default hyphenated form. For example, slug "acme" gives
            // {base}/v2/acme/projects/{projectId}.
            return $"{ApiVersion()}/{teamSlug}/projects/{projectId}";
        }
        /// <summary>
        /// Gets the slug and id checks from ProjectDetails.
        /// </summary>
        public string ProjectDivisions(string teamSlug, Guid projectId)
        {
            return ProjectDetails(teamSlug, projectId) + "/divisions";
        }
        /// <summary>
        /// Same path shape as ProjectDetails, but the id may name a project or a topology object
        /// and is inserted as given.
        /// </summary>
        public string ProjectElementTypes(string teamSlug, Guid projectOrTopologyId)
        {
            Guard.IsNotNullOrWhiteSpace(teamSlug, nameof(teamSlug));
            Guard.IsNotEmpty(projectOrTopologyId, nameof(projectOrTopologyId));

            return $"{ApiVersion()}/{teamSlug}/projects/{projectOrTopologyId}/element-types";
        }

        public string ConvertGeometry(string teamSlug, Guid projectId)
        {
            return ProjectDetails(teamSlug, projectId) + "/convertgeometry";
        }

        public string Division(string teamSlug, Guid modelId)
        {
            Guard.IsNotNullOrWhiteSpace(teamSlug, nameof(teamSlug));
            Guard.IsNotEmpty(modelId, nameof(modelId));

            return $"{ApiVersion()}/{teamSlug}/divisions/{modelId}";
        }

        public string DivisionRevisions(string teamSlug, Guid modelId)
        {
            // Gets the slug and id checks from Division.
            return Division(teamSlug, modelId) + "/revisions";
        }

        public string Revision(string teamSlug, Guid id)
        {
            Guard.IsNotNullOrWhiteSpace(teamSlug, nameof(teamSlug));
            Guard.IsNotEmpty(id, nameof(id));

            return $"{ApiVersion()}/{teamSlug}/revisions/{id}";
        }
        public string DivisionDisciplines(string teamSlug, Guid divisionId)
        {
            Guard.IsNotNullOrWhiteSpace(teamSlug, nameof(teamSlug));
            Guard.IsNotEmpty(divisionId, nameof(divisionId));

            return Division(teamSlug, divisionId) + "/disciplines";
        }

        public string Objects(string teamSlug)
        {
            Guard.IsNotNullOrWhiteSpace(teamSlug, nameof(teamSlug));

            return ApiVersion() + "/" + teamSlug + "/objects";
        }

        /// <summary>
        /// Only the object id is checked here; the slug is checked inside Objects.
        /// </summary>
        public string Object(string teamSlug, Guid objectId)
        {
            Guard.IsNotEmpty(objectId, nameof(objectId));

            return $"{Objects(teamSlug)}/{objectId}";
        }
        /// <summary>
        /// Object, and through it Objects, performs all argument checks for this path.
        /// </summary>
        public string ObjectTopology(string teamSlug, Guid objectId)
        {
            return Object(teamSlug, objectId) + "/topology";
        }

        /// <summary>
        /// The revision numbers are not checked and are inserted higher first, then lower. For
        /// example, 5 and 3 give .../revisionscomparison/5/3.
        /// </summary>
        public string RevisionComparison(string teamSlug, Guid divisionId, int higherRevisionNumber, int lowerRevisionNumber)
        {
            Guard.IsNotNullOrWhiteSpace(teamSlug, nameof(teamSlug));
            Guard.IsNotEmpty(divisionId, nameof(divisionId));

            return $"{ApiVersion()}/{teamSlug}/divisions/{divisionId}/revisionscomparison/{higherRevisionNumber}/{lowerRevisionNumber}";
        }

        public string FreeAttributes(string teamSlug)
        {
            Guard.IsNotNullOrWhiteSpace(teamSlug, nameof(teamSlug));

            return ApiVersion() + "/" + teamSlug + "/freeattributes";
        }

        /// <summary>
        /// The format segment is the enum member name in lower case. Only
        /// DefinitionPropertyWithElementType adds a path segment; every other download method adds
        /// none. visible=true is always the first query parameter, so the optional parameters can
        /// be appended with '&amp;'. For example, revision 4 with an element type gives
        /// ...?visible=true&amp;elementTypeId={guid}&amp;revision=4.
        /// </summary>
        public string ObjectGeometry(BimPlusGeometryFormat format, string teamSlug, Guid objectId, int? revision, GeometryDownloadMethod downloadMethod, Guid? elementTypeId = null)
        {
            string formatPart = format.ToString().ToLowerInvariant();
            string downloadMethodPart = "";

            switch (downloadMethod)
            {
                case GeometryDownloadMethod.DefinitionPropertyWithElementType:
                    downloadMethodPart = "/properties/8";
                    break;
            }

            string url = Object(teamSlug, objectId) + $"/geometries/{formatPart}{downloadMethodPart}?visible=true";

            if (elementTypeId != null)
            {
                url += $"&elementTypeId={elementTypeId}";
            }

            return revision == null ? url : $"{url}&revision={revision}";
        }

        /// <summary>
        /// Unlike ObjectGeometry, the format segment is fixed: MeshBlob maps to "meshblob" and any
        /// other format maps to "threejs". This builder takes no element type filter.
        /// </summary>
        public string ObjectDisciplineGeometry(BimPlusGeometryFormat format, string teamSlug, Guid objectId, Guid disciplineId, int? revision, GeometryDownloadMethod downloadMethod)
        {
            Guard.IsNotEmpty(disciplineId, nameof(disciplineId));

            string formatPart = format == BimPlusGeometryFormat.MeshBlob ? "meshblob" : "threejs";
            string downloadMethodPart = downloadMethod == GeometryDownloadMethod.DefinitionPropertyWithElementType ? "/properties/8" : "";
            string url = $"{Object(teamSlug, objectId)}/disciplines/{disciplineId}/geometries/{formatPart}{downloadMethodPart}?visible=true";

            return revision == null ? url : $"{url}&revision={revision}";
        }

        public string CreateSelection(string teamSlug, Guid projectId)
        {
            Guard.IsNotNullOrWhiteSpace(teamSlug, nameof(teamSlug));
            Guard.IsNotEmpty(projectId, nameof(projectId));

            return $"{ApiVersion()}/{teamSlug}/projects/{projectId}/selections";
        }

        public string Selection(string teamSlug, Guid selectionId)
        {
            Guard.IsNotNullOrWhiteSpace(teamSlug, nameof(teamSlug));
            Guard.IsNotEmpty(selectionId, nameof(selectionId));

            return $"{ApiVersion()}/{teamSlug}/selections/{selectionId}";
        }

        public string Team(string teamSlug)
        {
            Guard.IsNotNullOrWhiteSpace(teamSlug, nameof(teamSlug));

            return ApiVersion() + $"/teams/{teamSlug}";
        }

        public string CrossToken()
        {
            return ApiVersion() + "/cross-token";
        }

        public string CrossAuthentication()
        {
            return ApiVersion() + "/cross-authorize";
        }

        /// <summary>
        /// projectId is passed into Object, so the path is
        /// .../objects/{projectId}/attributes/{attributeId}, always with children=true.
        /// </summary>
        public string GetObjectValuesForAttribute(string teamSlug, Guid projectId, Guid attributeId)
        {
            Guard.IsNotNullOrWhiteSpace(teamSlug, nameof(teamSlug));
            Guard.IsNotEmpty(projectId, nameof(projectId));
            Guard.IsNotEmpty(attributeId, nameof(attributeId));

            return $"{Object(teamSlug, projectId)}/attributes/{attributeId}?children=true";
        }

        public string ObjectsCustomTable(string teamSlug, Guid objectId)
        {
            return Object(teamSlug, objectId) + "/customtables";
        }

        public string CustomTable(string teamSlug, Guid customTableId)
        {
            Guard.IsNotNullOrWhiteSpace(teamSlug, nameof(teamSlug));
            Guard.IsNotEmpty(customTableId, nameof(customTableId));

            return $"{ApiVersion()}/{teamSlug}/customtables/{customTableId}";
        }

        public string Job(string teamSlug)
        {
            return ApiVersion() + "/" + teamSlug + "/job";
        }

        public string ObjectAttachments(string teamSlug, Guid objectId)
        {
            return Object(teamSlug, objectId) + "/attachments";
        }

        /// <summary>
        /// The filter text is appended verbatim after "name=" without escaping.
        /// </summary>
        public string CrossSectionsFilter(string filter)
        {
            Guard.IsNotNullOrWhiteSpace(filter, nameof(filter));
            return ApiVersion() + "/content/crosssections?filter=name=" + filter;
        }

        public string CrossSectionDetail(Guid crossSectionId)
        {
            Guard.IsNotEmpty(crossSectionId, nameof(crossSectionId));

            return $"{ApiVersion()}/content/crosssections/{crossSectionId}";
        }

        public string ImportAsync(string teamSlug, Guid projectId, Guid modelId)
        {
            Guard.IsNotNullOrWhiteSpace(teamSlug, nameof(teamSlug));
            Guard.IsNotEmpty(projectId, nameof(projectId));
            Guard.IsNotEmpty(modelId, nameof(modelId));

            return $"{ApiVersion()}/{teamSlug}/projects/{projectId}/model/{modelId}/importasync";
        }
        public string CurrentUserInfo()
        {
            return ApiVersion() + "/user";
        }
    }
}

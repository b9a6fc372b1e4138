/*
 * Declares the route builders of the platform's REST client, each returning one address as a
 * string. SetApiUrl changes the base for every later call, so it has to run before the route
 * methods are used. Most routes take a team slug plus project, model, division, object or revision
 * ids. Nine take no team slug: ApiUrl, ApiVersion, Authentication, Teams, CrossToken,
 * CrossAuthentication, CurrentUserInfo and the two cross-section routes.
 */
using System;
using ModelExchanger.BimPlus.Client.Models;

namespace ModelExchanger.BimPlus.Client.Contracts
{
    /// <summary>
    /// Builds the absolute REST addresses of the server from one base address.
    /// </summary>
    public interface IBimPlusUrlConstants
    {
        /// <summary>
        /// Replaces the base address that every later route is built on.
        /// </summary>
        void SetApiUrl(string apiUrl);

        string ApiUrl();

        string ApiVersion();

        string Authentication();

        string Teams();

        string Projects(string teamSlug);

        string ProjectDetails(string teamSlug, Guid projectId);

        string ProjectDivisions(string teamSlug, Guid projectId);

        string ProjectElementTypes(string teamSlug, Guid projectOrTopologyId);

        string ConvertGeometry(string teamSlug, Guid projectId);

        string Division(string teamSlug, Guid modelId);

        string DivisionRevisions(string teamSlug, Guid modelId);

        string Revision(string teamSlug, Guid id);

        string DivisionDisciplines(string teamSlug, Guid divisionId);

        string Objects(string teamSlug);

        string Object(string teamSlug, Guid objectId);

        string ObjectTopology(string teamSlug, Guid objectId);

        /// <summary>
        /// The higher revision number comes before the lower one in the parameter list, so callers
        /// must pass the pair in that order.
        /// </summary>
        string RevisionComparison(string teamSlug, Guid divisionId, int higherRevisionNumber, int lowerRevisionNumber);

        string FreeAttributes(string teamSlug);

        /// <summary>
        /// Callers may omit the element type id, since it defaults to null, and may pass a null
        /// revision; the format and download method are always required.
        /// </summary>
        string ObjectGeometry(BimPlusGeometryFormat format, string teamSlug, Guid objectId, int? revision, GeometryDownloadMethod downloadMethod, Guid? elementTypeId = null);

        string ObjectDisciplineGeometry(BimPlusGeometryFormat format, string teamSlug, Guid objectId, Guid disciplineId, int? revision, GeometryDownloadMethod downloadMethod);

        string CreateSelection(string teamSlug, Guid projectId);

        string Selection(string teamSlug, Guid selectionId);

        string Team(string teamSlug);

        string CrossToken();

        string CrossAuthentication();

        string GetObjectValuesForAttribute(string teamSlug, Guid projectId, Guid attributeId);

        string ObjectsCustomTable(string teamSlug, Guid objectId);

        string CustomTable(string teamSlug, Guid customTableId);

        string Job(string teamSlug);

        string ObjectAttachments(string teamSlug, Guid objectId);

        /// <summary>
        /// This takes a caller-built filter string and no team slug, unlike the object and project
        /// routes.
        /// </summary>
        string CrossSectionsFilter(string filter);

        string CrossSectionDetail(Guid crossSectionId);

        string ImportAsync(string teamSlug, Guid projectId, Guid modelId);

        string CurrentUserInfo();
    }
}

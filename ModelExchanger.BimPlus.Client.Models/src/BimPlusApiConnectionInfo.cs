using System;
using GarveNor.CodeContracts;

namespace ModelExchanger.BimPlus.Client.Models
{
    /// <summary>
    /// Everything one import or export needs to reach the server: the sign-in, the selected
    /// team, project, division and revision, and the switches that choose how data is sent.
    /// </summary>
    public class BimPlusApiConnectionInfo
    {
        public BimPlusApiConnectionInfo()
        {
        }

        public BimPlusApiConnectionInfo(string userName, string password, bool rememberMe, string apiUrl, string accessToken, string teamSlug)
        {
            UserName = userName;
            Password = password;
            RememberMe = rememberMe;
            ApiUrl = apiUrl;
            AccessToken = accessToken;
            TeamSlug = teamSlug;
        }

        public string UserName { get; set; }

        public string Password { get; set; }

        public bool RememberMe { get; set; }

        /// <summary>
        /// Base address of the server, without a trailing slash.
        /// </summary>
        public string ApiUrl { get; set; }

        public string TeamSlug { get; set; }

        /// <summary>
        /// A token that is still valid before AccessTokenExpiresOn is used instead of signing in
        /// again; authentication writes the token it got back here.
        /// </summary>
        public string AccessToken { get; set; }

        public DateTime AccessTokenExpiresOn { get; set; }

        public long AccessTokenExpiresInSeconds { get; set; }

        public Guid? ProjectId { get; set; }

        public string ProjectName { get; set; }

        public Guid? DivisionId { get; set; }

        public Guid? TopologyId { get; set; }

        /// <summary>
        /// Null reads and writes the current state of the division.
        /// </summary>
        public int? RevisionNumber { get; set; }

        /// <summary>
        /// Offset added to exported coordinates; null until the export fills it in.
        /// </summary>
        public BimPlusApiProjectOffset Offset { get; set; }

        public bool UseProjectOffset { get; set; }

        public bool SkipResults { get; set; }

        public bool SkipProjectInformation { get; set; }

        public bool SkipGeometry { get; set; }

        public bool SkipRelations { get; set; }

        public bool UseFileUpload { get; set; }

        public bool CreateFilesOnDisk { get; set; }

        public bool UseAlterUpload { get; set; }

        public bool UseSubtopologies { get; set; }

        public bool UploadInParallel { get; set; }

        public bool UploadInChunks { get; set; }

        /// <summary>
        /// Objects sent per request when uploading in chunks.
        /// </summary>
        public int ChunkSize { get; set; } = 1000;

        public int ParallelProcessingCountForPUT { get; set; } = 4;

        public int ParallelProcessCountForDELETE { get; set; } = 4;

        public bool ForceUploadForUnchangedObjects { get; set; }

        /// <summary>
        /// Throws when the info cannot drive an import or export: the team, project and division
        /// must be given, and the chunk size and parallel counts must be at least one.
        /// </summary>
        public void EnforceValidityForImportExport()
        {
            TeamSlug.IsNotNullOrWhiteSpace(nameof(TeamSlug));
            ProjectId.IsNotNull(nameof(ProjectId)).Value.IsNotEmpty(nameof(ProjectId));
            DivisionId.IsNotNull(nameof(DivisionId)).Value.IsNotEmpty(nameof(DivisionId));
            ChunkSize.IsInRange(1, int.MaxValue, nameof(ChunkSize));
            ParallelProcessingCountForPUT.IsInRange(1, int.MaxValue, nameof(ParallelProcessingCountForPUT));
            ParallelProcessCountForDELETE.IsInRange(1, int.MaxValue, nameof(ParallelProcessCountForDELETE));
        }
    }
}

using ModelExchanger.BimPlus.Client.Models;


namespace ModelExchanger.BimPlus.DataAccess.Implementation.Writers
{
	/// <summary>
	///  Holds the information for uploading to bimplus
	/// </summary>
	public sealed class BimPlusUploadMetaData
	{
		/// <summary>
		/// Holds information about a project in BimPlus
		/// </summary>
		public BimPlusApiProject Project { get; set; }

		/// <summary>
		/// Holds information about a model in BimPlus
		/// </summary>
		public BimPlusApiDivision Model { get; set; }

		/// <summary>
		///  Holds information about the root topology - will not be populated in all cases
		/// </summary>
		public BimPlusApiObject RootTopology { get; set; }

		/// <summary>
		/// Holds information about the sub topologies in BimPlus
		/// </summary>
		public BimPlusApiSubTopology[] SubTopologies { get; set; }

		/// <summary>
		/// Gets or sets whether the geometry generation should be skipped.
		/// </summary>
		public bool SkipGeometryGeneration { get; set; }

		/// <summary>
		///  Gets or sets whether the creation of relation objects should be skipped.
		/// </summary>
		public bool SkipRelationObjectCreation { get; set; }
	}
}

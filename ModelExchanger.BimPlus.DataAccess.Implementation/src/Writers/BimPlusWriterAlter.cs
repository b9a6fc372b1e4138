using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using GarveNor.IOC.Patterns;
using ModelExchanger.BimPlus.Client.Contracts;
using ModelExchanger.BimPlus.Client.Models;
using ModelExchanger.BimPlus.DataAccess.Implementation.Ids;
using ModelExchanger.BimPlus.DataAccess.Models;


namespace ModelExchanger.BimPlus.DataAccess.Implementation.Writers
{
	/// <summary>
	/// Writes objects below the root topology of a BimPlus model with a single alter request.
	/// </summary>
	public sealed class BimPlusWriterAlter : IBimPlusWriter<WriterStyle>, IServiceForEnum<WriterStyle>
	{
		private readonly IBimPlusClient bimPlusClient;
		private readonly IBimPlusObjectConverter converter;

		/// <summary>
		/// Constructor that takes dependencies
		/// </summary>
		public BimPlusWriterAlter(IBimPlusClient bimPlusClient, IBimPlusObjectConverter converter)
		{
			this.bimPlusClient = Guard.IsNotNull(bimPlusClient, nameof(bimPlusClient));
			this.converter = Guard.IsNotNull(converter, nameof(converter));
		}

		/// <summary>
		/// Defines which style this writer supports.
		/// </summary>
		public WriterStyle Supports => WriterStyle.Alter;

		/// <summary>
		/// Writes the given specified list of objects to the BimPlus database
		/// </summary>
		/// <param name="list">objects to write</param>
		public async Task WriteAsync(IReadOnlyList<IBimPlusObject> list, BimPlusApiConnectionInfo bimPlusConnectionInfo, 
			CancellationToken cancellationToken)
		{
			Guard.IsNotNull(list, nameof(list));
			Guard.IsNotNull(bimPlusConnectionInfo, nameof(bimPlusConnectionInfo));
			bimPlusConnectionInfo.EnforceValidityForImportExport();
			await bimPlusClient.AuthenticateAsync(bimPlusConnectionInfo, cancellationToken);

			//determine if a root topology exist. (folder in the model)
			var division = await bimPlusClient.GetDivisionAsync(bimPlusConnectionInfo.DivisionId.Value, cancellationToken);
			BimPlusApiObject root;
			// An empty topology ID means the model has no root folder yet, so one is created with
			// the model's name.
			if (division.TopologyId == Guid.Empty)
			{
				root = await bimPlusClient.CreateTopologyAsync(division.ProjectId, division.Id, division.Name, cancellationToken);
			}
			else
			{
				root = await bimPlusClient.GetObjectAsync(division.TopologyId, cancellationToken);
			}

			//create project structure
			root.Children = CreateBimPlusApiObjects(division.ProjectId, division.Id, root.Id.Value, list, bimPlusConnectionInfo.SkipGeometry, bimPlusConnectionInfo.SkipRelations, bimPlusConnectionInfo.Offset);

			//upload
			await bimPlusClient.AlterObjectAsync(root, cancellationToken);

			// Geometry conversion on the project runs only after the alter request has finished,
			// and is skipped when geometry is skipped.
			if (!bimPlusConnectionInfo.SkipGeometry)
			{
				await bimPlusClient.ConvertGeometryAsync(division.ProjectId, cancellationToken);
			}
		}

		private BimPlusApiObject[] CreateBimPlusApiObjects(Guid projectId, Guid divisionId, Guid topologyId,
			IReadOnlyCollection<IBimPlusObject> list, bool skipGeometry, bool skipRelations, BimPlusApiProjectOffset offSet)
		{
			return list.Select(item => converter.ConvertToBimPlusApiObject(projectId, divisionId, topologyId, item,
				skipGeometry, skipRelations, offSet)).ToArray();
		}
	}
}

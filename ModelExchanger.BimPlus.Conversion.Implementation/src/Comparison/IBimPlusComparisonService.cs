/*
 * Declares two asynchronous operations with identical parameters, an analysis model, connection
 * info and a BimPlus object list, that compare and tag objects, one of them for file uploads.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.BimPlus.Client.Models;
using ModelExchanger.BimPlus.DataAccess.Models;

namespace ModelExchanger.BimPlus.Conversion.Implementation.Comparison
{
    public interface IBimPlusComparisonService
    {
        /// <summary>
        /// The objects arrive as a mutable List rather than a read-only view, and the token lets
        /// callers cancel the work.
        /// </summary>
        Task CompareAndTagObjectsAsync(
            AnalysisModel model, BimPlusApiConnectionInfo bimPlusApiConnectionInfo,
            List<IBimPlusObject> bimPlusObjects, CancellationToken cancellationToken);

        Task CompareAndTagObjectsForFileUploadAsync(AnalysisModel model, BimPlusApiConnectionInfo bimPlusApiConnectionInfo,
            List<IBimPlusObject> bimPlusObjects, CancellationToken cancellationToken);
    }
}

/*
 * Export step contract: CanExport tells whether exporting may run, and Export takes an analysis
 * model and reports success as a boolean.
 */
using System.Threading;
using System.Threading.Tasks;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.Tools.GUI.ViewModels.Base;

namespace ModelExchanger.Tools.GUI.ViewModels.ExportViewModels
{
    public interface IExportViewModel: IImportExportViewModel
    {
        Task<bool> Export(AnalysisModel model, CancellationToken token);

        bool CanExport();
    }
}

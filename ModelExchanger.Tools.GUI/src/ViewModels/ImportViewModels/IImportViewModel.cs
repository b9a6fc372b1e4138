/*
 * Import step contract with separate validation: Validate and Import run asynchronously,
 * CanValidate and CanImport report whether each may run, and IsValidated is state that callers can
 * set.
 */
using System.Threading;
using System.Threading.Tasks;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.Tools.GUI.ViewModels.Base;

namespace ModelExchanger.Tools.GUI.ViewModels.ImportViewModels
{
    public interface IImportViewModel : IImportExportViewModel
    {
        Task<AnalysisModel> Import(CancellationToken token);

        Task Validate(CancellationToken token);

        bool CanImport { get; }

        bool CanValidate { get; }

        bool IsValidated { get; set; }
    }
}

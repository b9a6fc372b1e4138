namespace ModelExchanger.Tools.GUI.ViewModels.Base
{
    /// <summary>
    /// A screen that reads or writes one model format on the import/export screen.
    /// </summary>
    public interface IImportExportViewModel
    {
    }
}

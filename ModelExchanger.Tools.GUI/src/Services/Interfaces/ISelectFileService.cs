/*
 * Contract for asking the user to pick a file to open or save, filtered by file type.
 */
using Implementation=ModelExchanger.Tools.GUI.Services.Implementation;

namespace ModelExchanger.Tools.GUI.Services.Interfaces
{
    public interface ISelectFileService
    {
        System.IO.FileInfo SelectFile(Implementation.SelectFileServiceFileFilter filter);

        System.IO.FileInfo SaveFile(Implementation.SelectFileServiceFileFilter filter);
    }
}

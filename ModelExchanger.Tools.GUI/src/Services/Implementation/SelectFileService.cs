/*
 * Shows the standard Windows open and save dialogs with a file-type filter chosen from an enum,
 * and returns the picked file, or null when the user cancels.
 */
using System.IO;
using ModelExchanger.Tools.GUI.Services.Interfaces;
using Microsoft.Win32;

namespace ModelExchanger.Tools.GUI.Services.Implementation
{
    public enum SelectFileServiceFileFilter
    {
        Excel,
        Json,
        AdvanceDesign,
    }

    public class SelectFileService : ISelectFileService
    {
        public System.IO.FileInfo SelectFile(SelectFileServiceFileFilter filter)
        {
            // Filter text has the form "description|pattern"; this catch-all filter stays in place
            // when the enum value has no case.
            string modelFilter = "All files|*.*";

            switch (filter)
            {
                case SelectFileServiceFileFilter.Excel:
                    modelFilter = "Microsoft Excel files|*.xlsx";
                    break;
                case SelectFileServiceFileFilter.Json:
                    modelFilter = "JSON files|*.json";
                    break;
                // Advance Design files are offered as plain .txt files.
                case SelectFileServiceFileFilter.AdvanceDesign:
                    modelFilter = "Advance Design files|*.txt";
                    break;
            }
            
            var dialog = new OpenFileDialog
            {
                Filter = modelFilter
            };
            
            // ShowDialog returns a nullable bool, so both false and null give a null result.
            return dialog.ShowDialog() == true ? new FileInfo(dialog.FileName) : null;
        }

        public FileInfo SaveFile(SelectFileServiceFileFilter filter)
        {
            string modelFilter = "All files|*.*";
            // SaveFile has no Advance Design case, so that value gets the all-files filter and no
            // default extension.
            string defaultExtension = "";
            
            switch (filter)
            {
                case SelectFileServiceFileFilter.Excel:
                    modelFilter = "Microsoft Excel files|*.xlsx";
                    defaultExtension = ".xlsx";
                    break;
                case SelectFileServiceFileFilter.Json:
                    modelFilter = "JSON files|*.json";
                    defaultExtension = ".json";
                    break;
            }
            
            // AddExtension appends DefaultExt when the typed name has no extension; for example,
            // "model" becomes model.json under the Json filter.
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                AddExtension = true,
                DefaultExt = defaultExtension,
                Filter = modelFilter
            };
            
            return saveFileDialog.ShowDialog() == true ? new FileInfo(saveFileDialog.FileName) : null;
        }
    }
}

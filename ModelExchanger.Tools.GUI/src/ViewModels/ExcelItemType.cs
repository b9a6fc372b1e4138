/*
 * One selectable row of the Excel generator: the sheet name, worksheet type and configured type to
 * write, plus an Include flag that the view binds to. Only Include raises PropertyChanged, so
 * changes to the other properties are not observed.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ModelExchanger.Excel.DataAccess.Models.Infrastructure;

namespace ModelExchanger.Tools.GUI.ViewModels
{
  public class ExcelItemType : INotifyPropertyChanged
  {
    private bool include;

    public string Name { get; set; }

    public bool Include
    {
      get => this.include;
      set
      {
        this.include = value;
        this.OnPropertyChanged(nameof (Include));
      }
    }

    public ExcelWorksheetType WorksheetType { get; set; }

    public Type ExcelType { get; set; }

    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
      // The handler is copied to a local before the null check, so the checked value and the
      // invoked value are the same.
      PropertyChangedEventHandler changedEventHandler = this.PropertyChanged;
      if (changedEventHandler == null)
        return;
      changedEventHandler((object) this, new PropertyChangedEventArgs(propertyName));
    }
  }
}

/*
 * Declares a disposable tabular reader opened on a stream. It exposes the current section's name,
 * its row count, the column count of each row and cell values.
 */
using System;
using System.IO;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Interfaces
{
  public interface IAdvanceDesignWrapper : IDisposable
  {
    string CurrentSection { get; }
    bool   EndOfStream { get; }
    int    Rows { get; }

    int    GetColumnsInRow( int row );
    void   Open( Stream stream );
    string GetValue( int row, int col );
    void   ReadSection();
  }
}

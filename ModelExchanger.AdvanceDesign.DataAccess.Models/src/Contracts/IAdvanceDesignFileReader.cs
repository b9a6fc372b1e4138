using System.IO;
using ModelExchanger.AdvanceDesign.DataAccess.Models;

namespace ModelExchanger.AdvanceDesign.DataAccess.Contracts
{
  public interface IAdvanceDesignFileReader
  {
    /// <summary>
    /// Reads every configured section of the text export in the stream into one model, together
    /// with the validation results found while reading.
    /// </summary>
    AdvanceDesignModel Read(Stream stream);
  }
}

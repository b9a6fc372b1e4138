using ModelExchanger.BimPlus.Client.Models;
using ModelExchanger.BimPlus.DataAccess.Models;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Writers
{
  /// <inheritdoc cref="IBimPlusWriter{TSupportedStyle}" />
  /// <summary>
  ///   The BIM+ writer that is to be used when writing individual objects with the changed status per
  ///   sub-topology.
  /// </summary>
  public sealed partial class BimPlusWriterAlterSubtopology : IBimPlusWriter<WriterStyle>
  {
    #region Properties Impl - Public

    /// <inheritdoc />
    public WriterStyle Supports => WriterStyle.AlterSubTopology;

    #endregion
  }
}

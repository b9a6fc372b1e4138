using ModelExchanger.BimPlus.Client.Models;
using ModelExchanger.BimPlus.DataAccess.Models;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Writers
{
  /// <inheritdoc cref="IBimPlusWriter{TSupportedStyle}" />
  /// <summary>
  ///   This class encapsulates the logic for uploading BIM+ objects using a PUT Sub topology per sub
  ///   topology type on parallel.
  /// </summary>
  public sealed partial class BimPlusWriterPutSubtopologyParallel : IBimPlusWriter<WriterStyle>
  {
    #region Properties Impl - Public

    /// <inheritdoc />
    public WriterStyle Supports => WriterStyle.PutSubTopologyParallel;

    #endregion
  }
}

using ModelExchanger.BimPlus.Client.Models;
using ModelExchanger.BimPlus.DataAccess.Models;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Writers
{
  /// <inheritdoc cref="IBimPlusWriter{TSupportedStyle}" />
  /// <summary>
  ///   This class encapsulates the logic for uploading BIM+ objects using the PUT Root methodology
  /// </summary>
  public sealed partial class BimPlusWriterPutRoot : IBimPlusWriter<WriterStyle>
  {
    #region Properties Impl - Public

    /// <inheritdoc />
    public WriterStyle Supports => WriterStyle.PutRoot;

    #endregion
  }
}

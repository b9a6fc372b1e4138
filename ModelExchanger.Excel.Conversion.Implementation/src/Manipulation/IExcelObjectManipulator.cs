using System.Collections.Generic;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using GarveNor.IOC.Patterns;

namespace ModelExchanger.Excel.Conversion.Implementation.Manipulation
{
  /// <summary>
  ///   An interface for manipulating an <see cref="IExcelObject" /> that is a composition of smaller objects into parts.
  /// </summary>
  public interface IExcelObjectManipulator : IServiceForEnum<SupportedManipulationsFor>
  {
    /// <summary>
    ///   Explodes an <see cref="IExcelObject" /> into its lowest possible size.
    /// </summary>
    /// <param name="excelObject">The excel-object to explode.</param>
    /// <returns>The exploded parts of type <see cref="IExcelModuleObject" />.</returns>
    IReadOnlyList<IExcelModuleObject> Explode(IExcelObject excelObject);

    /// <summary>
    ///   Puts the <paramref name="allObjects" /> together to one <paramref name="excelObject" />.
    /// </summary>
    /// <param name="excelObject">The excel-object to create.</param>
    /// <param name="allObjects">The serialized objects that are required for the <paramref name="excelObject" />.</param>
    IExcelObject
      Implode(IExcelObject excelObject, IReadOnlyList<IExcelModuleObject> allObjects);
  }
}

using System;

namespace ModelExchanger.Excel.Conversion.Implementation.Manipulation
{
  /// <summary>
  ///   Determines which <see cref="IExcelObjectManipulator" /> is required for the respective <see cref="Type" />.
  /// </summary>
  public interface IExcelObjectManipulatorFactory
  {
    /// <summary>
    ///   Gets the manipulator that is suitable for the <paramref name="objectType" />.
    /// </summary>
    /// <param name="objectType">The type of the object for which to retrieve the manipulator.</param>
    /// <returns>The <see cref="IExcelObjectManipulator" />.</returns>
    IExcelObjectManipulator GetManipulator(Type objectType);
  }
}

using System;

namespace GarveNor.Exceptions
{
  /// <summary>
  /// Basic exception for exchange based exceptions, when anything wants to handle these kinds of exceptions
  /// they can look for this <see cref="Type"/>.
  /// </summary>
  public class ModelExchangerException : ApplicationException
  {
    public ModelExchangerException(string message) : base(message)
    {
      
    }

    public ModelExchangerException(string message, Exception innerException)
    : base(message, innerException)
    {
      
    }
  }
}

using System;

namespace GarveNor.Exceptions
{
  /// <summary>
  /// Exception that is generated when a misconfiguration is found in the Fluent configuration options.
  ///
  /// These are terminal issues which should never manifest themselves in production quality code, 
  /// so they are not handled.
  /// </summary>
  public sealed class FluentConfigurationException : ModelExchangerException
  {
    public FluentConfigurationException(string message) 
      : base(message)
    {
      
    }
    
    public FluentConfigurationException(string message, Exception innerException) 
      : base(message, innerException)
    {
      
    }
  }
}

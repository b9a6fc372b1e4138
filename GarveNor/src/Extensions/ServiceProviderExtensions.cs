/*
 * Adds a typed GetService that casts the provider's result to T.
 */
using System;

namespace GarveNor.Extensions
{
  public static class ServiceProviderExtensions
  {
    public static T GetService<T>(this IServiceProvider serviceProvider)
    {
      return (T)serviceProvider.GetService(typeof(T));
    }
  }
}

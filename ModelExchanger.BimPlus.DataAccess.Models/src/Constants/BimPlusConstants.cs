/*
 * Two fixed Guid values for metric and imperial project units, rebuilt from the string on each
 * read.
 */
namespace ModelExchanger.BimPlus.DataAccess.Models.Constants {
  using System;

  public static class BimPlusConstants {
    public static Guid ProjectUnitsMetric => new Guid("cc3b8962-6564-4eeb-a38a-9c356cccb335");
    public static Guid ProjectUnitsImperial => new Guid("55675f30-48f5-43f7-b8db-61d0179378d4");
  }
}

/*
 * Exposes X, Y and Z as UnitsNet lengths, in addition to IHasName's members.
 */
using GarveNor;
using UnitsNet;

namespace ModelExchanger.Shared.Models.Interfaces {
  public interface ICoordinate: IHasName {
    Length X { get; }
    Length Y { get; }
    Length Z { get; }
  }
}

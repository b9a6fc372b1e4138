/*
 * Tells whether an ordered list of x, y points runs clockwise.
 */
using System.Collections.Generic;

namespace GarveNor.FluentValidation.Validators
{
    public interface IPolygonValidator
    {
        bool IsClockwise(IReadOnlyList<(double x, double y)> points);
    }
}

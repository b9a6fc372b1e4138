/*
 * Tells whether a polygon, given as an ordered list of double pairs, is clockwise.
 */
using System.Collections.Generic;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.SubItemValidators
{
    public interface IPolygonClockWiseValidator
    {
        bool IsClockWise(IList<KeyValuePair<double, double>> points);
    }
}

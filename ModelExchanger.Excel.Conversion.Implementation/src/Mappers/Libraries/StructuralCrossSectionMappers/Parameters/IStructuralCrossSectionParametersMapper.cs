/*
 * Contract for rewriting a list of lengths; the parametric cross-section exporter passes its
 * parameters through it.
 */
using System.Collections.Generic;
using UnitsNet;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Libraries.StructuralCrossSectionMappers.Parameters
{
    public interface IStructuralCrossSectionParametersMapper
    {
        IReadOnlyList<Length> MapParameters(IReadOnlyList<Length> original);
    }

}

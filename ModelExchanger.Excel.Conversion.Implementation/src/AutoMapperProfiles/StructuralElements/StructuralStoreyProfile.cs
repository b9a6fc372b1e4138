using ModelExchanger.AnalysisDataModel.StructuralElements;
using SAF.DataAccess.Models.StructuralElements;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.StructuralElements;

/// <summary>Represents an AutoMapper profile for the <see cref="StructuralStorey"/> conversion between excel and application.</summary>
public sealed class StructuralStoreyProfile : AutoMapper.Profile
{
    /// <summary>Initializes a new instance of the <see cref="StructuralStoreyProfile"/> class.</summary>
    public StructuralStoreyProfile()
    {
        // Both directions rely on AutoMapper's convention of matching members by name, so renaming
        // a property on either side silently drops it from the exchange.
        CreateMap<StructuralStorey, ExcelStructuralStorey>();
        CreateMap<ExcelStructuralStorey, StructuralStorey>();
    }
}

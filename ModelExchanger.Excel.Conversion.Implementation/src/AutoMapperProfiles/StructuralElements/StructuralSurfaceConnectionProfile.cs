using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.Excel.Conversion.Implementation.Resolvers;
using SAF.DataAccess.Models.StructuralElements;
using StructuralSurfaceConnection = ModelExchanger.AnalysisDataModel.StructuralElements.StructuralSurfaceConnection;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.StructuralElements;

/// <summary>Represent an AutoMapper profile for the <see cref="StructuralSurfaceConnection"/> conversion between excel and application.</summary>
public sealed class StructuralSurfaceConnectionProfile : AutoMapper.Profile
{
    /// <summary>Initializes a new instance of the <see cref="StructuralSurfaceConnectionProfile"/> class.</summary>
    public StructuralSurfaceConnectionProfile()
    {
        // Export maps by name alone; only the import direction needs a resolver because the
        // subsoil cannot be copied straight from the sheet row.
        CreateMap<StructuralSurfaceConnection, ExcelStructuralSurfaceConnection>();
        // Subsoil is built by the injected resolver, so that resolver must be registered with the
        // mapper's service container or mapping fails at run time.
        CreateMap<ExcelStructuralSurfaceConnection, StructuralSurfaceConnection>()
           .ForMember(dest => dest.Subsoil, opt => opt.MapFrom<IExcelToSubsoilResolver>());
    }
}

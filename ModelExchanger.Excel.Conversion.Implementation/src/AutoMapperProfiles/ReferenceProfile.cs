/*
 * Registers AutoMapper maps that turn cell text into model objects and back again. Each
 * string-to-object map builds its whole destination by passing the text to one of the resolution
 * context's reference lookups, so the result depends on what that lookup finds in the context.
 * Each reverse map writes the object's Name. Most maps pass the text unchanged. The material map
 * cuts the text at the first semicolon, and the region map returns null for blank text.
 * Cross-sections use the derived lookup, and a few other types use the safe lookup.
 */
namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles
{
    using System.Linq;

    using AnalysisDataModel.StructuralElements;
    using AutoMapper;
    using GarveNor.Extensions;

    /// <summary>
    /// Defines the <see cref="ReferenceProfile"/>.
    /// </summary>
    public sealed class ReferenceProfile : Profile
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReferenceProfile"/> class.
        /// </summary>
        public ReferenceProfile()
        {
            // ConstructUsing supplies the finished destination, so AutoMapper does not create an
            // empty material first. The reverse map turns any material back into its Name string.
            this.CreateMap<string, AnalysisDataModel.Libraries.StructuralMaterial>()
                .ConstructUsing(
                    (materialName, context) =>
                        {
                            // Text containing a semicolon keeps only its first segment as the
                            // lookup key. For example, "S235;note" is looked up as "S235", and
                            // ";S235" is looked up as the empty string.
                            if (materialName.Contains(";"))
                            {
                                var t = materialName.Split(';');
                                return context.GetReferenceObject<AnalysisDataModel.Libraries.StructuralMaterial>(t.First());
                            }

                            // Without a semicolon, the whole text is the key.
                            return context.GetReferenceObject<AnalysisDataModel.Libraries.StructuralMaterial>(materialName);
                        })
                .IgnoreAllUnmapped()
                .ReverseMap()
                .ConstructUsing(var => var.Name);

            // Cross-sections are the only type resolved through GetDerivedReferenceObject rather
            // than GetReferenceObject. The reverse direction still writes just the Name.
            this.CreateMap<string, AnalysisDataModel.Libraries.StructuralCrossSection>()
                .ConstructUsing((var, context) => context.GetDerivedReferenceObject<AnalysisDataModel.Libraries.StructuralCrossSection>(var))
                .IgnoreAllUnmapped()
                .ReverseMap()
                .ConstructUsing(var => var.Name);

            // From here on the maps share one pattern. The text is passed unchanged as the key,
            // IgnoreAllUnmapped is applied to the string-to-object map, and ReverseMap with its
            // ConstructUsing returns the object's Name.
            this.CreateMap<string, AnalysisDataModel.StructuralElements.StructuralCurveMember>()
                .ConstructUsing((var, context) => context.GetReferenceObject<AnalysisDataModel.StructuralElements.StructuralCurveMember>(var))
                .IgnoreAllUnmapped()
                .ReverseMap()
                .ConstructUsing(var => var.Name);

            this.CreateMap<string, AnalysisDataModel.StructuralElements.StructuralCurveMemberRib>()
                .ConstructUsing((var, context) => context.GetReferenceObject<AnalysisDataModel.StructuralElements.StructuralCurveMemberRib>(var))
                .IgnoreAllUnmapped()
                .ReverseMap()
                .ConstructUsing(var => var.Name);

            this.CreateMap<string, AnalysisDataModel.StructuralElements.StructuralPointConnection>()
                .ConstructUsing((var, context) => context.GetReferenceObject<AnalysisDataModel.StructuralElements.StructuralPointConnection>(var))
                .IgnoreAllUnmapped()
                .ReverseMap()
                .ConstructUsing(var => var.Name);

            this.CreateMap<string, AnalysisDataModel.Loads.StructuralLoadGroup>()
                .ConstructUsing((var, context) => context.GetReferenceObject<AnalysisDataModel.Loads.StructuralLoadGroup>(var))
                .IgnoreAllUnmapped()
                .ReverseMap()
                .ConstructUsing(var => var.Name);

            this.CreateMap<string, AnalysisDataModel.Loads.StructuralLoadCase>()
                .ConstructUsing((var, context) => context.GetReferenceObject<AnalysisDataModel.Loads.StructuralLoadCase>(var))
                .IgnoreAllUnmapped()
                .ReverseMap()
                .ConstructUsing(var => var.Name);

            this.CreateMap<string, AnalysisDataModel.Loads.StructuralLoadCombination>()
                .ConstructUsing((var, context) => context.GetReferenceObject<AnalysisDataModel.Loads.StructuralLoadCombination>(var))
                .IgnoreAllUnmapped()
                .ReverseMap()
                .ConstructUsing(var => var.Name);

            this.CreateMap<string, StructuralSurfaceMember>()
                .ConstructUsing((var, context) => context.GetReferenceObject<StructuralSurfaceMember>(var))
                .IgnoreAllUnmapped()
                .ReverseMap()
                .ConstructUsing(var => var.Name);

            this.CreateMap<string, StructuralSurfaceMemberOpening>()
                .ConstructUsing((var, context) => context.GetReferenceObject<StructuralSurfaceMemberOpening>(var))
                .IgnoreAllUnmapped()
                .ReverseMap()
                .ConstructUsing(var => var.Name);

            // Curve edges use SafeGetReferenceObject instead of GetReferenceObject. The maps for
            // varying curve members, surface action distributions and point supports below use it
            // as well.
            this.CreateMap<string, StructuralCurveEdge>()
                .ConstructUsing((var, context) => context.SafeGetReferenceObject<StructuralCurveEdge>(var))
                .IgnoreAllUnmapped()
                .ReverseMap()
                .ConstructUsing(var => var.Name);

            this.CreateMap<string, AnalysisDataModel.StructuralElements.StructuralSurfaceMemberRegion>()
                .ConstructUsing((var, context) =>
                {
                    // Null, empty or whitespace-only text skips the lookup and yields a null
                    // region, so a blank cell maps to no region. For example, both "" and "   "
                    // give null.
                    if (!string.IsNullOrWhiteSpace(var))
                    {
                        return context.GetReferenceObject<AnalysisDataModel.StructuralElements.StructuralSurfaceMemberRegion>(var);
                    }

                    return null;
                })
                .IgnoreAllUnmapped()
                .ReverseMap()
                .ConstructUsing(var => var.Name);

            this.CreateMap<string, StructuralCurveMemberVarying>()
                .ConstructUsing((var, context) => context.SafeGetReferenceObject<StructuralCurveMemberVarying>(var))
                .IgnoreAllUnmapped()
                .ReverseMap()
                .ConstructUsing(var => var.Name);

            this.CreateMap<string, AnalysisDataModel.Loads.StructuralSurfaceActionDistribution>()
                .ConstructUsing((var, context) => context.SafeGetReferenceObject<AnalysisDataModel.Loads.StructuralSurfaceActionDistribution>(var))
                .IgnoreAllUnmapped()
                .ReverseMap()
                .ConstructUsing(var => var.Name);

            // This follows the same safe-lookup pattern as the maps above; only the lambda
            // parameter names differ.
            this.CreateMap<string, AnalysisDataModel.StructuralElements.StructuralPointSupport>()
                .ConstructUsing((name, context) => context.SafeGetReferenceObject<AnalysisDataModel.StructuralElements.StructuralPointSupport>(name))
                .IgnoreAllUnmapped()
                .ReverseMap()
                .ConstructUsing(instance => instance.Name);
        }
    }
}

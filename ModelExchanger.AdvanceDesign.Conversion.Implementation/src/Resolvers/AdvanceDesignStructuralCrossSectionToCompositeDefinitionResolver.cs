/*
 * AutoMapper value resolver that builds a CompositeProfileDefinition named after the source
 * cross-section. It holds one PolygonDefinition per source polygon, in source order. Every polygon
 * gets the same material, which is looked up in the resolution context by the source's Material
 * reference. It throws AutoMapperMappingException when the polygon list is null or any polygon has
 * fewer than three points.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using GarveNor.Extensions;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Libraries;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.Subtypes.CrossSectionShape;

namespace ModelExchanger.AdvanceDesign.Conversion.Implementation.Resolvers
{
    public sealed class AdvanceDesignStructuralCrossSectionToCompositeDefinitionResolver : IValueResolver<AdvanceDesignStructuralCrossSection, object, CompositeProfileDefinition>
    {
        public CompositeProfileDefinition Resolve(AdvanceDesignStructuralCrossSection source, object destination, CompositeProfileDefinition destMember, ResolutionContext context)
        {
            // Validation runs before the material lookup, so a cross-section without polygons
            // fails without touching the context.
            ValidateCrossSection(source);
            StructuralMaterial material = context.GetReferenceObject<StructuralMaterial>(source.Material);
            CompositeProfileDefinition compositeProfileDefinition = new CompositeProfileDefinition(source.Name, CreatePolygonDefinitions(source, material));
            return compositeProfileDefinition;
        }

        private IReadOnlyList<PolygonDefinition> CreatePolygonDefinitions(AdvanceDesignStructuralCrossSection source, StructuralMaterial material)
        {
            List<PolygonDefinition> polygonDefinitions = new List<PolygonDefinition>();
            foreach (AdvanceDesignPolygonDefinition advancePolygon in source.PolygonDefinitions)
            {
                // Three points is the fewest that can enclose an area. An empty polygon list
                // passes this check and yields a definition with no polygons.
                if (advancePolygon.Points.Count < 3)
                {
                    throw new AutoMapperMappingException(string.Empty, new ArgumentException($"CrossSection '{source.Name}' has less than 3 points in a polygon definition."));
                }

                // The source point list is handed on as is; orientation was settled when the
                // cross-section was created.
                polygonDefinitions.Add(new PolygonDefinition(material, advancePolygon.Points));
            }

            return polygonDefinitions;
        }

        private void ValidateCrossSection(AdvanceDesignStructuralCrossSection crossSection)
        {
            if (crossSection.PolygonDefinitions == null)
            {
                throw new AutoMapperMappingException(string.Empty, new ArgumentException($"CrossSection '{crossSection.Name}' has no Polygon defined."));
            }
        }
    }
}

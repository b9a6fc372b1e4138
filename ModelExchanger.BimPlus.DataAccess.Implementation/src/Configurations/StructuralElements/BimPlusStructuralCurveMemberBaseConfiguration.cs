/*
 * Builds the mapping configuration shared by every structural curve member type T: its constructor
 * pairs property paths on T with content attribute ids from MapperConstants. It first lists the
 * cross-section and point-connection types as dependencies. It then maps the member's own
 * properties, then paths nested in CrossSection and CrossSection.Material, each marked
 * ShouldDownload(false). It ends by attaching a relation name to every node of every curve.
 */
using System;
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.BimPlus.DataAccess.Models.Libraries;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.StructuralElements
{
    /// <summary>
    /// The constraint on BimPlusStructuralCurveMemberBase lets the lambdas below reach that base
    /// type's members, so one set of mappings serves every derived member type.
    /// </summary>
    public abstract class BimPlusStructuralCurveMemberBaseConfiguration<T> : BimPlusObjectAbstractConfiguration<T>
        where T : BimPlusStructuralCurveMemberBase
    {
        /// <summary>
        /// Protected, so it only runs from a derived configuration's constructor, and the base
        /// constructor runs before the subclass body; every subclass therefore starts with all
        /// these mappings in place.
        /// </summary>
        protected BimPlusStructuralCurveMemberBaseConfiguration()
        {
            // Registers BimPlusStructuralCrossSection and BimPlusStructuralPointConnection as
            // dependencies of this configuration, passed as runtime Type objects.
            DependsOn(typeof(BimPlusStructuralCrossSection), typeof(BimPlusStructuralPointConnection));
            
            // Each Property call pairs a lambda path on T with one attribute id constant; the
            // direct properties here, BeginNode through ColorString, carry no ShouldDownload call.
            Property(curveMember => curveMember.BeginNode)
                .HasContentAttributeId(MapperConstants.NodeStartName);
            
            Property(curveMember => curveMember.Behaviour)
                .HasContentAttributeId(MapperConstants.BehaviourInAnalysis);

            Property(curveMember => curveMember.CrossSectionName)
                .HasContentAttributeId(MapperConstants.CrossSectionName);

            Property(curveMember => curveMember.EndNode)
                .HasContentAttributeId(MapperConstants.NodeEndName);

            Property(curveMember => curveMember.GeometricalShape)
                .HasContentAttributeId(MapperConstants.GeometricalShape);

            Property(curveMember => curveMember.Layer)
                .HasContentAttributeId(MapperConstants.Layer);

            Property(curveMember => curveMember.Length)
                .HasContentAttributeId(MapperConstants.Length);

            Property(curveMember => curveMember.Nodes)
                .HasContentAttributeId(MapperConstants.CurveNodes);

            Property(curveMember => curveMember.Segments)
                .HasContentAttributeId(MapperConstants.Segments);

            Property(curveMember => curveMember.ColorString)
                .HasContentAttributeId(MapperConstants.Color);

            // From here on, each path goes two or three levels deep through CrossSection and, from
            // MaterialType on, through CrossSection.Material; every one of these nested mappings
            // is marked ShouldDownload(false), unlike the direct properties above.
            Property(curveMember => curveMember.CrossSection.MaterialName)
                .HasContentAttributeId(MapperConstants.MaterialSpecification)
                .ShouldDownload(false);

            Property(curveMember => curveMember.CrossSection.CrossSectionType)
                .HasContentAttributeId(MapperConstants.ProfileType)
                .ShouldDownload(false);

            Property(curveMember => curveMember.CrossSection.StructuralName)
                .HasContentAttributeId(MapperConstants.StructuralNameOfCrossSection)
                .ShouldDownload(false);

            Property(curveMember => curveMember.CrossSection.Material.Type)
                .HasContentAttributeId(MapperConstants.MaterialType)
                .ShouldDownload(false);

            Property(curveMember => curveMember.CrossSection.Material.Quality)
                .HasContentAttributeId(MapperConstants.MaterialQuality)
                .ShouldDownload(false);

            Property(curveMember => curveMember.CrossSection.Material.StructuralName)
                .HasContentAttributeId(MapperConstants.StructuralNameOfMaterial)
                .ShouldDownload(false);

            Property(curveMember => curveMember.CrossSection.DescriptionId)
                .HasContentAttributeId(MapperConstants.DescriptionOfCrossSection)
                .ShouldDownload(false);

            Property(curveMember => curveMember.CrossSection.FormCode)
                .HasContentAttributeId(MapperConstants.FormCode)
                .ShouldDownload(false);

            Property(curveMember => curveMember.CrossSection.Shape)
                .HasContentAttributeId(MapperConstants.Shape)
                .ShouldDownload(false);

            Property(curveMember => curveMember.CrossSection.ParametersMm)
                .HasContentAttributeId(MapperConstants.ParametersMm)
                .ShouldDownload(false);

            Property(curveMember => curveMember.CrossSection.Profile)
                .HasContentAttributeId(MapperConstants.Profile)
                .ShouldDownload(false);

            Property(curveMember => curveMember.CrossSection.DefinitionDescription)
                .HasContentAttributeId(MapperConstants.CrossSectionDefinition)
                .ShouldDownload(false);

            // The chained Collection calls go from Curves to each curve's Nodes, and the relation
            // name "RelConnectsStructuralMember" is applied to every item of that inner
            // collection, not to the curves themselves.
            Collection(curveMember => curveMember.Curves)
                .Collection(curves => curves.Nodes)
                .HasRelationForAllCollectionItems("RelConnectsStructuralMember");
        }
    }
}

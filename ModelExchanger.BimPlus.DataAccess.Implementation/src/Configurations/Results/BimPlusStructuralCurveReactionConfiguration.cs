/*
 * Maps the structural curve reaction result model to BimPlus attributes. The constructor fixes the
 * element type GUID and the type name, then binds each model property to a content attribute id
 * from MapperConstants. The inherited configuration methods collect these bindings, so the
 * constructor has no branching or state of its own. Every binding is a plain one-to-one pair, and
 * none sets an upload or download flag.
 */
using System;
using ModelExchanger.BimPlus.DataAccess.Models.Results;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.Results
{
    /// <summary>
    /// Sealed, so this constructor holds the full mapping for the reaction model.
    /// </summary>
    public sealed class BimPlusStructuralCurveReactionConfiguration : BimPlusObjectAbstractConfiguration<BimPlusStructuralCurveReaction>
    {
        public BimPlusStructuralCurveReactionConfiguration()
        {
            // The GUID and the type string below together tie these objects to one element kind,
            // so change them together or not at all.
            this.ElementType(new Guid("026d4160-ff70-4844-b354-1d004413fd2d"));
            this.Type("StructuralCurveReaction");
            // Grouping, member and load case ids come first. The readable member and load case
            // names follow under their own attribute ids.
            this.Property(x => x.GroupingType)
                .HasContentAttributeId(Models.Constants.MapperConstants.ResultsGroupingType);
            this.Property(x => x.MemberId)
                .HasContentAttributeId(Models.Constants.MapperConstants.MemberId);
            this.Property(x => x.LoadCaseId)
                .HasContentAttributeId(Models.Constants.MapperConstants.LoadCaseId);
            this.Property(x => x.CoordinateSystem)
                .HasContentAttributeId(Models.Constants.MapperConstants.CoordinateSystem);
            this.Property(x => x.ResultType)
                .HasContentAttributeId(Models.Constants.MapperConstants.Result1DType);
            this.Property(x => x.MemberName)
                .HasContentAttributeId(Models.Constants.MapperConstants.Member);
            this.Property(x => x.LoadCaseName)
                .HasContentAttributeId(Models.Constants.MapperConstants.LoadCase);
            // The local coordinate system type uses the 1D-member LCS id. Rotation and the axis
            // components use the shared LCSRotation, X, Y and Z ids. The surface member
            // configuration reuses those same ids for its LCS adjustment, so they are not specific
            // to reactions.
            this.Property(x => x.LcsType)
                .HasContentAttributeId(Models.Constants.MapperConstants.LCSType1DMember);
            this.Property(x => x.LcsRotation)
                .HasContentAttributeId(Models.Constants.MapperConstants.LCSRotation);
            this.Property(x => x.LcsX)
                .HasContentAttributeId(Models.Constants.MapperConstants.X);
            this.Property(x => x.LcsY)
                .HasContentAttributeId(Models.Constants.MapperConstants.Y);
            this.Property(x => x.LcsZ)
                .HasContentAttributeId(Models.Constants.MapperConstants.Z);
            // Location and Extreme say where along the curve a result applies and which extreme it
            // is. The numeric components follow.
            this.Property(x => x.Location)
                .HasContentAttributeId(Models.Constants.MapperConstants.ResultLocation);
            this.Property(x => x.Extreme)
                .HasContentAttributeId(Models.Constants.MapperConstants.Extreme);
            // Three forces, three moments, three translations and three rotations follow, each
            // with its own attribute id and no transfer flag.
            this.Property(x => x.ForceX)
                .HasContentAttributeId(Models.Constants.MapperConstants.ForceX);
            this.Property(x => x.ForceY)
                .HasContentAttributeId(Models.Constants.MapperConstants.ForceY);
            this.Property(x => x.ForceZ)
                .HasContentAttributeId(Models.Constants.MapperConstants.ForceZ);
            this.Property(x => x.MomentX)
                .HasContentAttributeId(Models.Constants.MapperConstants.MomentX);
            this.Property(x => x.MomentY)
                .HasContentAttributeId(Models.Constants.MapperConstants.MomentY);
            this.Property(x => x.MomentZ)
                .HasContentAttributeId(Models.Constants.MapperConstants.MomentZ);
            this.Property(x => x.DisplacementX)
                .HasContentAttributeId(Models.Constants.MapperConstants.DisplacementX);
            this.Property(x => x.DisplacementY)
                .HasContentAttributeId(Models.Constants.MapperConstants.DisplacementY);
            this.Property(x => x.DisplacementZ)
                .HasContentAttributeId(Models.Constants.MapperConstants.DisplacementZ);
            this.Property(x => x.RotationalDisplacementRX)
                .HasContentAttributeId(Models.Constants.MapperConstants.RotationalDisplacementRX);
            this.Property(x => x.RotationalDisplacementRY)
                .HasContentAttributeId(Models.Constants.MapperConstants.RotationalDisplacementRY);
            this.Property(x => x.RotationalDisplacementRZ)
                .HasContentAttributeId(Models.Constants.MapperConstants.RotationalDisplacementRZ);
        }
    }
}

/*
 * Maps a structural load case to BimPlus. The constructor sets its element type id and type name,
 * declares the load group type as a dependency, and binds its descriptive properties to content
 * attribute ids.
 */
using System;
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;
using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.Loads
{
    public sealed class BimPlusStructuralLoadCaseConfiguration : BimPlusObjectAbstractConfiguration<BimPlusStructuralLoadCase>
    {
        public BimPlusStructuralLoadCaseConfiguration()
        {
            ElementType(new Guid("8a0fd7f4-1096-4b47-9670-aa1c3f9a588b"));
            Type("StructuralLoadCase");

            DependsOn(typeof(BimPlusStructuralLoadGroup));

            Property(loadCase => loadCase.LoadGroupName).HasContentAttributeId(MapperConstants.LoadGroup);
            Property(loadCase => loadCase.ActionType).HasContentAttributeId(MapperConstants.ActionType);
            Property(loadCase => loadCase.Description).HasContentAttributeId(MapperConstants.Description);
            Property(loadCase => loadCase.Duration).HasContentAttributeId(MapperConstants.Duration);
            Property(loadCase => loadCase.LoadType).HasContentAttributeId(MapperConstants.LoadType);

            // The load group is mapped twice: by name through the LoadGroup content attribute
            // above, and as an object through the RelAssignsToGroup relation. The group is
            // therefore carried both as a name and as a linked object.
            Property(loadCase => loadCase.LoadGroup).HasRelation("RelAssignsToGroup");
        }
    }
}

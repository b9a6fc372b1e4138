/*
 * Produces RelConnectsRigidCross objects that join two curve members, using a generic base builder
 * typed with per-length force, force, rotational stiffness and torque for stiffness and
 * resistance. Both members start as default curve members, and WithMembers and WithParentId
 * replace the stored values. CreateObject reads those values along with the base Id and Name.
 */
using System;
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements.Base;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements
{
    public sealed class RelConnectsRigidCrossBuilder :
        BaseWithStiffnessAndResistanceBuilder<RelConnectsRigidCross, ForcePerLength?, Force?, RotationalStiffness?, Torque?, RelConnectsRigidCrossBuilder>
    {
        /// <summary>
        /// Each default member comes from its own Create call, so the two defaults are made
        /// separately.
        /// </summary>
        private StructuralCurveMember member1DFirst = BuilderBase<StructuralCurveMember, StructuralCurveMemberBuilder>.Create();
        private StructuralCurveMember member1DSecond = BuilderBase<StructuralCurveMember, StructuralCurveMemberBuilder>.Create();
        /// <summary>
        /// Stays null unless WithParentId is called, and is copied into ParentId through the object
        /// initializer.
        /// </summary>
        private Guid? parentId;

        protected override string NamePrefix => "RC";

        protected override RelConnectsRigidCross CreateObject()
        {
            // Id and Name come from the base builder, and the two members are passed in the same
            // order WithMembers received them.
            var m = new RelConnectsRigidCross(Id, Name, member1DFirst,member1DSecond) { ParentId = parentId };
            return m;
        }

        public RelConnectsRigidCrossBuilder WithMembers(StructuralCurveMember memberFirst, StructuralCurveMember memberSecond)
        {
            member1DFirst = memberFirst;
            member1DSecond = memberSecond;
            return this;
        }

        public RelConnectsRigidCrossBuilder WithParentId(Guid? parentId)
        {
            this.parentId = parentId;
            return this;
        }
    }
}

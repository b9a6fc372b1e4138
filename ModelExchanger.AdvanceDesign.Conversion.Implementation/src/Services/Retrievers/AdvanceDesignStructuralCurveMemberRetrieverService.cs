/*
 * Builds structural curve members by joining each linear 3D segment with the linear element,
 * offset, master system and optional node that share its names, and reports every join that fails
 * as a validation result. RetrieveObjects first fills the lookup fields in InitObjects and then
 * runs CreateModel, which depends on those fields, so that order must hold. Each segment passes
 * ValidateSegment and then ValidateLinearElement before any dictionary is indexed, so lookups only
 * run after their keys are confirmed. The result is a new model holding only the created members
 * and the collected messages.
 */
using GarveNor.CodeContracts;
using GarveNor.FluentValidation;
using ModelExchanger.AdvanceDesign.Conversion.Implementation.Interfaces;
using ModelExchanger.AdvanceDesign.Conversion.Implementation.Services.Retrievers.Infrastructure;
using ModelExchanger.AdvanceDesign.DataAccess.Models;
using ModelExchanger.AdvanceDesign.DataAccess.Models.StructuralElements;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes.StructuralCurveMember;
using System.Collections.Generic;
using System.Linq;

namespace ModelExchanger.AdvanceDesign.Conversion.Implementation.Services.Retrievers
{
    public sealed class AdvanceDesignStructuralCurveMemberRetrieverService : IAdvanceDesignObjectRetrieverService
    {
        /// <summary>
        /// Lookup tables keyed by Name, rebuilt from the input model on each RetrieveObjects call.
        /// </summary>
        private IReadOnlyDictionary<string, AdvanceDesignNode> nodes;
        private IReadOnlyDictionary<string, AdvanceDesignLinearElementOffset> offsets;
        private IReadOnlyDictionary<string, AdvanceDesignSystem> systems;
        private IReadOnlyDictionary<string, AdvanceDesignLinearElement> linearElements;
        /// <summary>
        /// Kept as a list because haunches are only tested for whether one exists with an element's
        /// name.
        /// </summary>
        private IReadOnlyList<AdvanceDesignHaunch> haunches;
        private IReadOnlyList<AdvanceDesign3DSegment> segments;

        /// <summary>
        /// Output collections, replaced with empty lists at the start of every CreateModel run.
        /// </summary>
        private List<AdvanceDesignStructuralCurveMember> curveMembers;
        private List<ValidationResult> validationResults;

        public AdvanceDesignModel RetrieveObjects(AdvanceDesignModel model)
        {
            Guard.IsNotNull(model, nameof(model));

            InitObjects(model);
            return CreateModel();
        }
        public int Order => 0;

        private void InitObjects(AdvanceDesignModel model)
        {
            // ToDictionary throws if two objects of one type share a Name, so a duplicate name
            // fails the whole call rather than producing a validation message.
            nodes = model.Objects.OfType<AdvanceDesignNode>().ToDictionary(obj => obj.Name);
            offsets = model.Objects.OfType<AdvanceDesignLinearElementOffset>().ToDictionary(obj => obj.Name);
            systems = model.Objects.OfType<AdvanceDesignSystem>().ToDictionary(obj => obj.Name);
            linearElements = model.Objects.OfType<AdvanceDesignLinearElement>().ToDictionary(obj => obj.Name);
            haunches = model.Objects.OfType<AdvanceDesignHaunch>().ToList();
            // Only segments whose Element is "ELT_LIN" are candidates; any other segment is
            // dropped without a message.
            segments = model.Objects.OfType<AdvanceDesign3DSegment>().Where(obj => obj.Element.Equals("ELT_LIN")).ToList();
        }

        private AdvanceDesignModel CreateModel()
        {
            // New lists here keep members and messages from an earlier call out of this result.
            curveMembers = new List<AdvanceDesignStructuralCurveMember>();
            validationResults = new List<ValidationResult>();

            foreach (AdvanceDesign3DSegment segment in segments)
            {
                AddStructuralCurveMember(segment);
            }

            return new AdvanceDesignModel(curveMembers, validationResults);
        }

        private void AddStructuralCurveMember(AdvanceDesign3DSegment segment)
        {
            if (ValidateSegment(segment))
            {
                // This lookup cannot miss because ValidateSegment has just confirmed the key.
                AdvanceDesignLinearElement linearElement = linearElements[segment.Name];
                AddStructuralCurveMember(segment, linearElement);
            }
        }

        private void AddStructuralCurveMember(AdvanceDesign3DSegment segment, AdvanceDesignLinearElement linearElement)
        {
            if (ValidateLinearElement(linearElement))
            {
                // The offset and system lookups rely on ValidateLinearElement; the offset check's
                // return value is ignored, so differing offsets add warnings but the member is
                // still created.
                AdvanceDesignLinearElementOffset offset = offsets[linearElement.Name];
                ValidateLinearElementOffset(offset);
                AdvanceDesignSystem system = systems[linearElement.MasterSystem];

                // A Node value of "0" means the element has no node, so null is passed instead of
                // being looked up.
                AdvanceDesignNode node = linearElement.Node.Equals("0") ? null : nodes[linearElement.Node];

                // Example: segment "B1" with element "B1", offset "B1", MasterSystem "S1" and Node
                // "0" yields a member with system "S1" and a null node.
                curveMembers.Add(new AdvanceDesignStructuralCurveMember(segment, linearElement, offset, node, system));
            }
        }

        private bool ValidateSegment(AdvanceDesign3DSegment segment)
        {
            if (!linearElements.ContainsKey(segment.Name))
            {
                validationResults.Add(new ValidationResult(segment, new RetrievingObjectErrorMessage("Name", $"3DSegment '{segment.Name}' has no corresponding LinearElement '{segment.Name}'."), ValidationMessageSeverity.Error));

                return false;
            }
            return true;
        }

        private bool ValidateLinearElement(AdvanceDesignLinearElement element)
        {
            // Every check runs even after one fails, so one element can log several errors in a
            // single pass.
            bool isValid = true;

            if (!offsets.ContainsKey(element.Name))
            {
                validationResults.Add(new ValidationResult(element, new RetrievingObjectErrorMessage("Name", $"LinearElement '{element.Name}' has no corresponding LinearElementOffset '{element.Name}'."), ValidationMessageSeverity.Error));
                isValid = false;
            }

            if (!systems.ContainsKey(element.MasterSystem))
            {
                validationResults.Add(new ValidationResult(element, new RetrievingObjectErrorMessage("MasterSystem", $"LinearElement '{element.Name}' has no corresponding MasterSystem '{element.MasterSystem}'."), ValidationMessageSeverity.Error));
                isValid = false;
            }

            // "0" is exempt here for the same reason the lookup skips it when the member is built.
            if (!element.Node.Equals("0") && !nodes.ContainsKey(element.Node))
            {
                validationResults.Add(new ValidationResult(element, new RetrievingObjectErrorMessage("Node", $"LinearElement '{element.Name}' has no corresponding node '{element.Node}'."), ValidationMessageSeverity.Error));
                isValid = false;
            }

            // Any haunch sharing the element's name rejects the element; the message is only a
            // warning, but no member is created.
            if (haunches.FirstOrDefault(obj => obj.Name.Equals(element.Name)) != null)
            {
                validationResults.Add(new ValidationResult(element, new RetrievingObjectErrorMessage("Name", $"LinearElement '{element.Name}' has unsupported Haunch '{element.Name}'. StructuralCurveMember won't be created."), ValidationMessageSeverity.Warning));
                isValid = false;
            }


            return isValid;
        }

        private bool ValidateLinearElementOffset(AdvanceDesignLinearElementOffset offset)
        {
            bool isValid = true;

            // A Calculation of 0 skips both offset comparisons and counts as valid.
            if (offset.Calculation == 0)
            {
                return isValid;
            }
            // Example: OffsetY1 of 0.1 m and OffsetY2 of 0.2 m add one warning; OffsetZ is still
            // compared afterwards.
            if (!offset.OffsetY1.Equals(offset.OffsetY2))
            {
                validationResults.Add(new ValidationResult(offset, new RetrievingObjectErrorMessage("OffsetY1_OffsetY2", $"LinearElementOffset '{offset.Name}' has different OffsetY1 '{offset.OffsetY1.Meters}' and OffsetY2 '{offset.OffsetY2.Meters}'. EccentricityEy will be set to offsetY with higher absolute value."), ValidationMessageSeverity.Warning));
                isValid = false;
            }
            if (!offset.OffsetZ1.Equals(offset.OffsetZ2))
            {
                validationResults.Add(new ValidationResult(offset, new RetrievingObjectErrorMessage("OffsetZ1_OffsetZ2", $"LinearElementOffset '{offset.Name}' has different OffsetZ1 '{offset.OffsetZ1.Meters}' and OffsetZ2 '{offset.OffsetZ2.Meters}'. EccentricityEz will be set to offsetZ with higher absolute value."), ValidationMessageSeverity.Warning));
                isValid = false;
            }
            return isValid;
        }
    }
}

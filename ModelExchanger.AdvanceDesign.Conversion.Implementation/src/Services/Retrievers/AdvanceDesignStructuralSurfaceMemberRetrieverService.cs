/*
 * Builds structural surface members by joining each surface 3D polygon with the planar element of
 * the same name and that element's master system. RetrieveObjects fills the lookup fields in
 * InitObjects before CreateModel reads them, so that order must hold. A polygon without a planar
 * element, or an element whose master system is missing, is reported as an error and skipped. An
 * element whose Calculation is not 1 is skipped with no message. Variable thickness only adds a
 * warning and the member is still made. The returned model holds just the members and messages.
 */
using GarveNor.CodeContracts;
using GarveNor.FluentValidation;
using ModelExchanger.AdvanceDesign.Conversion.Implementation.Interfaces;
using ModelExchanger.AdvanceDesign.Conversion.Implementation.Services.Retrievers.Infrastructure;
using ModelExchanger.AdvanceDesign.DataAccess.Models;
using ModelExchanger.AdvanceDesign.DataAccess.Models.StructuralElements;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes.StructuralSurfaceMember;
using System.Collections.Generic;
using System.Linq;

namespace ModelExchanger.AdvanceDesign.Conversion.Implementation.Services.Retrievers
{
    public sealed class AdvanceDesignStructuralSurfaceMemberRetrieverService : IAdvanceDesignObjectRetrieverService
    {
        /// <summary>
        /// Lookups keyed by Name and the candidate polygons, replaced on each RetrieveObjects call.
        /// </summary>
        private IReadOnlyDictionary<string, AdvanceDesignSystem> systems;
        private IReadOnlyDictionary<string, AdvanceDesignPlanarElement> planarElements;
        private IReadOnlyList<AdvanceDesign3DPolygon> polygons;

        /// <summary>
        /// Output collections, reset at the start of each CreateModel run.
        /// </summary>
        private List<AdvanceDesignStructuralSurfaceMember> surfaceMembers;
        private List<ValidationResult> validationResults;

        public AdvanceDesignModel RetrieveObjects(AdvanceDesignModel model)
        {
            Guard.IsNotNull(model, nameof(model));

            InitObjects(model);
            return CreateModel();
        }

        public int Order => 0;

        private AdvanceDesignModel CreateModel()
        {
            surfaceMembers = new List<AdvanceDesignStructuralSurfaceMember>();
            validationResults = new List<ValidationResult>();

            // Members are added in the same order as the filtered polygons.
            foreach (AdvanceDesign3DPolygon polygon in polygons)
            {
                AddStructuralSurfaceMember(polygon);
            }

            return new AdvanceDesignModel(surfaceMembers, validationResults);
        }

        private void AddStructuralSurfaceMember(AdvanceDesign3DPolygon polygon)
        {
            if (ValidatePolygon(polygon))
            {
                // The key was just confirmed by ValidatePolygon, so this indexer cannot miss.
                AdvanceDesignPlanarElement planarElement = planarElements[polygon.Name];
                if (ValidatePlanarElement(planarElement))
                {
                    // ValidatePlanarElement has confirmed this MasterSystem key before it is used.
                    AdvanceDesignSystem system = systems[planarElement.MasterSystem];
                    surfaceMembers.Add(new AdvanceDesignStructuralSurfaceMember(polygon, planarElement, system));
                }
            }
        }

        private bool ValidatePlanarElement(AdvanceDesignPlanarElement element)
        {
            bool isValid = true;

            // An element whose Calculation is not 1 is rejected before any other check and logs
            // nothing, so its polygon silently yields no member.
            if (!element.Calculation.Equals(1))
            {
                return false;
            }

            if (!systems.ContainsKey(element.MasterSystem))
            {
                validationResults.Add(new ValidationResult(element, new RetrievingObjectErrorMessage("MasterSystem", $"PlanarElement '{element.Name}' has no corresponding MasterSystem '{element.MasterSystem}'."), ValidationMessageSeverity.Error));
                isValid = false;
            }

            // A nonzero SlopeX or SlopeY only adds a warning and leaves isValid unchanged, so the
            // member is still created.
            if (!element.SlopeX.Equals(0.0) || !element.SlopeY.Equals(0.0))
            {
                validationResults.Add(new ValidationResult(element, new RetrievingObjectErrorMessage("SlopeX_SlopeY", $"PlanarElement '{element.Name}' variable thickness is not supported. Thickness will be set to type 'constant' and value will be set from thickness."), ValidationMessageSeverity.Warning));
            }
            return isValid;
        }

        private bool ValidatePolygon(AdvanceDesign3DPolygon polygon)
        {
            if (!planarElements.ContainsKey(polygon.Name))
            {
                validationResults.Add(new ValidationResult(polygon, new RetrievingObjectErrorMessage("Name", $"3DPolygon '{polygon.Name}' has no corresponding PlanarElement '{polygon.Name}'."), ValidationMessageSeverity.Error));

                return false;
            }

            return true;
        }

        private void InitObjects(AdvanceDesignModel model)
        {
            systems = model.Objects.OfType<AdvanceDesignSystem>().ToDictionary(obj => obj.Name);
            // Duplicate names among systems or planar elements make ToDictionary throw and fail
            // the whole call.
            planarElements = model.Objects.OfType<AdvanceDesignPlanarElement>().ToDictionary(obj => obj.Name);
            // Only polygons whose Element is "ELT_SRF" are candidates; others are ignored without
            // a message.
            polygons = model.Objects.OfType<AdvanceDesign3DPolygon>().Where(obj => obj.Element.Equals("ELT_SRF")).ToList();
        }
    }
}

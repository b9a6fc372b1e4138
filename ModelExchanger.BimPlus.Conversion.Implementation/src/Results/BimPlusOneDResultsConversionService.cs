/*
 * Wraps another results conversion service and adds conversion of one-dimensional results on curve
 * members in both directions. On export, each member's nested results are flattened into one
 * reaction object per section, tagged with the member id and the matching load case or combination
 * id. These objects are appended after the wrapped service's output, and the member's own result
 * list is emptied. On import, the wrapped service runs first. Its reaction objects are then
 * grouped by member and result id, sorted by location, and rebuilt into nested results on their
 * members. Those reactions are removed from the returned list.
 */
using GarveNor.CodeContracts;
using GarveNor.Exceptions;
using ModelExchanger.AnalysisDataModel.Results.OneD;
using ModelExchanger.AnalysisDataModel.Enums.Results;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.DataAccess.Models.Results;
using ModelExchanger.BimPlus.DataAccess.Models.Results.OneD;
using ModelExchanger.BimPlus.DataAccess.Models.Results.OneD.Magnitudes;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using ModelExchanger.Shared.Models.Results;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ModelExchanger.BimPlus.Conversion.Implementation.Results
{
    /// <summary>
    /// This is a decorator that sits in front of the <see cref="BimPlusResultsConversionService"/>
    /// When this is the case, we additionally need to support conversion of 1D results
    /// </summary>
    public sealed class BimPlusOneDResultsConversionService : IBimPlusResultsConversionService
    {
        /// <summary>
        /// Wrapped service, called first on every conversion; its output is the base that both
        /// directions extend.
        /// </summary>
        private readonly IBimPlusResultsConversionService decoratedResultsConversionService;

        #region Constructor

        public BimPlusOneDResultsConversionService(IBimPlusResultsConversionService decoratedResultsConversionService)
        {
            Guard.IsNotNull(decoratedResultsConversionService, nameof(decoratedResultsConversionService));
            this.decoratedResultsConversionService = decoratedResultsConversionService;
        }

        #endregion

        #region IBImPlusResultsConversionService implementation

        /// <summary>
        /// Export scans the caller's input for curve members and appends new reactions, while
        /// import scans the wrapped service's output and folds reactions back into members; any
        /// other defined enum value reaches the NotSupportedException.
        /// </summary>
        public IReadOnlyList<IBimPlusObject> ConvertResults(IReadOnlyList<IBimPlusObject> bimPlusObjects, BimPlusResultsConversionFor conversionFor)
        {
            Guard.IsNotNull(bimPlusObjects, nameof(bimPlusObjects));
            Guard.IsDefined(conversionFor, nameof(conversionFor));

            IReadOnlyList<IBimPlusObject> convertedResults = decoratedResultsConversionService.ConvertResults(bimPlusObjects, conversionFor);

            // Export reads curve members from the original input, not from the wrapped output, and
            // clears their Results on those same instances.
            if (conversionFor == BimPlusResultsConversionFor.Export)
                return convertedResults.Concat(Convert1DResultsForExport(bimPlusObjects)).ToList();
            else if (conversionFor == BimPlusResultsConversionFor.Import)
                return Convert1DResultsForImport(convertedResults);

            throw new NotSupportedException();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns only the new reaction objects; the caller concatenates them after the wrapped
        /// service's results.
        /// </summary>
        private IReadOnlyList<IBimPlusObject> Convert1DResultsForExport(IReadOnlyList<IBimPlusObject> bimPlusObjects)
        {
            List<IBimPlusObject> convertedResults = new List<IBimPlusObject>();

            BimPlusStructuralCurveMemberBase[] curveMembers = bimPlusObjects.Where(obj => obj is BimPlusStructuralCurveMemberBase)
                                                                            .OfType<BimPlusStructuralCurveMemberBase>()
                                                                            .ToArray();

            // Load cases are listed before load combinations, so the name lookup in ProcessMember
            // picks a case over a combination that has the same name.
            var loadsObjects = bimPlusObjects.Where(obj => obj is ModelExchanger.BimPlus.DataAccess.Models.Loads.BimPlusStructuralLoadCase)
                                             .ToList();

            loadsObjects = loadsObjects.Concat(bimPlusObjects.Where(obj => obj is ModelExchanger.BimPlus.DataAccess.Models.Loads.BimPlusStructuralLoadCombination)
                                                             .ToList())
                                             .ToList();

            foreach (BimPlusStructuralCurveMemberBase member in curveMembers)
            {
                ProcessMember(member, convertedResults, loadsObjects);
            }

            return convertedResults;
        }

        private void ProcessMember(BimPlusStructuralCurveMemberBase member, List<IBimPlusObject> convertedResults, List<IBimPlusObject> loadsObjects)
        {
            foreach (BimPlusResult1DBase result in member.Results)
            {
                // Matches on name, not id: a result whose LoadTypeName matches no case or
                // combination gets a null id, which CreateObject stores as Guid.Empty.
                Guid? loadId = loadsObjects.FirstOrDefault(item => item.Name == result.LoadTypeName)?.Id;
                ProcessResult(result, convertedResults, member.Id, loadId);
            }

            // After flattening, the member's nested results are replaced by an empty array, so
            // that data is carried only by the separate reaction objects.
            member.Results = new BimPlusResult1DBase[0];
        }

        private void ProcessResult(BimPlusResult1DBase result, List<IBimPlusObject> convertedResults, Guid memberId, Guid? loadId)
        {
            // One reaction per section, all carrying the result's Id; import regroups on that Id.
            // For example, a result with sections at X = 0, 2.5 and 5 yields three reactions
            // sharing one Id with Location 0, 2.5 and 5.
            foreach (BimPlusSection section in result.Sections)
            {
                var item = CreateObject(result, memberId, loadId);
                item.Location = section.X;
                
                FillResultValues(section.Magnitude, item);

                convertedResults.Add(item);
            }
        }

        /// <summary>
        /// Copies only header data shared by all sections; the per-section position and values are
        /// filled in by the caller afterwards.
        /// </summary>
        private BimPlusStructuralCurveReaction CreateObject(BimPlusResult1DBase source, Guid memberId, Guid? loadId)
        {
            var target = new BimPlusStructuralCurveReaction()
            {
                Id = source.Id,
                Name = source.Name,
                CoordinateSystem = source.CoordinateSystem,
                GroupingType = source.LoadGroup,
                LcsType = source.LCSType,
                LcsRotation = source.LCSRotation,
                LcsX = source.LcsX,
                LcsY = source.LcsY,
                LcsZ = source.LcsZ,
                MemberId = memberId,
                MemberName = source.MemberName,
                LoadCaseName = source.LoadTypeName,
                TopologyName = "StructuralCurveReaction",
                LoadCaseId = loadId ?? Guid.Empty
            };

            return target;
        }

        /// <summary>
        /// Only internal-force and deformation magnitudes are supported; any other magnitude type
        /// aborts the export with a ModelExchangerException.
        /// </summary>
        private void FillResultValues(IBimPlusMagnitude magnitude, BimPlusStructuralCurveReaction item)
        {
            if (magnitude is BimPlusInternalForcesMagnitude1D internalForce)
                FillResultValuesInternalForce(internalForce, item);
            else if (magnitude is BimPlusDeformationMagnitude1D deformation)
                FillResultValuesDeformation(deformation, item);
            else
                throw new ModelExchangerException($"Result magnitude of type {magnitude.GetType().Name} has not been implemented properly in the BIM+ conversion module. (See {nameof(BimPlusOneDResultsConversionService)})");
        }

        private void FillResultValuesInternalForce(BimPlusInternalForcesMagnitude1D internalForce, BimPlusStructuralCurveReaction item)
        {
            // ResultType is what import later reads to choose the concrete result and magnitude
            // classes, so it must match the fields filled below.
            item.ResultType = Result1DTypes.InternalForces;

            item.Extreme = internalForce.Extreme;
            // Axial force N maps to ForceX, and shear forces Vy and Vz map to ForceY and ForceZ;
            // displacement fields stay unset on this reaction.
            item.ForceX = internalForce.N;
            item.ForceY = internalForce.Vy;
            item.ForceZ = internalForce.Vz;
            item.MomentX = internalForce.Mx;
            item.MomentY = internalForce.My;
            item.MomentZ = internalForce.Mz;
        }

        private void FillResultValuesDeformation(BimPlusDeformationMagnitude1D deformation, BimPlusStructuralCurveReaction item)
        {
            // The deformation's total magnitude is not carried over; import recomputes it from the
            // three displacements.
            item.ResultType = Result1DTypes.Deformation;

            item.Extreme = deformation.Extreme;
            item.DisplacementX = deformation.Ux;
            item.DisplacementY = deformation.Uy;
            item.DisplacementZ = deformation.Uz;
            item.RotationalDisplacementRX = deformation.Fix;
            item.RotationalDisplacementRY = deformation.Fiy;
            item.RotationalDisplacementRZ = deformation.Fiz;
        }
        
        private IReadOnlyList<IBimPlusObject> Convert1DResultsForImport(IReadOnlyList<IBimPlusObject> bimPlusObjects)
        {
            // Groups reactions by the member they belong to, as written during export.
            var resultsPerMember = bimPlusObjects.OfType<BimPlusStructuralCurveReaction>()
                                                 .GroupBy(x => x.MemberId)
                                                 .ToDictionary(x => x.Key, y => y.ToArray());

            // ToDictionary throws if two curve members share an Id.
            Dictionary<Guid, BimPlusStructuralCurveMemberBase> curveMembers = bimPlusObjects.Where(x => x is BimPlusStructuralCurveMemberBase)
                                                                                            .ToDictionary(x => x.Id, x => x as BimPlusStructuralCurveMemberBase);

            foreach (KeyValuePair<Guid, BimPlusStructuralCurveReaction[]> memberResults in resultsPerMember)
            {
                // A reaction pointing to a member absent from the downloaded objects aborts the
                // whole import rather than being dropped.
                if (!curveMembers.ContainsKey(memberResults.Key))
                    throw new ModelExchangerException("Downloaded objects contains a result which has no corresponding element to which it belongs");

                BimPlusStructuralCurveMemberBase curveMember = curveMembers[memberResults.Key];
                // Results already on the member are kept, with null treated as empty, and the
                // parsed results are added after them.
                List<BimPlusResult1DBase> results = new List<BimPlusResult1DBase>(curveMember.Results ?? new BimPlusResult1DBase[0]);

                results.AddRange(ParseResults(memberResults.Value));

                curveMember.Results = results;
            }

            // Every reaction has been folded into a member by this point, so all of them are
            // removed and the caller sees the data only through the members' Results.
            return bimPlusObjects.Except(resultsPerMember.SelectMany(x => x.Value)).ToList();
        }

        private BimPlusResult1DBase[] ParseResults(BimPlusStructuralCurveReaction[] results)
        {
            // Reactions sharing an Id came from one exported result; sorting by Location restores
            // section order, so Locations 5, 0, 2.5 become sections at 0, 2.5, 5.
            var resultsByGuid = results.GroupBy(x => x.Id)
                                       .ToDictionary(x => x.Key, y => y.OrderBy(x => x.Location).ToArray());

            List<BimPlusResult1DBase> entities = new List<BimPlusResult1DBase>();
            foreach (KeyValuePair<Guid, BimPlusStructuralCurveReaction[]> condensedResult in resultsByGuid)
            {
                // Header data and result kind come from the first, lowest-location reaction, and
                // header values on the others are ignored; the Id is assigned afterwards because
                // the constructors below take no Id.
                BimPlusResult1DBase convertedResult = Create1DResult(condensedResult.Value.First());
                convertedResult.Id = condensedResult.Key;
                List<BimPlusSection> sections = new List<BimPlusSection>();

                foreach (BimPlusStructuralCurveReaction reaction in condensedResult.Value)
                {
                    sections.Add(CreateSection(reaction));
                }

                convertedResult.Sections = sections;
                entities.Add(convertedResult);
            }

            return entities.ToArray();
        }

        /// <summary>
        /// The reaction's ResultType selects the concrete result class, and missing LCS rotation or
        /// axis values default to 0.
        /// </summary>
        private BimPlusResult1DBase Create1DResult(BimPlusStructuralCurveReaction value)
        {
            switch (value.ResultType)
            {
                case Result1DTypes.Deformation:
                    return new BimPlusDeformation1D(
                        value.MemberName,
                        value.LoadCaseName,
                        value.GroupingType,
                        value.CoordinateSystem,
                        value.LcsRotation ?? 0,
                        value.LcsType,
                        value.LcsX ?? 0,
                        value.LcsY ?? 0,
                        value.LcsZ ?? 0,
                        new BimPlusSection[0]);
                case Result1DTypes.InternalForces:
                    return new BimPlusInternalForces1D(
                        value.MemberName,
                        value.LoadCaseName,
                        value.GroupingType,
                        value.CoordinateSystem,
                        value.LcsRotation ?? 0,
                        value.LcsType,
                        value.LcsX ?? 0,
                        value.LcsY ?? 0,
                        value.LcsZ ?? 0,
                        new BimPlusSection[0]);
                default:
                    throw new ModelExchangerException($"Result of type {value.ResultType} has not been implemented properly in the BIM+ conversion module. (See {nameof(BimPlusOneDResultsConversionService)})");
            }
        }

        private BimPlusMagnitude1DBase CreateMagnitude(BimPlusStructuralCurveReaction value)
        {
            switch (value.ResultType)
            {
                case Result1DTypes.Deformation:
                    // Missing displacement components count as 0 in the resultant, so Ux = 3, Uy =
                    // 4 and a null Uz give a total of 5.
                    double? magnitudeTotal = Math.Sqrt(Math.Pow(value.DisplacementX ?? 0, 2) + Math.Pow(value.DisplacementY ?? 0, 2) + Math.Pow(value.DisplacementZ ?? 0, 2));
                    return new BimPlusDeformationMagnitude1D(
                        value.DisplacementX ?? 0,
                        value.DisplacementY ?? 0,
                        value.DisplacementZ ?? 0,
                        magnitudeTotal ?? 0,
                        value.RotationalDisplacementRX ?? 0,
                        value.RotationalDisplacementRY ?? 0,
                        value.RotationalDisplacementRZ ?? 0);
                case Result1DTypes.InternalForces:
                    return new BimPlusInternalForcesMagnitude1D(
                        value.ForceX ?? 0,
                        value.ForceY ?? 0,
                        value.ForceZ ?? 0,
                        value.MomentX ?? 0,
                        value.MomentY ?? 0,
                        value.MomentZ ?? 0);
                default:
                    throw new ModelExchangerException($"Result magnitude of type {value.ResultType} has not been implemented properly in the BIM+ conversion module. (See {nameof(BimPlusOneDResultsConversionService)})");
            }
        }

        /// <summary>
        /// The reaction's Location becomes the section position, reversing the export step that
        /// copied section.X into Location.
        /// </summary>
        private BimPlusSection CreateSection(BimPlusStructuralCurveReaction value)
        {
            return new BimPlusSection(value.Location, CreateMagnitude(value));
        }

        #endregion
    }
}

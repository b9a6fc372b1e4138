/*
 * Moves internal-force results stored on curve members and ribs into standalone result objects
 * that are added to the model. Convert takes the beams and ribs first. For each InternalForces1D
 * result it picks the load combination (ULS) or load case (Characteristic) whose name equals the
 * result's LoadTypeName. It then builds one ResultAnalysis1DInternalForces per section and adds
 * them through the model service. Once a member's results are converted, its Results list is
 * replaced with an empty one.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.ResultsConversion
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using GarveNor.CodeContracts;
	using JetBrains.Annotations;
	using ModelExchanger.AnalysisDataModel.Contracts;
	using ModelExchanger.AnalysisDataModel.Enums.Results;
	using ModelExchanger.AnalysisDataModel.Loads;
	using ModelExchanger.AnalysisDataModel.Models;
	using ModelExchanger.AnalysisDataModel.Results;
	using ModelExchanger.AnalysisDataModel.Results.OneD;
	using ModelExchanger.AnalysisDataModel.Results.OneD.Magnitudes;
	using ModelExchanger.AnalysisDataModel.StructuralElements;

	public sealed class AnalysisModelResultsConversionService : IAnalysisModelResultsConversionService
	{
		/// <summary>
		/// Used only to add the created result objects to the model.
		/// </summary>
		private readonly IAnalysisModelService modelService;

		public AnalysisModelResultsConversionService([NotNull] IAnalysisModelService modelService)
		{
			this.modelService = Guard.IsNotNull(modelService, nameof(modelService));
		}

		public void Convert([NotNull] AnalysisModel source)
		{
			// ToList fixes the member lists before any result objects are added to source.
			var beams = source.OfType<StructuralCurveMember>().ToList();
			var ribs = source.OfType<StructuralCurveMemberRib>().ToList();

			this.ProcessBeams(source, beams);
			this.ProcessRibs(source, ribs);
		}

		private void ProcessBeams(AnalysisModel source, List<StructuralCurveMember> beams)
		{
			foreach (var beam in beams)
			{
				foreach (var result in beam.Results.OfType<InternalForces1D>())
				{
					switch (result.LoadGroup)
					{
						case LoadGroup.ULS:
							modelService.AddItemsToModel(source, this.CreateResultOnBeamAndLoadCombination(result, beam, this.FindLoadCombination(source, result.LoadTypeName)));
							break;
						case LoadGroup.Characteristic:
							modelService.AddItemsToModel(source, this.CreateResultOnBeamAndLoadCase(result, beam, this.FindLoadCase(source, result.LoadTypeName)));
							break;
						// A LoadGroup of NotSet, or any other value, throws. Results already added
						// for earlier members and earlier results stay in the model.
						case LoadGroup.NotSet:
						default:
							throw new ArgumentOutOfRangeException(nameof(StructuralLoadCase.LoadGroup), $"{result.LoadGroup} is not supported for conversion to new results infrastructure.");
					}
				}

				// The reset comes after the inner loop because that loop enumerates beam.Results.
				// Replacing the list also drops any result kinds other than InternalForces1D.
				beam.Results = new List<Result1DBase>();
			}
		}

		private void ProcessRibs(AnalysisModel source, List<StructuralCurveMemberRib> ribs)
		{
			foreach (var rib in ribs)
			{
				// As on beams, only InternalForces1D results are converted, while any other result
				// kind is dropped when the list is reset below.
				foreach (var result in rib.Results.OfType<InternalForces1D>())
				{
					switch (result.LoadGroup)
					{
						case LoadGroup.ULS:
							modelService.AddItemsToModel(source, this.CreateResultOnRibAndLoadCombination(result, rib, this.FindLoadCombination(source, result.LoadTypeName)));
							break;
						case LoadGroup.Characteristic:
							modelService.AddItemsToModel(source, this.CreateResultOnRibAndLoadCase(result, rib, this.FindLoadCase(source, result.LoadTypeName)));
							break;
						case LoadGroup.NotSet:
						default:
							throw new ArgumentOutOfRangeException(nameof(StructuralLoadCase.LoadGroup), $"{result.LoadGroup} is not supported for conversion to new results infrastructure.");
					}
				}

				// The reset comes after the loop for the same reason as on beams.
				rib.Results = new List<Result1DBase>();
			}
		}

		private IReadOnlyCollection<ResultAnalysis1DInternalForces> CreateResultOnBeamAndLoadCase(InternalForces1D result,
			StructuralCurveMember referenceBeam,
			StructuralLoadCase referenceLoadCase)
		{
			// Each section gives one result whose index is its position in Sections and whose
			// location is section.X. For example, sections at X 0, 2.5 and 5 give indices 0, 1 and
			// 2. Magnitude is cast to InternalForcesMagnitude1D, so any other magnitude type
			// throws InvalidCastException.
			return result
				.Sections
				.Select((section, index) =>
							new ResultAnalysis1DInternalForces(referenceBeam, referenceLoadCase, index, section.X)
							{
								N = ((InternalForcesMagnitude1D)section.Magnitude).N,
								Vy = ((InternalForcesMagnitude1D)section.Magnitude).Vy,
								Vz = ((InternalForcesMagnitude1D)section.Magnitude).Vz,
								Mx = ((InternalForcesMagnitude1D)section.Magnitude).Mx,
								My = ((InternalForcesMagnitude1D)section.Magnitude).My,
								Mz = ((InternalForcesMagnitude1D)section.Magnitude).Mz
							}
				)
				.ToArray();
		}

		/// <summary>
		/// Uses the same mapping as the load-case variant, but the result references a load
		/// combination.
		/// </summary>
		private IReadOnlyCollection<ResultAnalysis1DInternalForces> CreateResultOnBeamAndLoadCombination(InternalForces1D result,
			StructuralCurveMember referenceBeam,
			StructuralLoadCombination referenceLoadCombination)
		{
			return result
				.Sections
				.Select((section, index) =>
							new ResultAnalysis1DInternalForces(referenceBeam, referenceLoadCombination, index, section.X)
							{
								N = ((InternalForcesMagnitude1D)section.Magnitude).N,
								Vy = ((InternalForcesMagnitude1D)section.Magnitude).Vy,
								Vz = ((InternalForcesMagnitude1D)section.Magnitude).Vz,
								Mx = ((InternalForcesMagnitude1D)section.Magnitude).Mx,
								My = ((InternalForcesMagnitude1D)section.Magnitude).My,
								Mz = ((InternalForcesMagnitude1D)section.Magnitude).Mz,
							}
				)
				.ToArray();
		}

		/// <summary>
		/// Uses the same section mapping as for beams, with the rib as the referenced member.
		/// </summary>
		private IReadOnlyCollection<ResultAnalysis1DInternalForces> CreateResultOnRibAndLoadCase(InternalForces1D result,
			StructuralCurveMemberRib referenceRib,
			StructuralLoadCase referenceLoadCase)
		{
			return result
				.Sections
				.Select((section, index) =>
							new ResultAnalysis1DInternalForces(referenceRib, referenceLoadCase, index, section.X)
							{
								N = ((InternalForcesMagnitude1D)section.Magnitude).N,
								Vy = ((InternalForcesMagnitude1D)section.Magnitude).Vy,
								Vz = ((InternalForcesMagnitude1D)section.Magnitude).Vz,
								Mx = ((InternalForcesMagnitude1D)section.Magnitude).Mx,
								My = ((InternalForcesMagnitude1D)section.Magnitude).My,
								Mz = ((InternalForcesMagnitude1D)section.Magnitude).Mz
							}
				)
				.ToArray();
		}

		/// <summary>
		/// The rib and load-combination form of the same mapping.
		/// </summary>
		private IReadOnlyCollection<ResultAnalysis1DInternalForces> CreateResultOnRibAndLoadCombination(InternalForces1D result,
			StructuralCurveMemberRib referenceRib,
			StructuralLoadCombination referenceLoadCombination)
		{
			// ToArray builds the results once, so AddItemsToModel receives a fixed collection
			// rather than a lazy query.
			return result
				.Sections
				.Select((section, index) =>
							new ResultAnalysis1DInternalForces(referenceRib, referenceLoadCombination, index, section.X)
							{
								N = ((InternalForcesMagnitude1D)section.Magnitude).N,
								Vy = ((InternalForcesMagnitude1D)section.Magnitude).Vy,
								Vz = ((InternalForcesMagnitude1D)section.Magnitude).Vz,
								Mx = ((InternalForcesMagnitude1D)section.Magnitude).Mx,
								My = ((InternalForcesMagnitude1D)section.Magnitude).My,
								Mz = ((InternalForcesMagnitude1D)section.Magnitude).Mz,
							}
				)
				.ToArray();
		}

		/// <summary>
		/// The name match uses string equality, so it is case-sensitive. If names repeat, the first
		/// match wins. When none matches, null is returned and passed on to the result constructor.
		/// </summary>
		private StructuralLoadCase FindLoadCase(AnalysisModel model, string name)
		{
			return model.OfType<StructuralLoadCase>().FirstOrDefault(instance => instance.Name == name);
		}

		/// <summary>
		/// Performs the same lookup as FindLoadCase, over StructuralLoadCombination objects.
		/// </summary>
		private StructuralLoadCombination FindLoadCombination(AnalysisModel model, string name)
		{
			return model.OfType<StructuralLoadCombination>().FirstOrDefault(instance => instance.Name == name);
		}
	}
}

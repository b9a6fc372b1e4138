/*
 * Builds the structural cross sections used by a model's linear elements. RetrieveObjects copies
 * the model's linear elements, cross-section definitions and materials into fields, then walks
 * each element. An element whose start section, end section or material isn't defined gets an
 * error result and is skipped. Otherwise each section name not yet collected is recognized through
 * the recognizer service; if recognition fails, a rectangular default is used instead and a
 * warning is recorded. The returned model holds only the collected cross sections and the
 * validation results, and because this per-call state lives in fields, calls on one instance must
 * not overlap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using GarveNor.FluentValidation;
using ModelExchanger.AdvanceDesign.Conversion.Implementation.Interfaces;
using ModelExchanger.AdvanceDesign.DataAccess.Models;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Libraries;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes.StructuralCurveMember;
using ModelExchanger.AdvanceDesign.Conversion.Implementation.Services.Retrievers.Infrastructure;
using ModelExchanger.AnalysisDataModel.Enums;
using UnitsNet;
using UnitsNet.Units;

namespace ModelExchanger.AdvanceDesign.Conversion.Implementation.Services.Retrievers
{
	/// <seealso cref="ModelExchanger.AdvanceDesign.Conversion.Implementation.Interfaces.IAdvanceDesignObjectRetrieverService" />
	public sealed class AdvanceDesignCrossSectionRetrieverService : IAdvanceDesignObjectRetrieverService
	{
		private readonly IAdvanceDesignCrossSectionRecognizerService recognizerService;

		private IReadOnlyCollection<AdvanceDesignLinearElement> linearElements;

		private IReadOnlyCollection<AdvanceDesignCrossSectionDefinition> crossSectionSubtypes;

		private IReadOnlyCollection<AdvanceDesignStructuralMaterial> materials;

		/// <summary>
		/// Recreated by InitProperties on every call, so results from one call never leak into the
		/// next.
		/// </summary>
		private List<ValidationResult> validationResults;

		private List<AdvanceDesignStructuralCrossSection> crossSections;

		/// <summary>
		/// Initializes a new instance of the <see cref="AdvanceDesignCrossSectionRetrieverService" /> class.
		/// </summary>
		public AdvanceDesignCrossSectionRetrieverService(IAdvanceDesignCrossSectionRecognizerService recognizerService)
		{
			Guard.IsNotNull(recognizerService, nameof(recognizerService));

			this.recognizerService = recognizerService;
		}

		public AdvanceDesignModel RetrieveObjects(AdvanceDesignModel model)
		{
			Guard.IsNotNull(model, nameof(model));

			// Must run before the loop: ProcessObject and its helpers read every field this sets.
			InitProperties(model);

			foreach (AdvanceDesignLinearElement obj in linearElements)
			{
				ProcessObject(obj);
			}

			return new AdvanceDesignModel(crossSections, validationResults);
		}

		public int Order => 0;

		private void InitProperties(AdvanceDesignModel model)
		{
			linearElements = model.Objects.OfType<AdvanceDesignLinearElement>().ToList();
			crossSectionSubtypes = model.Objects.OfType<AdvanceDesignCrossSectionDefinition>().ToList();
			materials = model.Objects.OfType<AdvanceDesignStructuralMaterial>().ToList();
			validationResults = new List<ValidationResult>();
			crossSections = new List<AdvanceDesignStructuralCrossSection>();
		}

		private void ProcessObject(AdvanceDesignLinearElement obj)
		{
			if (IsObjectValid(obj))
			{
				// Skips adding when the collected list already holds a section under the element's
				// start-name property, compared without regard to case.
				if (!ExistsCrossSectionWithName(obj.CrossSectionStartName))
				{
					AddCrossSectionFromObject(obj, obj.CrossSectionStart);
				}

				// The end section is handled only when its name differs from the start's ignoring
				// case, so "IPE200" and "ipe200" are processed once.
				if (!AreSameCrossSectionNames(obj.CrossSectionStart, obj.CrossSectionEnd) && !ExistsCrossSectionWithName(obj.CrossSectionEndName))
				{
					AddCrossSectionFromObject(obj, obj.CrossSectionEnd);
				}
			}
		}

		private void AddCrossSectionFromObject(AdvanceDesignLinearElement obj, string crossSectionName)
		{
			// When reached from ProcessObject, IsObjectValid has already confirmed a matching
			// definition, so definition is non-null here.
			AdvanceDesignCrossSectionDefinition definition = crossSectionSubtypes.FirstOrDefault(css => AreSameCrossSectionNames(css.Name, crossSectionName));
			AdvanceDesignStructuralCrossSection crossSection = CreateCrossSectionFromObject(obj, definition);

			if (crossSection == null)
			{
				crossSection = CreateDefaultCrossSection(obj);

				// After a fallback, the element's start or end name is rewritten to "R20*30", so
				// the element points at the default profile rather than the unrecognized one.
				if (AreSameCrossSectionNames(obj.CrossSectionStart, crossSectionName))
				{
					obj.CrossSectionStart = crossSection.Profile;
				}
				else
				{
					obj.CrossSectionEnd = crossSection.Profile;
				}
			}

			AddCrossSection(crossSection);
		}

		private void AddCrossSection(AdvanceDesignStructuralCrossSection crossSection)
		{
			// Deduplicates by final name, so two elements using section "HEA200" with material
			// "S235" both yield "HEA200_S235" and only one entry is kept.
			if (!ExistsCrossSectionWithName(crossSection.Name))
			{
				crossSections.Add(crossSection);
			}
		}

		private AdvanceDesignStructuralCrossSection CreateDefaultCrossSection(AdvanceDesignLinearElement obj)
		{
			// The default name carries the material, so elements with different materials each get
			// their own default entry.
			return new AdvanceDesignStructuralCrossSection()
				   {
					   Profile = "R20*30",
					   Name = $"R20*30_{obj.Material}",
					   Material = obj.Material,
					   CrossSectionType = CrossSectionType.Parametric,
					   Parameters = new Length[] { Length.FromMillimeters(300), Length.FromMillimeters(200) },
					   Shape = ProfileLibraryId.Rectangle
				   };
		}

		private bool ExistsCrossSectionWithName(string name)
		{
			return crossSections.Exists(css => AreSameCrossSectionNames(css.Name, name));
		}

		private AdvanceDesignStructuralCrossSection CreateCrossSectionFromObject(AdvanceDesignLinearElement obj, AdvanceDesignCrossSectionDefinition definition)
		{
			AdvanceDesignStructuralCrossSection resultCrossSection = recognizerService.RecognizeCrossSection(definition);
			if (resultCrossSection != null)
			{
				resultCrossSection.Material = obj.Material;
				// The material suffix keeps one definition used with two materials as two separate
				// cross sections.
				resultCrossSection.Name = $"{definition.Name}_{resultCrossSection.Material}";
			}
			else
			{
				// A null return is recorded as a warning rather than an error; the caller then
				// substitutes the default section.
				validationResults.Add(new ValidationResult(obj, new RetrievingObjectErrorMessage("CrossSection", $"Failed to recognize cross section from name '{definition.Name}'. CrossSection was set to default value."), ValidationMessageSeverity.Warning));
			}

			return resultCrossSection;
		}

		private bool AreSameCrossSectionNames(string name1, string name2)
		{
			// Case-insensitive, culture-invariant comparison; name1 must be non-null, or the call
			// throws NullReferenceException.
			return name1.Equals(name2, StringComparison.InvariantCultureIgnoreCase);
		}

		private bool IsObjectValid(AdvanceDesignLinearElement obj)
		{
			AdvanceDesignCrossSectionDefinition readCrossSectionStart = crossSectionSubtypes.FirstOrDefault(css => AreSameCrossSectionNames(css.Name, obj.CrossSectionStart));
			AdvanceDesignCrossSectionDefinition readCrossSectionEnd = crossSectionSubtypes.FirstOrDefault(css => AreSameCrossSectionNames(css.Name, obj.CrossSectionEnd));
			// Unlike section names, material names are matched with case-sensitive Equals.
			AdvanceDesignStructuralMaterial readMaterial = materials.FirstOrDefault(mat => mat.Name.Equals(obj.Material));

			var validationMessages = new List<IValidationMessage>();

			if (readCrossSectionStart == null)
			{
				validationMessages.Add(new RetrievingObjectErrorMessage("CrossSectionStart", $"CrossSection '{obj.CrossSectionStart}' used in linear element '{obj.Name}' haven't been defined."));
			}

			if (readCrossSectionEnd == null)
			{
				validationMessages.Add(new RetrievingObjectErrorMessage("CrossSectionEnd", $"CrossSection '{obj.CrossSectionEnd}' used in linear element '{obj.Name}' haven't been defined."));
			}

			if (readMaterial == null)
			{
				validationMessages.Add(new RetrievingObjectErrorMessage("material", $"Material '{obj.Material}' used in linear element '{obj.Name}' haven't been defined."));
			}

			// All missing references are gathered into a single result, so one element reports
			// every problem together instead of stopping at the first.
			if (validationMessages.Count > 0)
			{
				validationResults.Add(new ValidationResult(obj, validationMessages));

				return false;
			}

			return true;
		}
	}
}

/*
 * Builds StructuralCrossSection test models through a fluent builder. An As method picks the
 * cross-section kind and sets or clears the fields that kind needs, while the other With methods
 * add material, profile, names and optional section properties. When a model is requested,
 * CreateModel asks CreateObject for the subtype matching the chosen kind, then attaches the
 * structural name and a CrossSectionalProperties object built from whatever properties were set.
 * Fields start with a Rectangle shape and 20, 50 and 100 mm parameters, which hold until an As
 * method replaces them.
 */
using GarveNor.CodeContracts;
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.Subtypes.CrossSectionShape;
using ModelExchanger.Shared.Models.Libraries;
using System;
using UnitsNet;
using UnitsNet.Units;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Libraries
{
	public sealed class StructuralCrossSectionBuilder : BuilderBase<StructuralCrossSection, StructuralCrossSectionBuilder>
	{
		protected override string NamePrefix => "CS";

		/// <summary>
		/// Each builder starts with its own freshly built default material, replaced only by
		/// WithMaterial.
		/// </summary>
		private StructuralMaterial material = StructuralMaterialBuilder.Create();

		/// <summary>
		/// Chooses the branch taken in CreateObject and is assigned only by the As methods.
		/// </summary>
		private CrossSectionType crossSectionType;
		private ProfileLibraryId? shape = ProfileLibraryId.Rectangle;
		private Length[] parameters = { Length.FromMillimeters(20d), Length.FromMillimeters(50d), Length.FromMillimeters(100d) };
		private FormCode? formCode;
		private string profile = null;
		private DescriptionId? descriptionId = null;
		private CompositeProfileDefinition definition = null;
		private string structuralName;

		/// <summary>
		/// Section properties stay null unless a With method or WithRandomCrossSectionalProperties
		/// sets them, and are copied into the model as they stand.
		/// </summary>
		private Area? a;
		private AreaMomentOfInertia? iy;
		private AreaMomentOfInertia? iz;
		private AreaMomentOfInertia? it;
		private WarpingMomentOfInertia? iw;
		private Volume? wply;
		private Volume? wplz;


		/// <summary>
		/// Runs CreateObject first so the subtype-specific constructor receives Id, Name and
		/// material, then fills the properties every subtype shares; unset properties become null
		/// entries rather than being left out.
		/// </summary>
		protected override StructuralCrossSection CreateModel()
		{
			var model = CreateObject();

			model.StructuralName = structuralName;
			model.CrossSectionalProperties = new CrossSectionalProperties
			{
				A = a,
				Iy = iy,
				Iz = iz,
				It = it,
				Iw = iw,
				Wply = wply,
				Wplz = wplz
			};

			return model;
		}

		private StructuralCrossSection CreateObject()
		{
			// Each case guards only the nullable fields it unwraps with .Value; profile,
			// parameters and definition are passed on even when null.
			switch (crossSectionType)
			{
				case CrossSectionType.Parametric:
					Guard.IsNotNull(shape, nameof(shape));
					return new StructuralParametricCrossSection(Id, Name, material,
						shape.Value, parameters);

				case CrossSectionType.Manufactured:
					Guard.IsNotNull(formCode, nameof(formCode));
					Guard.IsNotNull(descriptionId, nameof(descriptionId));
					// The definition is attached through the initializer, so it is null after
					// AsManufactured but carries the composite profile after AsUserManufactured.
					return new StructuralManufacturedCrossSection(Id, Name, material, profile, formCode.Value, descriptionId.Value)
					{
						Definition = definition
					};

				case CrossSectionType.Combination:
					Guard.IsNotNull(formCode, nameof(formCode));
					Guard.IsNotNull(descriptionId, nameof(descriptionId));

					return new StructuralCombinationCrossSection(Id, Name, material, profile,
						formCode.Value, descriptionId.Value, parameters);

				case CrossSectionType.General:
					return new StructuralGeneralCrossSection(Id, Name, material, definition);

				case CrossSectionType.Compound:
					Guard.IsNotNull(shape, nameof(shape));
					return new StructuralCompoundCrossSection(Id, Name, material,
						shape.Value, parameters, profile);

				default:
					// Reached only when crossSectionType holds a value outside the five handled
					// kinds.
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Sets formCode and descriptionId to fixed values although the Parametric branch reads
		/// neither, and clears profile and definition so values from an earlier As call do not
		/// linger.
		/// </summary>
		public StructuralCrossSectionBuilder AsParametric(ProfileLibraryId value, params Length[] parametersValue)
		{
			crossSectionType = CrossSectionType.Parametric;
			shape = value;
			parameters = parametersValue;
			formCode = FormCode.ISection;
			descriptionId = DescriptionId.NotSpecified;
			profile = null;
			definition = null;

			return this;
		}

		public StructuralCrossSectionBuilder AsCompound(ProfileLibraryId value, string profile, params Length[] parametersValue)
		{
			crossSectionType = CrossSectionType.Compound;
			shape = value;
			parameters = parametersValue;
			// The guarded profile is kept because the Compound branch passes it to the constructor
			// next to shape and parameters.
			this.profile = Guard.IsNotNullOrWhiteSpace(profile, nameof(profile));
			formCode = null;
			descriptionId = null;
			definition = null;

			return this;
		}

		/// <summary>
		/// Clears shape and parameters, since the Manufactured branch builds from profile, form
		/// code and description id instead.
		/// </summary>
		public StructuralCrossSectionBuilder AsManufactured(string profile, FormCode formCodeValue, DescriptionId descriptionIdValue)
		{
			crossSectionType = CrossSectionType.Manufactured;
			this.profile = Guard.IsNotNullOrWhiteSpace(profile, nameof(profile));
			formCode = formCodeValue;
			descriptionId = descriptionIdValue;
			parameters = null;
			shape = null;
			definition = null;

			return this;
		}

		/// <summary>
		/// Shares the Manufactured kind with AsManufactured but keeps the definition and takes the
		/// profile name from it, so CreateObject attaches both.
		/// </summary>
		public StructuralCrossSectionBuilder AsUserManufactured(CompositeProfileDefinition definition, FormCode formCodeValue,
			DescriptionId descriptionIdValue)
		{
			crossSectionType = CrossSectionType.Manufactured;
			this.definition = Guard.IsNotNull(definition, nameof(definition));
			profile = definition.Name;
			formCode = formCodeValue;
			descriptionId = descriptionIdValue;
			parameters = null;
			shape = null;

			return this;
		}

		public StructuralCrossSectionBuilder AsCombination(string profile, FormCode formCodeValue, DescriptionId descriptionIdValue,
			params Length[] parametersValue)
		{
			crossSectionType = CrossSectionType.Combination;
			this.profile = Guard.IsNotNullOrWhiteSpace(profile, nameof(profile));
			formCode = formCodeValue;
			descriptionId = descriptionIdValue;
			parameters = parametersValue;
			shape = null;
			definition = null;

			return this;
		}

		/// <summary>
		/// Reads value.Name straight away, so value has to be non-null; the General branch needs
		/// only the definition, so every other kind-specific field is cleared.
		/// </summary>
		public StructuralCrossSectionBuilder AsGeneral(CompositeProfileDefinition value)
		{
			crossSectionType = CrossSectionType.General;
			definition = value;
			profile = value.Name;
			shape = null;
			parameters = null;
			formCode = null;
			descriptionId = null;

			return this;
		}

		public StructuralCrossSectionBuilder WithMaterial(StructuralMaterial value)
		{
			material = value;
			return this;
		}

		/// <summary>
		/// Changes only the definition, not the kind; CreateObject passes it on for the
		/// Manufactured and General kinds and ignores it for the others.
		/// </summary>
		public StructuralCrossSectionBuilder WithCrossSectionDefinition(CompositeProfileDefinition value)
		{
			definition = value;
			return this;
		}

		public StructuralCrossSectionBuilder WithStructuralName(string value)
		{
			structuralName = value;
			return this;
		}

		/// <summary>
		/// Overwrites the profile set by an As method, and a later As call can replace or clear it
		/// again, so call order matters.
		/// </summary>
		public StructuralCrossSectionBuilder WithProfile(string profile)
		{
			this.profile = profile;
			return this;
		}

		/// <summary>
		/// Takes the value in square meters, e.g. WithA(0.0025) stores 0.0025 m²; passing null
		/// clears an area set earlier.
		/// </summary>
		public StructuralCrossSectionBuilder WithA(double? value)
		{
			a = value == null ? null : (Area?)Area.FromSquareMeters(value.Value);
			return this;
		}

		/// <summary>
		/// Iy, Iz and It take meters to the fourth, Iw meters to the sixth, and Wply and Wplz cubic
		/// meters, each with the same null handling as WithA.
		/// </summary>
		public StructuralCrossSectionBuilder WithIy(double? value)
		{
			iy = value == null ? null : (AreaMomentOfInertia?)AreaMomentOfInertia.FromMetersToTheFourth(value.Value);
			return this;
		}

		public StructuralCrossSectionBuilder WithIz(double? value)
		{
			iz = value == null ? null : (AreaMomentOfInertia?)AreaMomentOfInertia.FromMetersToTheFourth(value.Value);
			return this;
		}

		public StructuralCrossSectionBuilder WithIt(double? value)
		{
			it = value == null ? null : (AreaMomentOfInertia?)AreaMomentOfInertia.FromMetersToTheFourth(value.Value);
			return this;
		}

		public StructuralCrossSectionBuilder WithIw(double? value)
		{
			iw = value == null ? null : (WarpingMomentOfInertia?)WarpingMomentOfInertia.FromMetersToTheSixth(value.Value);
			return this;
		}

		public StructuralCrossSectionBuilder WithWply(double? value)
		{
			wply = value == null ? null : (Volume?)Volume.FromCubicMeters(value.Value);
			return this;
		}

		public StructuralCrossSectionBuilder WithWplz(double? value)
		{
			wplz = value == null ? null : (Volume?)Volume.FromCubicMeters(value.Value);
			return this;
		}

		/// <summary>
		/// Routes every value through the matching With method so it lands in the same SI units;
		/// each property gets its own pair of NextDouble and Next results.
		/// </summary>
		public StructuralCrossSectionBuilder WithRandomCrossSectionalProperties()
		{
			WithA(Random.NextDouble() * Random.Next(0, 50));
			WithIy(Random.NextDouble() * Random.Next(0, 50));
			WithIz(Random.NextDouble() * Random.Next(0, 50));
			WithIt(Random.NextDouble() * Random.Next(0, 50));
			WithIw(Random.NextDouble() * Random.Next(0, 50));
			WithWply(Random.NextDouble() * Random.Next(0, 50));
			WithWplz(Random.NextDouble() * Random.Next(0, 50));


			return this;
		}
	}
}

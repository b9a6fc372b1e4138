/*
 * Holds the data of a rib: a curve member laid along a surface member, with its cross-section,
 * alignment, connection type, shape, effective-width settings, buckling and layer tags, length,
 * colour, eccentricity, analysis results, internal nodes and an optional parent id. Every property
 * setter stores the value in its backing field and then raises a property-changed notification
 * through the base class under the property's own name. The public constructor checks the curves,
 * cross-section and surface member, but the setters do not repeat those checks later. Equality
 * compares the base data and the rib's properties, matching length values within a small absolute
 * tolerance, while the hash code comes from the base alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.Results.OneD;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Shared.Models.Infrastructure;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.StructuralElements
{
	public sealed class StructuralCurveMemberRib : StructuralAnalysisObjectBase, IEquatable<StructuralCurveMemberRib>, IStructuralElementAnalysisObject, IHasRibWidth, IHasColor, IHasInternalNodes, ICanHaveRelationWithStructuralObjectIds, IHasParentId, IHasLength
	{
		private ModelExchanger.AnalysisDataModel.Libraries.StructuralCrossSection crossSection;
		private StructuralSurfaceMember member2D;
		private IReadOnlyList<ModelExchanger.AnalysisDataModel.Subtypes.Curve<StructuralPointConnection>> curves;
		/// <summary>
		/// Fields with an initializer give a freshly built rib its defaults: centre alignment,
		/// user-defined eccentricity connection, width-based effective width, buckling tag
		/// "Default" and the class name as layer.
		/// </summary>
		private RibAlignment alignment = RibAlignment.Centre;
		private TypeOfConnection typeOfConnection = TypeOfConnection.UserDefinedEccentricity;
		private RibShape position;
		private RibWidth effectiveWidth = RibWidth.Width;
		/// <summary>
		/// Each of the four widths is kept twice: as a nullable length, which starts at 500 mm, and
		/// as a nullable double, which starts null. The two members of a pair are set and compared
		/// independently.
		/// </summary>
		private UnitsNet.Length? widthLeftForCheckLength = new UnitsNet.Length?(UnitsNet.Length.FromMillimeters(500.0));
		private double? widthLeftForCheck;
		private UnitsNet.Length? widthRightForCheckLength = new UnitsNet.Length?(UnitsNet.Length.FromMillimeters(500.0));
		private double? widthRightForCheck;
		private UnitsNet.Length? widthLeftForForcesLength = new UnitsNet.Length?(UnitsNet.Length.FromMillimeters(500.0));
		private double? widthLeftForForces;
		private UnitsNet.Length? widthRightForForcesLength = new UnitsNet.Length?(UnitsNet.Length.FromMillimeters(500.0));
		private double? widthRightForForces;
		private CurveBehaviour behaviour;
		private string bucklingLength = "Default";
		private string layer = "StructuralCurveMemberRib";
		private UnitsNet.Length length;
		private uint? color;
		/// <summary>
		/// Starts at zero, so a rib with no eccentricity set compares equal to one explicitly set
		/// to zero.
		/// </summary>
		private Length eccentricityEz = UnitsNet.Length.Zero;
		/// <summary>
		/// Starts as an empty list, and the Results setter rejects null, so Results is never null.
		/// </summary>
		private IReadOnlyCollection<Result1DBase> results = new List<Result1DBase>();
		/// <summary>
		/// Starts empty, but the InternalNodes setter accepts null. Equals calls SequenceEqual on
		/// this list, which throws for a null sequence.
		/// </summary>
		private IReadOnlyList<StructuralPointConnection> internalNodes = Array.Empty<StructuralPointConnection>();
		private Guid? parentId;

		/// <summary>
		/// Creates an instance without the constructor checks, so curves, cross-section and surface
		/// member stay null until they are assigned.
		/// </summary>
		private StructuralCurveMemberRib()
        {
        }

		/// <summary>
		/// Requires a non-null curve list with at least one curve, a non-null cross-section and a
		/// non-null surface member. Every other field keeps its initializer default.
		/// </summary>
		public StructuralCurveMemberRib(Guid id, string name, IReadOnlyList<ModelExchanger.AnalysisDataModel.Subtypes.Curve<StructuralPointConnection>> curves, ModelExchanger.AnalysisDataModel.Libraries.StructuralCrossSection crossSection, StructuralSurfaceMember member2D) : base(id, name)
		{
			Guard.IsNotNull<IReadOnlyList<ModelExchanger.AnalysisDataModel.Subtypes.Curve<StructuralPointConnection>>>(curves, "curves");
			// An empty curve list is rejected here, after the null check on the line above.
			Guard.HasAtLeastNElements<ModelExchanger.AnalysisDataModel.Subtypes.Curve<StructuralPointConnection>>(curves, 1, "curves", null);
			this.Curves = curves;
			// The guard returns its argument, so the value is checked and assigned through the
			// property in one step, which also raises the change notification.
			this.CrossSection = Guard.IsNotNull<ModelExchanger.AnalysisDataModel.Libraries.StructuralCrossSection>(crossSection, "CrossSection");
			this.Member2D = Guard.IsNotNull<StructuralSurfaceMember>(member2D, "member2D");
		}

		public ModelExchanger.AnalysisDataModel.Libraries.StructuralCrossSection CrossSection
		{
			get
			{
				return this.crossSection;
			}
			set
			{
				this.crossSection = value;
				base.OnPropertyChanged("CrossSection");
			}
		}

		public StructuralSurfaceMember Member2D
		{
			get
			{
				return this.member2D;
			}
			set
			{
				this.member2D = value;
				base.OnPropertyChanged("Member2D");
			}
		}

		public IReadOnlyList<ModelExchanger.AnalysisDataModel.Subtypes.Curve<StructuralPointConnection>> Curves
		{
			get
			{
				return this.curves;
			}
			set
			{
				this.curves = value;
				base.OnPropertyChanged("Curves");
			}
		}

		public RibAlignment Alignment
		{
			get
			{
				return this.alignment;
			}
			set
			{
				this.alignment = value;
				base.OnPropertyChanged("Alignment");
			}
		}

		public TypeOfConnection TypeOfConnection
		{
			get
			{
				return this.typeOfConnection;
			}
			set
			{
				this.typeOfConnection = value;
				base.OnPropertyChanged("TypeOfConnection");
			}
		}

		public RibShape Position
		{
			get
			{
				return this.position;
			}
			set
			{
				this.position = value;
				base.OnPropertyChanged("Position");
			}
		}

		public RibWidth EffectiveWidth
		{
			get
			{
				return this.effectiveWidth;
			}
			set
			{
				this.effectiveWidth = value;
				base.OnPropertyChanged("EffectiveWidth");
			}
		}

		/// <summary>
		/// Unlike most setters here, null is a valid value. Equals treats two nulls as equal and a
		/// null and a non-null value as different.
		/// </summary>
		public Length? WidthLeftForCheckLength
		{
			get
			{
				return this.widthLeftForCheckLength;
			}
			set
			{
				this.widthLeftForCheckLength = value;
				base.OnPropertyChanged("WidthLeftForCheckLength");
			}
		}

		public double? WidthLeftForCheck
		{
			get
			{
				return this.widthLeftForCheck;
			}
			set
			{
				this.widthLeftForCheck = value;
				base.OnPropertyChanged("WidthLeftForCheck");
			}
		}

		public Length? WidthRightForCheckLength
		{
			get
			{
				return this.widthRightForCheckLength;
			}
			set
			{
				this.widthRightForCheckLength = value;
				base.OnPropertyChanged("WidthRightForCheckLength");
			}
		}

		public double? WidthRightForCheck
		{
			get
			{
				return this.widthRightForCheck;
			}
			set
			{
				this.widthRightForCheck = value;
				base.OnPropertyChanged("WidthRightForCheck");
			}
		}

		public Length? WidthLeftForForcesLength
		{
			get
			{
				return this.widthLeftForForcesLength;
			}
			set
			{
				this.widthLeftForForcesLength = value;
				base.OnPropertyChanged("WidthLeftForForcesLength");
			}
		}

		public double? WidthLeftForForces
		{
			get
			{
				return this.widthLeftForForces;
			}
			set
			{
				this.widthLeftForForces = value;
				base.OnPropertyChanged("WidthLeftForForces");
			}
		}

		public Length? WidthRightForForcesLength
		{
			get
			{
				return this.widthRightForForcesLength;
			}
			set
			{
				this.widthRightForForcesLength = value;
				base.OnPropertyChanged("WidthRightForForcesLength");
			}
		}

		public double? WidthRightForForces
		{
			get
			{
				return this.widthRightForForces;
			}
			set
			{
				this.widthRightForForces = value;
				base.OnPropertyChanged("WidthRightForForces");
			}
		}

		public CurveBehaviour Behaviour
		{
			get
			{
				return this.behaviour;
			}
			set
			{
				this.behaviour = value;
				base.OnPropertyChanged("Behaviour");
			}
		}

		public string BucklingLength
		{
			get
			{
				return this.bucklingLength;
			}
			set
			{
				this.bucklingLength = value;
				base.OnPropertyChanged("BucklingLength");
			}
		}

		public string Layer
		{
			get
			{
				return this.layer;
			}
			set
			{
				this.layer = value;
				base.OnPropertyChanged("Layer");
			}
		}

		public UnitsNet.Length Length
		{
			get
			{
				return this.length;
			}
			set
			{
				this.length = value;
				base.OnPropertyChanged("Length");
			}
		}

		public uint? Color
		{
			get
			{
				return this.color;
			}
			set
			{
				this.color = value;
				base.OnPropertyChanged("Color");
			}
		}

		public UnitsNet.Length EccentricityEz
		{
			get
			{
				return this.eccentricityEz;
			}
			set
			{
				this.eccentricityEz = value;
				base.OnPropertyChanged("EccentricityEz");
			}
		}

		public IReadOnlyCollection<Result1DBase> Results
		{
			get
			{
				return this.results;
			}
			set
			{
				// Null is rejected here, unlike the other collection setters, so a rib's results
				// can be replaced but never removed.
				this.results = Guard.IsNotNull<IReadOnlyCollection<Result1DBase>>(value, "value");
				base.OnPropertyChanged("Results");
			}
		}

		public IReadOnlyList<StructuralPointConnection> InternalNodes
		{
			get
			{
				return this.internalNodes;
			}
			set
			{
				this.internalNodes = value;
				base.OnPropertyChanged("InternalNodes");
			}
		}

		/// <summary>
		/// Goes through the public property rather than the field, so the InternalNodes change
		/// notification is still raised.
		/// </summary>
		internal void SetInternalNodes(IReadOnlyList<StructuralPointConnection> internalNodes)
		{
			InternalNodes = internalNodes;
		}
		public Guid? ParentId
		{
			get
			{
				return this.parentId;
			}
			set
			{
				this.parentId = value;
				base.OnPropertyChanged("ParentId");
			}
		}
		/// <summary>
		/// Passes true so that the private overload performs its own reference check before
		/// comparing fields.
		/// </summary>
		public bool Equals(StructuralCurveMemberRib other)
		{
			return this.Equals(other, true);
		}

		/// <summary>
		/// Handles the reference check here and passes false to avoid a second check. Any object
		/// that is not a rib, including null, gives false.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (CheckObjectReference(obj))
			{
				return true;
			}
			var other = obj as StructuralCurveMemberRib;
			return other != null && this.Equals(other,false);
		}


		/// <summary>
		/// Combines the base comparison with a comparison of the rib's own data. Results are not
		/// part of the comparison, so two ribs that differ only in results count as equal.
		/// </summary>
		private bool Equals(StructuralCurveMemberRib other, bool checkReference)
		{
			if (checkReference && CheckObjectReference(other))
				return true;
			if (other is null)
				return false;
			// The two curve lists are first compared as whole sequences, and a mismatch ends the
			// comparison with false.
			var b = EquatableHelp.EqualIEnumerable(this.Curves, other.Curves);
			if(!b)
				return false;
			var a = false;
			for (int index = 0; index < Curves.Count; index++)
			{
				a = this.Curves[index].Equals(other.Curves[index]);
			}
			// Nullable length pairs match when both have values within 1e-05 of each other or when
			// both are null. For example, 500 mm against 500.000004 mm matches, while 500 mm
			// against null does not. Plain lengths use the same tolerance, the nullable double
			// widths must be exactly equal, strings are compared ordinally, and internal nodes
			// must match in count and order.
			return base.Equals(other) && Equals(this.CrossSection, other.CrossSection) && a &&
			       this.Alignment == other.Alignment && this.TypeOfConnection == other.TypeOfConnection &&
			       this.Position == other.Position && this.EffectiveWidth == other.EffectiveWidth &&
			       ((this.WidthLeftForCheckLength.HasValue && other.WidthLeftForCheckLength.HasValue &&
			         this.WidthLeftForCheckLength.Value.Equals(other.WidthLeftForCheckLength.Value, 1e-05, ComparisonType.Absolute) ||
			         !this.WidthLeftForCheckLength.HasValue && !other.WidthLeftForCheckLength.HasValue) &&
			        this.WidthLeftForCheck.Equals(other.WidthLeftForCheck) &&
			        ((this.WidthRightForCheckLength.HasValue && other.WidthRightForCheckLength.HasValue &&
			          this.WidthRightForCheckLength.Value.Equals(other.WidthRightForCheckLength.Value, 1e-05, ComparisonType.Absolute) ||
			          !this.WidthRightForCheckLength.HasValue && !other.WidthRightForCheckLength.HasValue) &&
			         this.WidthRightForCheck.Equals(other.WidthRightForCheck) &&
			         ((this.WidthLeftForForcesLength.HasValue && other.WidthLeftForForcesLength.HasValue &&
			           this.WidthLeftForForcesLength.Value.Equals(other.WidthLeftForForcesLength.Value, 1e-05, ComparisonType.Absolute) ||
			           !this.WidthLeftForForcesLength.HasValue && !other.WidthLeftForForcesLength.HasValue) &&
			          this.WidthLeftForForces.Equals(other.WidthLeftForForces) &&
			          ((this.WidthRightForForcesLength.HasValue && other.WidthRightForForcesLength.HasValue &&
			            this.WidthRightForForcesLength.Value.Equals(other.WidthRightForForcesLength.Value, 1e-05, ComparisonType.Absolute) ||
			            !this.WidthRightForForcesLength.HasValue && !other.WidthRightForForcesLength.HasValue) &&
			           this.WidthRightForForces.Equals(other.WidthRightForForces) && this.Behaviour == other.Behaviour &&
			           string.Equals(this.BucklingLength, other.BucklingLength) &&
			           string.Equals(this.Layer, other.Layer) && Equals(this.Member2D, other.Member2D) &&
			           this.Length.Equals(other.Length, 1e-05, ComparisonType.Absolute) && this.Color == other.Color &&
			           this.EccentricityEz.Equals(other.EccentricityEz, 1e-05, ComparisonType.Absolute) &&
			           this.InternalNodes.SequenceEqual(other.InternalNodes) &&
			           Equals(this.ParentId, other.ParentId)))));
		}

		/// <summary>
		/// Uses only the base hash. This fits Equals as long as the base hash agrees with
		/// base.Equals, because every equal pair of ribs passes base.Equals.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}

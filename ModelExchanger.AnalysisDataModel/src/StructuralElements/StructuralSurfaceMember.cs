/*
 * Models a two-dimensional structural surface, such as a plate, as a mutable object. Its outline
 * is a list of curves over point connections, and it also carries material, thickness, type,
 * alignment, eccentricities, local axis settings, layer, color, internal nodes, area and an
 * optional parent id. The public constructors require edges, material and thickness, and then
 * check the thickness against every distinct node on the edges. Equality compares the base state
 * and then every property, using a relative tolerance for lengths and area, while the hash code
 * comes from the base class alone.
 */
using GarveNor;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Shared.Models.Infrastructure;
using System;
using System.Collections.Generic;
using System.Linq;
using UnitsNet;
using UnitsNet.Units;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Extensions;

namespace ModelExchanger.AnalysisDataModel.StructuralElements
{
	/// <summary>
	/// Surface member.
	/// </summary>
	public sealed class StructuralSurfaceMember : StructuralAnalysisObjectBase, IEquatable<StructuralSurfaceMember>, IStructuralElementAnalysisObject, IHasColor, IHasInternalNodes, ICanHaveRelationWithStructuralObjectIds, IHasParentId, IHasArea
	{
		private MemberThickness<StructuralPointConnection> _thickness;
		private IReadOnlyList<Curve<StructuralPointConnection>> _edges;
		private StructuralMaterial _material;
		private Member2DShape _shape;
		private Member2DBehaviour _behaviour;
		private uint? _color;
		private Area _area;
		private Guid? _parentId;
		/// <summary>
		/// Defaults used when a caller sets nothing else: plate type, centred alignment and zero
		/// eccentricities.
		/// </summary>
		private FlexibleEnum<Member2DType> _type = new FlexibleEnum<Member2DType>(Member2DType.Plate);
		private Member2DAlignment _alignment = Member2DAlignment.Centre;
		private Length _analysisEccentricityZ = Length.Zero;
		private Length _structuralEccentricityZ = Length.Zero;
		/// <summary>
		/// The default local axis adjustment is a 1 m vector along X, with Y and Z zero.
		/// </summary>
		private LCSAdjustment<Member2DLCSType> _lcsAdjustment = new LCSAdjustment<Member2DLCSType>(Member2DLCSType.XByVector)
		{
			X = Length.FromMeters(1d),
			Y = Length.Zero,
			Z = Length.Zero
		};
		private string _layer = "StructuralSurfaceMember";
		private IReadOnlyList<StructuralPointConnection> _internalNodes = Array.Empty<StructuralPointConnection>();

		private StructuralSurfaceMember()
		{
		}

		/// <summary>
		/// Wraps the single length in a MemberThickness and delegates to the full constructor, so
		/// both paths run the same checks.
		/// </summary>
		public StructuralSurfaceMember(Guid id, string name, IReadOnlyList<Curve<StructuralPointConnection>> edges, StructuralMaterial material, Length thickness) : this(id, name, edges, material, new MemberThickness<StructuralPointConnection>(thickness)) {}

		public StructuralSurfaceMember(Guid id, string name, IReadOnlyList<Curve<StructuralPointConnection>> edges, StructuralMaterial material, MemberThickness<StructuralPointConnection> thickness) : base(id, name)
		{
			// Each null check returns its argument, so each value is validated and assigned in one
			// step; edges must also hold at least one curve.
			Edges = edges.IsNotNull(nameof(edges));
			edges.HasAtLeastNElements(1, nameof(edges));
			Material = material.IsNotNull(nameof(material));
			Thickness = thickness.IsNotNull(nameof(thickness));

			// Collects the nodes of all edges with duplicates removed before the thickness check;
			// two edges sharing a corner, A-B and B-C, give the list A, B, C.
			Thickness.CheckNodes(Edges.SelectMany(curve => curve.Nodes).Distinct().ToList());
		}

		/// <summary>
		/// Member thickness.
		/// </summary>
		public MemberThickness<StructuralPointConnection> Thickness
		{
			get => _thickness;
			set
			{
				// Every setter in these classes follows this pattern: store, then notify, with no
				// check for an unchanged value or null.
				_thickness = value;
				OnPropertyChanged();
			}
		}

		public IReadOnlyList<Curve<StructuralPointConnection>> Edges
		{
			get => _edges;
			set
			{
				_edges = value;
				OnPropertyChanged();
			}
		}

		public StructuralMaterial Material
		{
			get => _material;
			set
			{
				_material = value;
				OnPropertyChanged();
			}
		}

		public FlexibleEnum<Member2DType> Type
		{
			get => _type;
			set
			{
				_type = value;
				OnPropertyChanged();
			}
		}

		public Member2DShape Shape
		{
			get => _shape;
			set
			{
				_shape = value;
				OnPropertyChanged();
			}
		}

		public Member2DBehaviour Behaviour
		{
			get => _behaviour;
			set
			{
				_behaviour = value;
				OnPropertyChanged();
			}
		}

		public Member2DAlignment Alignment
		{
			get => _alignment;
			set
			{
				_alignment = value;
				OnPropertyChanged();
			}
		}

		public Length AnalysisEccentricityZ
		{
			get => _analysisEccentricityZ;
			set
			{
				_analysisEccentricityZ = value;
				OnPropertyChanged();
			}
		}

		public Length StructuralEccentricityZ
		{
			get => _structuralEccentricityZ;
			set
			{
				_structuralEccentricityZ = value;
				OnPropertyChanged();
			}
		}

		public LCSAdjustment<Member2DLCSType> LCSAdjustment
		{
			get => _lcsAdjustment;
			set
			{
				_lcsAdjustment = value;
				OnPropertyChanged();
			}
		}

		public string Layer
		{
			get => _layer;
			set
			{
				_layer = value;
				OnPropertyChanged();
			}
		}

		public uint? Color
		{
			get => _color;
			set
			{
				_color = value;
				OnPropertyChanged();
			}
		}

		public IReadOnlyList<StructuralPointConnection> InternalNodes
		{
			get => _internalNodes;
			set
			{
				_internalNodes = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Internal Nodes setter.
		/// </summary>
		/// <param name="internalNodes"></param>
		internal void SetInternalNodes(IReadOnlyList<StructuralPointConnection> internalNodes)
		{
			// Goes through the public property, so internal callers also raise the change
			// notification.
			InternalNodes = internalNodes;
		}

		public Area Area
		{
			get => _area;
			set
			{
				_area = value;
				OnPropertyChanged();
			}
		}

		public Guid? ParentId
		{
			get => _parentId;
			set
			{
				_parentId = value;
				OnPropertyChanged();
			}
		}

		public bool Equals(StructuralSurfaceMember other)
		{
			return Equals(other, true);
		}

		public override bool Equals(object? obj)
		{
			if (CheckObjectReference(obj))
			{
				return true;
			}

			// The reference check has already run above, so the typed comparison is told to skip
			// it.
			return obj is StructuralSurfaceMember member2D && Equals(member2D, false);
		}

		private bool Equals(StructuralSurfaceMember other, bool checkReference)
		{
			if (checkReference && CheckObjectReference(other))
			{
				return true;
			}

			if (other is null)
			{
				return false;
			}

			if (!EquatableHelp.EqualIEnumerable(Edges, other.Edges))
			{
				return false;
			}

			// SequenceEqual compares edges in order, so the same curves listed in a different
			// order count as different.
			var edgesAreEqual = Edges.SequenceEqual(other.Edges);

			// Lengths and area match within a relative tolerance of 1E-5 of this object's value:
			// 0.2 m equals 0.200001 m, while a zero value matches only an exact zero. Internal
			// nodes must match in order.
			return base.Equals(other) &&
			       edgesAreEqual &&
			       Equals(Type, other.Type) &&
			       Shape == other.Shape &&
			       Equals(Material, other.Material) &&
			       Behaviour == other.Behaviour &&
			       Alignment == other.Alignment &&
			       AnalysisEccentricityZ.Equals(other.AnalysisEccentricityZ, 1E-5, ComparisonType.Relative) &&
			       StructuralEccentricityZ.Equals(other.StructuralEccentricityZ, 1E-5, ComparisonType.Relative) &&
			       Equals(LCSAdjustment, other.LCSAdjustment) &&
			       string.Equals(Layer, other.Layer) &&
			       Color == other.Color &&
			       Equals(Thickness, other.Thickness) &&
			       InternalNodes.SequenceEqual(other.InternalNodes) &&
			       Area.Equals(other.Area, 1E-5, ComparisonType.Relative) &&
			       Equals(ParentId, other.ParentId);
		}

		public override int GetHashCode()
		{
			// Members differing only in properties of this class share a hash, since only base
			// state feeds it.
			return base.GetHashCode();
		}
	}
}

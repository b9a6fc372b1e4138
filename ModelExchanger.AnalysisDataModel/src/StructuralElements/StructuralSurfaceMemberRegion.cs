/*
 * Describes a region of a surface member: it references the host member, has its own edge curves
 * and material, and carries a single thickness length, alignment, Z eccentricity, area and parent
 * id. The constructor requires a host, at least one edge and a material, while thickness,
 * eccentricity and area are left for callers to set. Equality follows the same pattern as the
 * member and the opening: it compares host, edges in order and material exactly, and the lengths
 * and area within a relative tolerance.
 */
using System;
using System.Collections.Generic;
using GarveNor;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Shared.Models.Infrastructure;
using UnitsNet;
using UnitsNet.Units;

namespace ModelExchanger.AnalysisDataModel.StructuralElements
{
	public sealed class StructuralSurfaceMemberRegion : StructuralAnalysisObjectBase, IEquatable<StructuralSurfaceMemberRegion>, IStructuralElementAnalysisObject, IHasParentId, IHasArea
	{
		private StructuralSurfaceMember _member2d;
		private IReadOnlyList<Curve<StructuralPointConnection>> _edges;
		private StructuralMaterial _material;
		/// <summary>
		/// A plain length, unlike the member's MemberThickness, so a region carries one thickness
		/// value.
		/// </summary>
		private Length _thickness;
		private Length _eccentricityEz;
		private Area _area;
		private Guid? _parentId;
		/// <summary>
		/// Alignment defaults to centred, as on the member; thickness, eccentricity and area have
		/// no explicit default.
		/// </summary>
		private Member2DAlignment _alignment = Member2DAlignment.Centre;

		private StructuralSurfaceMemberRegion()
		{
		}

		public StructuralSurfaceMemberRegion(Guid id, string name, StructuralSurfaceMember member2d, IReadOnlyList<Curve<StructuralPointConnection>> edges, StructuralMaterial material) : base(id, name)
		{
			// All checks run before assignment, so a rejected argument leaves the region's
			// properties unset.
			member2d.IsNotNull(nameof(member2d));
			edges.IsNotNull(nameof(edges));
			edges.HasAtLeastNElements(1, nameof(edges));

			material.IsNotNull(nameof(material));

			Member2D = member2d;
			Edges = edges;
			Material = material;
		}

		public StructuralSurfaceMember Member2D
		{
			get => _member2d;
			set
			{
				_member2d = value;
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

		public Length Thickness
		{
			get => _thickness;
			set
			{
				_thickness = value;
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

		public Length EccentricityEz
		{
			get => _eccentricityEz;
			set
			{
				_eccentricityEz = value;
				OnPropertyChanged();
			}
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

		public bool Equals(StructuralSurfaceMemberRegion other)
		{
			return Equals(other, true);
		}

		public override bool Equals(object? obj)
		{
			if (CheckObjectReference(obj))
			{
				return true;
			}

			return obj is StructuralSurfaceMemberRegion region && Equals(region, false);
		}

		private bool Equals(StructuralSurfaceMemberRegion other, bool checkReference)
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

			var equalEdges = true;
			// Edges are compared pair by pair in order; once a pair differs, && skips the
			// remaining Equals calls.
			for (var i = 0; i < Edges.Count; i++)
			{
				equalEdges = equalEdges && Edges[i].Equals(other.Edges[i]);
			}

			// Thickness, eccentricity and area match within a relative tolerance of 1E-5 of this
			// region's value, so a 0.25 m thickness equals 0.250002 m, but a zero value equals
			// only zero. Member2D is compared using the host's full equality.
			return base.Equals(other) &&
			       Equals(Member2D, other.Member2D) &&
			       equalEdges &&
			       Equals(Material, other.Material) &&
			       Thickness.Equals(other.Thickness, 1E-5, ComparisonType.Relative) &&
			       Alignment == other.Alignment &&
			       EccentricityEz.Equals(other.EccentricityEz, 1E-5, ComparisonType.Relative) &&
			       Area.Equals(other.Area, 1E-5, ComparisonType.Relative) &&
			       Equals(ParentId, other.ParentId);
		}

		public override int GetHashCode()
		{
			// The hash comes from the base class only, so regions that differ only in these
			// properties collide.
			return base.GetHashCode();
		}
	}
}

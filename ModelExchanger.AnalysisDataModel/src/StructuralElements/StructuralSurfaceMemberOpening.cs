/*
 * Describes an opening cut into a surface member, held as a reference to the host member and a
 * list of edge curves, with an optional area and parent id. The constructor requires a non-null
 * host and at least one edge. Equality compares the base state, the host member using its own full
 * equality, the edges in order, the area within a relative tolerance and the parent id.
 */
using GarveNor;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Shared.Models.Infrastructure;
using System;
using System.Collections.Generic;
using UnitsNet;
using UnitsNet.Units;
using GarveNor.CodeContracts;

namespace ModelExchanger.AnalysisDataModel.StructuralElements
{
	public sealed class StructuralSurfaceMemberOpening : StructuralAnalysisObjectBase, IEquatable<StructuralSurfaceMemberOpening>, IStructuralElementAnalysisObject, IHasArea, IHasParentId
	{
		private StructuralSurfaceMember _member2d;
		private IReadOnlyList<Curve<StructuralPointConnection>> _edges;
		private Area _area;
		private Guid? _parentId;

		private StructuralSurfaceMemberOpening()
		{
		}

		public StructuralSurfaceMemberOpening(Guid id, string name, StructuralSurfaceMember member2d, IReadOnlyList<Curve<StructuralPointConnection>> edges) : base(id, name)
		{
			// All checks run before any assignment, so a rejected argument leaves no property set.
			member2d.IsNotNull(nameof(member2d));
			edges.IsNotNull(nameof(edges));
			edges.HasAtLeastNElements(1, nameof(edges));

			Member2D = member2d;
			Edges = edges;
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

		public bool Equals(StructuralSurfaceMemberOpening other)
		{
			return Equals(other, true);
		}

		public override bool Equals(object? obj)
		{
			if (CheckObjectReference(obj))
			{
				return true;
			}

			return obj is StructuralSurfaceMemberOpening opening && Equals(opening, false);
		}

		private bool Equals(StructuralSurfaceMemberOpening other, bool checkReference)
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
			// Compares edges pair by pair in order; once a pair differs, && skips the remaining
			// Equals calls, but the loop still runs to the end.
			for (var i = 0; i < Edges.Count; i++)
			{
				equalEdges = equalEdges && Edges[i].Equals(other.Edges[i]);
			}

			// Comparing Member2D runs the host's full equality, so openings on hosts that differ
			// in any property are unequal.
			return base.Equals(other) && Equals(Member2D, other.Member2D) && equalEdges && Area.Equals(other.Area, 1E-5, ComparisonType.Relative) && Equals(ParentId, other.ParentId);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}

/*
 * Converts model objects into child entries under a topology division created per call. Objects
 * the converter returns null for are dropped. The division is wrapped with a fixed id and the
 * label "TopologyDivision".
 */
using System;
using System.Linq;
using System.Collections.Generic;
using GarveNor.CodeContracts;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.WebViewer.Contracts;
using ModelExchanger.BimPlus.WebViewer.Models.Data;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Objects
{
	public class ObjectsService : IObjectsService
	{
		private readonly IObjectConverter converter;

		public ObjectsService(IObjectConverter converter)
		{
			this.converter = Guard.IsNotNull(converter, nameof(converter));
		}

		public ObjectData Create(IReadOnlyList<IBimPlusObject> objects)
		{
		    Guard.IsNotNull(objects, nameof(objects));

		    // A fresh id is generated on each call, so two calls never share a topology division
		    // id.
		    var topologyDivisionId = Guid.NewGuid();
			var childs = objects
				.Select(o => converter.ToChildObject(o, topologyDivisionId))
				.Where(child => child != null)
				.ToArray();

			return new ObjectData(
				new Guid("e003e080-f21b-4f8a-8c4c-4c9c5026cf50"),
				topologyDivisionId,
				"TopologyDivision",
				childs
			);
		}
	}
}

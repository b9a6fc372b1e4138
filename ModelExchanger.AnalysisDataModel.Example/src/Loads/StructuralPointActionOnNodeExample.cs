/*
 * Builds six point forces that act directly on named nodes of an existing analysis model, all in
 * load case LC2. CreateAnalysisObjects first indexes the model's nodes and load cases by name. It
 * then looks up each target by name and passes it to CreateStructuralPointActionInNode, which
 * wraps the node in a point reference and sets the direction and coordinate system. Every action
 * gets a fresh Guid, so identifiers differ on each run while names stay fixed.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Points;
using System;
using System.Collections.Generic;
using System.Linq;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Example.Loads
{
    public sealed class StructuralPointActionOnNodeExample : BaseExample<StructuralPointAction<PointStructuralReferenceOnPoint>>
    {
        protected override IReadOnlyCollection<StructuralPointAction<PointStructuralReferenceOnPoint>>
            CreateAnalysisObjects(AnalysisModel model)
        {
            // Keyed by Name. ToDictionary throws if two nodes share a name or a name is null, and
            // a later lookup of a name not in the model throws KeyNotFoundException.
            var structuralPointConnectionDictionary =
                model.OfType<StructuralPointConnection>()
                    .ToDictionary(
                        x => x.Name,
                        x => x);

            // Indexed the same way. Only LC2 is used below, but every load case in the model must
            // still have a unique, non-null name.
            var structuralLoadCaseDictionary =
                model.OfType<StructuralLoadCase>()
                    .ToDictionary(
                        x => x.Name,
                        x => x);


            // Five nodes are loaded. N10 appears twice, so it gets -3 kN along Z from F4 and -3 kN
            // along Y from F6, while N9 gets only the Y force.
            return new[]
                   {
                       CreateStructuralPointActionInNode(
                           "F1",
                           structuralLoadCaseDictionary["LC2"],
                           structuralPointConnectionDictionary["N12"],
                           Force.FromKilonewtons(-3),
                           ActionDirection.Z
                       ),

                       CreateStructuralPointActionInNode(
                           "F2",
                           structuralLoadCaseDictionary["LC2"],
                           structuralPointConnectionDictionary["N14"],
                           Force.FromKilonewtons(-3),
                           ActionDirection.Z
                       ),

                       CreateStructuralPointActionInNode(
                           "F3",
                           structuralLoadCaseDictionary["LC2"],
                           structuralPointConnectionDictionary["N19"],
                           Force.FromKilonewtons(-3),
                           ActionDirection.Z
                       ),

                       CreateStructuralPointActionInNode(
                           "F4",
                           structuralLoadCaseDictionary["LC2"],
                           structuralPointConnectionDictionary["N10"],
                           Force.FromKilonewtons(-3),
                           ActionDirection.Z
                       ),

                       CreateStructuralPointActionInNode(
                           "F5",
                           structuralLoadCaseDictionary["LC2"],
                           structuralPointConnectionDictionary["N9"],
                           Force.FromKilonewtons(-3),
                           ActionDirection.Y
                       ),

                       CreateStructuralPointActionInNode(
                           "F6",
                           structuralLoadCaseDictionary["LC2"],
                           structuralPointConnectionDictionary["N10"],
                           Force.FromKilonewtons(-3),
                           ActionDirection.Y
                       )
                   };
        }


        /// <summary>
        /// The coordinateSystem parameter defaults to Global and no caller here passes it, so all
        /// six forces use the global system.
        /// </summary>
        private StructuralPointAction<PointStructuralReferenceOnPoint> CreateStructuralPointActionInNode(
            string name,
            StructuralLoadCase loadCase,
            StructuralPointConnection node,
            Force value,
            ActionDirection direction,
            CoordinateSystem coordinateSystem = CoordinateSystem.Global)
        {
            // Direction and CoordinateSystem are not constructor arguments, so they are set in the
            // object initializer after construction. The action kind is fixed to OnNode to match
            // the point reference built on the node.
            return new StructuralPointAction<PointStructuralReferenceOnPoint>(
                       Guid.NewGuid(),
                       name,
                       value,
                       loadCase,
                       PointForceAction.OnNode,
                       new PointStructuralReferenceOnPoint(node))
                   {
                       Direction = direction,
                       CoordinateSystem = coordinateSystem
                   };
        }
    }
}

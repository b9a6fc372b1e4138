/*
 * Reads one-dimensional results, mapping the "ResultType" discriminator to a deformation, internal
 * forces or reinforcement design result. Deformation is the fallback for a missing or unparsable
 * discriminator and for JSON null. Each factory method builds a fresh instance with the same fixed
 * labels, load group, coordinate system and curve LCS type, plus the angle and length fields. The
 * base class then populates that instance from the JSON.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Enums.Results;
using ModelExchanger.AnalysisDataModel.Results.OneD;
using ModelExchanger.AnalysisDataModel.Results.ZeroD;
using ModelExchanger.Json.Conversion.Implementation.Converters.Shared;
using GarveNor.Extensions;
using System;
using System.Collections.Generic;
using UnitsNet;

namespace ModelExchanger.Json.Conversion.Implementation.Converters.Results
{
    public class Result1DConverter : ReadJsonForAncestorPropertyConverter<Result1DBase, Result1DTypes>
    {
        /// <summary>
        /// All three factory methods read this as their three length arguments; nothing in this
        /// class assigns it, so it holds the struct's default value.
        /// </summary>
        private Length lengthHelp;
        /// <summary>
        /// All three factory methods pass this as the angle argument; like the length field, it is
        /// never assigned here.
        /// </summary>
        private Angle angle;

        public Result1DConverter() : base("ResultType".ToCamelCase(), Result1DTypes.Deformation)
        {

        }
        protected override Result1DBase CreateDefaultItem()
        {
            // A new empty list is made on each call, so created results never share a section
            // list.
            IReadOnlyList<Section> sections = new List<Section>();
            var instance = new Deformation1D("Beam", "Load",
                LoadGroup.Characteristic, CoordinateSystem.Local,
                angle, CurveLCSType.Default,
                lengthHelp, lengthHelp, lengthHelp, sections);

            return instance;
        }

        /// <summary>
        /// Other enum values throw NotImplementedException, for example a numeric string that
        /// parses to a value with no case here.
        /// </summary>
        protected override Result1DBase CreateValueForEnum(Result1DTypes valueEnum)
        {
            switch (valueEnum)
            {
                case Result1DTypes.Deformation:
                    return CreateDefaultItem();
                case Result1DTypes.InternalForces:
                    return CreateInternalForces();
                case Result1DTypes.ReinforcementDesign:
                    return CreateReinforcementDesign1D();
                default:
                    throw new NotImplementedException();
            }
        }

        private Result1DBase CreateInternalForces()
        {
            IReadOnlyList<Section> sections = new List<Section>();
            var instance = new InternalForces1D("Beam", "Load",
                LoadGroup.Characteristic, CoordinateSystem.Local,
                angle,
                CurveLCSType.Default,
                lengthHelp,
                lengthHelp,
                lengthHelp,sections);

            return instance;
        }

        /// <summary>
        /// Differs from the other two factory methods only by the trailing
        /// ReinforcementValueType.AsTotal argument.
        /// </summary>
        private Result1DBase CreateReinforcementDesign1D()
        {
            IReadOnlyList<Section> sections = new List<Section>();
            var instance = new ReinforcementDesign1D("Beam", "Load", 
                LoadGroup.Characteristic, CoordinateSystem.Local, 
                angle, CurveLCSType.Default,
                lengthHelp,
                lengthHelp,
                lengthHelp, sections,
                ReinforcementValueType.AsTotal);

            return instance;
        }
    }
}

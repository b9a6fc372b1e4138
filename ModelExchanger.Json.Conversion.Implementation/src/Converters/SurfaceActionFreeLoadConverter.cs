/*
 * Supplies surface free loads whose concrete class depends on a distribution value. The base class
 * is given the camel-cased property name "Distribution" and Uniform as the default enum value.
 * This class returns an instance for each distribution, built with load values of 0 and with
 * points whose coordinates all use lengthHelp.
 */
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.AnalysisDataModel.Subtypes.Load;
using ModelExchanger.Shared.Models.Enums;
using ModelExchanger.Json.Conversion.Implementation.Converters.Shared;
using ModelExchanger.Json.Conversion.Implementation.Interfaces;
using Newtonsoft.Json;
using UnitsNet;

namespace ModelExchanger.Json.Conversion.Implementation.Converters
{
    public class
        SurfaceActionFreeLoadConverter
        : ReadJsonForAncestorPropertyConverter<IStructuralSurfaceActionFreeLoad, SurfaceDistribution>,
            IContractItemResolver, IJsonConverter
    {
        /// <summary>
        /// Never assigned in this class, so every coordinate built below uses default(Length) on
        /// all three axes.
        /// </summary>
        private Length lengthHelp;

        public SurfaceActionFreeLoadConverter() : base("Distribution".ToCamelCase(), SurfaceDistribution.Uniform)
        {
        }

        protected override IStructuralSurfaceActionFreeLoad CreateDefaultItem()
        {
            // The uniform load starts with a value of 0.
            IStructuralSurfaceActionFreeLoad item =
                new StructuralSurfaceActionFreeLoadUniform(0);
            return item;
        }

        protected override IStructuralSurfaceActionFreeLoad CreateValueForEnum(SurfaceDistribution valueEnum)
        {
            // Points are named "1", "2" and "3" in order. Any value other than Uniform,
            // DirectionX, DirectionY and DirectionXY throws NotImplementedException.
            switch (valueEnum)
            {
                case SurfaceDistribution.Uniform:
                    // Uniform reuses the default item, so the default and the Uniform path yield
                    // the same class.
                    return CreateDefaultItem();

                case SurfaceDistribution.DirectionX:
                    // DirectionX and DirectionY build the same class with two points,
                    // told apart only by the distribution value passed in.
                    return new StructuralSurfaceActionFreeLoadOneDirection(SurfaceDistribution.DirectionX,
                        new LoadInPoint(new Coordinate("1", lengthHelp, lengthHelp, lengthHelp),0),
                        new LoadInPoint(new Coordinate("2", lengthHelp, lengthHelp, lengthHelp),0));

                case SurfaceDistribution.DirectionY:
                    return new StructuralSurfaceActionFreeLoadOneDirection(SurfaceDistribution.DirectionY,
                        new LoadInPoint(new Coordinate("1", lengthHelp, lengthHelp, lengthHelp),0),
                        new LoadInPoint(new Coordinate("2", lengthHelp, lengthHelp, lengthHelp),0));

                case SurfaceDistribution.DirectionXY:
                    // DirectionXY needs three points, one more than a load varying in one direction.
                    return new StructuralSurfaceActionFreeLoadTwoDirections(new LoadInPoint(new Coordinate("1", lengthHelp, lengthHelp, lengthHelp),0),
                        new LoadInPoint(new Coordinate("2", lengthHelp, lengthHelp, lengthHelp),0),
                        new LoadInPoint(new Coordinate("3", lengthHelp, lengthHelp, lengthHelp), 0));
                default:
                    throw new System.NotImplementedException();

            }
        }
    }
}

/*
 * Converts structural curve member ribs between the analysis model and flat spreadsheet rows, in
 * both directions, as an AutoMapper profile whose maps are picked up when a mapper configuration
 * is built from it. The model-to-row map flattens the rib's list of curves into start and end node
 * names, segment shapes and one overall shape, and turns the nullable colour number into hex text.
 * The row-to-model map parses that text back, rebuilds the curves through a resolver, and splits
 * each width cell into either a plain number or a length, depending on EffectiveWidth. Those width
 * members read the destination's EffectiveWidth, so they must be mapped after it.
 */
using System;
using System.Globalization;
using System.Linq;

using AutoMapper;
using AutoMapper.Extensions.EnumMapping;

using GarveNor.Extensions;

using SAF.DataAccess.Models.Enums;
using SAF.DataAccess.Models.StructuralElements;
using SAF.DataAccess.Models.Subtypes;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.StructuralElements
{
	/// <summary>
	/// Holds no state of its own. All of its behaviour is declared in the constructor and applied
	/// by AutoMapper on each Map call between the two rib types.
	/// </summary>
	public sealed class StructuralCurveMemberRibProfile : Profile
    {
        /// <summary>
        /// Colour round trip: 65280 is written as "#FF00" (uppercase hex, no zero padding) and
        /// "#FF00" parses back to 65280, so the number survives without leading zeros. Shape: two
        /// or more curves always give Polyline whatever their own shapes are, and a single curve
        /// gives that curve's shape.
        /// </summary>
        public StructuralCurveMemberRibProfile()
        {
            // Model to spreadsheet row. Curves must hold at least one curve: First() and Last()
            // throw on an empty list, and a null NodeStart or NodeEnd throws when its name is
            // read.
            CreateMap<AnalysisDataModel.StructuralElements.StructuralCurveMemberRib, ExcelStructuralCurveMemberRib>()
                .ForMember(
                    member => member.Color,
                    member =>
                        member.MapFrom(
                            src => src.Color != null ? $"#{src.Color.Value.ToString("X")}" : null))
                .ForMember(
                    member => member.Nodes,
                    opt => opt.MapFrom(src => src.Curves))
                .ForMember(
                    member => member.Segments,
                    opt => opt.MapFrom<Resolvers.ExcelCurveShapesResolver<AnalysisDataModel.StructuralElements.StructuralPointConnection>, System.Collections.Generic.IReadOnlyList<AnalysisDataModel.Subtypes.Curve<AnalysisDataModel.StructuralElements.StructuralPointConnection>>>(src => src.Curves))
                .ForMember(
                    member => member.GeometricalShape,
                    member =>
                        member.MapFrom(
                            src => src.Curves.Count > 1
                                       ? AnalysisDataModel.Enums.CurveGeometricalShape.Polyline
                                       : src.Curves.First().GeometricalShape))
                .ForMember(
                    member => member.NodeStartName,
                    member => member.MapFrom(src => src.Curves.First().NodeStart.Name))
                .ForMember(
                    member => member.NodeEndName,
                    member => member.MapFrom(src => src.Curves.Last().NodeEnd.Name))
                .ForMember(
                    member => member.WidthLeftForCheck,
                    member =>
                        member.MapFrom(
                            src => src.EffectiveWidth == AnalysisDataModel.Enums.RibWidth.NumberOfThickness
                                       ? (object) src.WidthLeftForCheck
                                       : src.WidthLeftForCheckLength))
                .ForMember(
                    member => member.WidthLeftForForces,
                    member =>
                        member.MapFrom(
                            src => src.EffectiveWidth == AnalysisDataModel.Enums.RibWidth.NumberOfThickness
                                       ? (object) src.WidthLeftForForces
                                       : src.WidthLeftForForcesLength))
                .ForMember(
                    member => member.WidthRightForCheck,
                    member =>
                        member.MapFrom(
                            src => src.EffectiveWidth == AnalysisDataModel.Enums.RibWidth.NumberOfThickness
                                       ? (object) src.WidthRightForCheck
                                       : src.WidthRightForCheckLength))
                .ForMember(
                    member => member.WidthRightForForces,
                    member =>
                        member.MapFrom(
                            src => src.EffectiveWidth == AnalysisDataModel.Enums.RibWidth.NumberOfThickness
                                       ? (object) src.WidthRightForForces
                                       : src.WidthRightForForcesLength));

            // Spreadsheet row back to model. Colour text must start with one character before the
            // hex digits, since Substring(1) drops it without checking; "#FF00" parses to 65280.
            // Text that is not hex makes UInt32.Parse throw, and text shorter than one character
            // makes Substring throw.
            CreateMap<ExcelStructuralCurveMemberRib, AnalysisDataModel.StructuralElements.StructuralCurveMemberRib>()
                .ForMember(
                    member => member.Color,
                    member =>
                        member.MapFrom(
                            source => source.Color != null
                                          ? (uint?) System.UInt32.Parse(source.Color.Substring(1), NumberStyles.HexNumber)
                                          : null))
                .ForMember(
                    member => member.Curves,
                    member => member.MapFrom<Resolvers.CurvesResolver<AnalysisDataModel.StructuralElements.StructuralPointConnection>>())
                .ForMember(
                    member => member.WidthLeftForCheck,
                    opt =>
                    {
                        // Order 1 puts this member after members with lower order, so
                        // EffectiveWidth on the destination is already set when the check below
                        // reads it; without it the test would see the default value.
                        opt.SetMappingOrder(1);
                        // Gives null unless EffectiveWidth is NumberOfThickness, in which case the
                        // cell value is kept as a plain number. This mirrors the model-to-row map,
                        // which writes WidthLeftForCheck for NumberOfThickness and
                        // WidthLeftForCheckLength otherwise, so a row that is written and read
                        // again lands in the same member.
                        opt.MapFrom(
                            (
                                source,
                                destination) => destination.EffectiveWidth != AnalysisDataModel.Enums.RibWidth.NumberOfThickness
                                                    ? default(double?)
                                                    : (double?) source.WidthLeftForCheck);
                    })
                .ForMember(
                    member => member.WidthLeftForCheckLength,
                    opt =>
                    {
                        // The plain-number and length properties are exclusive: when
                        // EffectiveWidth is NumberOfThickness only the number is filled, otherwise
                        // only the length. The same cell feeds both, so a row gives one value per
                        // side and purpose.
                        opt.SetMappingOrder(1);
                        // The test here is == where its partner uses !=, and that keeps the pair
                        // exclusive. Example: with EffectiveWidth NumberOfThickness and a cell
                        // value of 2, WidthLeftForCheck becomes 2 and this member stays null.
                        opt.MapFrom(
                            (
                                source,
                                destination) => destination.EffectiveWidth == AnalysisDataModel.Enums.RibWidth.NumberOfThickness
                                                    ? default(UnitsNet.Length?)
                                                    : (UnitsNet.Length?) source.WidthLeftForCheck);
                    })
                .ForMember(
                    member => member.WidthLeftForForces,
                    opt =>
                    {
                        // Same ordering rule as the other width members: this reads
                        // destination.EffectiveWidth and must run after it is mapped.
                        opt.SetMappingOrder(1);
                        // Forces counterpart of the check pair. The same cell is split into the
                        // plain number here or the length below, using the same EffectiveWidth
                        // test.
                        opt.MapFrom(
                            (
                                source,
                                destination) => destination.EffectiveWidth != AnalysisDataModel.Enums.RibWidth.NumberOfThickness
                                                    ? default(double?)
                                                    : (double?) source.WidthLeftForForces);
                    })
                .ForMember(
                    member => member.WidthLeftForForcesLength,
                    opt =>
                    {
                        // The order must stay above the order at which EffectiveWidth is mapped.
                        // Changing it on only one member of a pair could let the two lambdas see
                        // different EffectiveWidth values, which would leave both members filled
                        // or both null.
                        opt.SetMappingOrder(1);
                        // Every EffectiveWidth other than NumberOfThickness takes this branch, so
                        // the cell value is cast to a Length and the plain forces number above
                        // stays null.
                        opt.MapFrom(
                            (
                                source,
                                destination) => destination.EffectiveWidth == AnalysisDataModel.Enums.RibWidth.NumberOfThickness
                                                    ? default(UnitsNet.Length?)
                                                    : (UnitsNet.Length?) source.WidthLeftForForces);
                    })
                .ForMember(
                    member => member.WidthRightForCheck,
                    opt =>
                    {
                        // The right side repeats the left side's scheme member for member. Any
                        // change to one side's rule needs the same change here, or rows will no
                        // longer map back the way the model-to-row map wrote them.
                        opt.SetMappingOrder(1);
                        // Null for every EffectiveWidth except NumberOfThickness, which keeps the
                        // cell value as the plain right-side check number.
                        opt.MapFrom(
                            (
                                source,
                                destination) => destination.EffectiveWidth != AnalysisDataModel.Enums.RibWidth.NumberOfThickness
                                                    ? default(double?)
                                                    : (double?) source.WidthRightForCheck);
                    })
                .ForMember(
                    member => member.WidthRightForCheckLength,
                    opt =>
                    {
                        // Reads destination.EffectiveWidth like the members above, so it needs the
                        // same raised mapping order.
                        opt.SetMappingOrder(1);
                        // Length branch for the right-side check width. It is filled only when its
                        // plain-number partner is null, matching the WidthRightForCheckLength
                        // choice in the model-to-row map.
                        opt.MapFrom(
                            (
                                source,
                                destination) => destination.EffectiveWidth == AnalysisDataModel.Enums.RibWidth.NumberOfThickness
                                                    ? default(UnitsNet.Length?)
                                                    : (UnitsNet.Length?) source.WidthRightForCheck);
                    })
                .ForMember(
                    member => member.WidthRightForForces,
                    opt =>
                    {
                        // The last plain-number width member. Same order rule, so EffectiveWidth
                        // is already on the destination when the lambda runs.
                        opt.SetMappingOrder(1);
                        // A cell of 3 with EffectiveWidth NumberOfThickness gives
                        // WidthRightForForces 3 and WidthRightForForcesLength null. With any other
                        // EffectiveWidth the result is the reverse.
                        opt.MapFrom(
                            (
                                source,
                                destination) => destination.EffectiveWidth != AnalysisDataModel.Enums.RibWidth.NumberOfThickness
                                                    ? default(double?)
                                                    : (double?) source.WidthRightForForces);
                    })
                .ForMember(
                    member => member.WidthRightForForcesLength,
                    opt =>
                    {
                        // Closes the four exclusive pairs. Each side and purpose ends with exactly
                        // one member set, assuming EffectiveWidth itself maps at a lower order.
                        opt.SetMappingOrder(1);
                        // After this member, every row gets BucklingLength set to the text
                        // "Default" whatever the row holds, so a buckling choice made in the model
                        // is not read back from the spreadsheet. Results is ignored, so this map
                        // never sets it.
                        opt.MapFrom(
                            (
                                source,
                                destination) => destination.EffectiveWidth == AnalysisDataModel.Enums.RibWidth.NumberOfThickness
                                                    ? default(UnitsNet.Length?)
                                                    : (UnitsNet.Length?) source.WidthRightForForces);
                    })
                .ForMember(
                    member => member.BucklingLength,
                    opt => opt.MapFrom(member => "Default"))
                .ForMember(
                    member => member.Results,
                    opt => { opt.Ignore(); })
                .AddDestinationItemToDictionary();
        }
    }
}

/*
 * Configures AutoMapper member rules for converting curve actions, measured as force per length,
 * between BimPlus curve actions and the analysis model's StructuralCurveAction types. It supplies
 * these rules as overrides of the base profile's members. From BimPlus to the analysis model, it
 * covers three reference targets: beam, edge and rib. Each target gets its reference built from
 * the whole source action and six force components read from the source's two direction vectors
 * through MapDirectionVector. In the reverse direction, only Value1 and, for non-vector
 * trapezoidal loads, Value2 are carried across as kilonewtons per metre. Member links, their
 * unique ids, phase state and Item2 are ignored.
 */
using System;
using AutoMapper;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;
using ModelExchanger.BimPlus.Conversion.Contracts;
using ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles.Base;
using ModelExchanger.BimPlus.Conversion.Implementation.Extensions;
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using UnitsNet;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    public sealed partial class BimPlusStructuralCurveActionMappingProfile :
        BimPlusStructuralCurveLoadBaseMappingProfile<ActionDirection, ForcePerLength>
    {
        /// <summary>
        /// Passes the whole BimPlus action as the source of the beam reference, so AutoMapper
        /// builds the CurveStructuralReferenceOnBeam through a map from
        /// BimPlusStructuralCurveAction to that type. That map has to be registered, or mapping
        /// this member fails.
        /// </summary>
        public override Action<IMemberConfigurationExpression<BimPlusStructuralCurveAction,
                StructuralCurveAction<CurveStructuralReferenceOnBeam>, CurveStructuralReferenceOnBeam>>
            ReferenceConversionAction
        {
            get
            {
                return opt => opt.MapFrom(source => source);
            }
        }

        /// <summary>
        /// X1, Y1 and Z1 take positions 0, 1 and 2 of DirectionVector1 through MapDirectionVector.
        /// The edge and rib groups below repeat the same pairing, so a change to the index order
        /// has to be made in all three groups to keep them consistent.
        /// </summary>
        public override Action<IMemberConfigurationExpression<BimPlusStructuralCurveAction,
                StructuralCurveAction<CurveStructuralReferenceOnBeam>, ForcePerLength?>>
            X1ConversionAction
        {
            get
            {
                return opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector1, 0));
            }
        }

        public override Action<IMemberConfigurationExpression<BimPlusStructuralCurveAction,
                StructuralCurveAction<CurveStructuralReferenceOnBeam>, ForcePerLength?>>
            Y1ConversionAction
        {
            get
            {
                return opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector1, 1));
            }
        }

        public override Action<IMemberConfigurationExpression<BimPlusStructuralCurveAction,
                StructuralCurveAction<CurveStructuralReferenceOnBeam>, ForcePerLength?>>
            Z1ConversionAction
        {
            get
            {
                return opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector1, 2));
            }
        }

        /// <summary>
        /// The second component set reads DirectionVector2 with the same index order as the first
        /// set: 0 for X2, 1 for Y2 and 2 for Z2.
        /// </summary>
        public override Action<IMemberConfigurationExpression<BimPlusStructuralCurveAction,
                StructuralCurveAction<CurveStructuralReferenceOnBeam>, ForcePerLength?>>
            X2ConversionAction
        {
            get
            {
                return opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector2, 0));
            }
        }

        public override Action<IMemberConfigurationExpression<BimPlusStructuralCurveAction,
                StructuralCurveAction<CurveStructuralReferenceOnBeam>, ForcePerLength?>>
            Y2ConversionAction
        {
            get
            {
                return opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector2, 1));
            }
        }

        public override Action<IMemberConfigurationExpression<BimPlusStructuralCurveAction,
                StructuralCurveAction<CurveStructuralReferenceOnBeam>, ForcePerLength?>>
            Z2ConversionAction
        {
            get
            {
                return opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector2, 2));
            }
        }

        /// <summary>
        /// Edge-referenced actions get their reference the same way as beam ones, from the whole
        /// source action. This relies on a registered map into CurveStructuralReferenceOnEdge.
        /// </summary>
        public override Action<
            IMemberConfigurationExpression<BimPlusStructuralCurveAction,
                StructuralCurveAction<CurveStructuralReferenceOnEdge>,
                CurveStructuralReferenceOnEdge>> EdgeReferenceConversionAction
        {
            get
            {
                return opt => opt.MapFrom(source => source);
            }
        }

        /// <summary>
        /// The edge components mirror the beam ones exactly: DirectionVector1 feeds the first set
        /// and DirectionVector2 the second, at indices 0, 1 and 2.
        /// </summary>
        public override Action<
                IMemberConfigurationExpression<BimPlusStructuralCurveAction,
                    StructuralCurveAction<CurveStructuralReferenceOnEdge>, ForcePerLength?>>
            EdgeX1ConversionAction
        {
            get
            {
                return opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector1, 0));
            }
        }

        public override Action<
                IMemberConfigurationExpression<BimPlusStructuralCurveAction,
                    StructuralCurveAction<CurveStructuralReferenceOnEdge>, ForcePerLength?>>
            EdgeY1ConversionAction
        {
            get
            {
                return opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector1, 1));
            }
        }

        public override Action<
                IMemberConfigurationExpression<BimPlusStructuralCurveAction,
                    StructuralCurveAction<CurveStructuralReferenceOnEdge>, ForcePerLength?>>
            EdgeZ1ConversionAction
        {
            get
            {
                return opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector1, 2));
            }
        }

        public override Action<
                IMemberConfigurationExpression<BimPlusStructuralCurveAction,
                    StructuralCurveAction<CurveStructuralReferenceOnEdge>, ForcePerLength?>>
            EdgeX2ConversionAction
        {
            get
            {
                return opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector2, 0));
            }
        }

        public override Action<
                IMemberConfigurationExpression<BimPlusStructuralCurveAction,
                    StructuralCurveAction<CurveStructuralReferenceOnEdge>, ForcePerLength?>>
            EdgeY2ConversionAction
        {
            get
            {
                return opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector2, 1));
            }
        }

        public override Action<
                IMemberConfigurationExpression<BimPlusStructuralCurveAction,
                    StructuralCurveAction<CurveStructuralReferenceOnEdge>, ForcePerLength?>>
            EdgeZ2ConversionAction
        {
            get
            {
                return opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector2, 2));
            }
        }

        /// <summary>
        /// Sets the force action of every edge-referenced target to CurveForceAction.Edge, whatever
        /// the source holds, because the lambda ignores its argument. Beam and rib targets get no
        /// such rule here.
        /// </summary>
        public override Action<
                IMemberConfigurationExpression<BimPlusStructuralCurveAction,
                    StructuralCurveAction<CurveStructuralReferenceOnEdge>, CurveForceAction>>
            EdgeForceDirectionConversionAction
        {
            get
            {
                return opt => opt.MapFrom(source => CurveForceAction.Edge);
            }
        }
        /// <summary>
        /// Rib references are also built from the whole source action, which needs a map from
        /// BimPlusStructuralCurveAction to CurveStructuralReferenceOnRib.
        /// </summary>
        public override Action<
            IMemberConfigurationExpression<BimPlusStructuralCurveAction,
                StructuralCurveAction<CurveStructuralReferenceOnRib>,
                CurveStructuralReferenceOnRib>>
            RibReferenceConversionAction
        {
            get
            {
                return opt => opt.MapFrom(source => source);
            }
        }

        /// <summary>
        /// The rib components use the same vector and index pairing as the beam and edge groups.
        /// </summary>
        public override Action<
            IMemberConfigurationExpression<BimPlusStructuralCurveAction,
                StructuralCurveAction<CurveStructuralReferenceOnRib>, ForcePerLength?>>
            RibX1ConversionAction
        {
            get
            {
                return opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector1, 0));
            }
        }

        public override Action<
            IMemberConfigurationExpression<BimPlusStructuralCurveAction,
                StructuralCurveAction<CurveStructuralReferenceOnRib>, ForcePerLength?>>
            RibY1ConversionAction
        {
            get
            {
                return opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector1, 1));
            }
        }

        public override Action<
            IMemberConfigurationExpression<BimPlusStructuralCurveAction,
                StructuralCurveAction<CurveStructuralReferenceOnRib>, ForcePerLength?>>
            RibZ1ConversionAction
        {
            get
            {
                return opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector1, 2));
            }
        }

        public override Action<
            IMemberConfigurationExpression<BimPlusStructuralCurveAction,
                StructuralCurveAction<CurveStructuralReferenceOnRib>, ForcePerLength?>>
            RibX2ConversionAction
        {
            get
            {
                return opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector2, 0));
            }
        }

        public override Action<
            IMemberConfigurationExpression<BimPlusStructuralCurveAction,
                StructuralCurveAction<CurveStructuralReferenceOnRib>, ForcePerLength?>>
            RibY2ConversionAction
        {
            get
            {
                return opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector2, 1));
            }
        }

        public override Action<
            IMemberConfigurationExpression<BimPlusStructuralCurveAction,
                StructuralCurveAction<CurveStructuralReferenceOnRib>, ForcePerLength?>>
            RibZ2ConversionAction
        {
            get
            {
                return opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector2, 2));
            }
        }

        /// <summary>
        /// Reports a load as on a surface only when its direction is anything but Vector and its
        /// distribution is Trapezoidal. For example, a Vector trapezoidal load gives false, and so
        /// does a non-vector load with any other distribution. ConversionMemberOptionY2 below
        /// repeats this test in its own condition.
        /// </summary>
        public override bool IsLoadOnSurface(StructuralCurveActionAbstract<ActionDirection, ForcePerLength> source)
        {
            return source.Direction != ActionDirection.Vector &&
                   source.Distribution == CurveDistribution.Trapezoidal;
        }

        /// <summary>
        /// Always writes Value1 as a plain double in kilonewtons per metre, with no condition. For
        /// example, a Value1 of 2500 N/m becomes 2.5.
        /// </summary>
        public override Action<
            IMemberConfigurationExpression<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>,
                BimPlusStructuralCurveAction, double>> ConversionMemberOption { get; } = opt =>
            opt.MapFrom(source => source.Value1.KilonewtonsPerMeter);

        /// <summary>
        /// The condition repeats the IsLoadOnSurface test. When it fails, AutoMapper skips this
        /// member entirely, so the destination keeps whatever value it already had, even if Value2
        /// is set. When it passes, a null Value2 maps to null, and 1500 N/m maps to 1.5. The null
        /// check comes first because Value2.Value would throw on null.
        /// </summary>
        public override Action<
            IMemberConfigurationExpression<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>,
                BimPlusStructuralCurveAction, double?>> ConversionMemberOptionY2 { get; } = opt =>
            opt.Condition(source => source.Direction != ActionDirection.Vector &&
                                    source.Distribution == CurveDistribution.Trapezoidal).MapFrom(source =>
                source.Value2 != default(ForcePerLength?)
                    ? source.Value2.Value.KilonewtonsPerMeter : default(double?));

        /// <summary>
        /// Ignore makes AutoMapper leave this surface member link untouched and stops configuration
        /// validation from reporting it as unmapped. The other object links and UniqueId strings
        /// that follow are handled the same way, so any value they carry after mapping has to be
        /// set outside these rules.
        /// </summary>
        public override Action<
                IMemberConfigurationExpression<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>,
                    BimPlusStructuralCurveAction, BimPlusStructuralSurfaceMember>>
            BimPlusStructuralSurfaceMemberConversionOption
        {
            get
            {
                return opt => opt.Ignore();
            }
        }

        /// <summary>
        /// The second unique id is ignored, so the destination's UniqueId2 is left as it was.
        /// </summary>
        public override Action<
            IMemberConfigurationExpression<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>,
                BimPlusStructuralCurveAction, string>> UniqueId2ConversionOption { get; } = opt => opt.Ignore();

        public override Action<
                IMemberConfigurationExpression<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>,
                    BimPlusStructuralCurveAction, BimPlusStructuralCurveEdge>>
            BimPlusStructuralCurveInEdgeConversionOption
        {
            get
            {
                return opt => opt.Ignore();
            }
        }

        public override Action<
            IMemberConfigurationExpression<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>,
                BimPlusStructuralCurveAction, string>> UniqueId3ConversionOption { get; } = opt => opt.Ignore();

        public override Action<
                IMemberConfigurationExpression<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>,
                    BimPlusStructuralCurveAction, BimPlusStructuralCurveMember>>
            BimPlusStructuralCurveMemberConversionOption
        {
            get
            {
                return opt => opt.Ignore();
            }
        }


        /// <summary>
        /// Written as a statement-body lambda, but it behaves like the expression-bodied Ignore
        /// options.
        /// </summary>
        public override Action<
                IMemberConfigurationExpression<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>,
                    BimPlusStructuralCurveAction, string>>
            UniqueId4ConversionOption { get; } = opt => { opt.Ignore(); };

        public override Action<
                IMemberConfigurationExpression<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>,
                    BimPlusStructuralCurveAction, BimPlusStructuralCurveMemberRib>>
            BimPlusStructuralCurveMemberRibConversionOption
        {
            get
            {
                return opt => opt.Ignore();
            }
        }
        public override Action<
                IMemberConfigurationExpression<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>,
                    BimPlusStructuralCurveAction, string>>
            UniqueId5ConversionOption { get; } = opt => opt.Ignore();

        /// <summary>
        /// The two varying-surface-member options share one destination type, and both are ignored.
        /// </summary>
        public override Action<
                IMemberConfigurationExpression<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>,
                    BimPlusStructuralCurveAction, BimPlusStructuralSurfaceMemberVarying>>
            BimPlusStructuralSurfaceMemberVaryingConversionOption
        {
            get
            {
                return opt => opt.Ignore();
            }
        }

        public override Action<
            IMemberConfigurationExpression<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>,
                BimPlusStructuralCurveAction, BimPlusStructuralSurfaceMemberVarying>>
            BimPlusStructuralSurfaceMemberVaryingConversionOption2
        {
            get
            {
                return opt => opt.Ignore();
            }
        }

        /// <summary>
        /// Like UniqueId4, uses a block body that only calls Ignore.
        /// </summary>
        public override Action<
            IMemberConfigurationExpression<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>,
                BimPlusStructuralCurveAction, string>> UniqueId6ConversionOption { get; } = opt =>
        {
            opt.Ignore();
        };

        /// <summary>
        /// Phase state is not converted; the destination's int? is left untouched by this map.
        /// </summary>
        public override Action<
            IMemberConfigurationExpression<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>,
                BimPlusStructuralCurveAction, int?>> PhaseStateConversionOption { get; } = opt => opt.Ignore();

        /// <summary>
        /// Item2 is ignored as well, so no string is written to it in the analysis-to-BimPlus
        /// direction.
        /// </summary>
        public override Action<
            IMemberConfigurationExpression<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>,
                BimPlusStructuralCurveAction, string>> Item2ConversionOption
        {
            get;
        } = opt => opt.Ignore();
    }
}

/*
 * Creates two prescribed support deformations, RS1 and RS2, on point support Sn1 in load case LC1:
 * a -10 mm translation along Y and a -20 mrad rotation about Rz.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using System;
using System.Collections.Generic;
using System.Linq;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Example.Loads
{
    public sealed class StructuralPointSupportDeformationExample : BaseExample<StructuralPointSupportDeformation>
    {
        protected override IReadOnlyCollection<StructuralPointSupportDeformation> CreateAnalysisObjects(AnalysisModel model)
        {
            // The single-argument ToDictionary keeps each element itself as the value. Duplicate
            // or null names throw, and an unknown key looked up below throws KeyNotFoundException.
            var structuralLoadCaseDictionary =
                model.OfType<StructuralLoadCase>()
                     .ToDictionary(instance => instance.Name);

            var structuralPointSupportDictionary =
                model.OfType<StructuralPointSupport>()
                     .ToDictionary(instance => instance.Name);

            // The value's unit type follows the direction: a Length for the translational Y case
            // and an Angle for the rotational Rz case, both passed to the same constructor.
            return new[]
                   {
                       new StructuralPointSupportDeformation(
                           Guid.NewGuid(),
                           "RS1",
                           structuralLoadCaseDictionary["LC1"],
                           structuralPointSupportDictionary["Sn1"],
                           DeformationDirection.Y,
                           Length.FromMillimeters(-10)
                       ),

                       new StructuralPointSupportDeformation(
                           Guid.NewGuid(),
                           "RS2",
                           structuralLoadCaseDictionary["LC1"],
                           structuralPointSupportDictionary["Sn1"],
                           DeformationDirection.Rz,
                           Angle.FromMilliradians(-20)
                       )
                   };
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;

namespace ModelExchanger.AnalysisDataModel.Extensions
{
    /// <summary>
    /// Extensions on <see cref="IHasBoundaryNodeCondition{TTranslationStiffness,TTranslationResistance,TRotationStiffness,TRotationResistance}"/>
    /// </summary>
    public static class IHasBoundaryNodeConditionExtensions
    {
        /// <summary>
        /// Determines the <see cref="BoundaryNodeCondition"/> of the <paramref name="condition"/>
        /// </summary>
        /// <param name="condition"></param>
        /// <typeparam name="TTranslationStiffness">Type of translationStiffness, can be a double or <see cref="UnitsNet.ForcePerLength"/></typeparam>
        /// <typeparam name="TTranslationResistance">Type of translationResistance, can be a double or <see cref="UnitsNet.Force"/></typeparam>
        /// <typeparam name="TRotationStiffness">Type of rotationalStiffness, can be a double or <see cref="UnitsNet.MomentPerAngle"/> </typeparam>
        /// <typeparam name="TRotationResistance">Type of rotationalResistance, can be a double or <see cref="UnitsNet.Moment"/></typeparam>
        /// <returns>The <see cref="BoundaryNodeCondition"/> of the condition</returns>
        public static BoundaryNodeCondition DetermineBoundaryNodeCondition<TTranslationStiffness, TTranslationResistance, TRotationStiffness, TRotationResistance>(
            this IHasBoundaryNodeCondition<TTranslationStiffness, TTranslationResistance, TRotationStiffness, TRotationResistance> condition)
        {
            var translationConstraints = condition.GetTranslationConstraints();
            var rotationConstraints = condition.GetRotationConstraints();
            return DetermineCondition(translationConstraints, rotationConstraints, nameof(condition));
        }
        /// <summary>
        /// Determines the <see cref="BoundaryNodeCondition"/> of the <paramref name="condition"/>
        /// </summary>
        /// <param name="condition"></param>
        /// <typeparam name="TTranslation">Type of translation constraints, can be a double, <see cref="UnitsNet.ForcePerLength"/> or <see cref="UnitsNet.Force"/> </typeparam>
        /// <typeparam name="TRotation">Type of rotation constraints, can be a double, <see cref="UnitsNet.MomentPerAngle"/> or <see cref="UnitsNet.Moment"/></typeparam>
        /// <returns>The <see cref="BoundaryNodeCondition"/> of the condition</returns>
        public static BoundaryNodeCondition DetermineBoundaryNodeCondition<TTranslation, TRotation>(this IHasBoundaryNodeCondition<TTranslation, TRotation> condition)
        {
            var translationConstraints = condition.GetTranslationConstraints();
            var rotationConstraints = condition.GetRotationConstraints();
            return DetermineCondition(translationConstraints, rotationConstraints, nameof(condition));
        }

        private static BoundaryNodeCondition DetermineCondition<TTranslation, TRotation>(
            IReadOnlyCollection<IConstraint<TTranslation>> translations,
            IReadOnlyCollection<IConstraint<TRotation>> rotations,
            string conditionNameParameter)
        {
            // A null constraint in either collection is rejected before classification, since
            // every check below reads Type on each element.
            if (translations.Any(translation => translation == null) || rotations.Any(rotation => rotation == null))
            {
                throw new ArgumentException(conditionNameParameter);
            }

            // Order matters: Fixed and Hinged both need all translations rigid, so Fixed
            // (rotations also rigid) is tested first; with empty rotations both would match and
            // Fixed wins.
            if (IsFixed(translations, rotations))
            {
                return BoundaryNodeCondition.Fixed;
            }

            if (IsHinged(translations, rotations))
            {
                return BoundaryNodeCondition.Hinged;
            }

            if (IsSliding(translations, rotations))
            {
                return BoundaryNodeCondition.Sliding;
            }

            // Anything not matching the three patterns, including any mix of rigid and free
            // rotations, is reported as Custom.
            return BoundaryNodeCondition.Custom;
        }

        /// <summary>
        /// Fixed means every translation and every rotation constraint is rigid; empty collections
        /// satisfy this vacuously.
        /// </summary>
        private static bool IsFixed<TTranslation, TRotation>(IReadOnlyCollection<IConstraint<TTranslation>> translations,
            IReadOnlyCollection<IConstraint<TRotation>> rotations) =>
            translations.All(translation => translation.Type == ConstraintType.Rigid)
            && rotations.All(rotation => rotation.Type == ConstraintType.Rigid);

        /// <summary>
        /// Hinged means all translations rigid and all rotations free.
        /// </summary>
        private static bool IsHinged<TTranslation, TRotation>(IReadOnlyCollection<IConstraint<TTranslation>> translations,
            IReadOnlyCollection<IConstraint<TRotation>> rotations) =>
            translations.All(translation => translation.Type == ConstraintType.Rigid)
            && rotations.All(rotation => rotation.Type == ConstraintType.Free);

        /// <summary>
        /// Sliding treats the first two translation constraints as the in-plane directions and the
        /// last one as the vertical direction. With three translations (X, Y, Z) that means X and Y
        /// free and Z rigid, all rotations free.
        /// </summary>
        private static bool IsSliding<TTranslation, TRotation>(IReadOnlyCollection<IConstraint<TTranslation>> translations,
            IReadOnlyCollection<IConstraint<TRotation>> rotations)
        {
            var translationX = translations.Skip(0).Take(2).ToArray();
            // Last() throws on an empty translation collection; with fewer than three entries the
            // last constraint is also among the first two, so both tests cannot hold and the
            // result is not Sliding.
            var translationZ = translations.Last();
            return rotations.All(rotation => rotation.Type == ConstraintType.Free)
                   && translationX.All(translation => translation.Type == ConstraintType.Free)
                   && translationZ.Type == ConstraintType.Rigid;
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;

namespace ModelExchanger.AnalysisDataModel.Extensions
{
    /// <summary>
    /// Extension methods for the constraints.
    /// </summary>
    public static class ConstraintExtensions
    {
        /// <summary>
        /// Lists of element types that may use each extra constraint kind beyond Free, Rigid and
        /// Flexible. A type is matched exactly by typeof. A subclass or an interface given as the
        /// type argument does not match, so it gets only the three basic kinds.
        /// </summary>
        private static readonly System.Type[] typesThatAllowCompressionOnlyTranslationConstraints =
        {
            typeof(StructuralPointSupport),
            typeof(StructuralCurveConnection), typeof(StructuralEdgeConnection),
            typeof(RelConnectsRigidCross), typeof(RelConnectsRigidLink), typeof(RelConnectsRigidMember)
        };
        
        private static readonly System.Type[] typesThatAllowTensionOnlyTranslationConstraints =
        {
            typeof(StructuralPointSupport),
            typeof(StructuralCurveConnection), typeof(StructuralEdgeConnection),
            typeof(RelConnectsRigidCross), typeof(RelConnectsRigidLink), typeof(RelConnectsRigidMember)
        };
        
        /// <summary>
        /// Non-linear translation is allowed for point supports and the rigid relations, but not
        /// for curve or edge connections.
        /// </summary>
        private static readonly System.Type[] typesThatAllowNonLinearTranslationConstraints =
        {
            typeof(StructuralPointSupport), typeof(RelConnectsRigidCross), typeof(RelConnectsRigidLink), typeof(RelConnectsRigidMember)
        };

        private static readonly System.Type[] typesThatAllowFlexibleCompressionOnlyTranslationConstraints =
        {
            typeof(StructuralPointSupport), 
            typeof(RelConnectsRigidCross), typeof(RelConnectsRigidLink), typeof(RelConnectsRigidMember)
        };

        private static readonly System.Type[] typesThatAllowFlexibleTensionOnlyTranslationConstraints =
        {
            typeof(StructuralPointSupport), 
            typeof(RelConnectsRigidCross), typeof(RelConnectsRigidLink), typeof(RelConnectsRigidMember)
        };
        
        private static readonly System.Type[] typesThatAllowNonLinearRotationConstraints =
        {
            typeof(StructuralPointSupport),
            typeof(RelConnectsRigidCross), typeof(RelConnectsRigidLink), typeof(RelConnectsRigidMember)
        };
        
        /// <summary>
        /// Returns a collection of all translational constraint values.
        /// Each value might be null.
        /// </summary>
        /// <param name="instance">The instance to return the values from.</param>
        /// <typeparam name="TStiffness">The Unit type.</typeparam>
        /// <returns>The three constraint values.</returns>
        public static IReadOnlyCollection<Constraint<TStiffness>> GetTranslationConstraints<TStiffness>(
            this IHasTranslationConstraints<TStiffness> instance)
        {
            // Always three entries in X, Y, Z order, and any entry may be null. A new array is
            // created on each call, so callers cannot change the instance through it.
            return new[] { instance.TranslationX, instance.TranslationY, instance.TranslationZ };
        }
        
        /// <summary>
        /// Returns a collection of all translational constraint values.
        /// Each value might be null.
        /// </summary>
        /// <param name="instance">The instance to return the values from.</param>
        /// <typeparam name="TStiffness">The Unit type.</typeparam>
        /// <typeparam name="TResistance">The Unit type.</typeparam>
        /// <returns>The three constraint values.</returns>
        public static IReadOnlyCollection<Constraint<TStiffness>> GetTranslationConstraints<TStiffness, TResistance>(
            this IHasTranslationConstraints<TStiffness, TResistance> instance)
        {
            return new[] { instance.TranslationX, instance.TranslationY, instance.TranslationZ };
        }
        
        /// <summary>
        /// Returns a collection of all rotational constraint values.
        /// Each value might be null.
        /// </summary>
        /// <param name="instance">The instance to return the values from.</param>
        /// <typeparam name="TStiffness">The Unit type.</typeparam>
        /// <returns>The three constraint values.</returns>
        public static IReadOnlyCollection<Constraint<TStiffness>> GetRotationConstraints<TStiffness>(
            this IHasRotationalConstraints<TStiffness> instance)
        {
            return new[] { instance.RotationX, instance.RotationY, instance.RotationZ };
        }
        
        /// <summary>
        /// Returns a collection of all rotational constraint values.
        /// Each value might be null.
        /// </summary>
        /// <param name="instance">The instance to return the values from.</param>
        /// <typeparam name="TStiffness">The Unit type.</typeparam>
        /// <typeparam name="TResistance">The Unit type.</typeparam>
        /// <returns>The three constraint values.</returns>
        public static IReadOnlyCollection<Constraint<TStiffness>> GetRotationConstraints<TStiffness, TResistance>(
            this IHasRotationalConstraints<TStiffness, TResistance> instance)
        {
            return new[] { instance.RotationX, instance.RotationY, instance.RotationZ };
        }

        /// <summary>
        /// Returns a collection of all translational ConstraintType that an object allows for current type.
        /// </summary>
        /// <typeparam name="TAnalysisObject">The AnalysisObject to obtain constraints from.</typeparam>
        /// <returns>The three constraint values.</returns>
        public static IReadOnlyCollection<ConstraintType> GetAllowedTranslationConstraintsForType<TAnalysisObject>() where TAnalysisObject : IAnalysisObject
        {
            // Free, Rigid and Flexible are always allowed and come first. The extra kinds are
            // appended in a fixed order, so the result order is the same for a given type.
            var constraints = new List<ConstraintType>();

            constraints.Add(ConstraintType.Free);
            constraints.Add(ConstraintType.Rigid);
            constraints.Add(ConstraintType.Flexible);

            if (typesThatAllowCompressionOnlyTranslationConstraints.Contains(typeof(TAnalysisObject)))
            {
                constraints.Add(ConstraintType.CompressionOnly);
            }

            if (typesThatAllowTensionOnlyTranslationConstraints.Contains(typeof(TAnalysisObject)))
            {
                constraints.Add(ConstraintType.TensionOnly);
            }

            if (typesThatAllowNonLinearTranslationConstraints.Contains(typeof(TAnalysisObject)))
            {
                constraints.Add(ConstraintType.NonLinear);
            }

            if (typesThatAllowFlexibleCompressionOnlyTranslationConstraints.Contains(typeof(TAnalysisObject)))
            {
                constraints.Add(ConstraintType.FlexibleCompressionOnly);
            }

            if (typesThatAllowFlexibleTensionOnlyTranslationConstraints.Contains(typeof(TAnalysisObject)))
            {
                constraints.Add(ConstraintType.FlexibleTensionOnly);
            }
            
            return constraints;
        }
        
        /// <summary>
        /// Returns a collection of all rotational ConstraintType that an object allows for current type.
        /// </summary>
        /// <typeparam name="TAnalysisObject">The AnalysisObject to obtain constraints from.</typeparam>
        /// <returns>The three constraint values.</returns>
        public static IReadOnlyCollection<ConstraintType> GetAllowedRotationConstraintsForType<TAnalysisObject>() where TAnalysisObject : IAnalysisObject
        {
            // Rotation allows only one extra kind, NonLinear, for the types in its list.
            var constraints = new List<ConstraintType>();

            constraints.Add(ConstraintType.Free);
            constraints.Add(ConstraintType.Rigid);
            constraints.Add(ConstraintType.Flexible);

            if (typesThatAllowNonLinearRotationConstraints.Contains(typeof(TAnalysisObject)))
            {
                constraints.Add(ConstraintType.NonLinear);
            }

            return constraints;
        }
        

        /// <summary>
        /// Constraint kinds that need a stiffness value. For translation this includes the flexible
        /// tension-only and compression-only kinds.
        /// </summary>
        public static IReadOnlyCollection<ConstraintType> GetTranslationConstraintTypesThatRequireStiffness()
        {
            return new[] { ConstraintType.Flexible, ConstraintType.FlexibleTensionOnly, ConstraintType.FlexibleCompressionOnly, ConstraintType.NonLinear };
        }

        /// <summary>
        /// For rotation only Flexible and NonLinear need a stiffness, matching the kinds that
        /// rotation allows.
        /// </summary>
        public static IReadOnlyCollection<ConstraintType> GetRotationConstraintTypesThatRequireStiffness()
        {
            return new[] { ConstraintType.Flexible, ConstraintType.NonLinear };
        }
    }
}

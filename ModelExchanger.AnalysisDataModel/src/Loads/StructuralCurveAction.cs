/*
 * Models a distributed force per length acting on a curve member or rib, generic over the loaded
 * reference type, which must be a class implementing ICurveStructuralReference. On top of the base
 * action data it holds the loaded reference, two optional sets of x, y and z force components, and
 * two eccentricities. Every setter stores its value and then raises OnPropertyChanged with the
 * property's name. Both public Equals overloads lead into one private comparison that joins base
 * equality with the reference and all eight quantities, while hashing is left to the base class.
 */
using System;
using System.ComponentModel;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.Shared.Models.Extensions.UnitsNet;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Loads
{
    /// <summary>
    /// Class that represents line load acting on the curve structural construction member/rib  
    /// </summary>
    public sealed class StructuralCurveAction<TCurveStructuralReference> : StructuralCurveActionAbstract<ActionDirection, ForcePerLength>, IEquatable<StructuralCurveAction<TCurveStructuralReference>>, IHasTwoLoadDirectionVectors<ForcePerLength>, IHasSingleEccentricities where TCurveStructuralReference : class, ICurveStructuralReference
    {
        /// <summary>
        /// Set through the StructuralReference setter in the public constructor, and only after the
        /// null guard has passed.
        /// </summary>
        private TCurveStructuralReference m_StructuralReference;
        /// <summary>
        /// Null means the component was never given; the public constructor sets none of the six
        /// components, so they all start out null.
        /// </summary>
        private ForcePerLength? m_DirectionVectorX;
        private ForcePerLength? m_DirectionVectorY;
        private ForcePerLength? m_DirectionVectorZ;
        /// <summary>
        /// Backing fields for the second set, exposed as DirectionVectorX2, Y2 and Z2; the i suffix
        /// here and the 2 suffix there refer to the same values.
        /// </summary>
        private ForcePerLength? m_DirectionVectorXi;
        private ForcePerLength? m_DirectionVectorYi;
        private ForcePerLength? m_DirectionVectorZi;
        /// <summary>
        /// Field initializers also run for the private constructor, so both eccentricities always
        /// start at Length.Zero and are never unset.
        /// </summary>
        private Length m_EccentricityEy = Length.Zero;
        private Length m_EccentricityEz = Length.Zero;

        /// <summary>
        /// Runs no guard and no setter, so an instance made here has a null StructuralReference and
        /// raises no change notifications until a property is assigned.
        /// </summary>
        private StructuralCurveAction() { }

        /// <summary>
        /// Hands id, name, force action, the first value and the load case to the base constructor
        /// before the reference is checked.
        /// </summary>
        public StructuralCurveAction(Guid id, string name, CurveForceAction forceAction, ForcePerLength value1, StructuralLoadCase loadCase, TCurveStructuralReference structuralReference) : base(id, name, forceAction, value1, loadCase)
        {
            // Guarding before the assignment means a null reference is rejected before any change
            // notification for StructuralReference is raised.
            Guard.IsNotNull(structuralReference, nameof(structuralReference));
            StructuralReference = structuralReference;
            // Every action built through this constructor starts with Direction Z; any other
            // direction has to be assigned afterwards.
            Direction = ActionDirection.Z;
        }

        /// <summary>
        /// Property for structuralReference (StructuralCurveMember or StructuralCurveMemberRib)
        /// </summary>
        [Category(AnalysisModelCategories.CommonProperties)]
        [DisplayName("Loaded object")]
        [Description("Reference to the structural line member or curve structural member rib")] 
        public TCurveStructuralReference StructuralReference
        {
            get => m_StructuralReference;
            set
            {
                // Unlike the constructor, the setter runs no guard and accepts null.
                m_StructuralReference = value;
                OnPropertyChanged(nameof(StructuralReference));
            }
        }

        /// <summary>
        /// Property for x component of direction vector
        /// </summary>
        [Category(AnalysisModelCategories.Definition)]
        [DisplayName("Direction Vector X")]
        [Description("The direction vector force x (fx)")]
        public ForcePerLength? DirectionVectorX
        {
            get => m_DirectionVectorX;
            set
            {
                m_DirectionVectorX = value;
                OnPropertyChanged(nameof(DirectionVectorX));
            }
        }

        /// <summary>
        /// Property for y component of direction vector
        /// </summary>
        [Category(AnalysisModelCategories.Definition)]
        [DisplayName("Direction Vector Y")]
        [Description("The direction vector force y (fy)")]
        public ForcePerLength? DirectionVectorY
        {
            get => m_DirectionVectorY;
            set
            {
                m_DirectionVectorY = value;
                OnPropertyChanged(nameof(DirectionVectorY));
            }
        }
        
        /// <summary>
        /// Property for z component of direction vector
        /// </summary>
        [Category(AnalysisModelCategories.Definition)]
        [DisplayName("Direction Vector Z")]
        [Description("The direction vector force z (fz)")]
        public ForcePerLength? DirectionVectorZ
        {
            get => m_DirectionVectorZ;
            set
            {
                m_DirectionVectorZ = value;
                OnPropertyChanged(nameof(DirectionVectorZ));
            }
        }
        
        /// <summary>
        /// Property for x component of direction vector (in case of trapezoidal load)
        /// </summary>
        [Category(AnalysisModelCategories.Definition)]
        [DisplayName("Direction Vector X2")]
        [Description("The direction vector force x (fxi)")]
        public ForcePerLength? DirectionVectorX2
        {
            get => m_DirectionVectorXi;
            set
            {
                m_DirectionVectorXi = value;
                OnPropertyChanged(nameof(DirectionVectorX2));
            }
        }

        /// <summary>
        /// Property for y component of direction vector (in case of trapezoidal load)
        /// </summary>
        [Category(AnalysisModelCategories.Definition)]
        [DisplayName("Direction Vector Y2")]
        [Description("The direction vector force y (fyi)")]
        public ForcePerLength? DirectionVectorY2
        {
            get => m_DirectionVectorYi;
            set
            {
                m_DirectionVectorYi = value;
                OnPropertyChanged(nameof(DirectionVectorY2));
            }
        }

        /// <summary>
        /// Property for z component of direction vector (in case of trapezoidal load)
        /// </summary>
        [Category(AnalysisModelCategories.Definition)]
        [DisplayName("Direction Vector Z2")]
        [Description("The direction vector force z (fzi)")]
        public ForcePerLength? DirectionVectorZ2
        {
            get => m_DirectionVectorZi;
            set
            {
                m_DirectionVectorZi = value;
                OnPropertyChanged(nameof(DirectionVectorZ2));
            }
        }

        /// <summary>
        /// Property for eccentricity in y-axis
        /// </summary>
        [Category(AnalysisModelCategories.Eccentricity)]
        [DisplayName("Ey")]
        [Description("The load eccentricity in the direction of the member's local y axis")]
        public Length EccentricityEy
        {
            get => m_EccentricityEy;
            set
            { 
                m_EccentricityEy = value;
                OnPropertyChanged(nameof(EccentricityEy));
            }
        }

        /// <summary>
        /// Property for eccentricity in z-axis
        /// </summary>
        [Category(AnalysisModelCategories.Eccentricity)]
        [DisplayName("Ez")]
        [Description("The load eccentricity in the direction of the member's local y axis")]
        public Length EccentricityEz
        {
            get => m_EccentricityEz;
            set
            {
                m_EccentricityEz = value;
                OnPropertyChanged(nameof(EccentricityEz));
            }
        }

        /// <summary>
        /// Passes checkReference as true because no reference check has run yet on this typed path.
        /// </summary>
        public bool Equals(StructuralCurveAction<TCurveStructuralReference> other)
        {
            return Equals(other, true);
        }

        /// <summary>
        /// CheckObjectReference has already run here, so the private overload is called with false
        /// to avoid repeating it; an object of another type yields false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (CheckObjectReference(obj)) return true;

            return obj is StructuralCurveAction<TCurveStructuralReference> other && Equals(other, false);
        }

        private bool Equals(StructuralCurveAction<TCurveStructuralReference> other, bool checkReference)
        {
            // Returns early when CheckObjectReference reports a match, which skips the
            // field-by-field comparison.
            if (checkReference && CheckObjectReference(other))
                return true;

            // Base equality is checked first, so a mismatch in base data ends the comparison
            // before the reference and the quantities are read. The reference is then compared
            // with its own Equals, and the six nullable components and two eccentricities are
            // compared through UnitsNetEquals.
            return
                base.Equals(other) 
                && StructuralReference.Equals(other.StructuralReference)
                && DirectionVectorX.UnitsNetEquals(other.DirectionVectorX)
                && DirectionVectorY.UnitsNetEquals(other.DirectionVectorY)
                && DirectionVectorZ.UnitsNetEquals(other.DirectionVectorZ)
                && DirectionVectorX2.UnitsNetEquals(other.DirectionVectorX2)
                && DirectionVectorY2.UnitsNetEquals(other.DirectionVectorY2)
                && DirectionVectorZ2.UnitsNetEquals(other.DirectionVectorZ2)
                && EccentricityEy.UnitsNetEquals(other.EccentricityEy)
                && EccentricityEz.UnitsNetEquals(other.EccentricityEz);
        }

        /// <summary>
        /// Only base state feeds the hash, so changing the reference, a direction component or an
        /// eccentricity leaves the hash unchanged even though it can change the Equals result.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}

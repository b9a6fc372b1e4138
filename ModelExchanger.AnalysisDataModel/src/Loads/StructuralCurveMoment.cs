/*
 * Models a torque per length acting on a curve member or rib, generic over the loaded reference
 * type. Beyond the base action data it stores only the loaded reference, whose setter raises
 * OnPropertyChanged. Equality joins base equality with the reference, and hashing is left to the
 * base class.
 */
using System;
using System.ComponentModel;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Loads
{ 
    /// <summary>
    /// Class that represents a torque acting on the curve structural construction member/rib
    /// </summary>
    public sealed class StructuralCurveMoment<TCurveStructuralReference> : StructuralCurveActionAbstract<MomentDirection, TorquePerLength>, IEquatable<StructuralCurveMoment<TCurveStructuralReference>> where TCurveStructuralReference : class, ICurveStructuralReference
    {
        private TCurveStructuralReference m_StructuralReference;
        
        /// <summary>
        /// Skips the guard, so StructuralReference stays null until it is assigned.
        /// </summary>
        private StructuralCurveMoment() { }

        /// <summary>
        /// Forwards the shared data to the base constructor, rejects a null reference, and then
        /// starts the moment with Direction Z.
        /// </summary>
        public StructuralCurveMoment(Guid id, string name, CurveForceAction forceAction, TorquePerLength value1, StructuralLoadCase loadCase, TCurveStructuralReference structuralReference) : base(id, name, forceAction, value1, loadCase)
        {
            Guard.IsNotNull(structuralReference, nameof(structuralReference));
            StructuralReference = structuralReference;
            Direction = MomentDirection.Z;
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
                m_StructuralReference = value;
                OnPropertyChanged(nameof(StructuralReference));
            }
        }

        public bool Equals(StructuralCurveMoment<TCurveStructuralReference> other)
        {
            return Equals(other, true);
        }

        /// <summary>
        /// CheckObjectReference has already run, so the private overload is called with false. An
        /// object of another type, including a StructuralCurveMoment with a different type
        /// argument, compares unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (CheckObjectReference(obj)) return true;

            return obj is StructuralCurveMoment<TCurveStructuralReference> other && Equals(other, false);
        }

        private bool Equals(StructuralCurveMoment<TCurveStructuralReference> other, bool checkReference)
        {
            if (checkReference && CheckObjectReference(other))
                return true;

            // The reference is compared with its own Equals, but only once base equality holds.
            return
                base.Equals(other)
                && StructuralReference.Equals(other.StructuralReference);
        }

        /// <summary>
        /// Changing StructuralReference does not change the hash.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}

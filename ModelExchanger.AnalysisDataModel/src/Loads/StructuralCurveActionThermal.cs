using System;
using System.ComponentModel;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.Shared.Models.Extensions.UnitsNet;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Loads
{
    /// <summary>
    /// Model of thermal action on linear construction element / member or linear construction element / member rib
    /// </summary>
    public sealed class StructuralCurveActionThermal : StructuralAnalysisObjectBase, IEquatable<StructuralCurveActionThermal>,  IHasParentId, ILoadAnalysisObject, IHasCoordinateDefinition
    {
        private StructuralCurveMember m_Member;
        private StructuralCurveMemberRib m_MemberRib;
        private StructuralLoadCase m_LoadCase;
        private CurveForceAction m_ForceAction;
        private TemperatureVariation m_Variation;
        private Guid? m_ParentId;
        private Temperature? m_DeltaT;
        private Temperature? m_TempL;
        private Temperature? m_TempR;
        private Temperature? m_TempT;
        private Temperature? m_TempB;
        private CoordinateDefinition m_CoordinateDefinition;
        private Origin m_Origin;
        private double? m_StartPointRelative = 0.0d;
        private double? m_EndPointRelative = 1.0d;
        private Length? m_EnteredStartPointAbsolute;
        private Length? m_EnteredEndPointAbsolute;

        /// <summary>
        /// Parameterless constructor is private; object creation outside the class goes through the
        /// public constructors, which require a load case and a member or rib.
        /// </summary>
        private StructuralCurveActionThermal() {}
        
        /// <summary>
        /// Shared by all public constructors: the load case is checked for null here, while force
        /// action and variation are fixed by whichever overload is chosen rather than passed by
        /// callers.
        /// </summary>
        private StructuralCurveActionThermal(Guid id, string name, StructuralLoadCase loadCase, CurveForceAction forceAction, TemperatureVariation variation) : base (id, name)
        {
            LoadCase = Guard.IsNotNull(loadCase, nameof(loadCase));
            ForceAction = forceAction;
            Variation = variation;
        }

        /// <summary>
        /// For Constant variation
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="member"></param>
        /// <param name="loadCase"></param>
        /// <param name="deltaT">Temperature variation</param>
        public StructuralCurveActionThermal(Guid id, string name, StructuralCurveMember member, StructuralLoadCase loadCase, Temperature deltaT) : this(id, name, loadCase, CurveForceAction.Beam, TemperatureVariation.Constant)
        {
            // Only DeltaT is set for constant variation; TempL, TempR, TempT and TempB stay null
            // and still take part in equality.
            DeltaT = deltaT;
            // Member is set and MemberRib stays null, matching ForceAction OnBeam chosen by this
            // overload.
            Member = Guard.IsNotNull(member, nameof(member));
        }
        /// <summary>
        /// For Linear variation
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="member"></param>
        /// <param name="loadCase"></param>
        /// <param name="tempL">Temperature L</param>
        /// <param name="tempR">Temperature R</param>
        /// <param name="tempT">Temperature T</param>
        /// <param name="tempB">Temperature B</param>
        public StructuralCurveActionThermal(Guid id, string name, StructuralCurveMember member, StructuralLoadCase loadCase, Temperature tempL, Temperature tempR, Temperature tempT, Temperature tempB) : this(id, name, loadCase, CurveForceAction.Beam, TemperatureVariation.Linear)
        {
            // Linear variation sets the four edge temperatures and leaves DeltaT null, so the two
            // variation kinds fill disjoint sets of temperature fields.
            Member = Guard.IsNotNull(member, nameof(member));
            TempB = tempB;
            TempL = tempL;
            TempT = tempT;
            TempR = tempR;
        }

        /// <summary>
        /// For Constant variation
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="memberRib"></param>
        /// <param name="loadCase"></param>
        /// <param name="deltaT">Temperature variation</param>
        public StructuralCurveActionThermal(Guid id, string name, StructuralCurveMemberRib memberRib, StructuralLoadCase loadCase, Temperature deltaT) : this(id, name, loadCase, CurveForceAction.Rib, TemperatureVariation.Constant)
        {
            // Rib overloads set MemberRib and leave Member null, matching ForceAction OnRib;
            // changing either later through the setters does not update ForceAction.
            MemberRib = Guard.IsNotNull(memberRib, nameof(memberRib));
            DeltaT = deltaT;
        }

        /// <summary>
        /// For Linear variation
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="memberRib"></param>
        /// <param name="loadCase"></param>
        /// <param name="tempL">Temperature L</param>
        /// <param name="tempR">Temperature R</param>
        /// <param name="tempT">Temperature T</param>
        /// <param name="tempB">Temperature B</param>
        public StructuralCurveActionThermal(Guid id, string name, StructuralCurveMemberRib memberRib, StructuralLoadCase loadCase, Temperature tempL, Temperature tempR, Temperature tempT, Temperature tempB) : this(id, name, loadCase, CurveForceAction.Rib, TemperatureVariation.Linear)
        {
            // Same layout as the beam linear overload, but anchored to a rib.
            MemberRib = Guard.IsNotNull(memberRib, nameof(memberRib));
            TempB = tempB;
            TempL = tempL;
            TempT = tempT;
            TempR = tempR;
        }

        /// <summary>
        /// Property for parent member
        /// </summary>
        [Category(AnalysisModelCategories.CommonProperties)]
        [DisplayName("Parent member (beam)")]
        [Description("A reference to a physical beam in the analytical model to which the construction element is anchored")]
        public StructuralCurveMember Member
        {
            get => m_Member;
            set
            {
                // Setters assign without validation, so null or a mismatch with ForceAction or
                // Variation can be introduced after construction.
                m_Member = value;
                OnPropertyChanged(nameof(Member));
            }
        }

        /// <summary>
        /// Property for parent member rib
        /// </summary>
        [Category(AnalysisModelCategories.CommonProperties)]
        [DisplayName("Parent member (beam rib)")]
        [Description("A reference to a physical beam rib in the analytical model to which the construction element is anchored")]
        public StructuralCurveMemberRib MemberRib
        {
            get => m_MemberRib;
            set
            {
                m_MemberRib = value;
                OnPropertyChanged(nameof(MemberRib));
            }
        }

        /// <summary>
        /// Property for loadCase (StructuralLoadCase)
        /// </summary>
        [Category(AnalysisModelCategories.CommonProperties)]
        [DisplayName("Loadcase")]
        [Description("Reference to the structural load case")]
        public StructuralLoadCase LoadCase
        {
            get => m_LoadCase;
            set
            {
                // Unlike the constructor, this setter accepts null.
                m_LoadCase = value; 
                OnPropertyChanged(nameof(LoadCase));
            }
        }

        /// <summary>
        /// Property for CurveForceAction (OnBeam/OnRib)
        /// </summary>
        [DisplayName("Force action")]
        [Description("The definition of force action type on the member or member rib (OnBeam/OnRib)")]
        [Category(AnalysisModelCategories.Parameters)]
        public CurveForceAction ForceAction
        {
            get => m_ForceAction;
            set
            {
                m_ForceAction = value;
                OnPropertyChanged(nameof(ForceAction));
            }
        }

        /// <summary>
        /// Property for TemperatureVariation (Constant/Linear)
        /// </summary>
        [Category(AnalysisModelCategories.CommonProperties)]
        [DisplayName("Temperature variation")]
        [Description("The definition of temperature variation on the surface (Constant/Linear)")]
        public TemperatureVariation Variation
        {
            get => m_Variation;
            set
            {
                m_Variation = value;
                OnPropertyChanged(nameof(Variation));
            }
        }

        /// <summary>
        /// Property for parent id of StructuralCurveMember or StructuralCurveMemberRib
        /// </summary>
        [Category(AnalysisModelCategories.CommonProperties)]
        [DisplayName("Parent ID")]
        [Description("Placeholder for giving unique number for the thermal action on beam/rib")]
        public Guid? ParentId
        {
            get => m_ParentId;
            set
            {
                m_ParentId = value;
                OnPropertyChanged(nameof(ParentId));
            }
        }

        /// <summary>
        /// Property that represents temperature difference gradient
        /// </summary>
        [Category(AnalysisModelCategories.Parameters)]
        [DisplayName("∆t")]
        [Description("Temperature difference gradient")]
        public Temperature? DeltaT
        {
            get => m_DeltaT;
            set
            {
                m_DeltaT = value;
                OnPropertyChanged(nameof(DeltaT));
            }
        }

        /// <summary>
        /// Property that represents the temperature on the cross-section edge perpendicular to member's local z-axis and local y-axis with higher value (left - in a positive direction of local z-axis) in case of linear variation
        /// </summary>
        [Category(AnalysisModelCategories.Parameters)]
        [DisplayName("T_L")]
        [Description("The temperature of the surface L from the left")]
        public Temperature? TempL
        {
            get => m_TempL;
            set
            {
                m_TempL = value;
                OnPropertyChanged(nameof(TempL));
            }
        }
        
        /// <summary>
        /// Property that represents the temperature on the cross-section edge perpendicular to member's local z-axis and local y-axis with smaller value (right - in a negative direction of local z-axis) in case of linear variation
        /// </summary>
        [Category(AnalysisModelCategories.Parameters)]
        [DisplayName("T_R")]
        [Description("The temperature of the surface R from the right")]
        public Temperature? TempR
        {
            get => m_TempR;
            set
            {
                m_TempR = value;
                OnPropertyChanged(nameof(TempR));
            }
        }

        /// <summary>
        /// Property that represents the temperature in on the cross-section edge with value of local z-axis (direction k) and the edge where direction vector of local z-axis ends in case of linear variation
        /// </summary>
        [Category(AnalysisModelCategories.Parameters)]
        [DisplayName("T_T")]
        [Description("The temperature of the surface located on the top side")]
        public Temperature? TempT
        {
            get => m_TempT;
            set
            {
                m_TempT = value;
                OnPropertyChanged(nameof(TempT));
            }
        }
        
        /// <summary>
        /// Property that represents the temperature in on the cross-section edge with value of local z-axis (direction k) and the edge where direction vector of local z-axis starts in case of linear variation
        /// </summary>
        [Category(AnalysisModelCategories.Parameters)]
        [DisplayName("T_B")]
        [Description("The temperature of the surface located on the bottom side")]
        public Temperature? TempB
        {
            get => m_TempB;
            set
            {
                m_TempB = value;
                OnPropertyChanged(nameof(TempB));
            }
        }

        /// <summary>
        /// Property for coordinate definition (absolute/relative)
        /// </summary>
        [Category(AnalysisModelCategories.Parameters)]
        [DisplayName("Coordinate definition")]
        [Description("Defines coordinate definition (absolute/relative)")]
        public CoordinateDefinition CoordinateDefinition
        {
            get => m_CoordinateDefinition;
            set
            {
                m_CoordinateDefinition = value;
                OnPropertyChanged(nameof(CoordinateDefinition));
            }
        }

        /// <summary>
        /// Property for coordinate origin
        /// </summary>
        [Category(AnalysisModelCategories.Parameters)]
        [DisplayName("Coordinate origin")]
        [Description("Defines coordinate origin")]
        public Origin Origin
        {
            get => m_Origin;
            set
            {
                m_Origin = value;
                OnPropertyChanged(nameof(Origin));
            }
        }

        /// <summary>
        /// Property for relative start point
        /// </summary>
        [Category(AnalysisModelCategories.Position)]
        [DisplayName("Relative start")]
        [Description("Defines relative start point of the representation of the volume force in construction (for relative coordinate definition)")]
        public double? StartPointRelative
        {
            get => m_StartPointRelative;
            set
            {
                // Defaults are 0 and 1 on the field, so a new action covers the whole member
                // length in relative terms until changed.
                m_StartPointRelative = value;
                OnPropertyChanged(nameof(StartPointRelative));
            }
        }

        /// <summary>
        /// Property for relative end point
        /// </summary>
        [Category(AnalysisModelCategories.Position)]
        [DisplayName("Relative end")]
        [Description("Defines relative end point of the representation of the volume force in construction (for relative coordinate definition)")]
        public double? EndPointRelative
        {
            get => m_EndPointRelative;
            set
            {
                m_EndPointRelative = value;
                OnPropertyChanged(nameof(EndPointRelative)); 
            }
        }

        /// <summary>
        /// Property for absolute start point
        /// </summary>
        [Category(AnalysisModelCategories.Position)]
        [DisplayName("Start point")]
        [Description("Defines absolute start point of the representation of the volume force in construction (for absolute coordinate definition)")]
        public Length? StartPointAbsolute
        {
            get => m_EnteredStartPointAbsolute;
            set
            {
                // Absolute start and end default to null; they are compared in equality as are the
                // relative points.
                m_EnteredStartPointAbsolute = value;
                OnPropertyChanged(nameof(StartPointAbsolute));
            }
        }

        /// <summary>
        /// Property for absolute end point
        /// </summary>
        [Category(AnalysisModelCategories.Position)]
        [DisplayName("End point")]
        [Description("Defines absolute end point of the representation of the volume force in construction (for absolute coordinate definition)")]
        public Length? EndPointAbsolute
        {
            get => m_EnteredEndPointAbsolute;
            set
            {
                m_EnteredEndPointAbsolute = value;
                OnPropertyChanged(nameof(EndPointAbsolute));
            }
        }

        /// <summary>
        /// Typed equality also short-circuits on reference identity before comparing values.
        /// </summary>
        public bool Equals(StructuralCurveActionThermal other)
        {
            return Equals(other, true);
        }

        public override bool Equals(object obj)
        {
            // A reference match returns true before the type test; the private overload is then
            // called with checkReference false so the identity check is not repeated.
            if (CheckObjectReference(obj)) return true;

            return obj is StructuralCurveActionThermal other && Equals(other, false);
        }

        private bool Equals(StructuralCurveActionThermal other, bool checkReference)
        {
            if (checkReference && CheckObjectReference(other))
                return true;

            // Quantities are compared through UnitsNetEquals rather than plain equality.
            // StartPointRelative and EndPointRelative are part of this comparison.
            return
                base.Equals(other)
                && Equals(LoadCase, other.LoadCase)
                && Equals(ForceAction, other.ForceAction)
                && Equals(Variation, other.Variation)
                && Equals(Member, other.Member)
                && Equals(MemberRib, other.MemberRib)
                && DeltaT.UnitsNetEquals(other.DeltaT)
                && TempB.UnitsNetEquals(other.TempB)
                && TempL.UnitsNetEquals(other.TempL)
                && TempR.UnitsNetEquals(other.TempR)
                && TempT.UnitsNetEquals(other.TempT)
                && Equals(ParentId, other.ParentId)
                && Equals(CoordinateDefinition, other.CoordinateDefinition)
                && StartPointAbsolute.UnitsNetEquals(other.StartPointAbsolute)
                && EndPointAbsolute.UnitsNetEquals(other.EndPointAbsolute)
                && Equals(StartPointRelative, other.StartPointRelative)
                && Equals(EndPointRelative, other.EndPointRelative)
                && Equals(Origin, other.Origin);
        }

        /// <summary>
        /// Hash comes only from the base object, so value-equal objects hash alike as long as the
        /// base-level fields agree; property changes here do not alter the hash.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}

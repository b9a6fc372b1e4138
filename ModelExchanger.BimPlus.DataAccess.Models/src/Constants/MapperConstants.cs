using System;

namespace ModelExchanger.BimPlus.DataAccess.Models.Constants
{
    /// <summary>
    /// Identification constants for primitive data items in a Bim+ project.
    /// </summary>
    public static class MapperConstants
    {
        /// <summary>
        /// The identifier is built again on every read. Guid is a value type that compares by
        /// value, so each read gives a separate copy that is equal to every other read.
        /// </summary>
        public static Guid A
        {
            get
            {
                // The Guid(string) constructor parses this text each time the getter runs. A
                // malformed literal would throw FormatException on the first read of this
                // property, not when the class loads.
                return new Guid("0fba74e4-7514-4278-a389-1fabb7ce9dec");
            }
        }

        /// <summary>
        /// The direction of a load. (For loads.)
        /// </summary>
        public static Guid ActionDirection
        {
            get
            {
                return new Guid("d1debe8c-8347-4671-97e7-6c21f9a27c75");
            }
        }

        /// <summary>
        /// The type of load (see InternalForces.nc.cs:LoadType).
        /// </summary>
        public static Guid ActionLoadType
        {
            get
            {
                return new Guid("4ec7137b-97bf-4969-80e8-696b5cc4b5f8");
            }
        }

        /// <summary>
        /// Any identifier here keys stored property records. If a value is changed, records written
        /// under the old value no longer match the new one.
        /// </summary>
        public static Guid ActionType
        {
            get
            {
                return new Guid("fe8abbcd-2c18-4de8-85b2-2bad143d929c");
            }
        }

        /// <summary>
        /// An item's AdmId.
        /// </summary>
        public static Guid AdmId
        {
            get
            {
                return new Guid("f3e7c75d-490a-46b6-9663-92ed61d8c0ca");
            }
        }

        /// <summary>
        /// The hardware path of an alignment.
        /// </summary>
        public static Guid Alignment
        {
            get
            {
                return new Guid("88346061-e7dc-4230-a28e-9dea6a8e4902");
            }
        }

        /// <summary>
        /// The hardware path of an item's alignments.
        /// </summary>
        public static Guid Alignments
        {
            get
            {
                return new Guid("bd4fd0b4-0c9d-4b1a-94c6-200302698f80");
            }
        }

        #region analysis offset

        /// <summary>
        /// Eccentricity for calculations - External Dimensions - start - y.
        /// </summary>
        /// <remarks>Actually relative to external y at start - could be the right face of member or otherwise.</remarks>
        public static Guid AnalysisEccentricityYBegin
        {
            get
            {
                return new Guid("659c2fdb-f4ed-4c9d-a19a-8879ff82a231");
            }
        }

        /// <summary>
        /// Eccentricity for calculations – External Dimensions - end – y.
        /// </summary>
        /// <remarks>Actually relative to external y at end - could be the right face of member or otherwise.</remarks>
        public static Guid AnalysisEccentricityYEnd
        {
            get
            {
                return new Guid("b128ae5b-6092-4fca-a040-eea381cfd907");
            }
        }

        /// <summary>
        /// Eccentricity for calculations – External Dimensions - begin – z.
        /// </summary>
        /// <remarks>Could be the upper face of member, other value is also possible.</remarks>
        public static Guid AnalysisEccentricityZBegin
        {
            get
            {
                return new Guid("0308b519-bd97-4353-9a48-ed7773bc1f35");
            }
        }

        /// <summary>
        /// Eccentricity for calculations – External Dimensions - end – z.
        /// </summary>
        /// <remarks>Could be the upper face of member, from the center - point of connection - other value is also possible.</remarks>
        public static Guid AnalysisEccentricityZEnd
        {
            get
            {
                return new Guid("71a7759b-21b4-4ca9-a509-7d62ee54c08d");
            }
        }

        /// <summary>
        /// Eccentricity for calculations.
        /// </summary>
        /// <remarks>In BIM+ for entered Z eccentricity the item value is also used for z correction in calculations.</remarks>
        public static Guid AnalysisEccentricityZ
        {
            get
            {
                return new Guid("794a9a14-5729-4b43-9c75-dd34db14397f");
            }
        }

        /// <summary>
        /// Structural eccentricity – Construction centre - start - z.
        /// </summary>
        public static Guid StructuralEccentricityZ
        {
            get
            {
                return new Guid("2f406d95-053d-4fe2-8e62-3e699aaa5fa4");
            }
        }

        #endregion

        /// <summary>
        /// The definition of a specified area of arbitrary shape.
        /// </summary>
        public static Guid ArbitraryDefinition
        {
            get
            {
                return new Guid("21179169-bf70-49a1-9288-f61dcedbac2a");
            }
        }

        /// <summary>
        /// The estimated area of an object (external dimension).
        /// </summary>
        public static Guid Area
        {
            get
            {
                return new Guid("f14fecde-7499-2ef1-d781-cb9a59064214");
            }
        }

        public static Guid BehaviourInAnalysis
        {
            get
            {
                return new Guid("7b55dd56-2243-4120-8298-9fe605e275d4");
            }
        }

        public static Guid BoundaryCondition
        {
            get
            {
                return new Guid("d5ee0c04-695c-4025-a514-b859dcd7d9b0");
            }
        }

        public static Guid BoundaryNodeConditionType
        {
            get
            {
                return new Guid("e026e635-7a0c-49cd-9f97-e643052feed3");
            }
        }

        /// <summary>
        /// Partial differential equation coefficient – first value - X.
        /// </summary>
        /// <remarks>Partial differential equation coefficient is used for result interpolation between calculated values.</remarks>
        public static Guid C1X
        {
            get
            {
                return new Guid("e43514a4-f42f-4ce0-a543-82522603d8cc");
            }
        }

        /// <summary>
        /// Partial differential equation coefficient – first value - Y.
        /// </summary>
        /// <remarks>Partial differential equation coefficient is used for result interpolation between calculated values.</remarks>
        public static Guid C1Y
        {
            get
            {
                return new Guid("363ed941-5fba-46d8-a8e9-239a142d6b97");
            }
        }

        /// <summary>
        /// Partial differential equation coefficient – first value - Z.
        /// </summary>
        /// <remarks>Partial differential equation coefficient is used for result interpolation between calculated values.</remarks>
        public static Guid C1Z
        {
            get
            {
                return new Guid("0706da2d-7807-4843-9084-8dcb4c029d87");
            }
        }

        /// <summary>
        /// Partial differential equation coefficient – second value - X.
        /// </summary>
        /// <remarks>Partial differential equation coefficient is used for result interpolation between calculated values.</remarks>
        public static Guid C2X
        {
            get
            {
                return new Guid("eefd016e-60eb-48d3-9177-4a39410c17b7");
            }
        }

        /// <summary>
        /// Partial differential equation coefficient – second value - Y.
        /// </summary>
        /// <remarks>Partial differential equation coefficient is used for result interpolation between calculated values.</remarks>
        public static Guid C2Y
        {
            get
            {
                return new Guid("b7f3cbf9-f509-41ad-b2a2-476bed486842");
            }
        }

        /// <summary>
        /// The display color of an object.
        /// </summary>
        public static Guid Color
        {
            get
            {
                return new Guid("30f2a1d0-abdd-46d7-b0a6-7015ac5a97b2");
            }
        }

        /// <summary>
        /// The coordinates of a point in 3D space capable of defining an object's position.
        /// </summary>
        public static Guid CoordinateDefinition
        {
            get
            {
                return new Guid("45d6d102-35cb-4129-b5b4-0bc5aa7e8486");
            }
        }

        /// <summary>
        /// Coordinate system position in relation to the global coordinate system.
        /// </summary>
        public static Guid CoordinateSystem
        {
            get
            {
                return new Guid("0ad9cdf8-b9a5-4dfc-be78-9c38f72bbab7");
            }
        }

        /// <summary>
        /// Distance from and to origin of Local coordinate system in model coordinate system - X direction [m].
        /// </summary>
        public static Guid CoordinateXm
        {
            // The summary gives metres for this coordinate. Values in any other unit would need
            // converting before they are stored under this key.
            get
            {
                return new Guid("3a2a526b-6297-4060-a907-abffa33ce19c");
            }
        }

        /// <summary>
        /// Distance from and to origin of Local coordinate system in model coordinate system - Y direction [m].
        /// </summary>
        public static Guid CoordinateYm
        {
            get
            {
                return new Guid("d0b489b0-e852-4aea-a7d0-2630846f4d98");
            }
        }

        /// <summary>
        /// Distance from and to origin of Local coordinate system in model coordinate system - Z direction [m].
        /// </summary>
        public static Guid CoordinateZm
        {
            get
            {
                return new Guid("f036155c-2b42-4077-8875-f8712e93d152");
            }
        }

        /// <summary>
        /// The definition of a member's cross-section.
        /// </summary>
        public static Guid CrossSectionDefinition
        {
            get
            {
                return new Guid("73f7affa-d96a-4336-a221-dd0368e2c5c2");
            }
        }

        /// <summary>
        /// Dimension description for cross-section.
        /// </summary>
        public static Guid CrossSectionDefinitionDescription
        {
            get
            {
                return new Guid("495f49b0-b73f-4acf-b56f-6b6cfb66cfb9");
            }
        }

        /// <summary>
        /// Name of standard cross-section.
        /// </summary>
        public static Guid CrossSectionName
        {
            get
            {
                return new Guid("32b57db0-f4a1-49e7-ab8b-0d81f0bf8684");
            }
        }

        /// <summary>
        /// CurveForceAction = Curve force.
        /// </summary>
        public static Guid CurveForceAction
        {
            get
            {
                return new Guid("e685688a-95e2-4428-bece-c15921d9ec2c");
            }
        }

        /// <summary>
        /// Node to which load is applied (node is created) for CurveForceAction.
        /// </summary>
        public static Guid CurveNodes
        {
            get
            {
                return new Guid("8670f2ef-8a3c-4d88-99a7-f014b6ad92f6");
            }
        }

        /// <summary>
        /// Thickness of element in t direction (2D finite element).
        /// </summary>
        public static Guid DeltaT
        {
            get
            {
                return new Guid("a675b975-519e-4ed0-b209-df7f4d28f087");
            }
        }

        /// <summary>
        /// Thickness of element in x direction (2D finite element).
        /// </summary>
        public static Guid DeltaX
        {
            get
            {
                return new Guid("570f2d10-2918-455b-9e76-fac80ee1ed9c");
            }
        }

        /// <summary>
        /// Thickness of element in Y direction [m] (2D finite element).
        /// </summary>
        public static Guid DeltaXm
        {
            get
            {
                return new Guid("59671b59-997a-45b9-8c58-b04a47f1648d");
            }
        }

        /// <summary>
        /// Description of an arbitrary item (e.g. material).
        /// </summary>
        public static Guid Description
        {
            get
            {
                return new Guid("7aab4a95-e262-44f2-bf8a-584388a1a788");
            }
        }

        /// <summary>
        /// Cross section description.
        /// </summary>
        public static Guid DescriptionOfCrossSection
        {
            get
            {
                return new Guid("d87782fa-5f14-4732-9f5a-e640fa9e7712");
            }
        }

        /// <summary>
        /// The attributes specifying dimensional and materal characteristics for ISO 15686 types.
        /// </summary>
        public static Guid DesignProperties
        {
            get
            {
                return new Guid("65ab1337-1723-4b54-a04a-17dc3ee47e4d");
            }
        }

        /// <summary>
        /// Coordinates of the direction vector for realigning axis Z in respect to global coordinate system.
        /// </summary>
        public static Guid DirectionVector
        {
            get
            {
                return new Guid("81d9938a-31cd-454b-a509-1b13a9af03ce");
            }
        }

        /// <summary>
        /// Coordinates of the direction vector for realigning axis X in respect to global coordinate system.
        /// </summary>
        public static Guid DirectionVector1
        {
            get
            {
                return new Guid("c271e3b2-5eb5-4073-aac6-57f6f083cf1d");
            }
        }

        /// <summary>
        /// Coordinates of the direction vector for realigning axis Y in respect to global coordinate system.
        /// </summary>
        public static Guid DirectionVector2
        {
            get
            {
                return new Guid("d0ecf0de-2bce-42b2-ab8d-a31bf7dfdb86");
            }
        }

        /// <summary>
        /// Displacement in X direction / set in Loaded node.
        /// </summary>
        public static Guid DisplacementX
        {
            get
            {
                return new Guid("1315684e-5ffb-dd56-e227-8674637a9d58");
            }
        }

        /// <summary>
        /// Displacement in Y direction / set in Loaded node.
        /// </summary>
        public static Guid DisplacementY
        {
            get
            {
                return new Guid("920314e4-f0bd-2062-14ac-b7252b364fee");
            }
        }

        /// <summary>
        /// Displacement in Z direction / set in Loaded node.
        /// </summary>
        public static Guid DisplacementZ
        {
            get
            {
                return new Guid("c4866db7-6803-0fe1-ab1a-10d45bbb7631");
            }
        }

        /// <summary>
        /// The coordinates of the corners of a distribution.
        /// </summary>
        public static Guid Distribution
        {
            get
            {
                return new Guid("11faa683-f834-4274-994e-5e0296f93f88");
            }
        }

        /// <summary>
        /// True if one is to be added to the distribution.
        /// </summary>
        public static Guid DistributionVarying
        {
            get
            {
                return new Guid("cf59c71d-a8d8-4b22-9fa7-f9ec5a727f38");
            }
        }

        /// <summary>
        /// A duration.
        /// </summary>
        public static Guid Duration
        {
            get
            {
                return new Guid("3da69133-beec-4294-b8f9-ccfba169ce9a");
            }
        }

        /// <summary>
        /// Construction Eccentricity - y - end.
        /// </summary>
        public static Guid EccentricityEy
        {
            get
            {
                return new Guid("0bd79787-76be-4e7f-8b3f-3654acfdc3bc");
            }
        }

        /// <summary>
        /// Construction eccentricity - z - end.
        /// </summary>
        public static Guid EccentricityEz
        {
            get
            {
                return new Guid("9595dc80-1830-4226-9006-4106511e4164");
            }
        }

        public static Guid Edge
        {
            get
            {
                return new Guid("5cdf9e43-a62d-43a3-a671-f1b81e6ec681");
            }
        }

        public static Guid Edges
        {
            get
            {
                return new Guid("0d9278ef-156a-4b14-9670-82b6c0a99358");
            }
        }

        public static Guid EffectiveWidth
        {
            get
            {
                return new Guid("e48860f7-752b-4554-be5a-805faab50dcd");
            }
        }

        /// <summary>
        /// Modulus of elasticity (Pa).
        /// </summary>
        public static Guid EModulus
        {
            // The summary gives this value in pascals. A value in MPa would be 1e6 times too
            // small.
            get
            {
                return new Guid("8cd978aa-5df6-4358-9d83-7ab70d71fcce");
            }
        }

        /// <summary>
        /// Absolute end point cordinates (coordinates 3D).
        /// </summary>
        public static Guid EndPointAbsolute
        {
            get
            {
                return new Guid("1cb75bdc-5f1f-4030-ad36-cd04291423de");
            }
        }

        /// <summary>
        /// Relative end point cordinates (coordinates 3D).
        /// </summary>
        public static Guid EndPointRelative
        {
            get
            {
                return new Guid("3f1d37cd-fe7a-47da-8de6-131c9c089e00");
            }
        }

        public static Guid Extent
        {
            get
            {
                return new Guid("1a3c968d-e3cd-425a-895c-2b9bf9c6de8f");
            }
        }

        public static Guid Extreme
        {
            get
            {
                return new Guid("75d96633-38a8-40c9-80f5-895f0156114d");
            }
        }

        public static Guid ForceX
        {
            get
            {
                return new Guid("c2b1d11f-1db5-c9f1-7f77-c85bf5334eaa");
            }
        }

        public static Guid ForceY
        {
            get
            {
                return new Guid("43e1b4e3-54f5-0de7-5cc6-72ec5b1e4607");
            }
        }

        public static Guid ForceZ
        {
            get
            {
                return new Guid("e5b3e5e1-e15c-6b80-25fc-7cb413cbbf41");
            }
        }

        /// <summary>
        /// Code for cross-section shape.
        /// </summary>
        public static Guid FormCode
        {
            get
            {
                return new Guid("460cde82-1899-4fa1-9e53-e38d135aea02");
            }
        }

        /// <summary>
        /// InternalEdge with 2 points and radius.
        /// </summary>
        public static Guid GeometricalShape
        {
            get
            {
                return new Guid("f0462984-85e6-4c0c-9791-dfa31521d706");
            }
        }

        /// <summary>
        /// G - Shear modulus (Pa).
        /// </summary>
        public static Guid GModulus
        {
            // The summary gives the shear modulus in pascals, the same unit as EModulus.
            get
            {
                return new Guid("99ed2666-8b0c-4756-82c0-b71b4fae8104");
            }
        }

        /// <summary>
        /// Global location of the member at hand.
        /// </summary>
        public static Guid HeightLevel
        {
            get
            {
                return new Guid("e241dab7-4952-4949-8b21-280763bac376");
            }
        }

        /// <summary>
        /// Hinge position inside local system.
        /// </summary>
        public static Guid HingesPosition
        {
            get
            {
                return new Guid("d39f2326-c287-4826-ba09-79fcde5640fb");
            }
        }

        public static Guid InternalEdge
        {
            get
            {
                return new Guid("105add9e-9884-438c-92ab-6cebc2be29e9");
            }
        }

        /// <summary>
        /// Inner node for 3D spline.
        /// </summary>
        public static Guid InternalNodes
        {
            get
            {
                return new Guid("44f4539f-e68a-4fc3-adf8-7cf2d08fe9d1");
            }
        }

        /// <summary>
        /// Construction torsional cross-section modulus (m^4).
        /// </summary>
        public static Guid It
        {
            // The summary gives the unit as m^4, so a value in cm^4 must be divided by 1e8. For
            // example, 100 cm^4 is stored as 1e-6.
            get
            {
                return new Guid("fd487db6-5966-4aab-9b92-5559b769c613");
            }
        }

        /// <summary>
        /// Construction warping constant (m^6).
        /// </summary>
        public static Guid Iw
        {
            // The summary gives the unit as m^6, so a value in cm^6 must be divided by 1e12.
            get
            {
                return new Guid("a5d9f5ee-5fe1-47b5-9bc0-c4f5338320d4");
            }
        }

        /// <summary>
        /// Construction second moment of inertia about the centroidal principal axis y (m^4).
        /// </summary>
        public static Guid Iy
        {
            // The summary gives the unit as m^4. For example, 8356 cm^4 is stored as 8.356e-5.
            get
            {
                return new Guid("5049e816-3820-46b6-8569-71409380fb3e");
            }
        }

        /// <summary>
        /// Construction second moment of inertia about the centroidal principal axis z (m^4).
        /// </summary>
        public static Guid Iz
        {
            get
            {
                return new Guid("44fe6beb-295a-4a86-9f32-c336fde4fc53");
            }
        }

        public static Guid Layer
        {
            get
            {
                return new Guid("75c17b4a-879c-4ca1-bc05-c5321e4c9267");
            }
        }

        /// <summary>
        /// Local coordinate system rotation (for one-dimensional members).
        /// </summary>
        public static Guid LCSRotation
        {
            get
            {
                return new Guid("e47e1bcc-7f14-4f91-9222-17b8fb15bcdc");
            }
        }

        /// <summary>
        /// LCS type - one-dimensional members. 
        /// </summary>
        public static Guid LCSType1DMember
        {
            get
            {
                return new Guid("4bac8da4-827f-4a05-a111-e93bd9497673");
            }
        }

        /// <summary>
        /// LCS type - two-dimensional members.
        /// </summary>
        public static Guid LCSType2DMember
        {
            get
            {
                return new Guid("dbcef786-834b-448c-bb82-57d1d944c67b");
            }
        }

        public static Guid Length
        {
            get
            {
                return new Guid("428452ff-4f98-445a-853c-58c743779ebc");
            }
        }

        /// <summary>
        /// The load being applied by a force action.
        /// </summary>
        public static Guid Load
        {
            get
            {
                return new Guid("90c7a68c-22c2-43c6-9692-a4771c74ab55");
            }
        }

        /// <summary>
        /// The object a force action applies to.
        /// </summary>
        public static Guid LoadAppliedTo
        {
            // This literal is in upper case. Guid parsing ignores case, so the value is equal to
            // its lower-case spelling. Guid.ToString() returns lower case, so comparing ToString()
            // text against this literal as written would not match.
            get
            {
                // The case of the hex digits does not affect the parsed value.
                return new Guid("21ABCCB7-C618-4577-9AB4-C94AA8FD281A");
            }
        }

        /// <summary>
        /// The LoadCase of an item.
        /// </summary>
        /// <remarks>Or a related LoadCase item.</remarks>
        public static Guid LoadCase
        {
            get
            {
                return new Guid("49326601-6744-42aa-9045-8c2b98075305");
            }
        }

        /// <summary>
        /// Property name and value for abstract class BaseLoad.
        /// </summary>
        public static Guid LoadCaseId
        {
            get
            {
                return new Guid("92c33059-aacc-4a40-8495-76c1558e0bfb");
            }
        }

        /// <summary>
        /// Property name and value for abstract class BaseLoad.
        /// </summary>
        public static Guid LoadCombinationCategory
        {
            get
            {
                return new Guid("37812238-adfe-47d2-aa57-42d67504524c");
            }
        }

        /// <summary>
        /// Property name and value for abstract class BaseLoad.
        /// </summary>
        public static Guid LoadCombinationData
        {
            get
            {
                return new Guid("6497a0a3-586d-43e1-8b1b-fb338c148a6d");
            }
        }

        /// <summary>
        /// Property name and value for abstract class BaseLoad.
        /// </summary>
        public static Guid LoadCombinationNationalStandard
        {
            get
            {
                return new Guid("99ebcb3f-c010-46bd-a726-d560180bfb62");
            }
        }

        /// <summary>
        /// Property name and value for abstract class BaseLoad.
        /// </summary>
        /// <remarks>(SLS, ULS, Charasterictic, Frequent, QuasiPermanent, Non-charasterictic, Other)</remarks>
        public static Guid LoadCombinationType
        {
            // This literal is also in upper case. As a Guid it compares equal to the lower-case
            // form, but its string text does not.
            get
            {
                return new Guid("C3DB0766-9A3A-4C54-9872-B5A235C269C2");
            }
        }

        /// <summary>
        /// The unique identifier of a BaseLoad group (load case for forces/moments).
        /// </summary>
        /// <remarks>Or a related LoadCase/Load Group item.</remarks>
        public static Guid LoadGroup
        {
            get
            {
                return new Guid("4460d5e2-aafc-45eb-9eb6-67d38fc42817");
            }
        }

        /// <summary>
        /// LoadGroup.Type.
        /// </summary>
        public static Guid LoadGroupType
        {
            get
            {
                return new Guid("eb175184-15ef-49a7-aeb6-a3de16102c0d");
            }
        }

        /// <summary>
        /// The load action (permanent, imposed, etc).
        /// </summary>
        public static Guid LoadType
        {
            get
            {
                return new Guid("502ad62c-25c4-4b97-800e-66cb0b1d6f8e");
            }
        }

        /// <summary>
        /// Location of concentrated load [m].
        /// </summary>
        public static Guid Location
        {
            get
            {
                return new Guid("6e5d6e6b-cf60-457e-a952-d48c3d26f273");
            }
        }

        /// <summary>
        /// A material's specification (e.g. ductility class).
        /// </summary>
        public static Guid MaterialQuality
        {
            get
            {
                return new Guid("0712b211-363a-4b1e-acaa-0cfda894d387");
            }
        }

        /// <summary>
        /// A material specification (e.g. EC-3(3)2) and quality.
        /// </summary>
        public static Guid MaterialSpecification
        {
            get
            {
                return new Guid("f2d74244-feb2-45e3-b87b-07ef37bb7174");
            }
        }

        /// <summary>
        /// Material subtype.
        /// </summary>
        public static Guid MaterialSubtype
        {
            get
            {
                return new Guid("2a3a2339-29a6-4bae-89e8-654846e43484");
            }
        }

        /// <summary>
        /// Type of material, string length allowed 50 (e.g. Concrete, Steel...).
        /// </summary>
        public static Guid MaterialType
        {
            get
            {
                return new Guid("5f8550ef-c185-4637-9aab-d3935083bd0d");
            }
        }

        /// <summary>
        /// Reference to Member item (ie. ObjectId).
        /// </summary>
        public static Guid Member
        {
            get
            {
                return new Guid("f98ec8ca-0850-4bdd-8e0c-ce3881e12015");
            }
        }

        /// <summary>
        /// Construction name of the master member of an eccentricity.
        /// </summary>
        public static Guid Member1DMasterName
        {
            get
            {
                return new Guid("921f4bc8-ff7e-43cc-825c-280ab3394430");
            }
        }

        /// <summary>
        /// Construction name of the slave member of eccentricity.
        /// </summary>
        public static Guid Member1DSlaveName
        {
            get
            {
                return new Guid("793265b6-8325-4811-bc59-6e4abfb0ea68");
            }
        }

        /// <summary>
        /// Obsolete - replaced by Type in 1.3.0.
        /// </summary>
        [Obsolete("Replaced by Type in 1.3.0")]
        public static Guid Member1DType
        {
            get
            {
                return new Guid("10cd9e3a-3352-4eb5-8a2f-1dfc3ab2b6de");
            }
        }

        /// <summary>
        /// Reference to Member2D item (ie. ObjectId).
        /// </summary>
        public static Guid Member2D
        {
            get
            {
                return new Guid("ae889f35-5139-4415-8a08-2a6b4911c968");
            }
        }

        public static Guid Member2DAlignment
        {
            get
            {
                return new Guid("666b1377-9a67-4e7f-9eea-8f36f81b9d36");
            }
        }

        public static Guid Member2DBehaviour
        {
            get
            {
                return new Guid("bdd8d379-9fa6-4c59-aee2-6c9bd50634af");
            }
        }

        /// <summary>
        /// The coordinates of the corners for a Member2D.
        /// </summary>
        public static Guid Member2DDistribution
        {
            // This is an upper-case literal. Only a Guid comparison treats it as equal to the
            // lower-case form.
            get
            {
                return new Guid("6E921D99-C415-4A4A-95D3-87FA2A938FC6");
            }
        }

        public static Guid Member2DOpening
        {
            get
            {
                return new Guid("13c6623e-420a-4083-bc79-2f86c5b00e87");
            }
        }

        public static Guid Member2DRegion
        {
            get
            {
                return new Guid("e37a4773-7e59-4b8e-95dc-80821a53ef41");
            }
        }

        /// <summary>
        /// Cross section shape for 2D member slab.
        /// </summary>
        public static Guid Member2DShape
        {
            get
            {
                return new Guid("7ad268ef-788a-4db2-a638-e661bbf590eb");
            }
        }

        /// <summary>
        /// Obsolete - replaced by Type in 1.3.0.
        /// </summary>
        [Obsolete("Replaced by Type in 1.3.0")]
        public static Guid Member2DType
        {
            get
            {
                return new Guid("c4a167ae-6a16-4277-9407-391f43f4461a");
            }
        }

        public static Guid Member2DVarying
        {
            get
            {
                return new Guid("27f8b6f3-4332-47ad-89c7-883251203699");
            }
        }

        /// <summary>
        /// MemberId and Member are separate identifiers. A value stored under one is not found by
        /// looking up the other.
        /// </summary>
        public static Guid MemberId
        {
            get
            {
                return new Guid("b982ec2c-a439-48a7-97d2-fca417df098c");
            }
        }

        /// <summary>
        /// Rib position of offset member.
        /// </summary>
        public static Guid MemberRib
        {
            get
            {
                return new Guid("a1d0a31f-c269-4590-8ae2-f7ebf0a48f58");
            }
        }

        /// <summary>
        /// ModelDiscipline.
        /// </summary>
        public static Guid ModelDiscipline
        {
            get
            {
                return new Guid("207977b1-d133-4bc4-82cf-637b0ba152a0");
            }
        }

        /// <summary>
        /// ModelGlobalCoordinateSystem.
        /// </summary>
        public static Guid ModelGlobalCoordinateSystem
        {
            get
            {
                return new Guid("6a060f8b-d16c-44e4-9508-cffc8ad5a545");
            }
        }

        /// <summary>
        /// Model ignored groups.
        /// </summary>
        public static Guid ModelIgnoredGroups
        {
            get
            {
                return new Guid("acff88fd-f054-4941-b0b5-7337fc5f3d1f");
            }
        }

        /// <summary>
        /// Model ignored objects.
        /// </summary>
        public static Guid ModelIgnoredObjects
        {
            get
            {
                return new Guid("977803ba-00ad-43cf-82b8-5e7137225152");
            }
        }

        /// <summary>
        /// ModelLevelOfDetail.
        /// </summary>
        public static Guid ModelLevelOfDetail
        {
            get
            {
                return new Guid("2d04d031-3b7a-434e-9684-a0bb28beb0ef");
            }
        }

        /// <summary>
        /// ModelLocalCoordinateSystem.
        /// </summary>
        public static Guid ModelLocalCoordinateSystem
        {
            get
            {
                return new Guid("f504e32c-1630-4568-a734-8822359a8b2d");
            }
        }

        /// <summary>
        /// ModelSourceApplication.
        /// </summary>
        public static Guid ModelSourceApplication
        {
            get
            {
                return new Guid("3d5cbc2e-60a1-4c37-9d46-4a123d54fa2f");
            }
        }

        /// <summary>
        /// ModelSourceCompany.
        /// </summary>
        public static Guid ModelSourceCompany
        {
            get
            {
                return new Guid("3dc385c4-4535-43bf-a3ed-5a8692c4f1a7");
            }
        }

        /// <summary>
        /// ModelSourceType.
        /// </summary>
        public static Guid ModelSourceType
        {
            get
            {
                return new Guid("3708155a-29a8-481f-9ae6-8c96383ff639");
            }
        }

        /// <summary>
        /// ModelStatus.
        /// </summary>
        public static Guid ModelStatus
        {
            get
            {
                return new Guid("2e428651-ddf6-4d09-9c2a-b4149bd71c55");
            }
        }

        public static Guid MomentDirection
        {
            get
            {
                return new Guid("52ba9d48-a101-4cef-91b0-ea6d3c84ac90");
            }
        }

        public static Guid MomentX
        {
            get
            {
                return new Guid("2214577f-596e-3c92-943c-e2c05f29a4ca");
            }
        }

        public static Guid MomentY
        {
            get
            {
                return new Guid("9da0ce7c-f515-f265-2b0a-e46ff63b1ea9");
            }
        }

        public static Guid MomentZ
        {
            get
            {
                return new Guid("6af65de7-5438-d48c-6c4e-cca44e128a96");
            }
        }

        /// <summary>
        /// Name of suitable entities.
        /// </summary>
        public static Guid Name
        {
            get
            {
                return new Guid("0d4d9ffb-4a5c-48cc-859b-c5ef430d3697");
            }
        }

        /// <summary>
        /// National code for material.
        /// </summary>
        public static Guid NationalCode
        {
            get
            {
                return new Guid("4f02c7db-7961-42e5-9f58-ccb50e6ffd67");
            }
        }

        /// <summary>
        /// Name of the node at the end of a NodeOnMember.
        /// </summary>
        public static Guid NodeEndName
        {
            get
            {
                return new Guid("b6b04b4f-1454-417f-b5ba-064042e4264b");
            }
        }

        /// <summary>
        /// Name of the node at a NodeOnMember.
        /// </summary>
        public static Guid NodeName
        {
            get
            {
                return new Guid("9b7240aa-09fe-4ef2-b161-d25ffcb8b1fe");
            }
        }

        /// <summary>
        /// Name of the node at the start of a NodeOnMember.
        /// </summary>
        public static Guid NodeStartName
        {
            get
            {
                return new Guid("1033806a-6b09-441d-96e6-5bff062d19aa");
            }
        }

        /// <summary>
        /// Origin coordinates of the pre-determined cross-section.
        /// </summary>
        public static Guid Origin
        {
            get
            {
                return new Guid("fbfb26c7-5692-4329-b83d-ce64d886d4e0");
            }
        }

        /// <summary>
        /// The most specific load type value.
        /// </summary>
        public static Guid OtherActionLoadType
        {
            get
            {
                return new Guid("d0ec4c7f-f786-4e3f-8053-b006f7401915");
            }
        }

        public static Guid OtherLoad
        {
            get
            {
                return new Guid("5d5b2c7e-c520-4df4-b977-9bd39660330f");
            }
        }

        /// <summary>
        /// OtherMember1DType is obsolete - replaced by Type in 1.3.0.
        /// </summary>
        [Obsolete("Replaced by Type in 1.3.0")]
        public static Guid OtherMember1DType
        {
            get
            {
                return new Guid("8e87700b-5ffe-428e-a04d-c51eef2a5142");
            }
        }

        /// <summary>
        /// OtherMember2DType is obsolete - replaced by Type in 1.3.0.
        /// </summary>
        [Obsolete("Replaced by Type in 1.3.0")]
        public static Guid OtherMember2DType
        {
            get
            {
                return new Guid("eb52f39e-99b5-420a-a74d-c9e25b321bc8");
            }
        }

        /// <summary>
        /// The name carries the suffix Mm. No unit is stated beyond that suffix.
        /// </summary>
        public static Guid ParametersMm
        {
            get
            {
                return new Guid("63c64c10-2825-418a-82f4-ac2e3375008f");
            }
        }
        /// <summary>
        /// ParentId has its own key, separate from Member and MemberId.
        /// </summary>
        public static Guid ParentId
        {
            get
            {
                return new Guid("af02ef5e-f0ac-481d-8640-ebec904f0718");
            }
        }

        /// <summary>
        /// Point 1 cordinates (coordinates 3D).
        /// </summary>
        public static Guid Point1
        {
            get
            {
                return new Guid("09d7daaa-0037-4c36-9b9b-89451ef542f1");
            }
        }

        /// <summary>
        /// Point 2 cordinates (coordinates 3D).
        /// </summary>
        public static Guid Point2
        {
            get
            {
                return new Guid("81a65c8f-8de4-4025-98e6-81fa38783be7");
            }
        }

        /// <summary>
        /// Point 3 cordinates (coordinates 3D).
        /// </summary>
        public static Guid Point3
        {
            get
            {
                return new Guid("1cc9d727-052a-4fa2-91a3-f094f04ef298");
            }
        }

        /// <summary>
        /// PointForceAction.
        /// </summary>
        public static Guid PointForceAction
        {
            get
            {
                return new Guid("91658311-d319-4df0-a034-140c8db55762");
            }
        }

        public static Guid PoissonCoefficient
        {
            get
            {
                return new Guid("6c86a482-fd0e-4509-8789-282575cf0462");
            }
        }

        /// <summary>
        /// Position of the load.
        /// </summary>
        public static Guid Position
        {
            get
            {
                return new Guid("0a2a463f-e1ac-4a3c-b877-7d57cfd02f23");
            }
        }

        /// <summary>
        /// Position of the load in the local x direction [m].
        /// </summary>
        public static Guid PositionX
        {
            // The summary gives this position in metres along the local x direction.
            get
            {
                return new Guid("3fe3a701-254c-40d9-aab7-0c1c95f8080c");
            }
        }

        /// <summary>
        /// Position of the load in model y direction [m].
        /// </summary>
        public static Guid PositionXm
        {
            get
            {
                return new Guid("49f8e26a-7cc8-4e25-b42b-4a2fec3fb9ef");
            }
        }

        /// <summary>
        /// Pressure or surface pressure.
        /// </summary>
        public static Guid PressureValue
        {
            get
            {
                return new Guid("a637bd8a-9422-44c6-ab08-057a907915c5");
            }
        }

        /// <summary>
        /// Profile construction name.
        /// </summary>
        public static Guid Profile
        {
            get
            {
                return new Guid("444ced5a-39c4-44d3-8011-3c6eeff5c93f");
            }
        }

        /// <summary>
        /// Profile cross-section type.
        /// </summary>
        public static Guid ProfileType
        {
            get
            {
                return new Guid("e02e04e4-3c91-49ad-ae03-a271b0f49a65");
            }
        }

        /// <summary>
        /// ProjectKind.
        /// </summary>
        public static Guid ProjectKind
        {
            get
            {
                return new Guid("0ac49d96-4254-4d86-9830-ff2c6fef4f94");
            }
        }

        /// <summary>
        /// ProjectNumber.
        /// </summary>
        public static Guid ProjectNumber
        {
            get
            {
                return new Guid("02a1ee10-a510-4529-9fd4-b8be002a1001");
            }
        }

        /// <summary>
        /// ProjectOffsetX.
        /// </summary>
        public static Guid ProjectOffsetX
        {
            get
            {
                return new Guid("e276009f-f637-43ef-90ee-8e145e8dc41c");
            }
        }

        /// <summary>
        /// ProjectOffsetY.
        /// </summary>
        public static Guid ProjectOffsetY
        {
            get
            {
                return new Guid("2e112c8a-47fb-40ba-b7b3-3f601daa127c");
            }
        }

        /// <summary>
        /// ProjectOffsetZ.
        /// </summary>
        public static Guid ProjectOffsetZ
        {
            get
            {
                return new Guid("d0cbf9eb-25b2-4443-b23d-8c67396822e8");
            }
        }

        /// <summary>
        /// ProjectStatus.
        /// </summary>
        public static Guid ProjectStatus
        {
            get
            {
                return new Guid("02bbe8de-c623-489f-9baa-87f8ff3205f2");
            }
        }

        /// <summary>
        /// ProjectSystemOfUnits.
        /// </summary>
        public static Guid ProjectSystemOfUnits
        {
            get
            {
                return new Guid("a907b2b1-91f2-46e6-a045-7fee485c458b");
            }
        }

        /// <summary>
        /// ProjectType.
        /// </summary>
        public static Guid ProjectType
        {
            get
            {
                return new Guid("03216443-cecb-4f93-847d-913e8ee44050");
            }
        }

        public static Guid Q
        {
            get
            {
                return new Guid("9158d5ca-c927-489f-8594-31ecc83d80d0");
            }
        }

        /// <summary>
        /// Reference member name (ObjectTypeName+Name).
        /// </summary>
        public static Guid ReferenceMember
        {
            get
            {
                return new Guid("06a4cb65-bc16-4502-a5b0-4dd4afea6968");
            }
        }

        /// <summary>
        /// Reference node name (ObjectTypeName+Name).
        /// </summary>
        public static Guid ReferenceNode
        {
            get
            {
                return new Guid("0e83d92c-de89-45a5-9c66-a00167cf2a82");
            }
        }

        public static Guid Relation
        {
            get
            {
                return new Guid("a403f2ab-128e-4f24-b459-f42b619f4728");
            }
        }

        public static Guid Repeat
        {
            get
            {
                return new Guid("5a8ce412-0e31-406f-ab04-73f58cace3ed");
            }
        }

        /// <summary>
        /// Type of 1D member result.
        /// </summary>
        public static Guid Result1DType
        {
            get
            {
                return new Guid("7a4ec809-e1d0-4c5a-a348-3bd7b4fa9078");
            }
        }

        /// <summary>
        /// ResultLocation.
        /// </summary>
        public static Guid ResultLocation
        {
            get
            {
                return new Guid("4a7b24f1-3882-427c-9617-291ac84745be");
            }
        }

        /// <summary>
        /// Results.
        /// </summary>
        public static Guid Results
        {
            // This is an upper-case literal. Compare it as a Guid, not as text.
            get
            {
                return new Guid("F6E61A13-DA8C-49E2-9448-89908FD63C98");
            }
        }

        /// <summary>
        /// ResultsGroupingType.
        /// </summary>
        public static Guid ResultsGroupingType
        {
            get
            {
                return new Guid("bbd85190-0ca2-4e22-9e69-0d53d47f1a70");
            }
        }

        /// <summary>
        /// Rib position.
        /// </summary>
        public static Guid RibPosition
        {
            get
            {
                return new Guid("5ebbdf38-4782-4fee-ac62-9029709883e1");
            }
        }

        /// <summary>
        /// Displacement in X direction / set in Loaded node.
        /// </summary>
        public static Guid RotationalDisplacementRX
        {
            get
            {
                return new Guid("55bb7283-bd19-00ec-0ab7-7682919f4fc7");
            }
        }

        /// <summary>
        /// Displacement in Y direction / set in Loaded node.
        /// </summary>
        public static Guid RotationalDisplacementRY
        {
            get
            {
                return new Guid("1930763a-ae6c-1bb6-61b6-39cf689a2f44");
            }
        }

        /// <summary>
        /// Displacement in Z direction / set in Loaded node.
        /// </summary>
        public static Guid RotationalDisplacementRZ
        {
            get
            {
                return new Guid("b359e14c-cdae-855d-dad2-cf4ec1165b48");
            }
        }

        /// <summary>
        /// Rotation resistance z direction in Rigid cross at end node.
        /// </summary>
        public static Guid RotationXResistanceRigidCross
        {
            get
            {
                return new Guid("a72246f7-3fd4-4bcd-84b7-625793fcb67e");
            }
        }

        /// <summary>
        /// Resistance for torque.
        /// </summary>
        public static Guid RotationXResistanceTorque
        {
            get
            {
                return new Guid("f48b1291-0411-49af-a2f2-dac1d70a4173");
            }
        }

        /// <summary>
        /// Torsional stiffness of the rigid cross in X direction.
        /// </summary>
        public static Guid RotationXStiffnessRigidCross
        {
            get
            {
                return new Guid("81baa1c6-b5dc-45a5-9b0a-1b138ef84888");
            }
        }

        /// <summary>
        /// CR of the rotation in X direction.
        /// </summary>
        public static Guid RotationXStiffnessRotationalStiffness
        {
            get
            {
                return new Guid("bf55bf37-047f-4101-80b5-aa2b0cf0232d");
            }
        }

        /// <summary>
        /// Cq of the rotation in X direction.
        /// </summary>
        public static Guid RotationXStiffnessRotationalStiffnessPerLength
        {
            get
            {
                return new Guid("1b7bd9be-5b7d-428f-87de-1ce6c631c2f4");
            }
        }

        /// <summary>
        /// Rotational connection layout for RX.
        /// </summary>
        public static Guid RotationXType
        {
            get
            {
                return new Guid("31110125-c7ff-4c66-9def-c842ee2234c6");
            }
        }

        /// <summary>
        /// Obsolete - Please use RotationXType.
        /// </summary>
        /// <remarks>RotationXTypeHinge is replaced with RotationXType, so has been added as obsolete to avoid breaking previous code.</remarks>
        [Obsolete("Please use RotationXType")]
        public static Guid RotationXTypeHinge
        {
            get
            {
                return new Guid("6f06623a-77c4-4058-8258-7b0dc745aa4c");
            }
        }

        /// <summary>
        /// Stiffness of rigid cross x.
        /// </summary>
        public static Guid RotationXTypeRigidCross
        {
            get
            {
                return new Guid("ae4b8802-a111-4fd0-baa5-43d5e3224e48");
            }
        }

        /// <summary>
        /// Rotation resistance y direction in Rigid cross at end node.
        /// </summary>
        public static Guid RotationYResistanceRigidCross
        {
            get
            {
                return new Guid("ffe42c91-235f-424d-a5a3-15e7d78c82cd");
            }
        }

        /// <summary>
        /// Modification of torque resistance at end node.
        /// </summary>
        public static Guid RotationYResistanceTorque
        {
            get
            {
                return new Guid("5af13234-e90c-4d63-a1bd-f67c359025c6");
            }
        }

        /// <summary>
        /// Torsional stiffness of the rigid cross.
        /// </summary>
        public static Guid RotationYStiffnessRigidCross
        {
            get
            {
                return new Guid("40f38aad-3254-43ae-a3cf-e4f69adb94e0");
            }
        }

        /// <summary>
        /// CR of the rotation in Y direction.
        /// </summary>
        public static Guid RotationYStiffnessRotationalStiffness
        {
            get
            {
                return new Guid("f19fe3a9-e438-44f4-883d-ff92ebeda30d");
            }
        }

        /// <summary>
        /// Cq of the rotation in Y direction.
        /// </summary>
        public static Guid RotationYStiffnessRotationalStiffnessPerLength
        {
            get
            {
                return new Guid("b1ae19b1-3b27-46b1-9603-bb15f17d4d00");
            }
        }

        /// <summary>
        /// Rotational connection layout for RY.
        /// </summary>
        public static Guid RotationYType
        {
            get
            {
                return new Guid("f8eefd63-1fcc-457d-a889-a1268a7cef79");
            }
        }

        /// <summary>
        /// Obsolete - Please use RotationYType.
        /// </summary>
        /// <remarks> RotationYTypeHinge is replaced with RotationYType, so has been added as obsolete to avoid breaking previous code.</remarks>
        [Obsolete("Please use RotationYType")]
        public static Guid RotationYTypeHinge
        {
            get
            {
                return new Guid("581d7951-9330-425d-b793-5c36379c3dde");
            }
        }

        /// <summary>
        /// Stiffness override for transverse stiffness.
        /// </summary>
        public static Guid RotationYTypeRigidCross
        {
            get
            {
                return new Guid("501830f3-fa97-468e-bc1a-0252cc3537b2");
            }
        }

        /// <summary>
        /// Rotation resistance x direction in rigid cross of non-hinge connections.
        /// </summary>
        public static Guid RotationZResistanceRigidCross
        {
            get
            {
                return new Guid("bc6665f3-f9c9-4f16-9f4a-1b84c7f980ac");
            }
        }

        /// <summary>
        /// Resistance for torque.
        /// </summary>
        public static Guid RotationZResistanceTorque
        {
            get
            {
                return new Guid("fd58b1c0-2479-4972-8f90-1bbf0141862a");
            }
        }

        /// <summary>
        /// Torsional stiffness of the rigid cross.
        /// </summary>
        public static Guid RotationZStiffnessRigidCross
        {
            get
            {
                return new Guid("be885a3b-9ce6-482d-b36c-841b59d3d40a");
            }
        }

        /// <summary>
        /// CR of the rotation in Z direction.
        /// </summary>
        public static Guid RotationZStiffnessRotationalStiffness
        {
            get
            {
                return new Guid("abb0070d-b3b6-4090-8d59-3a0f04524cac");
            }
        }

        /// <summary>
        /// Cq of the rotation in Z direction.
        /// </summary>
        public static Guid RotationZStiffnessRotationalStiffnessPerLength
        {
            get
            {
                return new Guid("6f7fea88-def3-4b11-aed7-b485339c6620");
            }
        }

        /// <summary>
        /// Rotational connection layout for RZ.
        /// </summary>
        public static Guid RotationZType
        {
            get
            {
                return new Guid("37329486-bbed-4bd9-9b93-d3e0f1ad21d3");
            }
        }

        /// <summary>
        /// Obsolete - Please use RotationZType.
        /// </summary>
        /// <remarks> RotationZTypeHinge is replaced with RotationZType, so has been added as obsolete to avoid breaking previous code.</remarks>
        [Obsolete("Please use RotationZType")]
        public static Guid RotationZTypeHinge
        {
            get
            {
                return new Guid("1ba1eb97-930d-48ea-84fb-702608a52391");
            }
        }

        /// <summary>
        /// Stiffness override for transverse stiffness.
        /// </summary>
        public static Guid RotationZTypeRigidCross
        {
            get
            {
                return new Guid("642f7e06-6705-478c-bbc0-b2a9fcea9bae");
            }
        }

        /// <summary>
        /// Segments.
        /// </summary>
        public static Guid Segments
        {
            get
            {
                return new Guid("3945e806-4265-4e78-ae78-dca33d629c86");
            }
        }

        /// <summary>
        /// Shape.
        /// </summary>
        public static Guid Shape
        {
            get
            {
                return new Guid("853c004e-304c-4a59-ac4e-e4d415a8016e");
            }
        }

        /// <summary>
        /// Spans.
        /// </summary>
        public static Guid Spans
        {
            get
            {
                return new Guid("3d9d0fec-ecd3-4683-af00-dd0430de0480");
            }
        }

        /// <summary>
        /// Material specification.
        /// </summary>
        public static Guid Specification
        {
            get
            {
                return new Guid("1037e692-b47d-4e9b-a253-91f406be042c");
            }
        }

        /// <summary>
        /// Absolute start point cordinates (coordinates 3D).
        /// </summary>
        public static Guid StartPointAbsolute
        {
            get
            {
                return new Guid("c60b26ee-b292-4288-bf6c-d802b2778f42");
            }
        }

        /// <summary>
        /// Relative start point cordinates (coordinates 3D).
        /// </summary>
        public static Guid StartPointRelative
        {
            get
            {
                return new Guid("4149d7fb-3903-4211-a3d9-d12ecd7f64f5");
            }
        }

        /// <summary>
        /// Stiffness.
        /// </summary>
        public static Guid Stiffness
        {
            get
            {
                return new Guid("fc5c37e2-c0d8-4e58-b07a-1fa8a0826400");
            }
        }

        /// <summary>
        /// Construction eccentricity y - start.
        /// </summary>
        public static Guid StructuralEccentricityYBegin
        {
            get
            {
                return new Guid("02c5888a-f254-4609-817b-56180c97bbf3");
            }
        }

        /// <summary>
        /// Construction eccentricity - y - end.
        /// </summary>
        public static Guid StructuralEccentricityYEnd
        {
            get
            {
                return new Guid("457bc56d-d339-47a6-93ae-c5ef5cee24c0");
            }
        }

        /// <summary>
        /// Eccentricity – Construction centre - ex - start.
        /// </summary>
        /// <remarks>Construction centre - start - z or Point of connection of the slave element with the master element and centre of construction - start - z or Point of connection of the slave element with the master element + relative position in accordance with the definition of eccentricity.</remarks>
        public static Guid StructuralEccentricityZBegin
        {
            get
            {
                return new Guid("c376ed52-0884-4e0d-a5f2-7397f85ced9e");
            }
        }

        /// <summary>
        /// Eccentricity – Construction centre - ex - end.
        /// </summary>
        /// <remarks>Construction centre - end - z or Point of connection of the slave element with the master element and centre of construction - end - z or Point of connection of the slave element with the master element + relative position in accordance with the definition of eccentricity.</remarks>
        public static Guid StructuralEccentricityZEnd
        {
            get
            {
                return new Guid("df1d9442-e82a-4216-864d-ae1e42a612fb");
            }
        }

        /// <summary>
        /// Standard cross-section name.
        /// </summary>
        public static Guid StructuralNameOfCrossSection
        {
            get
            {
                return new Guid("3fb42ef4-9466-41fa-911a-8b904f35fcdd");
            }
        }

        /// <summary>
        /// Material name (according to specification).
        /// </summary>
        public static Guid StructuralNameOfMaterial
        {
            get
            {
                return new Guid("7740337a-c049-4384-aab5-c985d04fd7be");
            }
        }

        public static Guid SubsoilDescription
        {
            get
            {
                return new Guid("d5f633e4-61b3-414b-8fd3-4b006715bcce");
            }
        }

        public static Guid SubsoilName
        {
            get
            {
                return new Guid("d00795db-8819-4f72-8020-bb5bbad10b22");
            }
        }

        public static Guid SurfaceDistribution
        {
            get
            {
                return new Guid("96252255-9659-429c-8d74-93fe3d152440");
            }
        }

        /// <summary>
        /// The definition of Direction for a surface action.
        /// </summary>
        public static Guid SurfaceActionDistributionTo
        {
            // This is an upper-case literal. It parses to the same value as its lower-case
            // spelling.
            get
            {
                return new Guid("02426809-6406-4810-B2C1-E939738A2B51");
            }
        }

        /// <summary>
        /// The definition of Type for a surface action.
        /// </summary>
        public static Guid SurfaceActionDistributionType
        {
            // This is an upper-case literal. Guid equality ignores the case in which it was
            // written.
            get
            {
                return new Guid("ED017EDA-3D85-46D1-9851-D995FFE16678");
            }
        }

        public static Guid SurfaceForceAction
        {
            get
            {
                return new Guid("935b74c2-25d4-4ecc-bdee-79f0a1fd58b0");
            }
        }

        /// <summary>
        /// SystemLine.
        /// </summary>
        public static Guid SystemLine
        {
            get
            {
                return new Guid("cb6c3ce8-8730-4050-bda0-0b517370075b");
            }
        }

        /// <summary>
        /// Width of the top opening - upper width [m].
        /// </summary>
        public static Guid TempB
        {
            // The opening dimensions TempB, TempL, TempR and TempT are documented in metres.
            get
            {
                return new Guid("47440361-1778-4469-b0e5-2a561bc062a2");
            }
        }

        /// <summary>
        /// Length of opening [m].
        /// </summary>
        public static Guid TempL
        {
            get
            {
                return new Guid("c6729067-2570-4dfb-a78f-a4dab00f8cbc");
            }
        }

        /// <summary>
        /// Radius of opening in the direction of x axis [m].
        /// </summary>
        public static Guid TempR
        {
            get
            {
                return new Guid("c148eb3d-78a3-456d-9ec5-2edadc80d68a");
            }
        }

        /// <summary>
        /// Lower width [m].
        /// </summary>
        public static Guid TempT
        {
            get
            {
                return new Guid("7b587161-2cf8-4fb1-b05b-75aec0b7ecd3");
            }
        }

        public static Guid ThermalExpansion
        {
            get
            {
                return new Guid("31d320f2-344f-4cd8-91e9-7c7807bbe4e3");
            }
        }

        /// <summary>
        /// Thickness.
        /// </summary>
        public static Guid Thickness
        {
            // Thickness, Thickness1, Thickness2 and Thickness3 are four separate keys. They are
            // not indexes into one value.
            get
            {
                return new Guid("3bccd95a-7431-483f-be32-f81c7c91b4b8");
            }
        }

        /// <summary>
        /// Thickness of slab 1.
        /// </summary>
        public static Guid Thickness1
        {
            get
            {
                return new Guid("e37d9ce2-dedb-42f1-84cc-651c08588447");
            }
        }

        /// <summary>
        /// Thickness of slab 2.
        /// </summary>
        public static Guid Thickness2
        {
            get
            {
                return new Guid("440c0a5b-da5f-4fed-9311-d76d4b1daea5");
            }
        }

        /// <summary>
        /// Thickness of slab 3.
        /// </summary>
        public static Guid Thickness3
        {
            get
            {
                return new Guid("730424e6-15bd-41e2-8a3b-e4dd16c963ff");
            }
        }

        /// <summary>
        /// Translatory spring strength at the nonflexible connection.
        /// </summary>
        public static Guid TranslationXResistanceForce
        {
            get
            {
                return new Guid("6056a749-3bda-41c0-a579-966fd7dcfb3a");
            }
        }

        /// <summary>
        /// Resistance of translation in direction x.
        /// </summary>
        public static Guid TranslationXResistanceRigidCross
        {
            get
            {
                return new Guid("fd7c850b-8b89-4295-9b5a-86d5b0f56cc2");
            }
        }

        /// <summary>
        /// Elastic support - rigidity per length.
        /// </summary>
        public static Guid TranslationXStiffnessForcePerLength
        {
            get
            {
                return new Guid("df64aef1-7d39-4a15-9c0b-e7a57ea593fc");
            }
        }

        /// <summary>
        /// Rigidity of elastic bearing.
        /// </summary>
        public static Guid TranslationXStiffnessPressure
        {
            get
            {
                return new Guid("68a8c9d3-eaa6-4cf6-99fb-df95fdcffed6");
            }
        }

        /// <summary>
        /// Stiffness of the rigid cross in X direction.
        /// </summary>
        public static Guid TranslationXStiffnessRigidCross
        {
            get
            {
                return new Guid("4751d469-c897-4e6e-bf0f-d997818ea660");
            }
        }

        /// <summary>
        /// Type of the translation connection in the direction x.
        /// </summary>
        public static Guid TranslationXType
        {
            get
            {
                return new Guid("62df0424-23d8-4742-8e25-5c4ad2773daf");
            }
        }

        /// <summary>
        /// Obsolete - Please use TranslationXType.
        /// </summary>
        /// <remarks> TranslationXTypeHinge is replaced with TranslationXType, so has been added as obsolete to avoid breaking previous code.</remarks>
        [Obsolete("Please use TranslationXType")]
        public static Guid TranslationXTypeHinge
        {
            get
            {
                return new Guid("7c178400-5b7a-48c7-bfb3-4944f89ebb68");
            }
        }

        /// <summary>
        /// Stiffness of rigid cross in x.
        /// </summary>
        public static Guid TranslationXTypeRigidCross
        {
            get
            {
                return new Guid("97a89ccf-4a2d-4adc-94b7-d693cb1be0de");
            }
        }

        /// <summary>
        /// Translationary spring constant at the nonflexible connection.
        /// </summary>
        public static Guid TranslationYResistanceForce
        {
            get
            {
                return new Guid("f57f7f63-de1d-4464-b4ce-1a27c361ef25");
            }
        }

        /// <summary>
        /// Resistance of translation in direction y.
        /// </summary>
        public static Guid TranslationYResistanceRigidCross
        {
            get
            {
                return new Guid("2b57f8d6-ace9-4dc7-9053-a217c4a6bd09");
            }
        }

        /// <summary>
        /// Elastic support - rigidity per length for TranslationY.
        /// </summary>
        public static Guid TranslationYStiffnessForcePerLength
        {
            get
            {
                return new Guid("34bf0b5f-a1b6-4a56-92af-8540cf60bb1a");
            }
        }

        /// <summary>
        /// Rigidity of elastic bearing for TranslationY.
        /// </summary>
        public static Guid TranslationYStiffnessPressure
        {
            get
            {
                return new Guid("2270c3f7-969b-4b39-80f9-70bbe77ad9d9");
            }
        }

        /// <summary>
        /// Stiffness of the rigid cross in Y direction.
        /// </summary>
        public static Guid TranslationYStiffnessRigidCross
        {
            get
            {
                return new Guid("a74738e0-3fd2-4060-a928-328cbd9510d2");
            }
        }

        /// <summary>
        /// Translational connection layout for TY.
        /// </summary>
        public static Guid TranslationYType
        {
            get
            {
                return new Guid("25c26e28-93c3-4988-90d1-5d7cf4775bc5");
            }
        }

        /// <summary>
        /// Obsolete - Please use TranslationYType.
        /// </summary>
        /// <remarks>TranslationYTypeHinge is replaced with TranslationYType, so has been added as obsolete to avoid breaking previous code.</remarks>
        [Obsolete("Please use TranslationYType")]
        public static Guid TranslationYTypeHinge
        {
            get
            {
                return new Guid("d3331532-a045-496d-8b8b-724f5c429c7d");
            }
        }

        /// <summary>
        /// Stiffness of rigid cross in y.
        /// </summary>
        public static Guid TranslationYTypeRigidCross
        {
            get
            {
                return new Guid("4527dc0a-3855-4cdc-8d81-e7cb080988d0");
            }
        }

        /// <summary>
        /// Translatory spring constant at the nonflexible connection.
        /// </summary>
        public static Guid TranslationZResistanceForce
        {
            get
            {
                return new Guid("420a7f96-e033-421d-9319-77f82607e572");
            }
        }

        /// <summary>
        /// Resistance of translation in direction z.
        /// </summary>
        public static Guid TranslationZResistanceRigidCross
        {
            get
            {
                return new Guid("d94df364-2258-4951-8cd6-551ac4de2f78");
            }
        }

        /// <summary>
        /// Elastic support - rigidity per length for TranslationZ.
        /// </summary>
        public static Guid TranslationZStiffnessForcePerLength
        {
            get
            {
                return new Guid("c18ead70-2902-4639-941a-6703d8384cd6");
            }
        }

        /// <summary>
        /// Rigidity of elastic bearing for TranslationZ.
        /// </summary>
        public static Guid TranslationZStiffnessPressure
        {
            get
            {
                return new Guid("73ff5f56-d0d8-4a8f-b3c6-79b5c7d6e71f");
            }
        }

        /// <summary>
        /// Stiffness of the rigid cross in Z direction.
        /// </summary>
        public static Guid TranslationZStiffnessRigidCross
        {
            get
            {
                return new Guid("2c0e7df8-5630-42ca-a41f-0940849d95b0");
            }
        }

        /// <summary>
        /// Translational connection layout for TZ.
        /// </summary>
        public static Guid TranslationZType
        {
            get
            {
                return new Guid("a1303e46-0ed9-49e2-9530-dd4c48353300");
            }
        }

        /// <summary>
        /// Obsolete - Please use TranslationZType.
        /// </summary>
        /// <remarks>TranslationZTypeHinge is replaced with TranslationZType, so has been added as obsolete to avoid breaking previous code.</remarks>
        [Obsolete("Please use TranslationZType")]
        public static Guid TranslationZTypeHinge
        {
            get
            {
                return new Guid("a8fa8b97-dd64-4203-ab1d-efd2678cbab1");
            }
        }

        /// <summary>
        /// Stiffness of rigid cross in z.
        /// </summary>
        public static Guid TranslationZTypeRigidCross
        {
            get
            {
                return new Guid("8d67941d-86f6-4b8b-b914-48c72e21ed77");
            }
        }

        /// <summary>
        /// This is the identifier that the obsolete members' attributes name as their replacement.
        /// The obsolete members still return their own, different values.
        /// </summary>
        public static Guid Type
        {
            get
            {
                return new Guid("348c1392-72ab-474d-a0b2-7035aefab91c");
            }
        }

        public static Guid TypeOfConnection
        {
            get
            {
                return new Guid("55ee52b8-91ae-410d-afdb-b0498f6b507d");
            }
        }

        public static Guid UnitMass
        {
            get
            {
                return new Guid("070b22de-66e5-4aba-a106-1e0c23b2606d");
            }
        }

        public static Guid Validity
        {
            get
            {
                return new Guid("fd8a34ab-194a-4212-a140-f022d063a7f8");
            }
        }

        public static Guid ValidityFrom
        {
            get
            {
                return new Guid("6e2fc048-0333-49b4-be8c-4e7785c6f359");
            }
        }

        public static Guid ValidityTo
        {
            get
            {
                return new Guid("9eee070f-e43d-4ef8-8d6e-cf0bbfbaa8f5");
            }
        }

        /// <summary>
        /// Value of the force / moment / pressure / torque.
        /// </summary>
        public static Guid Value
        {
            get
            {
                return new Guid("6625d632-3042-482d-8480-8cd07e014a15");
            }
        }

        /// <summary>
        /// Resistance for translational direction x.
        /// </summary>
        public static Guid Value1ForcePerLength
        {
            get
            {
                return new Guid("842ab21e-f9e1-48cf-a4cd-186f96b8d3b6");
            }
        }

        /// <summary>
        /// RotationX Resistance for torque at the end node.
        /// </summary>
        public static Guid Value1TorquePerLength
        {
            get
            {
                return new Guid("b27a5647-bddc-41cd-8292-8641266981b7");
            }
        }

        /// <summary>
        /// Resistance for translational direction y.
        /// </summary>
        public static Guid Value2ForcePerLength
        {
            get
            {
                return new Guid("3014c2c8-0a8c-40f4-8c2e-e662db375c23");
            }
        }

        /// <summary>
        /// RotationY Resistance for torque at the end node.
        /// </summary>
        public static Guid Value2TorquePerLength
        {
            get
            {
                return new Guid("2cd93865-37aa-48c1-8659-4d38b8996914");
            }
        }

        /// <summary>
        /// Intensity of moment.
        /// </summary>
        public static Guid ValueMoment
        {
            get
            {
                return new Guid("fc4bea8c-e6bc-4c3f-a5d1-5801943a9b05");
            }
        }

        /// <summary>
        /// Variation.
        /// </summary>
        public static Guid Variation
        {
            get
            {
                return new Guid("a443811e-ea05-4a63-9aa0-12ce035fb5b8");
            }
        }

        /// <summary>
        /// WidthLeftForCheck.
        /// </summary>
        public static Guid WidthLeftForCheck
        {
            get
            {
                return new Guid("6ee2a87f-5c71-4083-86ed-ad430851bb24");
            }
        }

        /// <summary>
        /// WidthLeftForCheckLength.
        /// </summary>
        public static Guid WidthLeftForCheckLength
        {
            get
            {
                return new Guid("a81f8239-f6c5-4b7e-9fa9-03e3685b79fb");
            }
        }

        /// <summary>
        /// WidthLeftForForces.
        /// </summary>
        public static Guid WidthLeftForForces
        {
            get
            {
                return new Guid("5e6734f5-f1fb-4a8e-8931-54c89f71d200");
            }
        }

        /// <summary>
        /// WidthLeftForForcesLength.
        /// </summary>
        public static Guid WidthLeftForForcesLength
        {
            get
            {
                return new Guid("9fcf46ec-378f-408d-b27f-886b4a7f629c");
            }
        }

        /// <summary>
        /// WidthRightForCheck.
        /// </summary>
        public static Guid WidthRightForCheck
        {
            get
            {
                return new Guid("d77a35ed-0169-42fc-94b5-640d175e913b");
            }
        }

        /// <summary>
        /// WidthRightForCheckLength.
        /// </summary>
        public static Guid WidthRightForCheckLength
        {
            get
            {
                return new Guid("db76463d-496e-4047-a6e3-688a9a0f964f");
            }
        }

        /// <summary>
        /// WidthRightForForces.
        /// </summary>
        public static Guid WidthRightForForces
        {
            get
            {
                return new Guid("1bc106e9-2955-434f-a299-4ecb88c08e6e");
            }
        }

        /// <summary>
        /// WidthRightForForcesLength.
        /// </summary>
        public static Guid WidthRightForForcesLength
        {
            get
            {
                return new Guid("98bde491-115a-4cdc-a4a3-9106bdda6b53");
            }
        }

        public static Guid Wply
        {
            get
            {
                return new Guid("1bcfb257-4f69-45a4-8d9c-1bb3b03649db");
            }
        }

        public static Guid Wplz
        {
            get
            {
                return new Guid("01e45141-cef4-4bfe-98d6-7918889404c5");
            }
        }

        /// <summary>
        /// This returns a Guid. LocationX, which shares the same letter, returns a string. The two
        /// have different types and never compare equal.
        /// </summary>
        public static Guid X
        {
            get
            {
                return new Guid("192728c1-082e-42ee-9f75-8d600939c00a");
            }
        }

        /// <summary>
        /// This is a Guid identifier, unrelated in type to the string LocationY.
        /// </summary>
        public static Guid Y
        {
            get
            {
                return new Guid("1ef5e1ee-ae38-463d-9c1d-84b438b93675");
            }
        }

        /// <summary>
        /// This is a Guid identifier, unrelated in type to the string LocationZ.
        /// </summary>
        public static Guid Z
        {
            get
            {
                return new Guid("ed3acae5-8cc8-4f85-b389-12160d5ac3df");
            }
        }

        /// <summary>
        /// The location labels are strings, not Guids. They are single lower-case letters. Ordinal
        /// string comparison is case-sensitive, so "X" does not equal this value.
        /// </summary>
        public static string LocationX
        {
            get
            {
                // A string literal is interned, so every read returns the same instance.
                return "x";
            }
        }

        /// <summary>
        /// This label follows the same rules as LocationX: a single lower-case letter, compared
        /// with case sensitivity under ordinal comparison.
        /// </summary>
        public static string LocationY
        {
            get
            {
                return "y";
            }
        }

        /// <summary>
        /// This label follows the same rules as LocationX. Only the exact text "z" matches under
        /// ordinal comparison.
        /// </summary>
        public static string LocationZ
        {
            get
            {
                return "z";
            }
        }
    }
}

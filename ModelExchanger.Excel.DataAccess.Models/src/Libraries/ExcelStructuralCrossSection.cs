/*
 * Models one cross-section record as settable properties, with no logic of its own. It holds
 * material, type, shape and profile names as text, shape parameters as an array of lengths, and
 * optional section properties as nullable UnitsNet quantities. It also holds a composite shape
 * definition.
 */
using ModelExchanger.Excel.DataAccess.Models.Subtypes.CrossSectionShape;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.Libraries
{
    public sealed class ExcelStructuralCrossSection
        : ExcelObjectBase
    {
        public string Material { get; set; }

        public string CrossSectionType { get; set; }

        public string Shape { get; set; }

        /// <summary>
        /// This class sets no length for the array and no meaning for each entry, and the array is
        /// null until it is assigned.
        /// </summary>
        public Length[] Parameters { get; set; }

        public string Profile { get; set; }

        public int? FormCode { get; set; }

        public int? DescriptionId { get; set; }

        /// <summary>
        /// Each section property is nullable, so a missing value stays null instead of reading as
        /// zero.
        /// </summary>
        public Area? CrossSectionalPropertiesA { get; set; }

        public AreaMomentOfInertia? CrossSectionalPropertiesIy { get; set; }

        public AreaMomentOfInertia? CrossSectionalPropertiesIz { get; set; }

        public AreaMomentOfInertia? CrossSectionalPropertiesIt { get; set; }

        public WarpingMomentOfInertia? CrossSectionalPropertiesIw { get; set; }

        public Volume? CrossSectionalPropertiesWply { get; set; }

        public Volume? CrossSectionalPropertiesWplz { get; set; }

        public ExcelCompositeShapeDef Definition { get; set; }
    }
}

/*
 * Models a surface subsoil connection on a 2D member or region. It has subsoil stiffness values as
 * UnitsNet quantities and an optional parent id.
 */
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using System;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.StructuralElements
{
    public class ExcelStructuralSurfaceConnection : ExcelObjectBase, IExcelHasSubsoil
    {
        public string Member2D { get; set; }
        public string Member2DRegion { get; set; }

        public string SubsoilName { get; set; }

        public string SubsoilDescription { get; set; }

        public SpecificWeight? SubsoilC1X { get; set; }
        public SpecificWeight? SubsoilC1Y { get; set; }

        /// <summary>
        /// Held as text, unlike C1X and C1Y, which are SpecificWeight quantities.
        /// </summary>
        public string SubsoilC1Z { get; set; }

        public SpecificWeight? SubsoilStiffness { get; set; }

        public ForcePerLength? SubsoilC2X { get; set; }

        public ForcePerLength? SubsoilC2Y { get; set; }

        /// <summary>
        /// Null when the connection has no parent object.
        /// </summary>
        public Guid? ParentId { get; set; }
    }
}

/*
 * Project metadata record. It holds a description, creation and modification times, type, kind and
 * status enums, and project number and location text. The system of units is identified by a Guid
 * rather than an enum.
 */
using System;

using ModelExchanger.BimPlus.DataAccess.Models.Enums;

namespace ModelExchanger.BimPlus.DataAccess.Models.Others
{
    public sealed class BimPlusProjectInformation : BimPlusObjectAbstract
    {
        public string Description { get; set; }

        public DateTime Created { get; set; }

        public DateTime Modified { get; set; }

        public BimPlusProjectType ProjectType { get; set; }

        public BimPlusProjectKind ProjectKind { get; set; }

        public BimPlusProjectStatus ProjectStatus { get; set; }

        public string ProjectNumber { get; set; }

        public string Location { get; set; }

        public Guid SystemOfUnits { get; set; }
    }
}

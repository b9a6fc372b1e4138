/*
 * Holds one fixed Guid constant, parsed afresh each time it is read.
 */
using System;

namespace ModelExchanger.BimPlus.DataAccess.Models.Constants
{
    public static class NonBimPlusMapperConstants
    {
        public static Guid Geometry => new Guid("b7c3914c-556c-42c2-92c3-d69a60e14809");
    }
}

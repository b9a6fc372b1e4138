/*
 * Attribute recording one type that the marked element resembles.
 */
using System;

namespace GarveNor.Attributes
{
    public class ResemblesAttribute : Attribute
    {
        public ResemblesAttribute(Type t)
        {
            Resembles = t;
        }

        public Type Resembles { get; }
    }
}

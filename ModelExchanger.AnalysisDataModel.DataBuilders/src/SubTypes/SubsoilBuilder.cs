/*
 * Builds Subsoil values with default stiffnesses in meganewton units: 80 per cubic meter for C1X
 * and C1Y, 120 for the main stiffness, and 50 per meter for C2X and C2Y. Each With method replaces
 * one field and returns the builder for chaining. CreateModel passes Name and the five quantities
 * to the constructor, then sets C1Z and Description through the initializer.
 */
using ModelExchanger.AnalysisDataModel.Subtypes;
using GarveNor.DataBuilders;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.SubTypes
{
    public class SubsoilBuilder : BuilderBase<Subsoil, SubsoilBuilder>
    {
        private SpecificWeight _c1x = SpecificWeight.FromMeganewtonsPerCubicMeter(80.0);
        private SpecificWeight _c1y = SpecificWeight.FromMeganewtonsPerCubicMeter(80.0);
        private SpecificWeight _stiffness = SpecificWeight.FromMeganewtonsPerCubicMeter(120.0);
        private ForcePerLength _c2x = ForcePerLength.FromMeganewtonsPerMeter(50.0);
        private ForcePerLength _c2y = ForcePerLength.FromMeganewtonsPerMeter(50.0);
        /// <summary>
        /// C1Z is held as free text rather than a quantity and is passed to the model unchanged.
        /// </summary>
        private string _c1z = "Something other than flexible";
        /// <summary>
        /// Description stays null unless WithDescription is called.
        /// </summary>
        private string _description;

        protected override string NamePrefix
        {
            get { return "Subsoil"; }
        }

        protected override Subsoil CreateModel()
        {
            // Constructor argument order is C1X, C1Y, stiffness, C2X, C2Y, so swapping fields here
            // would silently mix up the two springs.
            return new Subsoil(Name, _c1x, _c1y, _stiffness, _c2x, _c2y) { C1Z = _c1z, Description = _description };
        }


        public SubsoilBuilder WithC1X(SpecificWeight value) { _c1x = value;  return this;}
        public SubsoilBuilder WithC1Y(SpecificWeight value) { _c1y = value; return this; }
        public SubsoilBuilder WithStiffness(SpecificWeight value) { _stiffness = value; return this; }
        public SubsoilBuilder WithC2X(ForcePerLength value) { _c2x = value; return this; }
        public SubsoilBuilder WithC2Y(ForcePerLength value) { _c2y = value; return this; }
        public SubsoilBuilder WithC1Z(string value){ _c1z = value; return this; }
        public SubsoilBuilder WithDescription(string value) { _description = value; return this; }
    }
}

/*
 * Holds the import settings for one mapped property of a module object and applies them when a
 * value is written to it. Each fluent method sets one field and returns the same instance, so
 * calls chain after Property(...). HasUnitConfiguration turns on unit conversion and derives
 * ReadAsType from whether the property is nullable and whether HasArrayConfiguration has already
 * run, so array properties need the array configuration first. SetPropertyValue checks the
 * instance, runs non-null values through the unit converter, then hands the result to the base
 * setter.
 */
using System;
using GarveNor.CodeContracts;
using GarveNor.FluentConfiguration;
using ModelExchanger.AdvanceDesign.DataAccess.Contracts;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Interfaces;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Configurations
{
    public sealed class AdvanceDesignObjectPropertyConfiguration<TObject, TValue, TConfiguration> :
        ObjectPropertyConfiguration<TObject, TValue, TConfiguration>,
        IAdvanceDesignObjectPropertyConfiguration
        where TObject : class, IAdvanceDesignModuleObject where TConfiguration : AdvanceDesignObjectConfiguration<TObject>
    {
        private bool isUnit;

        private AdvanceDesignObjectUnitPropertyConfiguration<TValue> unitConfiguration;

        private Type readAsType;

        private bool isArray;

        private AdvanceDesignObjectArrayPropertyConfiguration arrayConfiguration;

        /// <summary>
        /// Defaults to true, so every property is imported unless ShouldImport(false) is called.
        /// </summary>
        private bool import = true;

        /// <summary>
        /// -1 marks a position that was never set; HasPosition and HasPositionFromEnd store any int
        /// exactly as given.
        /// </summary>
        private int position = -1;

        private int positionFromEnd = -1;

        public AdvanceDesignObjectPropertyConfiguration(
            System.Linq.Expressions.Expression<Func<TObject, TValue>> expression, TConfiguration objectConfiguration) :
            base(expression, objectConfiguration)
        {
            // Until HasUnitConfiguration or ShouldBeReadAs runs, values are read as the property's
            // declared type.
            this.readAsType = this.propertyInfo.PropertyType;
        }

        public bool Import
        {
            get { return this.import; }
        }

        public AdvanceDesignObjectPropertyConfiguration<TObject, TValue, TConfiguration> ShouldImport(bool import)
        {
            this.import = import;
            return this;
        }

        public bool IsUnit
        {
            get { return this.isUnit; }
        }

        public AdvanceDesignObjectPropertyConfiguration<TObject, TValue, TConfiguration>
            HasUnitConfiguration(Action<AdvanceDesignObjectUnitPropertyConfiguration<TValue>> config)
        {
            this.unitConfiguration = new AdvanceDesignObjectUnitPropertyConfiguration<TValue>();
            // The callback fills the new settings before isUnit is set; calling this method twice
            // discards the first unit settings.
            config(this.unitConfiguration);
            this.isUnit = true;

            // Example: TValue Length? gives double?, or double?[] if HasArrayConfiguration ran
            // earlier; TValue Length gives double. The type chosen here replaces any earlier
            // ShouldBeReadAs, and a later ShouldBeReadAs replaces it in turn.
            if (Nullable.GetUnderlyingType(typeof(TValue)) != null)
            {
                this.readAsType = this.isArray ? typeof(double?[]) : typeof(double?);
            }
            else
            {
                this.readAsType = this.isArray ? typeof(double[]) : typeof(double);
            }

            return this;
        }

        public Type ReadAsType
        {
            get { return this.readAsType; }
        }

        public AdvanceDesignObjectPropertyConfiguration<TObject, TValue, TConfiguration>
            ShouldBeReadAs(Type type)
        {
            this.readAsType = type;
            return this;
        }

        public override string ToString()
        {
            string presentation = string.Format(
                "PropertyConfiguration for {0} ({1}) on {2}",
                this.propertyInfo.Name, this.propertyInfo.PropertyType.Name, this.propertyInfo.DeclaringType.Name);
            return presentation;
        }

        public int Position
        {
            get { return this.position; }
        }

        public AdvanceDesignObjectPropertyConfiguration<TObject, TValue, TConfiguration>
            HasPosition(int position)
        {
            this.position = position;
            return this;
        }

        public bool IsArray
        {
            get { return this.isArray; }
        }

        /// <summary>
        /// Null until HasArrayConfiguration has been called; after that it returns the settings its
        /// callback filled.
        /// </summary>
        public IAdvanceDesignObjectArrayPropertyConfiguration ArrayConfiguration
        {
            get { return this.arrayConfiguration; }
        }

        public AdvanceDesignObjectPropertyConfiguration<TObject, TValue, TConfiguration>
            HasArrayConfiguration(Action<AdvanceDesignObjectArrayPropertyConfiguration> config)
        {
            this.arrayConfiguration = new AdvanceDesignObjectArrayPropertyConfiguration();
            config(this.arrayConfiguration);
            // Setting isArray here does not change ReadAsType; only a later HasUnitConfiguration
            // takes it into account.
            this.isArray = true;
            return this;
        }

        public int PositionFromEnd
        {
            get { return this.positionFromEnd; }
        }

        public AdvanceDesignObjectPropertyConfiguration<TObject, TValue, TConfiguration>
            HasPositionFromEnd(int positionFromEnd)
        {
            this.positionFromEnd = positionFromEnd;
            return this;
        }

        #region IObjectPropertyConfiguration Members

        public override void SetPropertyValue(object instance, object value)
        {
            // The instance is checked by Guard before any conversion is attempted.
            Guard.IsNotNull(instance, "instance");
            Guard.IsOfType<TObject>(instance, "instance");

            object valueToSet = value;

            // A null value skips the converter and reaches the base setter unchanged, so
            // converters never receive null through this path.
            if (this.isUnit && valueToSet != null)
            {
                valueToSet = this.unitConfiguration.CreateUnitFromValue(valueToSet);
            }

            base.SetPropertyValue(instance, valueToSet);
        }

        #endregion
    }
}

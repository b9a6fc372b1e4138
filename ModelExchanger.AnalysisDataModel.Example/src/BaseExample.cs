using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Example
{
    /// <summary>
    /// Implements <see cref="IExample"/>.
    /// </summary>
    public abstract class BaseExample<T> : IExample
        where T : IAnalysisObject
    {
        /// <inheritdoc />
        public void AddToModel(
            AnalysisModel model, IAnalysisModelService analysisModelService)
        {
            // The created list is passed in one call, so all objects of this example enter the
            // model together, after every earlier example has finished.
            var analysisObjects = this.CreateAnalysisObjects(model);
            // The cast relies on IReadOnlyCollection being covariant; T is constrained to
            // IAnalysisObject, so the same collection is reused without copying.
            analysisModelService.AddItemsToModel(model, (IReadOnlyCollection<IAnalysisObject>)analysisObjects);
        }

        /// <summary>
        /// Create analysis objects to include in the model.
        /// </summary>
        /// <param name="model">The model that will receive the created objects.</param>
        /// <returns>Collection of created analysis objects.</returns>
        protected abstract IReadOnlyCollection<T> CreateAnalysisObjects(AnalysisModel model);

        /// <summary>
        /// Create random value of <see cref="IQuantity"/> type.
        /// </summary>
        protected static TR GetRandomUnitValue<TR>()
            where TR : struct, IQuantity
        {
            // Random double between -50 and 50.
            var random = new Random();
            // NextDouble is in [0, 1) and Next(-50, 51) is an integer from -50 to 50, so e.g. 0.5
            // * -20 gives -10; zero comes out whenever the integer is 0.
            var value = random.NextDouble() * random.Next(-50, 51);

            // Unwraps a nullable quantity type so the lookup below matches the quantity's own
            // value type.
            var unitType = Nullable.GetUnderlyingType(typeof(TR)) ?? typeof(TR);
            // Single throws if no UnitsNet quantity, or more than one, has this value type.
            var quantityInfo = UnitsNet.Quantity.Infos.Single(x => x.ValueType == unitType);
            // The value is created in the quantity's base unit.
            var result = (TR)Quantity.From(value, quantityInfo.BaseUnitInfo.Value);

            return result;
        }
    }
}

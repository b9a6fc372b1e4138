using System;
using System.Collections.Generic;
using GarveNor.FluentValidation;
using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.AnalysisDataModel.Contracts
{
    /// <summary>
    /// Adds, updates and removes the objects of an <see cref="AnalysisModel"/>, validating each on the way, and
    /// validates a whole model.
    /// </summary>
    public interface IAnalysisModelService
    {
        /// <summary>
        /// Validates the object and adds it to the model unless the validation gives an error.
        /// </summary>
        /// <param name="model">The model to add to.</param>
        /// <param name="analysisObject">The object to add.</param>
        /// <param name="identifier">How the object is named in validation messages; by default its own type, Id and name.</param>
        /// <returns>True when the object has been added.</returns>
        bool AddItemToModel(AnalysisModel model, IAnalysisObject analysisObject, IObjectIdentifier identifier = null);

        /// <summary>
        /// Adds each object as <see cref="AddItemToModel"/> does, in the given order.
        /// </summary>
        /// <returns>For each object Id, whether it has been added.</returns>
        IDictionary<Guid, bool> AddItemsToModel(AnalysisModel model, IReadOnlyCollection<IAnalysisObject> analysisObjects, IObjectIdentifier identifier = null);

        /// <summary>
        /// Validates again an object of the model that has been changed.
        /// </summary>
        /// <returns>True when the object is valid.</returns>
        bool Update(AnalysisModel model, IAnalysisObject analysisObject, IObjectIdentifier identifier = null);

        /// <summary>
        /// Updates the object when the model holds its Id, else adds it.
        /// </summary>
        bool AddOrUpdate(AnalysisModel model, IAnalysisObject analysisObject, IObjectIdentifier identifier = null);

        /// <summary>
        /// Removes an object that no other object of the model refers to.
        /// </summary>
        void RemoveItemFromModel(AnalysisModel model, IAnalysisObject item);

        /// <summary>
        /// Validates every object of the model again and records the results in the model.
        /// </summary>
        /// <returns>True when no object has an error.</returns>
        bool ValidateModel(AnalysisModel model);
    }
}

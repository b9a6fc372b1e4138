/*
 * One load case entry in a load combination, with a factor and a multiplier.
 */
using System;
using Newtonsoft.Json;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;

namespace ModelExchanger.BimPlus.DataAccess.Models.Subtypes
{
    public class BimPlusStructuralLoadCombinationData
    {
        /// <summary>
        /// JsonIgnore keeps this object out of Newtonsoft.Json output; LoadCaseId and LoadCaseName
        /// carry the link instead.
        /// </summary>
        [JsonIgnore]
        public BimPlusStructuralLoadCase LoadCase { get; set; }
        public Guid LoadCaseId { get; set; }
        public string LoadCaseName { get; set; }
        public double? Factor { get; set; }
        public double? Multiplier { get; set; }
    }
}

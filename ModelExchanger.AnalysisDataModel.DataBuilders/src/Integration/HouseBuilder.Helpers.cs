/*
 * Finds objects in an AnalysisModel by their name, typed to the class the house builder needs.
 * Each typed helper is a one-line extension over Get<T>, which filters the model by type and then
 * demands exactly one object with that name. A lookup can therefore only succeed once the object
 * is already in the model.
 */
using System.Linq;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.StructuralElements;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Integration
{
    /// <summary>
    /// Look-ups by name of the objects the house refers to; each throws unless exactly one object
    /// of that type has the name.
    /// </summary>
    public static partial class HouseBuilder
    {
        private static T Get<T>(AnalysisModel model, string name) where T : IAnalysisObject
        {
            // Single throws InvalidOperationException when no object of type T has the name and
            // also when two or more do. The == comparison of names is ordinal and case-sensitive.
            return model.OfType<T>().Single(x => x.Name == name);
        }

        private static StructuralMaterial GetMaterial(this AnalysisModel model, string name) => Get<StructuralMaterial>(model, name);

        private static StructuralCrossSection GetCrossSection(this AnalysisModel model, string name) => Get<StructuralCrossSection>(model, name);

        private static StructuralPointConnection GetNode(this AnalysisModel model, string name) => Get<StructuralPointConnection>(model, name);

        /// <summary>
        /// The nodes come back in the order of the names; a repeated name yields the same node
        /// twice, and no names yield an empty array.
        /// </summary>
        private static StructuralPointConnection[] GetNodes(this AnalysisModel model, params string[] names) => names.Select(model.GetNode).ToArray();

        private static StructuralCurveMember GetBeam(this AnalysisModel model, string name) => Get<StructuralCurveMember>(model, name);

        private static StructuralCurveMemberVarying GetArbitraryDefinition(this AnalysisModel model, string name) => Get<StructuralCurveMemberVarying>(model, name);

        private static StructuralCurveMemberRib GetRib(this AnalysisModel model, string name) => Get<StructuralCurveMemberRib>(model, name);

        private static StructuralSurfaceMember GetSurface(this AnalysisModel model, string name) => Get<StructuralSurfaceMember>(model, name);

        private static StructuralSurfaceMemberRegion GetSurfaceRegion(this AnalysisModel model, string name) => Get<StructuralSurfaceMemberRegion>(model, name);

        private static StructuralCurveEdge GetCurveEdge(this AnalysisModel model, string name) => Get<StructuralCurveEdge>(model, name);

        private static StructuralLoadGroup GetLoadGroup(this AnalysisModel model, string name) => Get<StructuralLoadGroup>(model, name);

        private static StructuralLoadCase GetLoadCase(this AnalysisModel model, string name) => Get<StructuralLoadCase>(model, name);
    }
}

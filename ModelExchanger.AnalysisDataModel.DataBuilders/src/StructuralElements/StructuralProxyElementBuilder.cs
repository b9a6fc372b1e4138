/*
 * Builds a StructuralProxyElement from a material and a boundary representation geometry, plus a
 * layer name and a display color. By default it uses freshly built material and geometry, the
 * layer "StructuralProxyElement" and MediumPurple as the color. Each setter replaces one value
 * independently. CreateModel passes the material and geometry to the constructor and sets layer
 * and color as properties.
 */
using System.Drawing;
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.DataBuilders.Libraries;
using ModelExchanger.AnalysisDataModel.DataBuilders.SubTypes;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements;

public sealed class StructuralProxyElementBuilder
    : BuilderBase<StructuralProxyElement, StructuralProxyElementBuilder>
{
    private string layer = "StructuralProxyElement";
    private StructuralMaterial material = StructuralMaterialBuilder.Create();
    private BoundaryRepresentationGeometry brep = BoundaryRepresentationGeometryBuilder.Create();
    /// <summary>
    /// ToArgb returns a signed int; the cast to uint keeps the same 32 bits, so a fully opaque
    /// color becomes a large positive value.
    /// </summary>
    private uint? color = (uint)Color.MediumPurple.ToArgb();

    protected override string NamePrefix => "GS";

    protected override StructuralProxyElement CreateModel()
    {
        return new StructuralProxyElement(Id, Name, material, brep)
        {
            Layer = layer,
            Color = color
        };
    }

    public StructuralProxyElementBuilder WithMaterial(StructuralMaterial material)
    {
        this.material = material;
        return this;
    }

    public StructuralProxyElementBuilder WithGeometry(BoundaryRepresentationGeometry geometry)
    {
        brep = geometry;
        return this;
    }

    public StructuralProxyElementBuilder WithLayer(string layer)
    {
        this.layer = layer;
        return this;
    }

    /// <summary>
    /// Null is accepted and passed through unchanged to the model's Color.
    /// </summary>
    public StructuralProxyElementBuilder WithColor(uint? color)
    {
        this.color = color;
        return this;
    }
}

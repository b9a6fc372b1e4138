/*
 * Converts a free-form solid between the analysis model and three kinds of workbook rows: the
 * element row, one row per vertex and one row per face. Reading resolves the material by name and
 * builds the boundary representation from the element's vertex and face lists, turning each face
 * definition text into integer loops. Writing numbers vertices and faces by position and encodes
 * each face's loops as text. The color travels as a hexadecimal string with a leading "#".
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using ModelExchanger.Excel.DataAccess.Models.Subtypes;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.StructuralElements
{
    /// <summary>
    /// Maps a free-form solid; its vertices and faces become separate row lists linked back by
    /// element name and index.
    /// </summary>
    public sealed class StructuralProxyElementMapper : ObjectMapperForTypeBase<StructuralProxyElement, ExcelStructuralProxyElement>
    {
        /// <summary>
        /// Resolves the Material cell, a material name as MapToExcel writes it, into the library
        /// material.
        /// </summary>
        private readonly IReferenceDictionary referenceDictionary;

        public StructuralProxyElementMapper(IReferenceDictionary referenceDictionary)
        {
            this.referenceDictionary = referenceDictionary;
        }

        /// <summary>
        /// The color cell drops its first character, the "#", and the rest is read as hexadecimal,
        /// so "#FF0000" gives 16711680; an empty or whitespace cell leaves Color null.
        /// </summary>
        public override StructuralProxyElement MapToAdm(ExcelStructuralProxyElement excelObject)
        {
            return new StructuralProxyElement(excelObject.Id, excelObject.Name,
                referenceDictionary.GetReferenceObject<AnalysisDataModel.Libraries.StructuralMaterial>(excelObject.Material), ExtractGeometryFromExcel(excelObject))
            {
                Color = string.IsNullOrWhiteSpace(excelObject.Color) ? default(uint?) : uint.Parse(excelObject.Color.Substring(1), NumberStyles.HexNumber),
                Layer = excelObject.Layer
            };
        }

        /// <summary>
        /// Vertices are built with null as the first Coordinate argument; only X, Y and Z come from
        /// the row.
        /// </summary>
        private BoundaryRepresentationGeometry ExtractGeometryFromExcel(ExcelStructuralProxyElement excelObject)
        {
            // Vertices keep their row order, since face loops refer to them by position.
            var vertices = excelObject.Vertices.Select(vertex => new Coordinate(null, vertex.X, vertex.Y, vertex.Z))
                .ToArray();
            var faces = excelObject.Faces.Select(face => new Face(ExtractLoopsFromExcelFace(face))).ToArray();
            return new BoundaryRepresentationGeometry(vertices, faces);
        }

        /// <summary>
        /// A face definition lists loops separated by "|", each a bracketed comma list of vertex
        /// indices, e.g. "(0,1,2)|(3,4,5)" gives two loops.
        /// </summary>
        private IReadOnlyList<IReadOnlyList<int>> ExtractLoopsFromExcelFace(ExcelStructuralProxyElementFace face)
        {
            // An empty Definition splits into one empty piece, which then fails int.Parse.
            var facesDecoded = face.Definition.Split('|');
            var extractedFaces = new List<List<int>>();
            foreach (var faceDecoded in facesDecoded)
            {
                // Any index that is not an integer makes int.Parse throw, failing the whole
                // element.
                var indices = faceDecoded.Trim('(', ')').Split(',').Select(int.Parse).ToArray();
                // int.Parse accepts spaces around each number, so "(0, 1, 2)" reads the same as
                // "(0,1,2)"; Trim removes every bracket at either end of a piece, not just one.
                extractedFaces.Add(new List<int>(indices));
            }

            return extractedFaces;
        }

        /// <summary>
        /// Color is written as uppercase hex without zero padding: 0x00FF00 gives "#FF00", which
        /// MapToAdm parses back to the same 65280.
        /// </summary>
        public override ExcelStructuralProxyElement MapToExcel(StructuralProxyElement analysisObject)
        {
            return new ExcelStructuralProxyElement
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Color = analysisObject.Color.HasValue ? $"#{analysisObject.Color.Value:X}" : default(string),
                Material = analysisObject.Material.Name,
                Layer = analysisObject.Layer,
                Vertices = ExtractVerticesFromAdm(analysisObject).ToArray(),
                Faces = ExtractFacesFromAdm(analysisObject).ToArray()
            };
        }

        /// <summary>
        /// Every vertex row carries the element's name, which links the row back to its element in
        /// the workbook.
        /// </summary>
        private IReadOnlyList<ExcelStructuralProxyElementVertex> ExtractVerticesFromAdm(
            StructuralProxyElement analysisObject)
        {
            var list = new List<ExcelStructuralProxyElementVertex>();
            // Index records each vertex's position so the indices inside face definitions stay
            // valid across the round trip.
            for (var index = 0; index < analysisObject.Geometry.Vertices.Count; index++)
            {
                var coordinate = analysisObject.Geometry.Vertices[index];
                var excelVertex = new ExcelStructuralProxyElementVertex
                {
                    X = coordinate.X,
                    Y = coordinate.Y,
                    Z = coordinate.Z,
                    StructuralProxyElement = analysisObject.Name,
                    Index = index
                };
                list.Add(excelVertex);
            }

            return list;
        }

        /// <summary>
        /// A face with one loop [4,5,6,7] becomes "(4,5,6,7)"; loops are joined with "|" in their
        /// stored order, matching what ExtractLoopsFromExcelFace splits apart.
        /// </summary>
        private IReadOnlyList<ExcelStructuralProxyElementFace> ExtractFacesFromAdm(
            StructuralProxyElement analysisObject)
        {
            var list = new List<ExcelStructuralProxyElementFace>();
            // Index is the face's position in Geometry.Faces, numbered from 0 like the vertices.
            for (var index = 0; index < analysisObject.Geometry.Faces.Count; index++)
            {
                var loops = analysisObject.Geometry.Faces[index];
                var excelFace = new ExcelStructuralProxyElementFace
                {
                    Definition = string.Join("|",
                        loops.Loops.Select(loop => "(" + string.Join(",", loop) + ")")),
                    StructuralProxyElement = analysisObject.Name,
                    Index = index
                };
                list.Add(excelFace);
            }

            return list.ToArray();
        }
    }
}

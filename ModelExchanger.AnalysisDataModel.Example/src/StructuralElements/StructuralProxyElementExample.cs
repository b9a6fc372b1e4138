/*
 * CreateAnalysisObjects looks up its material by name in the model and pairs it with geometry that
 * CreateGeometry assembles from two private builders, one giving the corner points and one giving
 * faces as loops of indices into those points. No state is kept between calls, so each call makes
 * new arrays, a new Guid and a new element. The model must already hold the material before this
 * runs. The geometry depends on nothing in the model and comes out the same on every call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using GarveNor.Extensions;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Example.StructuralElements
{
    /// <summary>
    /// Builds one proxy element, a 4 m cube with a 2 m square hole running through it along Z,
    /// given as a boundary representation.
    /// </summary>
    public sealed class StructuralProxyElementExample : BaseExample<StructuralProxyElement>
    {
        /// <summary>
        /// Material lookup requires a material named "MAT1" in the model. ToDictionary throws if
        /// two materials share a name, and the indexer throws if "MAT1" is missing.
        /// </summary>
        protected override IReadOnlyCollection<StructuralProxyElement> CreateAnalysisObjects(Models.AnalysisModel model)
        {
            // Every material in the model goes into the dictionary, though only "MAT1" is read.
            // Keys use the default string comparer, which is case-sensitive, so "mat1" would not
            // match.
            var materialByName =
                model.OfType<StructuralMaterial>()
                     .ToDictionary(x => x.Name,
                                   x => x);

            // Guid.NewGuid makes a fresh identifier on each call, so two runs against the same
            // model give proxy elements with different ids even though their name, material and
            // geometry are equal.
            return new[]
                   {
                       new StructuralProxyElement(Guid.NewGuid(),
                                                  "GS1",
                                                  materialByName["MAT1"],
                                                  CreateGeometry())
                       {
                           // ToArgb returns a signed int and the cast keeps its bits as an
                           // unsigned ARGB value, so an alpha of 0xFF does not make the colour
                           // negative.
                           Color = (uint?)Color.LightGray.ToArgb()
                       }
                   };
        }

        /// <summary>
        /// Faces refer to coordinates by their index in the coordinate list, so the two lists must
        /// be built together and kept in the same order.
        /// </summary>
        private BoundaryRepresentationGeometry CreateGeometry()
        {
            // The coordinate list holds sixteen points, at positions 0 to 15. The faces below use
            // 15 as their highest index, so a face that needs a new point needs a new coordinate
            // appended here first.
            var coordinates = CreateCoordinates();
            // CreateFaces builds its indices without reading the coordinate list. Only the
            // matching order of the two builders keeps each index pointing at the intended point.
            var faces = CreateFaces();

            // Both lists are arrays typed as read-only lists. The geometry gets the whole solid in
            // one object: ten faces over sixteen shared points.
            var result = new BoundaryRepresentationGeometry(coordinates, faces);

            return result;
        }

        /// <summary>
        /// C1-C8 are the cube corners, x from -8 to -4, y from 0 to 4 and z from -4 to 0, with
        /// C1-C4 at y = 0 and C5-C8 at y = 4. C9-C16 are the hole corners, x from -7 to -5 and y
        /// from 1 to 3, with C9-C12 on the z = -4 face and C13-C16 on the z = 0 face. Reordering
        /// this list changes which points every face uses.
        /// </summary>
        private IReadOnlyList<Coordinate> CreateCoordinates()
        {
            // The numbers set the wall thickness. The cube spans 4 m in x (-8 to -4) and the hole
            // spans 2 m (-7 to -5), which leaves (4 - 2) / 2 = 1 m of wall on each side. y gives
            // the same result. The solid's volume is 4 × 4 × 4 = 64 m³ minus the 2 × 2 × 4 = 16 m³
            // hole, or 48 m³.
            var result = new[]
                         {
                             new Coordinate("C1",
                                            Length.FromMeters(-8),
                                            Length.FromMeters(0.0),
                                            Length.FromMeters(-4)),
                             new Coordinate("C2",
                                            Length.FromMeters(-4),
                                            Length.FromMeters(0.0),
                                            Length.FromMeters(-4)),
                             new Coordinate("C3",
                                            Length.FromMeters(-4),
                                            Length.FromMeters(0.0),
                                            Length.FromMeters(0.0)),
                             new Coordinate("C4",
                                            Length.FromMeters(-8),
                                            Length.FromMeters(0.0),
                                            Length.FromMeters(0.0)),
                             new Coordinate("C5",
                                            Length.FromMeters(-8),
                                            Length.FromMeters(4.0),
                                            Length.FromMeters(-4)),
                             new Coordinate("C6",
                                            Length.FromMeters(-4),
                                            Length.FromMeters(4.0),
                                            Length.FromMeters(-4)),
                             new Coordinate("C7",
                                            Length.FromMeters(-4),
                                            Length.FromMeters(4.0),
                                            Length.FromMeters(0.0)),
                             new Coordinate("C8",
                                            Length.FromMeters(-8),
                                            Length.FromMeters(4.0),
                                            Length.FromMeters(0.0)),
                             new Coordinate("C9",
                                            Length.FromMeters(-7),
                                            Length.FromMeters(1),
                                            Length.FromMeters(-4)),
                             new Coordinate("C10",
                                            Length.FromMeters(-5),
                                            Length.FromMeters(1),
                                            Length.FromMeters(-4)),
                             new Coordinate("C11",
                                            Length.FromMeters(-5),
                                            Length.FromMeters(3),
                                            Length.FromMeters(-4)),
                             new Coordinate("C12",
                                            Length.FromMeters(-7),
                                            Length.FromMeters(3),
                                            Length.FromMeters(-4)),
                             new Coordinate("C13",
                                            Length.FromMeters(-7),
                                            Length.FromMeters(1),
                                            Length.FromMeters(0.0)),
                             new Coordinate("C14",
                                            Length.FromMeters(-5),
                                            Length.FromMeters(1),
                                            Length.FromMeters(0.0)),
                             new Coordinate("C15",
                                            Length.FromMeters(-5),
                                            Length.FromMeters(3),
                                            Length.FromMeters(0.0)),
                             new Coordinate("C16",
                                            Length.FromMeters(-7),
                                            Length.FromMeters(3),
                                            Length.FromMeters(0.0))
                         };

            // The array is returned typed as a read-only list, so callers can read by position,
            // which is what the face indices rely on, but cannot add or remove points.
            return result;
        }

        /// <summary>
        /// Indices are zero-based positions in the coordinate list, so 0 is C1 and 15 is C16. Each
        /// face lists its corners in order around its edge.
        /// </summary>
        private IReadOnlyList<Face> CreateFaces()
        {
            // The first four faces are the cube sides at z = -4, x = -4, y = 4 and x = -8.
            var result = new[]
                         {
                             new Face(new[]
                                      {
                                          0,
                                          1,
                                          2,
                                          3
                                      }),
                             new Face(new[]
                                      {
                                          1,
                                          5,
                                          6,
                                          2
                                      }),
                             new Face(new[]
                                      {
                                          5,
                                          4,
                                          7,
                                          6
                                      }),
                             new Face(new[]
                                      {
                                          4,
                                          0,
                                          3,
                                          7
                                      }),
                             new Face(new[]
                                      {
                                          new[]
                                          {
                                              4,
                                              5,
                                              1,
                                              0
                                          },
                                          new[]
                                          {
                                              11,
                                              8,
                                              9,
                                              10
                                          }
                                      }),
                             new Face(new[]
                                      {
                                          new[]
                                          {
                                              3,
                                              2,
                                              6,
                                              7
                                          },
                                          new[]
                                          {
                                              12,
                                              15,
                                              14,
                                              13
                                          }
                                      }),
                             new Face(new[]
                                      {
                                          8,
                                          9,
                                          13,
                                          12
                                      }),
                             new Face(new[]
                                      {
                                          9,
                                          10,
                                          14,
                                          13
                                      }),
                             new Face(new[]
                                      {
                                          10,
                                          11,
                                          15,
                                          14
                                      }),
                             new Face(new[]
                                      {
                                          11,
                                          8,
                                          12,
                                          15
                                      })
                         };

            // Faces five and six each hold two loops. Face five has an outer loop over C5, C6, C2
            // and C1 on z = -4, and an inner loop over C12, C9, C10 and C11 that outlines the
            // hole's opening on that face. Face six does the same on z = 0. Traced in the xy
            // plane, each inner loop runs the opposite way round to its outer loop. The last four
            // faces are the hole walls. For example, indices 8, 9, 13 and 12 are C9, C10, C14 and
            // C13, which all lie at y = 1. The other three walls lie at x = -5, y = 3 and x = -7.
            return result;
        }
    }
}

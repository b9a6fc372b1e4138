using System;
using System.IO;
using System.Runtime.InteropServices;
using GarveNor.CodeContracts;

namespace ModelExchanger.BimPlus.Drawings.Implementation.Mesh
{
    /// <summary>
    /// Interface to native code of the StructuralGeometry-Library.
    /// </summary>
    public static class NativeMethods
    {
        /// <summary>
        /// Name of the StructuralGeometry library.
        /// </summary>
        private const string Path = "StructuralGeometry.dll";


        /// <summary>
        /// Sets the specified directory as DLLDirectory.
        /// </summary>
        /// <param name="lpPathName">Path to .dll</param>
        [DllImport("kernel32.dll")]
        public static extern bool SetDllDirectory(string lpPathName);

        /// <summary>
        /// Deletes the SA object.
        /// </summary>
        /// <param name="obj">The object.</param>
        [DllImport(Path, EntryPoint = "DeleteSA", CallingConvention = CallingConvention.StdCall)]
        public static extern void DeleteObject(UIntPtr obj);

        /// <summary>
        /// Creates a new 2-dimensional element.
        /// </summary>
        [DllImport(Path, CallingConvention = CallingConvention.StdCall)]
        public static extern UIntPtr New2DElement();

        /// <summary>
        /// Closes the loop of elements.
        /// </summary>
        /// <param name="element2D">The element2-D.</param>
        [DllImport(Path, CallingConvention = CallingConvention.StdCall)]
        public static extern void LoopDone(UIntPtr element2D);

        /// <summary>
        /// Adds a 2-dimensional line.
        /// </summary>
        /// <param name="element2D">The element2-D.</param>
        /// <param name="head">The head of the line.</param>
        /// <param name="end">The end of the line.</param>
        [DllImport(Path, CallingConvention = CallingConvention.StdCall)]
        public static extern void Add2DLine(UIntPtr element2D, GeomVertexStruct head, GeomVertexStruct end);

        /// <summary>
        /// Adds a 2-dimensional circle arc.
        /// </summary>
        /// <param name="element2D">The element2-D.</param>
        /// <param name="head">The head of the arc.</param>
        /// <param name="middle">The middle of the arc.</param>
        /// <param name="end">The end of the arc.</param>
        [DllImport(Path, CallingConvention = CallingConvention.StdCall)]
        public static extern void Add2DCircleArc(UIntPtr element2D, GeomVertexStruct head, GeomVertexStruct middle, GeomVertexStruct end);


        /// <summary>
        /// Creates a new mesh.
        /// </summary>
        /// <param name="element2D">The element2-D.</param>
        [DllImport(Path, CallingConvention = CallingConvention.StdCall)]
        public static extern UIntPtr NewMeshCreator(UIntPtr element2D);

        /// <summary>
        /// Gets the amount of vertices in the mesh.
        /// </summary>
        /// <param name="meshCreator">The mesh creator.</param>
        [DllImport(Path, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetMeshVertexCount(UIntPtr meshCreator);

        /// <summary>
        /// Gets the vertex at the specified position in the mesh.
        /// </summary>
        /// <param name="meshCreator">The mesh creator.</param>
        /// <param name="index">The index.</param>
        /// <param name="vertex">The vertex.</param>
        [DllImport(Path, CallingConvention = CallingConvention.StdCall)]
        public static extern void GetMeshVertex(UIntPtr meshCreator, int index, out GeomVertexStruct vertex);

        /// <summary>
        /// Gets the amount of faces in the mesh.
        /// </summary>
        /// <param name="meshCreator">The mesh creator.</param>
        [DllImport(Path, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetMeshFaceCount(UIntPtr meshCreator);

        /// <summary>
        /// Gets the face vertices of the specified position in the mesh.
        /// </summary>
        /// <param name="meshCreator">The mesh creator.</param>
        /// <param name="index">The index.</param>
        /// <param name="vertexA">Vertex identifier that identified the first vertex for this triangle in face.</param>
        /// <param name="vertexB">Vertex identifier that identified the second vertex for this triangle in face.</param>
        /// <param name="vertexC">Vertex identifier that identified the third vertex for this triangle in face.</param>
        [DllImport(Path, CallingConvention = CallingConvention.StdCall)]
        public static extern void GetMeshFaceVertices(UIntPtr meshCreator, int index, out int vertexA, out int vertexB, out int vertexC);


        /// <summary>
        /// Sets the DLL path.
        /// </summary>
        /// <param name="dllPath">The DLL path.</param>
        public static void SetDLLPath(string dllPath = null)
        {
            // SetDllDirectory exists only on Windows; elsewhere the library is found next to the assemblies.
            if (!OperatingSystem.IsWindows())
            {
                return;
            }

            // The subfolder name must match the bitness of the process, because a 64-bit process
            // cannot load a 32-bit native library.
            var platform = Environment.Is64BitProcess ? "64bit\\" : "32bit\\";
            if (dllPath == null)
            {
                // When no folder is given, the library is looked for in this default folder next
                // to the assembly.
                dllPath = "S2ALibrary\\";
            }

            // Example: assembly in C:\app gives C:\app\S2ALibrary\64bit\ in a 64-bit process.
            var path = System.IO.Path.Combine(AssemblyDirectory, dllPath, platform);
            // Fails early with the full path when the folder is absent, rather than at the first
            // native call.
            Guard.IsExistingDirectory(path, "S2ALibrary is not in directory: " + path);

            // Sets the directory for the DLLs that are dynamically loaded depending on the architecture
            SetDllDirectory(path);
        }

        /// <summary>
        /// Gets the path to the executing assembly directory.
        /// </summary>
        /// <returns>The FilePath.</returns>
        private static string AssemblyDirectory
        {
            // The code base is a file URI, so it is parsed and unescaped to turn sequences such as
            // %20 back into spaces before the directory is taken.
            get
            {
                string codeBase = System.Reflection.Assembly.GetExecutingAssembly().CodeBase;
                var uri = new UriBuilder(codeBase);
                string path = Uri.UnescapeDataString(uri.Path);
                return System.IO.Path.GetDirectoryName(path);
            }
        }
    }
}

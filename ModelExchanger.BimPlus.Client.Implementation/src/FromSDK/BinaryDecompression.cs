/*
 * Deserializes a BinaryFormatter byte payload into the requested type, with a binder that limits
 * which types the stream may name. The binder accepts types from the assembly that declares the
 * requested type, along with primitives, enums, string, decimal, Guid and DateTime. It also
 * accepts arrays of accepted types, and List, Dictionary or Nullable built only from accepted
 * types; any other type makes Deserialize throw SerializationException. Supports reports
 * BinaryCompress.Default, the key under which this service is selected.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using ModelExchanger.BimPlus.Client.Implementation.GeometryImport.MeshBlob;

namespace ModelExchanger.BimPlus.Client.Implementation.FromSDK
{
    public sealed class BinaryDecompression : IDecompressionService
    {
        public TObject Decompress<TObject>(byte[] picture)
        {
            // A new binder is built on each call and tied to the assembly of TObject, so the
            // accepted set follows the requested type.
            var formatter = new BinaryFormatter { Binder = new RestrictedBinder(typeof(TObject).Assembly) };

            using (var ms = new MemoryStream(picture))
            {
                // If the root object is an accepted type other than TObject, this cast throws
                // InvalidCastException.
                return (TObject) formatter.Deserialize(ms);
            }
        }

        public BinaryCompress Supports => BinaryCompress.Default;

        private sealed class RestrictedBinder : SerializationBinder
        {
            private readonly Assembly allowedAssembly;

            public RestrictedBinder(Assembly allowedAssembly)
            {
                this.allowedAssembly = allowedAssembly;
            }

            public override Type BindToType(string assemblyName, string typeName)
            {
                // The name is looked up in the accepted assembly first, then by its
                // assembly-qualified name; whichever type is found must still pass IsAllowed.
                var type = allowedAssembly.GetType(typeName) ?? Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !IsAllowed(type))
                {
                    throw new SerializationException("Type not allowed: " + typeName);
                }

                return type;
            }

            private bool IsAllowed(Type type)
            {
                // Arrays are judged by their element type, recursively: int[][] unwraps twice and
                // is accepted because int is primitive.
                if (type.IsArray)
                {
                    return IsAllowed(type.GetElementType());
                }

                if (type.IsGenericType)
                {
                    var definition = type.GetGenericTypeDefinition();
                    // Only these three generic definitions pass, and each type argument is then
                    // checked recursively, so Dictionary<string, List<Guid>> is accepted.
                    if (definition != typeof(System.Collections.Generic.List<>)
                        && definition != typeof(System.Collections.Generic.Dictionary<,>)
                        && definition != typeof(Nullable<>))
                    {
                        return false;
                    }

                    foreach (var argument in type.GetGenericArguments())
                    {
                        if (!IsAllowed(argument))
                        {
                            return false;
                        }
                    }

                    return true;
                }

                return type.Assembly == allowedAssembly
                    || type.IsPrimitive
                    || type.IsEnum
                    || type == typeof(string)
                    || type == typeof(decimal)
                    || type == typeof(Guid)
                    || type == typeof(DateTime);
            }
        }
    }
}

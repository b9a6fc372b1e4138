using ModelExchanger.BimPlus.Client.Implementation.Communication.Geometry;
using Newtonsoft.Json;
using System;

namespace ModelExchanger.BimPlus.Client.Implementation.FromSDK
{
    /// <summary>
    /// Each read sets only one of CompressedMatrix or UncompressedMatrixValues.
    /// </summary>
    internal sealed class MatrixConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // Only the matrix attributes class itself is handled
            return objectType == typeof(MatrixAttributes);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.String) //The matrix is compressed in a string
            {
                return new MatrixAttributes() { CompressedMatrix = (string)reader.Value };

            }
            else //The matrix is not compressed, it is a double[]
            {
                // Every non-string token, null included, takes the array path, so a lone number or
                // an object token fails here.
                double[] doubleMatrix = serializer.Deserialize<double[]>(reader);
                return new MatrixAttributes() { UncompressedMatrixValues = new UncompressedMatrix { Values = doubleMatrix } };
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // CanWrite stays true, so serializing a MatrixAttributes with this converter throws
            // instead of using default output.
            throw new NotSupportedException();
        }
    }
}

using System.IO;
using GarveNor.CodeContracts;
using ModelExchanger.BimPlus.Client.Models;
using ProtoBuf.Meta;

namespace ModelExchanger.BimPlus.Client.Implementation.FromSDK
{
    /// <summary>
    /// Writes and reads byte polyeders in the protobuf encoding. The model classes carry no
    /// protobuf attributes, so their members are numbered here once, in a fixed order that both
    /// directions share.
    /// </summary>
    public static class ProtoBufWrapper
    {
        private static readonly RuntimeTypeModel Model = CreateModel();

        public static byte[] SerializeBytePolyeder(BimPlusBytePolyeder polyeder)
        {
            Guard.IsNotNull(polyeder, nameof(polyeder));

            using (var stream = new MemoryStream())
            {
                Model.Serialize(stream, polyeder);
                return stream.ToArray();
            }
        }

        public static TObject Deserialize<TObject>(Stream stream)
        {
            Guard.IsNotNull(stream, nameof(stream));

            return Model.Deserialize<TObject>(stream);
        }

        private static RuntimeTypeModel CreateModel()
        {
            var model = RuntimeTypeModel.Create();

            model.Add(typeof(BimPlusBytePolyeder), false).Add(1, nameof(BimPlusBytePolyeder.point)).Add(2, nameof(BimPlusBytePolyeder.edge))
                 .Add(3, nameof(BimPlusBytePolyeder.face)).Add(4, nameof(BimPlusBytePolyeder.ID)).Add(5, nameof(BimPlusBytePolyeder.Radius))
                 .Add(6, nameof(BimPlusBytePolyeder.Bendingrolle));
            model.Add(typeof(BimPlusGeometryPoint), false).Add(1, nameof(BimPlusGeometryPoint.X)).Add(2, nameof(BimPlusGeometryPoint.Y))
                 .Add(3, nameof(BimPlusGeometryPoint.Z));
            model.Add(typeof(BimPlusGeometryEdge), false).Add(1, nameof(BimPlusGeometryEdge.begin)).Add(2, nameof(BimPlusGeometryEdge.end));

            // A face enumerates its edge numbers, which would make protobuf treat it as a list;
            // it is written as a message holding the edge number list instead.
            var faceType = model.Add(typeof(BimPlusGeometryFace), false);
            faceType.IgnoreListHandling = true;
            faceType.Add(1, nameof(BimPlusGeometryFace.Edges_L));

            model.Add(typeof(CountArray), false).Add(1, nameof(CountArray.m_Counter)).Add(2, nameof(CountArray.m_Values));

            return model;
        }
    }
}

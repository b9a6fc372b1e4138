/*
 * Declares a writer tied to an enum type parameter through IServiceForEnum. Its single
 * asynchronous method writes a list of model objects using connection info and a cancellation
 * token.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using GarveNor.IOC.Patterns;
using ModelExchanger.BimPlus.Client.Models;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Writers
{
    public interface IBimPlusWriter<TWriterStyle> : IServiceForEnum<TWriterStyle>
        where TWriterStyle : System.Enum
    {
        Task WriteAsync(IReadOnlyList<Models.IBimPlusObject> list,
            BimPlusApiConnectionInfo bimPlusApiConnectionInfo,
            CancellationToken cancellationToken);
    }
}

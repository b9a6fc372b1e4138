/*
 * Lists seven writer styles as an enum that fits the enum constraint on IBimPlusWriter's
 * TWriterStyle parameter.
 */
namespace ModelExchanger.BimPlus.DataAccess.Implementation.Writers
{
    public enum WriterStyle
    {
        PutSubTopologyParallelChunks,
        PutSubTopologyParallel,
        PutSubTopology,
        PutRoot,
        AlterSubTopology,
        Alter,
        AsyncFile
    }
}

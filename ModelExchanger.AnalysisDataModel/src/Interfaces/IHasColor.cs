namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    /// <summary>
    /// Interface to determine if related object has a color.
    /// </summary>
    public interface IHasColor
    {
        /// <summary>
        /// Color of the object.
        /// </summary>
        System.Nullable<uint> Color { get; set; }        
    }

}

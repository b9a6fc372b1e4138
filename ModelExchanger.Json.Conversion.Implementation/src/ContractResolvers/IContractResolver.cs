namespace ModelExchanger.Json.Conversion.Implementation.ContractResolvers
{
    /// <summary>
    /// Marks the contract resolvers of this module, so they are registered and injected as one
    /// collection.
    /// </summary>
    public interface IContractResolver
    {
    }
}

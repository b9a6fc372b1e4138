namespace ModelExchanger.BimPlus.Client.Contracts
{
    /// <summary>
    /// Coarse timeout grades for one HTTP request; Default lets the HTTP client pick a grade by
    /// the request's method.
    /// </summary>
    public enum HttpClientTimeout
    {
        Default,
        Short,
        Medium,
        Long,
        Infinite
    }
}

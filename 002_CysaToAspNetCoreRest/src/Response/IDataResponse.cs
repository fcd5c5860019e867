/*
 * Adds a typed, read-only payload to the base response contract.
 */
namespace CysaTo.AspNetCore.Rest.Response
{
    /// <summary>
    /// Because T is declared out, an IDataResponse&lt;string&gt; can be passed where an
    /// IDataResponse&lt;object&gt; is expected.
    /// </summary>
    public interface IDataResponse<out T> : IResponse
    {
        T Data { get; }
    }
}

/*
 * Read-only base response contract, with getters only; IDataResponse extends it, so typed and
 * untyped responses expose the same status members.
 */
namespace CysaTo.AspNetCore.Rest.Response
{
    public interface IResponse
    {
        bool IsSuccess { get; }
        bool IsQuestion { get; }
        string Message { get; }
    }
}

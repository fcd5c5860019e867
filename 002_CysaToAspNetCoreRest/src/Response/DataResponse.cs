/*
 * Adds a typed payload to the base response, with success and error subclasses fixing the success
 * flag so callers pick only data, message and question flag.
 */
using System.Diagnostics.CodeAnalysis;

namespace CysaTo.AspNetCore.Rest.Response;


public abstract class DataResponse<T> : Response, IDataResponse<T>
{
    private readonly T _data;

    /// <summary>
    /// Data can be null or default even when T is non-nullable.
    /// </summary>
    [AllowNull]
    public T Data => _data;

    /// <summary>
    /// This overload stores no message and always marks the response as not a question.
    /// </summary>
    protected DataResponse(T data, bool isSuccess)
        : base(isSuccess, false)
    {
        _data = data;
    }

    protected DataResponse(T data, bool isSuccess, string message, bool isQuestion = false)
        : base(isSuccess, message, isQuestion)
    {
        _data = data;
    }
}

public class SuccessDataResponse<T> : DataResponse<T>
{
    public SuccessDataResponse(T data)
        : base(data, true)
    {
    }
    public SuccessDataResponse(T data, string message, bool isQuestion = false)
        : base(data, true, message, isQuestion)
    {
    }
}
public class ErrorDataResponse<T> : DataResponse<T>
{
    public ErrorDataResponse(T data)
        : base(data, false)
    {
    }
    public ErrorDataResponse(T data, string message, bool isQuestion = false)
        : base(data, false, message, isQuestion)
    {
    }
}

/*
 * Holds a response's outcome: a success flag, a question flag and an optional message, all set
 * once in constructors. The success and error subclasses fix the success flag.
 */
namespace CysaTo.AspNetCore.Rest.Response;
public abstract class Response : IResponse
{
    private readonly bool _isSuccess;
    private readonly bool _isQuestion;
    private readonly string _message;
    public bool IsSuccess => _isSuccess;
    public bool IsQuestion => _isQuestion;

    /// <summary>
    /// Null when the response was built without a message.
    /// </summary>
    public string? Message => _message;
    protected Response(bool isSuccess, bool isQuestion = false)
    {
        _isSuccess = isSuccess;
        _isQuestion = isQuestion;
    }

    /// <summary>
    /// Chains to the flag constructor first, so both flags are set before the message is stored.
    /// </summary>
    protected Response(bool isSuccess, string message, bool isQuestion = false)
        : this(isSuccess, isQuestion)
    {
        _message = message;
    }
}

public class SuccessResponse : Response
{
    public SuccessResponse() : base(true, false)
    {
    }
    public SuccessResponse(string message, bool isQuestion = false)
        : base(true, message, isQuestion)
    {
    }
}
public class ErrorResponse : Response
{
    public ErrorResponse() : base(false, false)
    {
    }
    public ErrorResponse(string message, bool isQuestion = false)
        : base(false, message, isQuestion)
    {
    }
}

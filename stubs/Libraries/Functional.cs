// Stand-in for the maker's Configurator.Shared.Functional library (not served by any registry):
// the Result types that the generator returns, with only the members it calls.
namespace Configurator.Shared.Functional;

public class Result
{
    protected Result(bool isSuccess, string error)
    {
        IsSuccess = isSuccess;
        Error = error;
    }

    public bool IsSuccess { get; }

    public bool IsFailure => !IsSuccess;

    public string Error { get; }

    public static Result Ok() => new(true, string.Empty);

    public static Result Fail(string error) => new(false, error);

    public static Result<T> Ok<T>(T value) => new(value, true, string.Empty);

    public static Result<T> Fail<T>(string error) => new(default!, false, error);
}

public class Result<T> : Result
{
    private readonly T _value;

    internal Result(T value, bool isSuccess, string error) : base(isSuccess, error)
    {
        _value = value;
    }

    public T Value => IsSuccess ? _value : throw new InvalidOperationException("A failed result has no value: " + Error);
}

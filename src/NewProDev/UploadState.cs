/// <summary>
/// Upload outcome codes: Success is zero, specific failures are negative, and Unknown is 1.
/// </summary>
public enum UploadState : int
{
    Success = 0,
    SizeLimitExceed = -1,
    TypeNotAllow = -2,
    FileAccessError = -3,
    NetworkError = -4,
    Unknown = 1,
}

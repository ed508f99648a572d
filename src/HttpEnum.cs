/// <summary>
/// Implementers receive the response package along with the object passed in when the request was
/// made.
/// </summary>
public interface IHttpCallback
{
    void OnHttpRespond(HttpPackage package, object ud);
}


/// <summary>
/// 性别
/// </summary>
public enum Gender
{
    /// <summary>
    /// FEMALE takes the next implicit value after MALE, so it is 2.
    /// </summary>
    UNKNOW   = 0,        // 未知
    MALE     = 1,            // 男
    FEMALE,             // 女
}

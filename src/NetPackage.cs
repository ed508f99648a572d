// 网络包. Only the callback interfaces of HttpEnum.cs and NetEnum.cs name these; no code sends
// or reads one, so they carry nothing.

/// <summary>HTTP 应答包</summary>
public class HttpPackage
{
}

/// <summary>Socket 包头</summary>
public class PackageHead
{
}

/// <summary>Socket 包</summary>
public class SocketPackage
{
}

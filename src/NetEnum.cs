/*
 * Network types: a contract that splits raw bytes into a head and a body, a socket push callback,
 * and the transport kind.
 */
using System.Net.Sockets;

public interface IHeadFormater
{
    bool TryParse(byte[] data, out PackageHead head, out byte[] bodyBytes);
    
}

public delegate void NetPushCallback(SocketPackage package);

public enum NetworkType
{
    Http,
    Socket
}

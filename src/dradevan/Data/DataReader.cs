using UnityEngine;
using System.IO;
using System.Collections.Generic;

namespace dradevan.Data
{
    /// <summary>
    /// 读二进制数据文件(StreamingAssets 下的 .bin/.btb), 字段由回调按顺序读
    /// </summary>
    public class DataReader
    {
        public delegate void ReadCallback(BinaryReader r, List<object> listParam);

        /// <summary>
        /// 同步读完一个文件: 带 "://" 的路径 (安卓包内) 用 WWW 读, 读不到时为 null;
        /// 本地路径用 File.ReadAllBytes, 没有文件时抛出.
        /// </summary>
        public static byte[] ReadBytes(string path)
        {
            if (!path.Contains("://"))
            {
                return File.ReadAllBytes(path);
            }
            WWW www = new WWW(path);
            while (!www.isDone) { }
            return string.IsNullOrEmpty(www.error) ? www.bytes : null;
        }

        /// <summary>
        /// WWW 只认带协议的地址: 没有 "://" 的本地路径前面加 file://
        /// </summary>
        public static string GetWWWPath(string path)
        {
            return path.Contains("://") ? path : "file://" + path;
        }

        /// <summary>
        /// host: Unity 里用它跑 WWW 协程; 这里同步读完再返回 (ReadBytes).
        /// 文件不存在时只报警告, 不回调.
        /// </summary>
        public static void Load(string path, MonoBehaviour host, ReadCallback callback, List<object> listParam)
        {
            byte[] bytes = path.Contains("://") || File.Exists(path) ? ReadBytes(path) : null;
            if (bytes == null)
            {
                Debug.LogWarning("DataReader: 没有文件 " + path);
                return;
            }
            using (BinaryReader r = new BinaryReader(new MemoryStream(bytes)))
            {
                callback(r, listParam);
            }
        }
    }
}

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
        /// host: Unity 里用它跑 WWW 协程; 这里文件在本地, 直接同步读完再返回.
        /// 文件不存在时只报警告, 不回调.
        /// </summary>
        public static void Load(string path, MonoBehaviour host, ReadCallback callback, List<object> listParam)
        {
            if (!File.Exists(path))
            {
                Debug.LogWarning("DataReader: 没有文件 " + path);
                return;
            }
            using (BinaryReader r = new BinaryReader(File.OpenRead(path)))
            {
                callback(r, listParam);
            }
        }
    }
}

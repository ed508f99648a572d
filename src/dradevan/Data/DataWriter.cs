/*
 * Save creates the target folder if needed, overwrites the file and lets the callback write the
 * fields; the using block closes the file after the callback returns.
 */
using System.IO;

namespace dradevan.Data
{
    /// <summary>
    /// 写二进制数据文件(地图编辑器存关卡), 字段由回调按顺序写
    /// </summary>
    public class DataWriter
    {
        public delegate void WriteCallback(BinaryWriter w);

        public static void Save(string path, WriteCallback callback)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                callback(w);
            }
        }
    }
}

/*
 * Reads and writes the TBT container, which holds an Int64 byte count, then that many bytes of a
 * BinaryFormatter-serialized LinkedResourceList, then the raw bytes of a companion TBK file. The
 * constructor splits a TBT file: it deserializes the list through a binder that admits only
 * resource-list types, then copies the trailing bytes out to the TBK path. SaveToTBT does the
 * reverse, serializing a list and appending an existing TBK file behind it. Both copy in 2 MiB
 * chunks and create missing target directories first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace FenmeNo.BBT.Client.TBTAgent
{
    public class TBTFileFormatProvider
    {
        private string tbkFile = null;
        private LinkedResourceList linkedResourceList = null;

        /// <summary>TBK文件的绝对路径</summary>
        public string TBKFile
        {
            get { return tbkFile; }
        }

        /// <summary>TBT文件的LinkedResourceList资源列表</summary>
        public LinkedResourceList LinkedResourceList
        {
            get { return linkedResourceList; }
        }

        /// <summary>初始化一个TBTFileFormatProvider的实例</summary>
        public TBTFileFormatProvider(string tbtFile, string tbkFile)
        {
            // With a missing or empty TBT path, TBKFile and LinkedResourceList both stay null and
            // nothing is written.
            if (string.IsNullOrEmpty(tbtFile) || !File.Exists(tbtFile))
                return;
            this.tbkFile = tbkFile;
            FileStream fs = null;
            BinaryReader br = null;
            try
            {
                fs = new FileStream(tbtFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                br = new BinaryReader(fs, Encoding.Default);
                // The first eight bytes hold the length of the serialized list, matching the Int64
                // that SaveToTBT writes first.
                long length = br.ReadInt64();
                // When the length is negative, no list is read and LinkedResourceList stays null,
                // but the remaining bytes are still copied to the TBK file.
                if (length >= 0)
                {
                    byte[] buffer = br.ReadBytes((int)length);
                    using (MemoryStream ms = new MemoryStream(buffer))
                    {
                        BinaryFormatter b = new BinaryFormatter();
                        // The binder limits which types the formatter may create from the file;
                        // any other type stops deserialization with a SerializationException.
                        b.Binder = new LinkedResourceBinder();
                        // The 'as' cast yields null if the root object is another type the binder
                        // allows, such as a single LocalLinkedResource.
                        linkedResourceList = b.Deserialize(ms) as LinkedResourceList;
                    }
                }

                var tbkFileInfo = new FileInfo(tbkFile);
                var tbtDir = tbkFileInfo.Directory;
                createDirectory(tbtDir);
                // FileMode.Create overwrites any existing TBK file.
                Stream fs2 = new FileStream(tbkFile, FileMode.Create);
                using (var bd = new BinaryWriter(fs2, Encoding.Default))
                {
                    // 2,097,152 bytes is 2 MiB, which bounds each buffer during the copy.
                    var block = 2097152;
                    byte[] data = null;
                    for (long cursor = length; cursor <= br.BaseStream.Length; cursor += block)
                    {
                        if (br.BaseStream.Length - cursor > block)
                            data = new byte[block];
                        else
                            data = new byte[br.BaseStream.Length - cursor];

                        // The reader continues from where the serialized list ended, so these
                        // bytes are the TBK payload; ReadBytes returns a shorter array at the end
                        // of the stream.
                        data = br.ReadBytes(data.Length);
                        bd.Write(data);
                    }
                }
            }
            catch (IOException io) { throw io; }
            catch (OutOfMemoryException me) { throw me; }
            catch (Exception ex) { throw ex; }
            finally
            {
                // Closing the BinaryReader also closes its FileStream, so fs is closed directly
                // only when the reader was never created.
                if (br != null)
                    br.Close();
                else if (fs != null)
                    fs.Close();
            }
        }

        /// <summary>[静态<see cref="TBTFileFormatProvider"/>类方法]将资源列表集保存为Resource格式的TBT文件</summary>
        /// <param name="tbtFile">TBT文件的绝对地址</param>
        /// <param name="tbkFile">TBK文件的绝对地址</param>
        /// <param name="linkedResourceList">源资源集</param>
        public static void SaveToTBT(string tbtFile, string tbkFile, LinkedResourceList linkedResourceList)
        {
            // Returns silently without writing when a path is empty, the TBK file does not exist,
            // or the list or its inner List is null.
            if (string.IsNullOrEmpty(tbtFile) || string.IsNullOrEmpty(tbkFile) || !File.Exists(tbkFile)
                || linkedResourceList == null || linkedResourceList.List == null)
                return;

            BinaryFormatter f = new BinaryFormatter();
            byte[] bytes = null;
            long length = 0;
            using (MemoryStream ms = new MemoryStream())
            {
                f.Serialize(ms, linkedResourceList);
                bytes = ms.ToArray();
                length = bytes.Length;
            }

            var tbtFileInfo = new FileInfo(tbtFile);
            var tbtDir = tbtFileInfo.Directory;
            createDirectory(tbtDir);
            try
            {
                using (Stream fs = new FileStream(tbtFile, FileMode.Create))
                {
                    using (BinaryWriter bd = new BinaryWriter(fs, Encoding.Default))
                    {
                        // The length goes before the serialized bytes so that the constructor
                        // knows where the list ends and the TBK payload begins.
                        bd.Write(length);
                        bd.Write(bytes);

                        using (BinaryReader br = new BinaryReader((System.IO.Stream)new FileStream(tbkFile, FileMode.Open, FileAccess.Read, FileShare.Read), Encoding.Default))
                        {
                            int block = 2097152;
                            byte[] data = null;
                            // The TBK file is appended from its start, in chunks of at most 2 MiB.
                            for (long cursor = 0; cursor <= br.BaseStream.Length; cursor += block)
                            {
                                if (br.BaseStream.Length - cursor > block)
                                    data = new byte[block];
                                else
                                    data = new byte[br.BaseStream.Length - cursor];

                                data = br.ReadBytes(data.Length);
                                bd.Write(data);
                            }
                        }
                    }
                }
            }
            catch (IOException io) { throw io; }
            catch (OutOfMemoryException me) { throw me; }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Creates missing ancestor directories first by recursing on Parent, then creates the
        /// directory itself; a directory that already exists is left alone.
        /// </summary>
        private static void createDirectory(DirectoryInfo tbtDir)
        {
            if (!tbtDir.Exists)
            {
                if (!tbtDir.Parent.Exists)
                {
                    createDirectory(tbtDir.Parent);
                    tbtDir.Create();
                }
                else
                    tbtDir.Create();
            }
        }

        /// <summary>只允许反序列化资源列表相关的类型</summary>
        private sealed class LinkedResourceBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Type.GetType returns null for a name it cannot resolve, and that case falls
                // through to the exception below.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type != null
                    && (type == typeof(LinkedResourceList)
                        || type == typeof(List<LinkedResource>)
                        || type == typeof(LinkedResource[])
                        || typeof(LinkedResource).IsAssignableFrom(type)))
                    return type;
                throw new SerializationException("Unexpected type in resource list: " + typeName);
            }
        }
    }
}

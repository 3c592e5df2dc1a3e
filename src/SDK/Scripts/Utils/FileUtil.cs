/*
 * Offers file-system helpers: moving and copying files, copying one folder's files filtered by
 * suffix, reading and writing whole files as UTF-8 text or bytes, deleting files and folders,
 * extracting a zip archive with SharpZipLib, and taking the last segment of a path. Most helpers
 * report failure through Debuger.LogError and return false. ReadFile and WriteToFile(byte[])
 * rethrow an IOException as a plain Exception, and FileStreamReadFile lets errors propagate. The
 * copy and unzip helpers join paths by plain string concatenation, so their folder arguments
 * should end with a separator.
 */
using SDK.Scripts.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;

namespace SDK.Scripts.Utils
{
    public class FileUtil
    {
        #region File Move

        /// <summary>
        /// 移动文件
        /// </summary>
        public static bool MoveTo(string srcPath, string desPath)
        {
            // Returns false without logging when the source file does not exist, and returns true
            // only after a successful move.
            if (File.Exists(srcPath))
            {
                // Creates any missing destination folders, including nested ones, before the move,
                // because FileInfo.MoveTo does not create them.
                string desFileDir = Path.GetDirectoryName(desPath);
                if (!Directory.Exists(desFileDir))
                {
                    Directory.CreateDirectory(desFileDir);
                }
                //移动前先删除以前的文件;防止下面报错
                if (File.Exists(desPath))
                {
                    File.Delete(desPath);
                }
                try
                {
                    FileInfo file = new FileInfo(srcPath);
                    // Any failure here, such as a locked source, is logged and reported as false.
                    file.MoveTo(desPath);
                }
                catch (Exception e)
                {
                    Debuger.LogError($"errpr {e.Message}");
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns false when the source is missing or the copy throws, and true otherwise. That
        /// includes the case where overwrite is false and the destination already exists: nothing
        /// is copied then. Example: copying a.txt onto an existing b.txt with overwrite false
        /// leaves b.txt unchanged and returns true.
        /// </summary>
        public static bool CopyTo(string srcPath, string desPath, bool overwrite = false)
        {
            if (File.Exists(srcPath))
            {
                string desFileDir = Path.GetDirectoryName(desPath);
                if (!Directory.Exists(desFileDir))
                {
                    Directory.CreateDirectory(desFileDir);
                }
                // With overwrite set, the old file is deleted first, so the existence check below
                // lets the copy go ahead.
                if (overwrite && File.Exists(desPath)) File.Delete(desPath);
                if (!File.Exists(desPath))
                {
                    try
                    {
                        FileInfo file = new FileInfo(srcPath);
                        file.CopyTo(desPath, true);
                    }
                    catch (Exception e)
                    {
                        Debuger.LogError($"errpr {e.Message}");
                        return false;
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// 复制某个目录下的所有文件到另一个目录中去，但不包含子文件夹	
        /// </summary>
        /// <param name="srcPath">原文件夹绝对路径</param>
        /// <param name="desPath">新文件夹绝对路径，其拥有与原文件夹相同的文件结构</param>
        /// <param name="postfixs">后缀名（多个用特定分隔符区分）</param>
        /// <param name="split">特殊分隔符</param>
        public static Boolean CopyToByDirectory(String srcPath, String desPath, Boolean overwrite = false, String postfixs = "", char split = '#')
        {
            // A missing source folder is logged and returns false; after the loop the method
            // returns true whatever each CopyTo returned.
            if (!Directory.Exists(srcPath))
            {
                Debuger.LogError($"源文件夹不存在");
                return false;
            }

            // Example: postfixs ".png#.jpg" gives [".png", ".jpg"]. The default empty string gives
            // one empty suffix, which every file name ends with, so every file is copied.
            String[] postbixs = postfixs.Split(split);

            String[] fileArr = Directory.GetFiles(srcPath);
            foreach (String tmp in fileArr)
            {
                // Only files directly inside srcPath are visited, and each is copied at most once
                // because the break stops at the first matching suffix.
                if (postbixs.Length > 0)
                {
                    foreach (var item in postbixs)
                    {
                        if (tmp.EndsWith(item))
                        {
                            // desPath is prepended as given, so "C:/out" with "a.png" becomes
                            // "C:/outa.png".
                            String desFileName = desPath + Path.GetFileName(tmp);
                            CopyTo(tmp, desFileName, overwrite);
                            break;
                        }
                    }
                }
                else
                {
                    String desFileName = desPath + Path.GetFileName(tmp);
                    CopyTo(tmp, desFileName, overwrite);
                }
            }

            return true;
        }

        #endregion

        #region File IO

        /// <summary>
        /// Reads the whole file and decodes it as UTF-8. With writeBom true, a leading three-byte
        /// BOM is stripped through GetUTF8String. With writeBom false, the bytes go straight to
        /// Encoding.UTF8, which keeps any BOM as a U+FEFF character at the start. An IOException,
        /// including a missing file, is rethrown as a plain Exception with a prefixed message.
        /// </summary>
        public static string ReadFile(string path, bool writeBom = true)
        {
            try
            {
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    byte[] bytes = new byte[fs.Length];
                    fs.Read(bytes, 0, bytes.Length);
                    string contentStr = String.Empty;
                    if (!writeBom)
                    {
                        contentStr = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
                    }
                    else
                    {
                        //因为是remove bom字节方法   默认remove有BOM头的3字节    
                        contentStr = GetUTF8String(bytes);
                    }
                    fs.Dispose();
                    return contentStr;
                }
            }
            catch (IOException e)
            {
                throw new Exception("ReadFile Exception : readfile faild :" + e.Message);
            }
        }

        //读取文件，返回byte[]
        public static byte[] FileStreamReadFile(string path)
        {
            using FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            // The array is sized from the stream length, so the whole file is held in memory;
            // errors such as a missing file propagate to the caller.
            byte[] bytes = new byte[fs.Length];
            fs.Read(bytes, 0, bytes.Length);
            fs.Close();
            fs.Dispose();
            return bytes;
        }

        /// <summary>
        /// Writes to file append.(以追加的形式写入已存在的文件，文件不存在返回false)
        /// </summary>
        /// <param name="path">Path.</param>
        /// <param name="content">Content.</param>
        public static bool WriteToFileAppend(string path, string content)
        {
            // Never creates the file: a missing path returns false before anything is opened.
            if (!File.Exists(path)) return false;

            try
            {
                // Encoding.UTF8.GetBytes emits no BOM, so appending adds none in the middle of the
                // file.
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(content);
                using FileStream fs = new FileStream(path, FileMode.Append, FileAccess.Write);
                fs.Write(bytes, 0, bytes.Length);
                fs.Close();
                fs.Dispose();
                return true;
            }
            catch (IOException e)
            {
                Debuger.LogError($"write file faild = {e.Message}");
                return false;
            }
        }

        /// <summary>
        /// 写文件
        /// </summary>
        public static void WriteToFile(string path, string content)
        {
            try
            {
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(content);
                WriteToFile(path, bytes);
            }
            catch (IOException e)
            {
                Debuger.LogError($"write file faild = {e.Message}");
            }
        }

        /// <summary>
        /// 以文件流的方式写文件
        /// </summary>
        public static void WriteToFile(string path, byte[] bytes)
        {
            // A missing file is created, an existing one is overwritten; an IOException is rethrown.
            if (!File.Exists(path))
            {
                // FileMode.Create needs the parent folder to exist; unlike MoveTo and CopyTo, this
                // method does not create it.
                try
                {
                    //创建文件后，自动打开文件流
                    using FileStream fsTmp = new FileStream(path, FileMode.Create);
                    //将内存数据写入文件
                    fsTmp.Write(bytes, 0, bytes.Length);
                    fsTmp.Dispose();
                }
                catch (IOException e)
                {
                    throw new Exception("writeToFile Exception " + e.Message.ToString());
                }
            }
            else
            {
                // Truncate keeps the existing file but empties it before writing, so no old tail
                // remains: a 10-byte file rewritten with 4 bytes ends up 4 bytes long.
                try
                {
                    using FileStream fs = new FileStream(path, FileMode.Truncate, FileAccess.Write);
                    fs.Write(bytes, 0, bytes.Length);
                    fs.Close();
                    fs.Dispose();
                }
                catch (IOException e)
                {
                    throw new Exception("writeToFile Exception " + e.Message.ToString());
                }
            }

        }

        #endregion

        #region File Delete

        /// <summary>
        /// 删除单个文件
        /// </summary>
        public static void DeleteFile(string fullLocalPath)
        {
            // A missing file is ignored, and any deletion error such as denied access is swallowed
            // by SafeCall, so the caller gets no signal of failure.
            Common.SafeCall(() =>
            {
                if (File.Exists(fullLocalPath))
                {
                    File.Delete(fullLocalPath);
                }
            });
        }

        /// <summary>
        /// 删除文件夹
        /// </summary>
        public static void DeleteDire(string fullLocalPath, bool recursive = true)
        {
            Common.SafeCall(() =>
            {
                if (Directory.Exists(fullLocalPath))
                {
                    // With recursive false, a non-empty folder makes Directory.Delete throw;
                    // SafeCall swallows the exception and the folder stays.
                    Directory.Delete(fullLocalPath, recursive);
                }
            });
        }
        #endregion

        #region Encode and Decode
        /// <summary>
        /// Strips a leading UTF-8 BOM before decoding and decodes other buffers whole. Example: the
        /// bytes EF BB BF 41 decode to "A".
        /// </summary>
        public static string GetUTF8String(byte[] buffer)
        {
            if (HasBom(buffer))
            {
                return new UTF8Encoding(false).GetString(buffer, 3, buffer.Length - 3);
            }
            else
            {
                return Encoding.UTF8.GetString(buffer);
            }
        }

        //判断File的byte是否包含BOM  
        public static bool HasBom(byte[] buffer)
        {
            if (buffer == null) return false;

            // Buffers of three bytes or fewer report no BOM, so a file holding only the BOM
            // decodes to a single U+FEFF character.
            if (buffer.Length <= 3) return false;

            // These are the UTF-8 byte-order mark bytes EF BB BF, written in decimal.
            byte[] bom = { 239, 187, 191 };
            if (buffer[0] == bom[0] && buffer[1] == bom[1] && buffer[2] == bom[2])
            {
                return true;
            }
            return false;
        }
        #endregion

        #region Zip
        /// <summary>
        /// 功能：解压zip格式的文件。
        /// </summary>
        /// <param name="zipFilePath">压缩文件路径</param>
        /// <param name="unZipDir">解压文件存放路径</param>
        /// <param name="dir">需要解压的文件夹，为空则全部解压,相对路径</param>
        public static void UnZipFile(string zipFilePath, string unZipDir, string dir = "")
        {
            // Reads entries in archive order. Each entry is checked, filtered by dir, given its
            // folder under unZipDir and, when it names a file, streamed out to unZipDir +
            // entry.Name, which is created or overwritten.
            using (var s = new ZipInputStream(File.OpenRead(zipFilePath)))
            {
                ZipEntry entry;
                while ((entry = s.GetNextEntry()) != null)
                {
                    // Entries whose names are rooted or contain a ".." segment are logged and
                    // skipped without writing anything.
                    if (!IsRelativeEntryName(entry.Name))
                    {
                        Debuger.LogError($"zip entry skipped = {entry.Name}");
                        continue;
                    }

                    // Example: entry "ui/icons/a.png" gives directoryName "ui/icons" in platform
                    // separators and fileName "a.png", while a folder entry "ui/" gives an empty
                    // fileName.
                    string directoryName = Path.GetDirectoryName(entry.Name);
                    string fileName = Path.GetFileName(entry.Name);

                    if (directoryName.Length > 0)
                    {
                        // dir and its subfolders only: dir "ui" does not match "build/gui".
                        // GetDirectoryName returns the platform separator, so dir should use it too.
                        if (!dir.Equals(string.Empty) && directoryName != dir && !directoryName.StartsWith(dir + Path.DirectorySeparatorChar)) continue;
                        if (!Directory.Exists(unZipDir + directoryName))
                            Directory.CreateDirectory(unZipDir + directoryName);
                    }
                    else
                    {
                        // Entries at the archive root are extracted only when no folder is named.
                        if (!dir.Equals(string.Empty)) continue;
                        Directory.CreateDirectory(unZipDir);
                    }

                    // Folder entries have an empty file name, so only their folder, created above,
                    // results from them.
                    if (fileName != String.Empty)
                    {
                        using (FileStream streamWriter = File.Create(unZipDir + entry.Name))
                        {
                            // Entry data is copied in 2048-byte chunks until Read returns 0, which
                            // marks the end of the current entry.
                            int size = 2048;
                            byte[] data = new byte[2048];
                            while (true)
                            {
                                size = s.Read(data, 0, data.Length);
                                if (size > 0)
                                    streamWriter.Write(data, 0, size);
                                else
                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Accepts a non-empty, non-rooted name in which no segment between "/" or "\" separators
        /// is "..". Example: "a/../b" is rejected and "a/..b" is accepted.
        /// </summary>
        private static bool IsRelativeEntryName(string name)
        {
            if (string.IsNullOrEmpty(name) || Path.IsPathRooted(name)) return false;
            foreach (var part in name.Split('/', '\\'))
            {
                if (part == "..") return false;
            }
            return true;
        }
        #endregion

        #region 操作的是文件还是目录

        /// <summary>
        /// Returns the text after the last separator, where the separator is "/" or, on Windows,
        /// also "\". Example: "res/ui/main.png" gives "main.png" and "res/ui/" gives an empty
        /// string. A path with no separator comes back whole, because idx is -1 and Substring(0)
        /// starts at the beginning.
        /// </summary>
        public static string GetLastDirectoryPath(string path)
        {
            int i = path.LastIndexOf(Path.AltDirectorySeparatorChar);
            int j = path.LastIndexOf(Path.DirectorySeparatorChar);
            int idx = i >= j ? i : j;

            return path.Substring(idx + 1);
        }
        #endregion
    }
}

/*
 * Handles server-side file work for a web application: writing, reading, deleting and testing
 * files and folders, streaming a file to the browser as a throttled, resumable download, and
 * accepting an uploaded file with type and size checks, optional picture resizing and
 * watermarking. UpLoad is the main path. It reads the settings held in the public fields and
 * validates the posted file. It then either saves the file untouched or decodes it as an image,
 * passes it through Water_Add and, depending on PicSet, saves the original, a thumbnail scaled
 * with PicW_PicH, or both. Results come back through fields rather than return values: MsgCode,
 * Succ, FileSavePath, FileSavePath_S and the measured sizes. The small file helpers take the
 * application lock from the current HttpContext, so they need a live request.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Web;

namespace EvviTor
{
    /// <summary>
    /// An instance carries both the settings and the results of one upload. UpLoad rewrites
    /// FileName, FileExt, PicW, PicH and the path fields, so reusing an object for a second file
    /// starts from the first file's leftovers, such as a FileName that is no longer empty.
    /// </summary>
    public class FileBelrinia
    {
        /// <summary>
        /// 是否加水印。
        /// </summary>
        public bool AddWater = false;
        /// <summary>
        /// 最大允许上传图片宽度，超过这个尺寸，将被拒绝上传。
        /// </summary>
        public int MaxW;
        /// <summary>
        /// 最大允许上传图片的高度，超过这个尺寸，将被拒绝上传。
        /// </summary>
        public int MaxH;
        /// <summary>
        /// 缩略图的尺寸。
        /// </summary>
        public int MaxS;
        /// <summary>
        /// 图片大小：宽度。
        /// </summary>
        public int PicWidth = 0;
        /// <summary>
        /// 图片大小：高度。
        /// </summary>
        public int PicHeight = 0;
        /// <summary>
        /// 图片大小：宽度。
        /// </summary>
        public int PicW = 0;
        /// <summary>
        /// 图片大小：高度。
        /// </summary>
        public int PicH = 0;
        /// <summary>
        /// 文件大小，单位：字节。
        /// </summary>
        public int FileSizeByte = 0;
        /// <summary>
        /// 文件大小，单位换算为KB。
        /// </summary>
        public int FileSizeKB = 0;
        /// <summary>
        /// 流的长度，单位Byte。
        /// </summary>
        public int BufferSize = 1024;
        /// <summary>
        /// 在需要的时候，是否自动创建保存上传文件的目录。
        /// </summary>
        public bool CanCreateDir = true;
        /// <summary>
        /// 允许的文件类型，多个用半角逗号隔开。
        /// </summary>
        public string FileType = "";
        /// <summary>
        /// 允许上传的文件保存路径。
        /// </summary>
        public string FilePath = "";
        /// <summary>
        /// 允许上传的文件大小限制，单位KB。
        /// </summary>
        public int MaxSizeKB = 2048;
        /// <summary>
        /// 允许作为图片进行处理的文件类型。
        /// </summary>
        public string PicType = "gif,pic,jpg,bmp,png";
        /// <summary>
        /// 图片处理方式，包括：0自动创建缩略图，1只有原图，2只有缩略图。
        /// </summary>
        public string PicSet = "0";
        /// <summary>
        /// 保存在系统里的自定义文件名，不包括扩展名。保存路径中不包含后缀名。
        /// </summary>
        public string FileName = "";
        /// <summary>
        /// 保存在系统里的自定义缩略图的文件名，不包括扩展名。
        /// </summary>
        public string FileName_S = "";
        /// <summary>
        /// 从客户端上取到的原始文件的扩展名。
        /// </summary>
        public string FileExt = "";
        /// <summary>
        /// 可以用这个属性来指定上传的文件保存在系统里时，使用一个新的扩展名。
        /// </summary>
        public string NewFileExt = "";
        /// <summary>
        /// 把执行的结果代码储存下来。
        /// </summary>
        public string MsgCode = "";
        /// <summary>
        /// 文件保存路径：包含文件名和后缀名。
        /// </summary>
        public string FileSavePath = "";
        /// <summary>
        /// 缩略图保存路径：包含文件名和后缀名。
        /// </summary>
        public string FileSavePath_S = "";
        /// <summary>
        /// 上传是否成功。
        /// </summary>
        public bool Succ = false;

        public FileBelrinia()
        {
        }
        /// <summary>
        /// Takes the application lock so concurrent requests do not create the folder at the same
        /// moment. Any exception from Directory.CreateDirectory is swallowed, so the result is true
        /// whether or not the folder was made; an existing folder is not an error for
        /// CreateDirectory.
        /// </summary>
        public bool CreateDir(string Path)
        {
            System.Web.HttpContext.Current.Application.Lock();
            try
            {
                Directory.CreateDirectory(Path);
            }
            catch (Exception)
            {
            }
            System.Web.HttpContext.Current.Application.UnLock();
            return true;
        }
        /// <summary>
        /// 创建一个文件。
        /// </summary>
        public bool Create(String Path, String FileName, String TXT)
        {
            // Folder creation errors are ignored here and only the write decides the result. Path
            // is used only for the folder, so FileName must already be a full path, normally one
            // inside Path.
            System.Web.HttpContext.Current.Application.Lock();
            try
            {
                Directory.CreateDirectory(Path);
            }
            catch (Exception)
            {
            }
            try
            {
                // A StreamWriter opened on a path creates the file or replaces its whole content,
                // writing UTF-8 by default. Any exception from opening or writing makes the method
                // return false.
                using (StreamWriter outfile = new StreamWriter(FileName))
                {
                    outfile.Write(TXT);
                    outfile.Close();
                }
            }
            catch (Exception)
            {
                return false;
            }
            System.Web.HttpContext.Current.Application.UnLock();
            return true;
        }
        /// <summary>
        /// 创建一个文件：不会创建目录。
        /// </summary>
        public bool Create(String FileName, String TXT)
        {
            // Same write as the three-argument overload but without creating the folder, so a
            // missing directory makes the StreamWriter throw and the method return false.
            System.Web.HttpContext.Current.Application.Lock();
            try
            {
                using (StreamWriter outfile = new StreamWriter(FileName))
                {
                    outfile.Write(TXT);
                    outfile.Close();
                }
            }
            catch (Exception)
            {
                return false;
            }
            System.Web.HttpContext.Current.Application.UnLock();
            return true;
        }
        /// <summary>
        /// 删除指定文件。
        /// </summary>
        public bool Del(String FileName)
        {
            System.Web.HttpContext.Current.Application.Lock();
            try
            {
                // File.Delete does not throw for a file that does not exist, so a missing file
                // still yields true. False comes from errors such as a bad path, a file in use or
                // missing permission.
                File.Delete(FileName);
            }
            catch (Exception)
            {
                return false;
            }
            System.Web.HttpContext.Current.Application.UnLock();
            return true;
        }


        public bool Del_Dir(string Path)
        {
            try
            {
                DirectoryInfo di = new DirectoryInfo(Path);
                // Delete(true) removes the folder with all its files and subfolders; a missing
                // folder throws and yields false.
                di.Delete(true);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 读取文件：将返回一个大字符串。
        /// </summary>
        public string Read(String FileName, int BufferSize)
        {
            StringBuilder fc = new StringBuilder();
            try
            {
                // The BufferSize used below is the parameter, not the field of the same name.
                // FileShare.Read lets other readers open the file meanwhile, and a missing file
                // throws and ends with an empty string.
                using (FileStream fs = File.Open(FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    long size = fs.Length;
                    Byte[] Buffer = new Byte[BufferSize];
                    UTF8Encoding temp = new UTF8Encoding(true);
                    // One Decoder is kept for the whole file, so a multi-byte character split
                    // across two chunks is still decoded correctly. Chars is sized by
                    // GetMaxCharCount so one full chunk always fits.
                    Decoder dec = temp.GetDecoder();
                    Char[] Chars = new Char[temp.GetMaxCharCount(BufferSize)];
                    // The loop counts down the length taken at opening: a 2500-byte file with a
                    // 1024-byte buffer is read as 1024, 1024 and 452 bytes. Any exception is
                    // swallowed and the text gathered so far is returned.
                    while (size > 0)
                    {
                        int bytes = fs.Read(Buffer, 0, Buffer.Length);
                        fc.Append(Chars, 0, dec.GetChars(Buffer, 0, bytes, Chars, 0));
                        size -= bytes;
                    }
                    fs.Close();
                }
            }
            catch (Exception)
            {
            }
            return fc.ToString();
        }

        /// <summary>
        /// 用于下载文件。
        /// 
        /// 支持断点续传，超大文件也可以正常下载。
        /// </summary>
        /// <param name="FileName">文件名称</param>
        /// <param name="FullPath">服务器的路径</param>
        /// <param name="_speed">下载速度</param>
        /// <returns>True:成功 False:失败</returns>
        public bool Read(string FileName, string FullPath, long _speed)
        {
            try
            {
                // FileShare.ReadWrite lets the file be opened even while another process is
                // writing it.
                using (FileStream myFile = new FileStream(FullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (BinaryReader br = new BinaryReader(myFile))
                    {
                        try
                        {
                            //告知客户端支持断点续传
                            HttpContext.Current.Response.AddHeader("Accept-Ranges", "bytes");
                            //定义缓冲流，先禁用
                            HttpContext.Current.Response.Buffer = false;

                            // The pause per packet is 10240 / _speed milliseconds in integer
                            // division. A _speed of 1024 gives 10 ms per 10240 bytes, about 1000
                            // KB per second before write time. A _speed above 10240 gives 0 and no
                            // pause, and 0 throws, which the catch turns into false.
                            long fileLength = myFile.Length;
                            long startBytes = 0;
                            //每次传输的字节数
                            int pack = 10240;
                            //设置休息时间
                            int sleep = (int)(pack / _speed);

                            if (HttpContext.Current.Request.Headers["Range"] != null)
                            {
                                HttpContext.Current.Response.StatusCode = 206;

                                string[] range = HttpContext.Current.Request.Headers["Range"].Split(new char[] { '=', '-' });
                                // A header such as "bytes=500-" splits on '=' and '-' into
                                // "bytes", "500" and "", so range[1] is the first byte to send.
                                // Any end value after the dash is ignored and the rest of the file
                                // is sent.
                                startBytes = Convert.ToInt64(range[1]);
                            }

                            // Content-Length counts only the bytes still to send: a 25000-byte
                            // file resumed at 500 announces 24500.
                            HttpContext.Current.Response.AddHeader("Content-Length", (fileLength - startBytes).ToString());

                            // Content-Range is added only for a nonzero start, so a request with
                            // "bytes=0-" gets status 206 without it.
                            if (startBytes != 0)
                            {
                                HttpContext.Current.Response.AddHeader("Content-Range", string.Format(" bytes {0}-{1}/{2}", startBytes, fileLength - 1, fileLength));
                            }

                            //使连接保持活动状态。
                            HttpContext.Current.Response.AddHeader("Connection", "Keep-Alive");
                            //设置内容的编码类型
                            HttpContext.Current.Response.ContentType = "application/octet-stream";
                            //添加标明被下载文件的文件尾缀的头
                            HttpContext.Current.Response.AddHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(FileName, System.Text.Encoding.UTF8));

                            // Seeking to startBytes makes the stream begin where the client left
                            // off.
                            br.BaseStream.Seek(startBytes, SeekOrigin.Begin);

                            // One extra round covers the remainder. 25000 bytes from 0 gives 25000
                            // / 10240 = 2, plus 1 = 3 rounds of 10240, 10240 and 4520 bytes. When
                            // the length is an exact multiple, the last ReadBytes returns an empty
                            // array.
                            int maxCount = (int)((fileLength - startBytes) / pack) + 1;

                            for (int i = 0; i < maxCount; i++)
                            {
                                // With Response.Buffer off, each packet is sent as it is written.
                                // When the client has gone, setting i to maxCount ends the loop
                                // without reading further.
                                if (HttpContext.Current.Response.IsClientConnected)
                                {
                                    //从服务器端读取文件数据
                                    HttpContext.Current.Response.BinaryWrite(br.ReadBytes(pack));
                                    //线程休眠指定的时间
                                    System.Threading.Thread.Sleep(sleep);
                                }
                                else
                                {
                                    i = maxCount;
                                }
                            }
                        }
                        catch
                        {
                            // Any failure while sending, including a Range value that
                            // Convert.ToInt64 cannot parse, returns false. The finally block still
                            // closes the reader and the file.
                            return false;
                        }
                        finally
                        {
                            br.Close();
                            myFile.Close();

                        }
                    }
                }
            }
            catch
            {
                // Reached when the file cannot be opened, for example when it is missing.
                return false;
            }

            // True also when the client disconnected partway, since that path throws nothing.
            return true;
        }


        /// <summary>
        /// 判断某文件是否存在，将返回真假值。
        /// </summary>
        public bool Exists(String FileName)
        {
            // File.Exists returns false rather than throwing for a null, empty or inaccessible
            // path.
            return File.Exists(FileName);
        }
        /// <summary>
        /// 上传文件，将包括判断和处理，所以要给出全部的设置参数，否则使用默认值。
        /// </summary>
        public void UpLoad(HttpPostedFile UpFile)
        {
            // A missing or empty upload returns without touching MsgCode or Succ.
            if ((UpFile == null) || (UpFile.ContentLength < 1))
            {
                return;
            }
            string File_Ext = "";
            // FileExt keeps the dot and is lowercased, so "Photo.JPG" gives ".jpg". FileName falls
            // back to the client's base name "Photo" only when no name was set.
            FileExt = System.IO.Path.GetExtension(UpFile.FileName).ToString().ToLower();
            if (FileName == "")
            {
                FileName = System.IO.Path.GetFileNameWithoutExtension(UpFile.FileName).ToString();
            }
            FileName.ToLower();
            // File_Ext keeps the dot and is what goes into the saved paths, so a NewFileExt must
            // include its own dot, for example ".dat".
            File_Ext = FileExt;
            if (NewFileExt != "")
            {
                File_Ext = NewFileExt;
            }
            // From here FileExt has no dot ("jpg"), the form that is checked against the
            // comma-separated FileType and PicType lists.
            FileExt = FileExt.Replace(".", "");
            Str ST = new Str();
            // FileType "*.*" turns the type check off; any other value must list the extension for
            // the upload to go on.
            if (FileType != "*.*")
            {
                if (ST.IsIn(FileExt, FileType) == false)
                {
                    MsgCode = "非法文件！上传失败！";
                    return;
                }
            }
            FileSizeByte = UpFile.ContentLength;

            // The KB count always rounds up by one. 100 bytes gives 1 and 2048 bytes gives 3. With
            // MaxSizeKB 2048, 2047 * 1024 bytes gives 2048 and passes, but exactly 2048 * 1024
            // bytes gives 2049 and is refused.
            FileSizeKB = (FileSizeByte / 1024) + 1;
            if (FileSizeKB > MaxSizeKB)
            {
                MsgCode = "文件超过了规定的大小！上传失败！";
                return;
            }
            // With CanCreateDir false the folder must already exist. Otherwise an existing folder
            // is fine, and only a creation error stops the upload.
            if (CanCreateDir == true)
            {
                try
                {
                    Directory.CreateDirectory(FilePath);
                }
                catch (Exception)
                {
                    MsgCode = "磁盘权限不足！无法创建目录！";
                    return;
                }
            }
            // Extensions not in PicType are saved byte for byte with SaveAs and never decoded.
            // FileSavePath_S is filled too, but nothing is written there.
            if (ST.IsIn(FileExt, PicType) == false)
            {
                FileSavePath = FilePath + "\\" + FileName + File_Ext;
                FileSavePath_S = FilePath + "\\" + FileName_S + File_Ext;
                UpFile.SaveAs(FileSavePath);
                MsgCode = "文件已上传成功！";
                Succ = true;
                return;
            }
            System.Drawing.Image Pic, Pic_S;
            try
            {
                // Decoding through System.Drawing is the content check for pictures: a file with a
                // picture extension that is not a readable image stops here. PicW and PicH start
                // as copies of the real size and may later be shrunk for the thumbnail, while
                // PicWidth and PicHeight keep the original size for Water_Add.
                Pic = System.Drawing.Image.FromStream(UpFile.InputStream);
                PicWidth = Pic.Width;
                PicHeight = Pic.Height;
                PicW = PicWidth;
                PicH = PicHeight;
            }
            catch (Exception)
            {
                MsgCode = "文件有可疑代码！";
                return;
            }
            // The watermark goes on the full-size image before any saving, so every later save and
            // thumbnail made from Pic carries it.
            Pic = Water_Add(Pic);
            switch (PicSet)
            {
                case "0":
                    // MaxW and MaxH default to 0, so they must be set before this mode can accept
                    // any picture.
                    if (PicW > MaxW)
                    {
                        MsgCode = "上传失败！图片太宽！";
                        return;
                    }
                    if (PicH > MaxH)
                    {
                        MsgCode = "上传失败！图片太高！";
                        return;
                    }
                    if (FileExt != ".bmp")
                    {
                        FileSavePath = FilePath + "\\" + FileName + File_Ext;
                        FileSavePath_S = FilePath + "\\" + FileName_S + File_Ext;
                        // Image.Save with only a path writes in the format the image was decoded
                        // from, when an encoder for it exists, not in the one File_Ext names.
                        Pic.Save(SavePath(FileSavePath));
                    }
                    else
                    {
                        FileExt = ".jpg";
                        FileSavePath = FilePath + "\\" + FileName + File_Ext;
                        FileSavePath_S = FilePath + "\\" + FileName_S + File_Ext;
                        Pic_S = Pic.GetThumbnailImage(PicW, PicH, null, new System.IntPtr(0));
                        Pic_S = Water_Add(Pic_S);
                        Pic_S.Save(SavePath(FileSavePath), ImageFormat.Jpeg);
                    }
                    MsgCode = "上传成功！";
                    Succ = true;
                    break;
                case "1":
                    // Mode 1 writes only to FileSavePath_S. A picture within MaxS on both sides is
                    // saved at full size, and a larger one is scaled down and saved as JPEG.
                    if (PicW <= MaxS && PicH <= MaxS)
                    {
                        if (FileExt != ".bmp")
                        {
                            FileSavePath_S = FilePath + "\\" + FileName_S + File_Ext;
                            Pic.Save(SavePath(FileSavePath_S));
                        }
                        else
                        {
                            FileExt = ".jpg";
                            FileSavePath = FilePath + "\\" + FileName + File_Ext;
                            FileSavePath_S = FilePath + "\\" + FileName_S + File_Ext;
                            Pic_S = Pic.GetThumbnailImage(PicW, PicH, null, new System.IntPtr(0));
                            Pic_S = Water_Add(Pic_S);
                            Pic_S.Save(SavePath(FileSavePath_S), ImageFormat.Jpeg);
                        }
                    }
                    else
                    {
                        // PicW_PicH shrinks PicW and PicH in place so the longer side equals MaxS.
                        // GetThumbnailImage then builds the resized copy, and Water_Add runs again
                        // on it, judged by the original PicWidth and PicHeight.
                        PicW_PicH(ref PicW, ref PicH, MaxS);
                        if (FileExt == ".bmp")
                        {
                            FileExt = ".jpg";
                        }
                        FileSavePath = FilePath + "\\" + FileName + File_Ext;
                        FileSavePath_S = FilePath + "\\" + FileName_S + File_Ext;
                        Pic_S = Pic.GetThumbnailImage(PicW, PicH, null, new System.IntPtr(0));
                        Pic_S = Water_Add(Pic_S);
                        Pic_S.Save(SavePath(FileSavePath_S), ImageFormat.Jpeg);
                    }
                    MsgCode = "上传成功！自动生成了缩略图！";
                    Succ = true;
                    break;
                case "2":
                    // Mode 2 first saves the full picture to FileSavePath, then a copy or
                    // thumbnail to FileSavePath_S by the same MaxS rule as mode 1. If FileName_S
                    // equals FileName, both paths are the same and the second save writes over the
                    // first.
                    if (FileExt != ".bmp")
                    {
                        FileSavePath = FilePath + "\\" + FileName + File_Ext;
                        FileSavePath_S = FilePath + "\\" + FileName_S + File_Ext;
                        Pic.Save(SavePath(FileSavePath));
                    }
                    else
                    {
                        FileExt = ".jpg";
                        FileSavePath = FilePath + "\\" + FileName + File_Ext;
                        FileSavePath_S = FilePath + "\\" + FileName_S + File_Ext;
                        Pic_S = Pic.GetThumbnailImage(PicW, PicH, null, new System.IntPtr(0));
                        Pic_S = Water_Add(Pic_S);
                        Pic_S.Save(SavePath(FileSavePath), ImageFormat.Jpeg);
                    }
                    if (PicW <= MaxS && PicH <= MaxS)
                    {
                        if (FileExt != ".bmp")
                        {
                            FileSavePath = FilePath + "\\" + FileName + File_Ext;
                            FileSavePath_S = FilePath + "\\" + FileName_S + File_Ext;
                            Pic.Save(SavePath(FileSavePath_S));
                        }
                        else
                        {
                            FileExt = ".jpg";
                            FileSavePath = FilePath + "\\" + FileName + File_Ext;
                            FileSavePath_S = FilePath + "\\" + FileName_S + File_Ext;
                            Pic_S = Pic.GetThumbnailImage(PicW, PicH, null, new System.IntPtr(0));
                            Pic_S = Water_Add(Pic_S);
                            Pic_S.Save(SavePath(FileSavePath_S), ImageFormat.Jpeg);
                        }
                    }
                    else
                    {
                        PicW_PicH(ref PicW, ref PicH, MaxS);
                        if (FileExt == ".bmp")
                        {
                            FileExt = ".jpg";
                        }
                        FileSavePath = FilePath + "\\" + FileName + File_Ext;
                        FileSavePath_S = FilePath + "\\" + FileName_S + File_Ext;
                        Pic_S = Pic.GetThumbnailImage(PicW, PicH, null, new System.IntPtr(0));
                        Pic_S = Water_Add(Pic_S);
                        Pic_S.Save(SavePath(FileSavePath_S), ImageFormat.Jpeg);
                    }
                    MsgCode = "原图片上传成功！缩略图创建成功！";
                    Succ = true;
                    break;
                // Any other PicSet value saves nothing, leaving Succ false and MsgCode unchanged.
                default:
                    break;
            }
        }
        /// <summary>
        /// 给图片加上文本水印。
        /// </summary>
        /// <param name="image">一个图像对象</param>
        /// <param name="WaterTxt">水印的文本</param>
        /// <returns>返回加好水印后的图像对象。</returns>
        public System.Drawing.Image Water_Txt(System.Drawing.Image image, string WaterTxt)
        {
            // The font size is one hundredth of the width, at least 2: 800 pixels gives 8, and 150
            // gives 1, which is raised to 2.
            int pic_W = image.Width;
            int size = 2;
            size = pic_W / 100;
            if (size < 2)
            {
                size = 2;
            }
            // Graphics.FromImage throws for an image with an indexed pixel format, and nothing
            // here catches it. The text is drawn in white at (10, 10) onto the image passed in,
            // which is changed in place and returned.
            System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(image);
            graphics.DrawImage(image, 0, 0, image.Width, image.Height);
            System.Drawing.Font font = new System.Drawing.Font("Verdana", size);
            System.Drawing.Brush b = new SolidBrush(Color.White);
            graphics.DrawString(WaterTxt, font, b, 10, 10);
            graphics.Dispose();
            return image;
        }
        /// <summary>
        /// 给图片添加图片水印。
        /// </summary>
        /// <param name="image">一个图像对象</param>
        /// <param name="WaterPic">水印的文件路径。</param>
        /// <returns>返回加好水印后的图像对象。</returns>
        public System.Drawing.Image Water_Pic(System.Drawing.Image image, string WaterPic)
        {
            Web w = new Web();
            // The watermark file is looked up relative to what w.Path() returns, joined with "/".
            string path = w.Path() + "/" + WaterPic;
            try
            {
                System.Drawing.Image copyImage = System.Drawing.Image.FromFile(path);
                System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(image);
                // The watermark is drawn at its own size into the bottom-right corner of the
                // image, read from the watermark's pixel (2, 2) onward. The image is changed in
                // place.
                graphics.DrawImage(copyImage, new System.Drawing.Rectangle(image.Width - copyImage.Width, image.Height - copyImage.Height, copyImage.Width, copyImage.Height), 2, 2, copyImage.Width, copyImage.Height, System.Drawing.GraphicsUnit.Pixel);
                graphics.Dispose();
            }
            catch (Exception)
            {
                 // Any failure, such as a missing watermark file, only passes a script alert to
                 // w.Write and returns the image without a watermark.
                 w.Write("<script>alert('读不到水印文件！')</script>");
            }
            return image;
        }

        // System.Drawing saves through the native library, which does not map '\\' to the system's separator
        private static string SavePath(string p) { return p.Replace('\\', Path.DirectorySeparatorChar); }

        /// <summary>
        /// 给图片加水印：将读取水印的设置。
        /// </summary>
        public System.Drawing.Image Water_Add(System.Drawing.Image image)
        {
            string WaterPic;
            string WaterTxt;
            // These are defaults; Config.Water may overwrite any of the four through ref before
            // they are used.
            string CK = "0";
            string Size = "300";
            WaterPic = "system/config/water.gif";
            WaterTxt = "http://www.sitename.example";
            Config C = new Config();
            C.Water(ref WaterPic, ref WaterTxt, ref CK, ref Size);
            // Nothing is drawn unless AddWater is set. The picture's original PicWidth and
            // PicHeight must then both exceed the threshold, so with "300" a 400x250 image gets no
            // watermark.
            if (AddWater == true)
            {
                int s = Size == "" ? 0 : Convert.ToInt16(Size);   // setting 15 not yet saved: no watermark
                if (PicWidth > s && PicHeight > s)
                {
                    // CK "1" draws WaterTxt and "2" draws the WaterPic file. Any other value,
                    // including the default "0", leaves the image as it is.
                    switch (CK)
                    {
                        case "1":
                            return Water_Txt(image, WaterTxt);
                        case "2":
                            return Water_Pic(image, WaterPic);
                    }
                }
            }
            return image;
        }
        /// <summary>
        /// 参数传进来的是PicWidth，PicHeight以用作修改，把等比例的宽高返回。
        /// </summary>
        public void PicW_PicH(ref int PicW, ref int PicH, int MaxS)
        {
            // The longer side becomes MaxS and the other keeps the ratio in integer division.
            // 1600x1200 with MaxS 200 gives 200x150, and 600x900 gives 133x200. A square goes to
            // the else branch and becomes MaxS by MaxS. Sizes are scaled even when already below
            // MaxS, so callers check that first, as UpLoad does.
            if (PicW > PicH)
            {
                PicH = (PicH * MaxS) / PicW;
                PicW = MaxS;
            }
            else
            {
                PicW = (PicW * MaxS) / PicH;
                PicH = MaxS;
            }
        }
        /// <summary>
        /// 根据传入扩展名，判断图标文件类型：仅用于上传文件资源管理器。
        /// </summary>
        public string Exp(string Exp)
        {
            string Icon = "";
            // Lowercasing first lets ".JPG" match, and the argument must include the leading dot.
            // A null argument throws here.
            Exp = Exp.ToLower();
            // Several extensions share one icon: .zip and .ace give "rar", and .wmv gives "wav".
            // Anything unlisted falls back to "sql".
            switch (Exp)
            {
                case ".gif": Icon = "gif"; break;
                case ".jpg": Icon = "jpg"; break;
                case ".png": Icon = "png"; break;
                case ".ppt": Icon = "ppt"; break;
                case ".bmp": Icon = "bmp"; break;

                case ".wmv": Icon = "wav"; break;
                case ".wma": Icon = "wav"; break;

                case ".arj": Icon = "arj"; break;
                case ".asp": Icon = "asp"; break;
                case ".aspx": Icon = "aspx"; break;
                case ".av": Icon = "av"; break;
                case ".avi": Icon = "av"; break;
                case ".cad": Icon = "cad"; break;
                case ".chm": Icon = "chm"; break;
                case ".com": Icon = "com"; break;
                case ".dll": Icon = "dll"; break;
                case ".doc": Icon = "doc"; break;
                case ".exe": Icon = "exe"; break;
                case ".htm": Icon = "htm"; break;
                case ".html": Icon = "htm"; break;
                case ".img": Icon = "img"; break;
                case ".mdb": Icon = "mdb"; break;
                case ".mid": Icon = "mid"; break;
                case ".mp3": Icon = "mp3"; break;
                case ".mpg": Icon = "mpg"; break;
                case ".rar": Icon = "rar"; break;
                case ".zip": Icon = "rar"; break;
                case ".ace": Icon = "rar"; break;
                case ".real": Icon = "real"; break;
                case ".rm": Icon = ".real"; break;
                case ".rmvb": Icon = ".real"; break;
                case ".sql": Icon = "sql"; break;
                case ".swf": Icon = "swf"; break;
                case ".txt": Icon = "txt"; break;
                case ".wav": Icon = "wav"; break;
                case ".xls": Icon = "xls"; break;
                case ".js": Icon = "js"; break;
                default: Icon = "sql"; break;
            }
            return Icon;
        }
        /// <summary>
        /// 文件大小转换，传入字节数，返回文本。
        /// </summary>
        public string Size(long len)
        {
            // Uses decimal steps of 1000 and integer division, so values are cut down, not
            // rounded: 1500000 gives "1 MB" and 999999 gives "999 KB". The tests are strict, so
            // exactly 1000 gives "1000 Byte" and exactly 1000000 gives "1000 KB".
            int K = 1000;
            int M = 1000000;
            int G = 1000000000;
            string s;
            if (len > K)
            {
                if (len > M)
                {
                    if (len > G)
                    {
                        s = (len / G) + " GB";
                    }
                    else
                    {
                        s = (len / M) + " MB";
                    }
                }
                else
                {
                    s = (len / K) + " KB";
                }
            }
            else
            {
                s = len + " Byte";
            }
            return s;
        }
    }
}

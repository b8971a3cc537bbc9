/*
 * Turns a photo-host HTTP response, which may be gzip-compressed, into album or photo records.
 * Each public decoder first inflates the body if the header says gzip. It then decodes the bytes
 * as GB18030 text, finds a JavaScript variable assignment by its prefix, and reads the assigned
 * literal as JSON data without running any script. Array entries are copied field by field into
 * structs, and image paths go through AnalysisURL, which rewrites them onto a host chosen from the
 * entry's S value. Every step runs inside a try, so any exception comes back as a Failed status
 * with the data fields nulled.
 */
using System;
using System.IO.Compression;
using System.Text;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Com.Zenvalor.Phoebe.NetLink;

namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// Holds no fields; each call works only on its arguments and locals.
    /// </summary>
    public static class DecodeJavascript
    {
        //将流中数据读入字节数组，数组不够时加倍
        private static int ReadAllBytesFromStream(Stream stream, ref byte[] buffer)
        {
            // Use this method is used to read all bytes from a stream.
            int offset = 0;
            // offset and totalCount always advance together, so the returned count equals the
            // bytes filled from index 0 of buffer. The caller must copy exactly that many, because
            // the rest of buffer is unused space.
            int totalCount = 0;
            while (true)
            {
                // Makes room for a full 100-byte read before each call. With the caller's
                // 1,048,576-byte buffer, once offset reaches 1,048,477 (1,048,477 + 100 >
                // 1,048,576), the buffer doubles to 2,097,152. Array.Resize keeps the bytes
                // already read, and the ref parameter hands the larger array back to the caller.
                if (offset + 100 > buffer.Length)
                {
                    Array.Resize(ref buffer, buffer.Length * 2);
                }
                // A read may return fewer than 100 bytes, so offset advances by the actual count
                // rather than by 100.
                int bytesRead = stream.Read(buffer, offset, 100);
                // Zero is the end-of-stream signal; for a GZipStream it means the whole compressed
                // body has been inflated.
                if (bytesRead == 0)
                {
                    break;
                }
                offset += bytesRead;
                totalCount += bytesRead;
            }
            return totalCount;
        }

        //分析返回的url字符串
        private static string AnalysisURL(string shortURL,int s)
        {
            if (-1 != shortURL.IndexOf("http://"))
            {
                shortURL = shortURL.Substring(7);
            }

            int slashIndex = -1;
            //para1是第一个斜杠之前的URL的字符串
            string para1 = null;
            //para2是第一个斜杠到最后的URL的字符串
            string para2 = null;
            //para0是完整的URL字符串
            string para0 = null;

            // An empty string, which is also what Convert.ToString gives for a missing JSON key,
            // returns empty without building a host.
            if ("" == shortURL)
                return string.Empty;

            try
            {
                // A backslash is preferred as the separator, and a forward slash is used only when
                // no backslash exists. With neither, slashIndex stays -1, Substring throws, and
                // the catch returns an empty string.
                slashIndex = shortURL.IndexOf("\\");
                if (-1 == slashIndex)
                    slashIndex = shortURL.IndexOf("/");

                if (-1 != shortURL.Substring(0, slashIndex).IndexOf("img"))
                    return shortURL;

                //如果以数字开头
                if (shortURL[0] >= '0' && shortURL[0] <= '9')
                {
                    // Only a leading digit keeps the host part, so a host such as 12 becomes img12
                    // in the new host. A host starting with any other character is replaced by the
                    // bare img prefix.
                    para1 = shortURL.Substring(0, slashIndex);
                }
                else
                {
                    para1 = "";
                }

                // para2 starts at the separator itself, so joining host and path needs no extra
                // slash.
                para2 = shortURL.Substring(slashIndex, shortURL.Length - slashIndex);
                
                //如果s=3 用ph
                para0 = null;
                if (s == 3)
                {
                    para0 = "img" + para1 + ".ph.photohost.example";
                }
                else
                {
                    para0 = "img" + para1 + ".bimg.photohost.example";
                }

            }
            catch (Exception)
            {
                // An indexing failure yields an empty string instead of propagating, so one odd
                // path does not fail the whole list.
                return (string.Empty);
            }

            return (para0 + para2);
        }

        //读出脚本中var语句所赋的值：只作为数据读取，不执行脚本
        private static JToken ReadVarValue(string script, int varIndex)
        {
            // Takes the text after the first '=' at or after varIndex and reads only one JSON
            // value from it, so the trailing semicolon and later statements are not parsed.
            // Without any '=', IndexOf gives -1 and parsing starts at index 0 on the var keyword.
            // Parse errors propagate to the decoder's catch.
            JsonTextReader reader = new JsonTextReader(new StringReader(script.Substring(script.IndexOf('=', varIndex) + 1)));
            // Keeps date-looking strings as plain string tokens, so Convert.ToString returns them
            // as written rather than as a reformatted DateTime.
            reader.DateParseHandling = DateParseHandling.None;
            return JToken.ReadFrom(reader);
        }

        /// <summary>
        /// Returns Success with AlbumInfos null when the text has no var g_a$ assignment, and
        /// Success with one entry per array element when it has. Any exception gives Failed with
        /// AlbumInfos null. Only the first g_a$ assignment is read.
        /// </summary>
        public static GetAlbumsListResult DecodeGetAlbumsList(ResponseData responseData)
        {
            GetAlbumsListResult getAlbumsListResult = new GetAlbumsListResult();
            MemoryStream memoryStream = null;
            GZipStream gZipStream = null;
            try
            {
                string s;
                                
                // Only the exact header value gzip triggers decompression; any other value is
                // decoded as-is.
                if (responseData.httpHead.ContentEncoding == "gzip")
                {
                    memoryStream = new MemoryStream(responseData.ResponseDataArray);
                    gZipStream = new GZipStream(memoryStream, CompressionMode.Decompress);

                    //先设1M的空间来存贮解压后的数据
                    byte[] data = new byte[1048576];
                    // result trims the oversized buffer to the bytes actually inflated, so
                    // GetString does not also decode the unused zero tail.
                    int iLength = ReadAllBytesFromStream(gZipStream, ref data);
                    byte[] result = new byte[iLength];
                    Array.Copy(data, result, iLength);
                    // Both branches decode as GB18030, so the variable search and JSON parse see
                    // the same characters whether or not the body was compressed.
                    s = System.Text.Encoding.GetEncoding("GB18030").GetString(result);
                }
                else
                {
                    s = System.Text.Encoding.GetEncoding("GB18030").GetString(responseData.ResponseDataArray);
                }

                int varIndex = s.IndexOf("var g_a$");
                if (varIndex == -1)
                {
                    getAlbumsListResult.AlbumInfos = null;
                }
                else
                {
                    // The cast requires the assigned value to be an array; an object or string
                    // literal throws InvalidCastException and the result becomes Failed.
                    JArray AlbumInfoArray = (JArray)ReadVarValue(s, varIndex);
                    int length = AlbumInfoArray.Count;
                    // AlbumInfo is a struct, so each slot is written in place through its index.
                    // Filling a local copy instead would leave the array unchanged.
                    getAlbumsListResult.AlbumInfos = new AlbumInfo[length];
                    JToken tempObj = null;
                    for (int index = 0; index < length; ++index)
                    {
                        tempObj = AlbumInfoArray[index];
                        // A missing key gives a null token, which Convert turns into 0 or an empty
                        // string. A value that cannot be converted throws and fails the whole
                        // list.
                        getAlbumsListResult.AlbumInfos[index].Id = Convert.ToInt64(tempObj["id"]);
                        getAlbumsListResult.AlbumInfos[index].Name = Convert.ToString(tempObj["name"]);
                        getAlbumsListResult.AlbumInfos[index].S = Convert.ToInt32(tempObj["s"]);
                        getAlbumsListResult.AlbumInfos[index].Desc = Convert.ToString(tempObj["desc"]);
                        getAlbumsListResult.AlbumInfos[index].St = Convert.ToInt32(tempObj["st"]);
                        getAlbumsListResult.AlbumInfos[index].Au = Convert.ToInt32(tempObj["au"]);
                        getAlbumsListResult.AlbumInfos[index].Count = Convert.ToInt32(tempObj["count"]);
                        getAlbumsListResult.AlbumInfos[index].T = Convert.ToInt64(tempObj["t"]);
                        getAlbumsListResult.AlbumInfos[index].Ut = Convert.ToInt64(tempObj["ut"]);
                        // S is assigned above the URL fields because AnalysisURL reads it to pick
                        // the image host.
                        getAlbumsListResult.AlbumInfos[index].Curl = AnalysisURL(Convert.ToString(tempObj["curl"]),
                            getAlbumsListResult.AlbumInfos[index].S);
                        getAlbumsListResult.AlbumInfos[index].Surl = AnalysisURL(Convert.ToString(tempObj["surl"]),
                            getAlbumsListResult.AlbumInfos[index].S);
                        getAlbumsListResult.AlbumInfos[index].Dmt = Convert.ToInt64(tempObj["dmt"]);
                        getAlbumsListResult.AlbumInfos[index].Alc = Convert.ToInt32(tempObj["alc"]);
                        getAlbumsListResult.AlbumInfos[index].Comm = Convert.ToString(tempObj["comm"]);
                        getAlbumsListResult.AlbumInfos[index].Comdmt = Convert.ToInt64(tempObj["comdmt"]);
                        getAlbumsListResult.AlbumInfos[index].Kw = Convert.ToString(tempObj["kw"]);
                        getAlbumsListResult.AlbumInfos[index].Purl = Convert.ToString(tempObj["purl"]);
                    }
                }

                getAlbumsListResult.decodeJsStatus = DecodeJsStatus.Success;


            }
            catch (Exception)
            {
                // Albums already filled are discarded, so a Failed result from this method carries
                // no album data.
                getAlbumsListResult.decodeJsStatus = DecodeJsStatus.Failed;
                getAlbumsListResult.AlbumInfos = null;
                return getAlbumsListResult;
            }

            finally
            {
                // Runs after either return path, so the decompression streams are closed on
                // success and on failure.
                if (gZipStream != null)
                    gZipStream.Close();
                if (memoryStream != null)
                    memoryStream.Close();
            }

            return getAlbumsListResult;
        }

        /// <summary>
        /// Handles three shapes of text. With no var g_p$, both outputs stay null. With exactly
        /// one, the assignment holds either the sort string or the photo array. With several, the
        /// text before the last one supplies Sort and the last one supplies the photos.
        /// </summary>
        public static GetPhotosListResult DecodeGetPhotosList(ResponseData responseData)
        {
            GetPhotosListResult getPhotosListResult = new GetPhotosListResult();
            MemoryStream memoryStream = null;
            GZipStream gZipStream = null;

            try
            {
                string s;

                
                if (responseData.httpHead.ContentEncoding == "gzip")
                {
                    memoryStream = new MemoryStream(responseData.ResponseDataArray);
                    gZipStream = new GZipStream(memoryStream, CompressionMode.Decompress);

                    //先设1M的空间来存贮解压后的数据
                    byte[] data = new byte[1048576];
                    int iLength = ReadAllBytesFromStream(gZipStream, ref data);
                    byte[] result = new byte[iLength];
                    Array.Copy(data, result, iLength);
                    s = System.Text.Encoding.GetEncoding("GB18030").GetString(result);
                }
                else
                {
                    s = System.Text.Encoding.GetEncoding("GB18030").GetString(responseData.ResponseDataArray);
                }

                int varIndex = s.IndexOf("var g_p$");
                if (varIndex == -1)
                {
                    getPhotosListResult.Sort = null;
                    getPhotosListResult.PhotoInfos = null;
                }
                else if (varIndex != -1 && s.IndexOf("var g_p$", varIndex + 8) == -1)
                {
                    // suffixIndex points just past the 8-character prefix var g_p$. The search
                    // below runs from there through the first '=' of the whole text, asking
                    // whether the name's suffix contains s. For example, var g_p$s = ... is read
                    // as the sort string, while var g_p$ = [...] is read as the photo array.
                    int suffixIndex = varIndex + 8;
                    //判断是不是有sort
                    if (s.IndexOf("s", suffixIndex, s.IndexOf("=") - suffixIndex + 1) != -1)
                    {
                        // The string cast throws for an array or object value, which marks the
                        // result Failed.
                        getPhotosListResult.Sort = (string)ReadVarValue(s, varIndex);
                        getPhotosListResult.PhotoInfos = null;
                    }
                    else
                    {
                        getPhotosListResult.Sort = null;
                        JArray PhotoInfoArray = (JArray)ReadVarValue(s, varIndex);
                        int length = PhotoInfoArray.Count;
                        getPhotosListResult.PhotoInfos = new PhotoInfo[length];
                        JToken tempObj = null;
                        for (int index = 0; index < length; ++index)
                        {
                            tempObj = PhotoInfoArray[index];
                            getPhotosListResult.PhotoInfos[index].Id = Convert.ToInt64(tempObj["id"]);
                            getPhotosListResult.PhotoInfos[index].S = Convert.ToInt32(tempObj["s"]);
                            // As in the album decoder, S is set first because each URL field below
                            // is rewritten with it.
                            getPhotosListResult.PhotoInfos[index].Ourl = AnalysisURL(Convert.ToString(tempObj["ourl"]),
                                getPhotosListResult.PhotoInfos[index].S);
                            getPhotosListResult.PhotoInfos[index].Ow = Convert.ToInt32(tempObj["ow"]);
                            getPhotosListResult.PhotoInfos[index].Oh = Convert.ToInt32(tempObj["oh"]);
                            getPhotosListResult.PhotoInfos[index].Murl = AnalysisURL(Convert.ToString(tempObj["murl"]),
                                getPhotosListResult.PhotoInfos[index].S);
                            getPhotosListResult.PhotoInfos[index].Surl = AnalysisURL(Convert.ToString(tempObj["surl"]),
                                getPhotosListResult.PhotoInfos[index].S);
                            getPhotosListResult.PhotoInfos[index].Turl = AnalysisURL(Convert.ToString(tempObj["turl"]),
                                getPhotosListResult.PhotoInfos[index].S);
                            getPhotosListResult.PhotoInfos[index].Qurl = AnalysisURL(Convert.ToString(tempObj["qurl"]),
                                getPhotosListResult.PhotoInfos[index].S);
                            getPhotosListResult.PhotoInfos[index].Desc = Convert.ToString(tempObj["desc"]);
                            getPhotosListResult.PhotoInfos[index].T = Convert.ToInt64(tempObj["t"]);
                            // Comm is filled from the JSON key com, not comm as in the album
                            // records.
                            getPhotosListResult.PhotoInfos[index].Comm = Convert.ToString(tempObj["com"]);
                            getPhotosListResult.PhotoInfos[index].Comdmt = Convert.ToInt64(tempObj["comdmt"]);
                            getPhotosListResult.PhotoInfos[index].Exif = Convert.ToString(tempObj["exif"]);
                            getPhotosListResult.PhotoInfos[index].Kw = Convert.ToString(tempObj["kw"]);
                        }
                    }
                }
                else
                {
                    // With two or more assignments, only the last is taken as the photo array, and
                    // any assignments between the first and last are not read.
                    int lastVarIndex = s.LastIndexOf("var g_p$");
                    //首先是获取Sort
                    string s1 = s.Substring(0, lastVarIndex);
                    // Reading from 0 takes the value after the first '=' in this leading part, so
                    // the sort assignment must come before any other '=' there.
                    getPhotosListResult.Sort = (string)ReadVarValue(s1, 0);

                    //然后获取数组对象信息
                    s1 = s.Substring(lastVarIndex);
                    // s1 now starts at the last var g_p$, so its first '=' belongs to that
                    // assignment.
                    JArray PhotoInfoArray = (JArray)ReadVarValue(s1, 0);
                    int length = PhotoInfoArray.Count;

                    //对数据赋值处理
                    getPhotosListResult.PhotoInfos = new PhotoInfo[length];
                    JToken tempObj = null;
                    for (int index = 0; index < length; ++index)
                    {
                        tempObj = PhotoInfoArray[index];
                        getPhotosListResult.PhotoInfos[index].Id = Convert.ToInt64(tempObj["id"]);
                        getPhotosListResult.PhotoInfos[index].S = Convert.ToInt32(tempObj["s"]);
                        getPhotosListResult.PhotoInfos[index].Ourl = AnalysisURL(Convert.ToString(tempObj["ourl"]),
                            getPhotosListResult.PhotoInfos[index].S);
                        getPhotosListResult.PhotoInfos[index].Ow = Convert.ToInt32(tempObj["ow"]);
                        getPhotosListResult.PhotoInfos[index].Oh = Convert.ToInt32(tempObj["oh"]);
                        getPhotosListResult.PhotoInfos[index].Murl = AnalysisURL(Convert.ToString(tempObj["murl"]),
                            getPhotosListResult.PhotoInfos[index].S);
                        getPhotosListResult.PhotoInfos[index].Surl = AnalysisURL(Convert.ToString(tempObj["surl"]),
                            getPhotosListResult.PhotoInfos[index].S);
                        getPhotosListResult.PhotoInfos[index].Turl = AnalysisURL(Convert.ToString(tempObj["turl"]),
                            getPhotosListResult.PhotoInfos[index].S);
                        getPhotosListResult.PhotoInfos[index].Qurl = AnalysisURL(Convert.ToString(tempObj["qurl"]),
                            getPhotosListResult.PhotoInfos[index].S);
                        getPhotosListResult.PhotoInfos[index].Desc = Convert.ToString(tempObj["desc"]);
                        getPhotosListResult.PhotoInfos[index].T = Convert.ToInt64(tempObj["t"]);
                        getPhotosListResult.PhotoInfos[index].Comm = Convert.ToString(tempObj["com"]);
                        getPhotosListResult.PhotoInfos[index].Comdmt = Convert.ToInt64(tempObj["comdmt"]);
                        getPhotosListResult.PhotoInfos[index].Exif = Convert.ToString(tempObj["exif"]);
                        getPhotosListResult.PhotoInfos[index].Kw = Convert.ToString(tempObj["kw"]);
                    }
                }

                // Also reached when nothing was found, so Success with both Sort and PhotoInfos
                // null means the page had no g_p$ variable.
                getPhotosListResult.decodeJsStatus = DecodeJsStatus.Success;

            }
            catch (Exception)
            {
                getPhotosListResult.decodeJsStatus = DecodeJsStatus.Failed;
                getPhotosListResult.PhotoInfos = null;
                getPhotosListResult.Sort = null;
                return getPhotosListResult;
            }

            finally
            {
                if (gZipStream != null)
                    gZipStream.Close();
                if (memoryStream != null)
                    memoryStream.Close();
            }

            return getPhotosListResult;
        }
    }

    /// <summary>
    /// Each field is filled from the JSON key of the same lowercase name. Curl and Surl hold
    /// addresses rewritten by AnalysisURL, while Purl keeps the raw text.
    /// </summary>
    public struct AlbumInfo
    {
        public long Id;
        public string Name;
        public string Desc;
        public int S;
        public int St;
        public int Au;
        public int Count;
        public long T;
        public long Ut;
        public string Curl;
        public string Surl;
        public long Dmt;
        public int Alc;
        public string Comm;
        public long Comdmt;
        public string Kw;
        public string Purl;
    }
    /// <summary>
    /// Both outcomes use nonzero values, so a default-initialised result, whose status is 0,
    /// matches neither Success nor Failed.
    /// </summary>
    public enum DecodeJsStatus
    {
        Success=1,
        Failed=-1,
    }

    public struct GetAlbumsListResult
    {
        public DecodeJsStatus decodeJsStatus;
        public AlbumInfo[] AlbumInfos;
    }

    public struct GetPhotosListResult
    {
        public DecodeJsStatus decodeJsStatus;
        public string Sort;
        public PhotoInfo[] PhotoInfos;
    }

    /// <summary>
    /// Ourl, Murl, Surl, Turl and Qurl hold addresses rewritten by AnalysisURL using S. Ow and Oh
    /// come from the keys ow and oh.
    /// </summary>
    public struct PhotoInfo
    {
        public long Id;
        public int S;
        public string Ourl;
        public int Ow;
        public int Oh;
        public string Murl;
        public string Surl;
        public string Turl;
        public string Qurl;
        public string Desc;
        public long T;
        public string Comm;
        public string Exif;
        public string Kw;
        public long Comdmt;
    }
}

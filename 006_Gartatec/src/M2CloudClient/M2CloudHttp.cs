/*
 * Wraps HttpWebRequest for GET and multipart POST calls that share one cookie container and an
 * optional timeout. Text responses are decoded with their charset, parsed into an M2ApiResult, and
 * their message is raised through MessageSent. Non-text responses are handed back as an open
 * stream with its length, for the caller to read and dispose. Uploads raise DataTransfered per
 * chunk, and a handler can cancel by setting IsCanceled. The request-sending methods catch
 * exceptions, raise and log them, abort the request and return a result instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using Gartatec.Xmlable;
using Gartatec.M2CloudData;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.Serialization.Formatters.Binary;
using Gartatec.Util;

namespace Gartatec.M2CloudClient
{
    public class M2CloudHttp
    {
        /// <summary>
        /// Every request built here uses this container, and it is also the lock object that
        /// serialises GetResponse across all calls locking it. If it is null when a request is
        /// sent, the lock throws and the call ends in its catch block.
        /// </summary>
        CookieContainer _cookieContainer;
        /// <summary>
        /// Chunk size for reading a response of unknown length in GetStreamData.
        /// </summary>
        const int _streamReadBuffSize = 4096;
        /// <summary>
        /// Chunk size for copying a non-memory upload stream; progress is reported once per chunk.
        /// </summary>
        const int _postWriteBuffSize = 16 * 1024;
        /// <summary>
        /// Milliseconds for HttpWebRequest.Timeout; null keeps the framework default.
        /// </summary>
        int? _timeOut = null;
        private IEventHandlerMgr<M2DataTransferedEventArgs> _DataTransferedMgr = EventHandlerMgr.Create<M2DataTransferedEventArgs>();
        private IEventHandlerMgr<M2MessageSentEventArgs> _MessageSentMgr = EventHandlerMgr.Create<M2MessageSentEventArgs>();

        public M2CloudHttp(CookieContainer cookieCtner, int? timeOut)
        {
            _cookieContainer = cookieCtner;
            _timeOut = timeOut;
        }

        public event EventHandler<M2DataTransferedEventArgs> DataTransfered
        {
            add { _DataTransferedMgr.AddHandler(value); }
            remove { _DataTransferedMgr.RemoveHandler(value); }
        }

        /// <summary>
        /// Returns true to continue, and builds no event args when nobody listens. IsCanceled is
        /// read after DeliverEvent returns, so any handler can stop the upload.
        /// </summary>
        bool OnDataTransfered(int transferedCnt, int totalCnt)
        {
            if (_DataTransferedMgr.IsEmpty)
                return true;
            M2DataTransferedEventArgs args = new M2DataTransferedEventArgs(transferedCnt, totalCnt);
            _DataTransferedMgr.DeliverEvent(this, args);
            return !args.IsCanceled;
        }

        public event EventHandler<M2MessageSentEventArgs> MessageSent
        {
            add { _MessageSentMgr.AddHandler(value); }
            remove { _MessageSentMgr.RemoveHandler(value); }
        }

        /// <summary>
        /// Raises only a non-empty message; a null result or empty text is dropped without notice.
        /// </summary>
        void SendMessage(M2ApiResult ret)
        {
            if (_MessageSentMgr.IsEmpty || ret == null || string.IsNullOrEmpty(ret.Message))
                return;
            M2MessageSentEventArgs args = new M2MessageSentEventArgs(ret.Message);
            _MessageSentMgr.DeliverEvent(this, args);
        }

        /// <summary>
        /// Same filtering as the result overload; the catch blocks use it to pass exception text to
        /// listeners.
        /// </summary>
        void SendMessage(Exception ex)
        {
            if (_MessageSentMgr.IsEmpty || ex == null || string.IsNullOrEmpty(ex.Message))
                return;
            M2MessageSentEventArgs args = new M2MessageSentEventArgs(ex.Message);
            _MessageSentMgr.DeliverEvent(this, args);
        }

        public int? TimeOut
        {
            get { return _timeOut; }
            set { _timeOut = value; }
        }

        public CookieContainer Cookies
        {
            get { return _cookieContainer; }
            set { _cookieContainer = value; }
        }

        /// <summary>
        /// Writes through XmlZip.OpenWrite; any failure is logged and reported as false instead of
        /// thrown.
        /// </summary>
        public static bool SaveCookies(CookieContainer cookies, string path)
        {
            try
            {
                using (Stream stream = XmlZip.OpenWrite(path))
                {
                    BinaryFormatter fmt = new BinaryFormatter();
                    fmt.Serialize(stream, cookies);
                    return true;
                }
            }
            catch(Exception ex)
            {
                LogCldClient.LogDebug("SaveCookies Exception", ex);
                return false;
            }
        }

        /// <summary>
        /// A missing file, or content that does not deserialize to a CookieContainer, returns false
        /// with cookies left null.
        /// </summary>
        public static bool LoadCookies(out CookieContainer cookies, string path)
        {
            cookies = null;
            if (!File.Exists(path))
                return false;
            try
            {
                using (Stream stream = File.OpenRead(path))
                {
                    BinaryFormatter fmt = new BinaryFormatter();
                    CookieContainer tmp = fmt.Deserialize(stream) as CookieContainer;
                    if (tmp == null)
                        return false;
                    cookies = tmp;
                    return true;
                }
            }
            catch (Exception ex)
            {
                LogCldClient.LogDebug("LoadCookies Exception", ex);
                return false;
            }
        }    

        /// <summary>
        /// Sends a GET and parses a text reply into the result. On a null request, a non-text reply
        /// or an exception, the result is returned without parsing.
        /// </summary>
        public M2ApiResult HttpGet(string url)
        {
            M2ApiResult ret = new M2ApiResult();
            HttpWebRequest request = null;
            try
            {
                request = BuildHttpGetRequest(url);
                if (request == null)
                    return ret;
                WebResponse response = null;
                // GetResponse throws WebException for HTTP error statuses, so those replies end in
                // the catch block instead of being parsed.
                lock (_cookieContainer)
                {
                    response = request.GetResponse();
                }
                if (response == null)
                    return ret;
                string responsr = null;
                if(!GetResponseString(response, out responsr))
                    return ret;
                ret.FromString(responsr);
                SendMessage(ret);
                return ret;
            }
            catch (Exception ex)
            {
                SendMessage(ex);
                LogCldClient.LogDebug("HttpGet as string url:{0} Exception", url);
                LogCldClient.LogDebug(ex);
                // Abort releases the connection held by a request that failed part-way.
                if (request != null)
                    request.Abort();
                return ret;
            }
        }

        /// <summary>
        /// Reads the whole binary body into a byte array, and sets Result false if the stream
        /// cannot be read. Disposing a null stream in using is allowed, so a failed request needs
        /// no extra check.
        /// </summary>
        public M2ApiResult HttpGet(string url, out byte[] data)
        {
            data = null;
            Stream stream = null;
            int len = 0;
            M2ApiResult ret = HttpGet(url, out stream, out len);
            using (stream)
            {
                if (ret.Result)
                    ret.Result = GetStreamData(stream, len, out data);
            }
            return ret;
        }

        /// <summary>
        /// Returns false only for a null or unreadable stream. A non-negative len allocates exactly
        /// len bytes, while a negative len, such as -1 for an unknown ContentLength, copies
        /// 4096-byte chunks into a MemoryStream until Read returns 0.
        /// </summary>
        public bool GetStreamData(Stream stream, int len, out byte[] ret)
        {
            ret = null;
            if (stream == null || !stream.CanRead)
                return false;
            if (len >= 0)
            {
                ret = new byte[len];
                int index = 0;
                // Read may return fewer bytes than asked, hence the loop: for len 10000 and reads
                // of 4096, 4096 and 1808, index goes 4096, 8192, 10000. A read of 0 or less stops
                // it at end of stream.
                while (index < len)
                {
                    int read = stream.Read(ret, index, len - index);
                    if (read <= 0)
                        break;
                    index += read;
                }
            }
            else
            {
                using (MemoryStream mem = new MemoryStream())
                {
                    byte[] buff = new byte[_streamReadBuffSize];
                    int count = 0;
                    while ((count = stream.Read(buff, 0, _streamReadBuffSize)) > 0)
                    {
                        mem.Write(buff, 0, count);
                    }
                    ret = mem.ToArray();
                }
            }
            return true;
        }

        /// <summary>
        /// Sends a GET that expects a binary body. On success Result is true and stream is the open
        /// response stream, which the caller must dispose. A text reply is handled as a server
        /// message: it is parsed, raised and returned without a stream.
        /// </summary>
        public M2ApiResult HttpGet(string url, out Stream stream, out int len)
        {
            stream = null;
            len = 0;
            M2ApiResult ret = new M2ApiResult();
            ret.Result = false;
            HttpWebRequest request = null;
            try
            {
                request = BuildHttpGetRequest(url);
                if (request == null)
                    return ret;
                WebResponse response = null;
                lock (_cookieContainer)
                {
                    response = request.GetResponse();
                }
                if (response == null)
                    return ret;
                // GetResponseBinary refuses text content, so a text reply falls through to the
                // string path here.
                if (!GetResponseBinary(response, out stream, out len))
                {
                    string responsr = null;
                    if(GetResponseString(response, out responsr))
                    {
                        ret.FromString(responsr);
                        SendMessage(ret);
                    }
                    return ret;
                }
                ret.Result = true;
                return ret;
            }
            catch (Exception ex)
            {
                SendMessage(ex);
                LogCldClient.LogDebug("HttpGet as binary url:{0} Exception", url);
                LogCldClient.LogDebug(ex);
                if (request != null)
                    request.Abort();
                return ret;
            }
        }

        /// <summary>
        /// Returns false without reading when the content type is not text. Otherwise it decodes
        /// the whole body with the charset from Content-Type and disposes the response stream.
        /// </summary>
        bool GetResponseString(WebResponse response, out string ret)
        {
            ret = null;
            if (!IsContentText(response))
            {
                LogCldClient.LogDebug("WebResponse url: {0} content is not text", response.ResponseUri);
                return false;
            }
            Encoding encoding = GetCoding(response.ContentType);
            using (Stream stream = response.GetResponseStream())
            {
                ret = ReadString(stream, encoding);
            }
            return true;
        }

        /// <summary>
        /// Matches "text" anywhere in the header, so text/html, text/plain and text/xml all count
        /// as text, but application/json does not.
        /// </summary>
        bool IsContentText(WebResponse response)
        {
            return response.ContentType.IndexOf("text") != -1;
        }

        string ReadString(Stream strem, Encoding encoding)
        {
            using (StreamReader reader = new StreamReader(strem, encoding))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Looks for a charset= segment among the ;-separated parts, and Substring(8) skips the
        /// eight characters of charset=. For "text/html; charset=utf-8" the part " charset=utf-8"
        /// trims to "charset=utf-8" and yields utf-8. Without a charset the body is read as UTF-8,
        /// and an unknown name makes GetEncoding throw.
        /// </summary>
        Encoding GetCoding(string contentType)
        {
            string[] datas = contentType.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string data in datas)
            {
                if (data.IndexOf("charset=") > -1)
                {
                    return Encoding.GetEncoding(data.Trim().Substring(8));
                }
            }
            return Encoding.GetEncoding("utf-8");
        }

        /// <summary>
        /// Returns null instead of throwing when the URL yields some other WebRequest type, such as
        /// one for a file: URI; callers treat null as failure.
        /// </summary>
        HttpWebRequest BuildHttpGetRequest(string url)
        {
            HttpWebRequest req = WebRequest.Create(url) as HttpWebRequest;
            if(req == null)
            {
                LogCldClient.LogDebug("BuildHttpGetRequest url :{0} return null HttpWebRequest", url);
                return null;
            }
            if (_timeOut.HasValue)
                req.Timeout = _timeOut.Value;
            req.CookieContainer = _cookieContainer;
            req.Method = "GET";
            req.ContentType = "text/html";
            return req;
        }

        /// <summary>
        /// Leaves the stream open for the caller. ContentLength is -1 when the server sends no
        /// length, and the cast keeps -1, which GetStreamData takes as read-to-end.
        /// </summary>
        bool GetResponseBinary(WebResponse response, out Stream stream, out int len)
        {
            stream = null;
            len = 0;
            if (IsContentText(response))
            {
                LogCldClient.LogDebug("WebResponse url: {0} content is not binary",response.ResponseUri);
                return false;
            }
            if (response.ContentLength > int.MaxValue)
            {
                LogCldClient.LogDebug("WebResponse url: {0} content is too large", response.ResponseUri);
                return false;
            }
            
            stream = response.GetResponseStream();
            len = (int)response.ContentLength;
            return true;
        }

        /// <summary>
        /// Picks what the private HttpPost counts as success: Text wants a parsed text reply, and
        /// Binary wants a non-text body returned as a stream.
        /// </summary>
        enum ResponseContentType { Text = 0, Binary, }
        /// <summary>
        /// The four public overloads differ only in whether a file is attached and whether a binary
        /// reply is expected; all forward to the private HttpPost.
        /// </summary>
        public M2ApiResult HttpPost(string url, IDictionary<string, string> datas)
        {
            Stream ret1;
            int len;
            return HttpPost(url, datas, null, null, out ret1, out len, ResponseContentType.Text);
        }

        public M2ApiResult HttpPost(string url, IDictionary<string, string> datas, out Stream ret, out int len)
        {
            return HttpPost(url, datas, null, null, out ret, out len, ResponseContentType.Binary);
        }

        public M2ApiResult HttpPost(string url, IDictionary<string, string> datas, Stream fileData, string fileName)
        {
            Stream ret;
            int len;
            return HttpPost(url, datas, fileData, fileName, out ret, out len, ResponseContentType.Text);
        }

        public M2ApiResult HttpPost(string url, IDictionary<string, string> datas, Stream fileData, string fileName, out Stream ret, out int len)
        {
            return HttpPost(url, datas, fileData, fileName, out ret, out len, ResponseContentType.Binary);
        }

        /// <summary>
        /// A text reply is parsed and raised, and if Binary was requested its Result is then forced
        /// false. A non-text reply with Binary requested becomes retBin with Result true. A
        /// non-text reply with Text requested returns the result with Result still false.
        /// </summary>
        M2ApiResult HttpPost(string url, IDictionary<string, string> datas, Stream fileData, string fileName, out Stream retBin, out int len, ResponseContentType type)
        {
            retBin = null;
            len = 0;
            M2ApiResult ret = new M2ApiResult();
            ret.Result = false;
            HttpWebRequest request = null;
            try
            {
                // A null request also covers an upload cancelled by a DataTransfered handler,
                // because BuildHttpPostRequest returns null in that case.
                request = BuildHttpPostRequest(url, datas, fileData, fileName);
                if (request == null)
                    return ret;
                WebResponse response = null;
                lock (_cookieContainer)
                {
                    response = request.GetResponse();
                }
                if (response == null)
                    return ret;
                if (IsContentText(response))
                {
                    string responsr = null;
                    if (GetResponseString(response, out responsr))
                    {
                        ret.FromString(responsr);
                        SendMessage(ret);
                    }
                    if(type != ResponseContentType.Text)
                        ret.Result = false;
                    return ret;
                }
                if(type == ResponseContentType.Binary)
                {
                    if(GetResponseBinary(response, out retBin, out len))
                        ret.Result = true;
                }                
                return ret;
            }
            catch (Exception ex)
            {
                SendMessage(ex);
                LogPostException(url, datas, fileName, ex);
                // The Abort call is wrapped so that a failure while aborting cannot escape the
                // catch block, and the call still returns a result.
                try
                {
                    if (request != null)
                        request.Abort();
                }
                catch (Exception)
                { }
                return ret;
            }
        }

        private void LogPostException(string url, IDictionary<string, string> datas, string fileName, Exception ex)
        {
            LogCldClient.LogDebug("HttpPost url:{0} Exception", url);
            LogPostParameters(datas, fileName);
            LogCldClient.LogDebug(ex);
        }

        /// <summary>
        /// Logs only parameter keys and the file name, never the values.
        /// </summary>
        private void LogPostParameters(IDictionary<string, string> datas, string fileName)
        {
            if (LogCldClient.IsErrorEnabled)
                return;
            if (datas != null && datas.Count > 0)
            {
                LogCldClient.LogDebug("Parameters:");
                foreach (KeyValuePair<string, string> data in datas)
                    LogCldClient.LogDebug("Key: {0}", data.Key);
            }
            if (fileName != null)
            {
                LogCldClient.LogDebug("fileName: {0}", fileName);
            }
        }

        /// <summary>
        /// The whole multipart body is sent while this method writes it, so GetResponse afterwards
        /// only reads the reply. Parts go in this order: the file (when fileData is non-null and
        /// non-empty), one part per dictionary entry, then the closing boundary. An exception or a
        /// progress-handler cancel returns null.
        /// </summary>
        HttpWebRequest BuildHttpPostRequest(string url, IDictionary<string, string> datas, Stream fileData, string fileName)
        {
            try
            {
                // Built from the current tick count in hex, so each request gets a fresh
                // delimiter.
                string strBoundary = "------------" + DateTime.Now.Ticks.ToString("x");
                HttpWebRequest req = WebRequest.Create(url) as HttpWebRequest;
                if (req == null)
                {
                    LogCldClient.LogDebug("BuildHttpPostRequest url :{0} return null HttpWebRequest", url);
                    return null;
                }
                if (_timeOut.HasValue)
                    req.Timeout = _timeOut.Value;
                // Chunked transfer lets the body be streamed without setting ContentLength first.
                req.SendChunked = true;
                req.Method = "POST";
                req.CookieContainer = _cookieContainer;
                req.ContentType = "multipart/form-data; boundary=" + strBoundary;

                using (Stream requestStream = req.GetRequestStream())
                {
                    if (fileData != null && fileData.Length > 0)
                    {
                        byte[] formItemBytes = Encoding.ASCII.GetBytes("--" + strBoundary + "\r\n");
                        requestStream.Write(formItemBytes, 0, formItemBytes.Length);

                        // The file name is used for both the form field name and the filename
                        // attribute.
                        byte[] fisrtHeader = GetFileHeaderBytes(fileName, fileName);
                        requestStream.Write(fisrtHeader, 0, fisrtHeader.Length);
                        // A MemoryStream is written in one go from ToArray, which copies from its
                        // start whatever Position is, with no progress events and no chance to
                        // cancel.
                        MemoryStream mem = fileData as MemoryStream;
                        if (mem != null)
                        {
                            requestStream.Write(mem.ToArray(), 0, (int)mem.Length);
                        }
                        else
                        {
                            byte[] buff = new byte[_postWriteBuffSize];
                            int count = 0;
                            int totalCount = (int)fileData.Length;
                            // Progress is reported before each chunk is written, so count holds
                            // the bytes already sent. For a 40000-byte file and 16384-byte chunks,
                            // handlers see 0 before reading, then 0, 16384 and 32768.
                            if (!OnDataTransfered(count, totalCount))
                                return null;
                            int cnt = 0;
                            while ((cnt = fileData.Read(buff, 0, _postWriteBuffSize)) > 0)
                            {
                                if (!OnDataTransfered(count, totalCount))
                                    return null;
                                requestStream.Write(buff, 0, cnt);
                                count += cnt;
                            }
                        }
                    }
                    if (datas != null)
                    {
                        // Each field begins with CRLF, which also ends the previous part's
                        // content; keys and values are encoded as UTF-8.
                        string strHead = "\r\n--" + strBoundary + "\r\nContent-Disposition: form-data; name=\"{0}\"\r\n\r\n{1}";
                        foreach (KeyValuePair<string, string> data in datas)
                        {
                            byte[] databytes = Encoding.UTF8.GetBytes(string.Format(strHead, data.Key, data.Value));
                            requestStream.Write(databytes, 0, databytes.Length);
                        }
                    }
                    byte[] endbytes = Encoding.UTF8.GetBytes("\r\n--" + strBoundary);
                    requestStream.Write(endbytes, 0, endbytes.Length);
                }
                return req;
            }
            catch (Exception ex)
            {
                SendMessage(ex);
                LogCldClient.LogDebug("BuildHttpPostRequest url: {0} exception", url);
                LogPostParameters(datas, fileName);
                LogCldClient.LogDebug(ex);
                return null;
            }
        }

        /// <summary>
        /// Headers for the file part: a form-data disposition with both names and an octet-stream
        /// content type, ended by the blank line that precedes the file bytes.
        /// </summary>
        byte[] GetFileHeaderBytes(string name, string fileName)
        {
            string str = "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: application/octet-stream\r\n\r\n";
            string ret = string.Format(str, name, fileName);
            return Encoding.UTF8.GetBytes(ret);
        }
    }
}

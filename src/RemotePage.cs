/*
 * Fetches a web page by GET or POST and returns its body as a string, decoded with an encoding the
 * caller names. Each request sends fixed browser-like headers, asks for gzip or deflate, turns off
 * keep-alive and sets a 10 second timeout. When no referer is given, one is built from the URL's
 * scheme and host. The response stream is wrapped in a matching decompressor before reading, and
 * the response is closed once the read ends. The shorter overloads pass an empty referer to the
 * full ones; GET errors reach the caller, while POST returns an empty string on any exception.
 */
using System;
using System.Data;
using System.Text;
using System.Net;
using System.IO;


namespace SELNERIO
{
    public class RemotePage
    {
        /// <summary>
        /// Returns the decoded body, and through strUrl the final address the response reports, so
        /// after redirects the caller learns where the page actually came from.
        /// </summary>
        public static string GetHtmlByHttpWebRequest(ref string strUrl, string strReffer, string strEncode)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(strUrl);

            /*伪装成FireFox浏览器 */
            request.Method = "GET";
            request.UserAgent = "Mozilla/5.0 (Windows NT 5.1; rv:13.0) Gecko/20100101 Firefox/13.0.1";//浏览器信息
            request.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
            request.Headers.Add("Accept-Language", "zh-cn,zh;q=0.8,en-us;q=0.5,en;q=0.3");
            request.Headers.Add("Accept-Encoding", "gzip, deflate");
            request.KeepAlive = false;//是否需要保持连接状态或者记录seesion的值
            if (strReffer == "")
            {
                request.Referer = strUrl.Split('/')[0] + "//" + strUrl.Split('/')[2] + "/";
            }
            else
            {
                request.Referer = strReffer;
            }
            request.Timeout = 10000;
            // Timeouts and error statuses throw here, and nothing in this method catches them.
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            strUrl = response.ResponseUri.OriginalString;
            string responseHtml;
            //如果是压缩后，要解压
            Stream stream = null;
            // Decompression is done by hand because only the Accept-Encoding header is set. Any
            // other or empty ContentEncoding is read unchanged.
            if (response.ContentEncoding == "gzip")
            {
                stream = new System.IO.Compression.GZipStream(response.GetResponseStream(), System.IO.Compression.CompressionMode.Decompress);
            }
            else if (response.ContentEncoding == "deflate")
            {
                stream = new System.IO.Compression.DeflateStream(response.GetResponseStream(), System.IO.Compression.CompressionMode.Decompress);
            }
            else
            {
                stream = response.GetResponseStream();
            }
            try
            {
                // strEncode must be a name Encoding.GetEncoding accepts, such as "utf-8"; an
                // unknown name throws, and the finally still closes the response.
                responseHtml = new StreamReader(stream, Encoding.GetEncoding(strEncode)).ReadToEnd();
            }
            finally
            {
                response.Close();
            }
            return responseHtml;

        }

        /// <summary>
        /// An empty referer makes the full overload derive one from strUrl's host.
        /// </summary>
        public static string GetHtmlByHttpWebRequest(ref string strUrl, string strEncode)
        {
            return GetHtmlByHttpWebRequest(ref strUrl, "", strEncode);
        }

        public static string PostHtmlByHttpWebRequest(string strUrl, string strPostData, string strReffer, string strEncode)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(strUrl);

                /*伪装成FireFox浏览器 */
                request.Method = "POST";
                request.UserAgent = "Mozilla/5.0 (Windows NT 5.2; rv:13.0) Gecko/20100101 Firefox/13.0.1";//浏览器信息
                request.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
                request.Headers.Add("Accept-Language", "zh-cn,zh;q=0.8,en-us;q=0.5,en;q=0.3");
                request.Headers.Add("Accept-Encoding", "gzip, deflate");//此设置后，"响应"将被压缩
                request.KeepAlive = false;//是否需要保持连接状态或者记录seesion的值
                if (strReffer == "")
                {
                    request.Referer = strUrl.Split('/')[0] + "//" + strUrl.Split('/')[2] + "/";
                }
                else
                {
                    request.Referer = strReffer;
                }
                request.ContentType = "application/x-www-form-urlencoded";
                // The length is the UTF-8 byte count, matching the bytes written below, so
                // non-ASCII form data is counted correctly.
                request.ContentLength = Encoding.UTF8.GetByteCount(strPostData);
                request.Timeout = 10000;
                byte[] btBodys = Encoding.UTF8.GetBytes(strPostData);
                // The body must be written and the stream closed before GetResponse sends the
                // request and waits for the reply.
                Stream stream = request.GetRequestStream();
                try
                {
                    stream.Write(btBodys, 0, btBodys.Length);
                }
                finally
                {
                    stream.Close();
                }

                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                string responseHtml;
                //如果是压缩后，要解压
                Stream streamResponse = null;
                if (response.ContentEncoding == "gzip")
                {
                    streamResponse = new System.IO.Compression.GZipStream(response.GetResponseStream(), System.IO.Compression.CompressionMode.Decompress);
                }
                else if (response.ContentEncoding == "deflate")
                {
                    streamResponse = new System.IO.Compression.DeflateStream(response.GetResponseStream(), System.IO.Compression.CompressionMode.Decompress);
                }
                else
                {
                    streamResponse = response.GetResponseStream();
                }
                try
                {
                    responseHtml = new StreamReader(streamResponse, Encoding.GetEncoding(strEncode)).ReadToEnd();
                }
                finally
                {
                    response.Close();
                }
                return responseHtml;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Same as the full POST with an empty referer, so the host-derived referer is sent.
        /// </summary>
        public static string PostHtmlByHttpWebRequest(string strUrl, string strPostData, string strEncode)
        {
            return PostHtmlByHttpWebRequest(strUrl, strPostData, "", strEncode);
        }
    }
}

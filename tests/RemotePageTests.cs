/*
 * Checks RemotePage's GET and POST helpers. They must decode plain and compressed bodies in the
 * given encoding, follow redirects while updating the url through ref, and return empty text when
 * the server is gone. GET requests reach the stub server through the default proxy that WebStub
 * sets, and POST goes to a local HttpListener.
 */
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Xunit;

namespace SELNERIO.Tests
{
	public class RemotePageTests
	{
		[Fact]
		public void GetDecodesPlainGzippedAndDeflatedBodiesAndFollowsRedirects()
		{
			string url = "http://www.meilishuo.com/aj/getGoods/catalog?frame=0&page=0&word=txu&cata_id=1";
			Assert.StartsWith("{\"catalog\": {\"totalNum\": 8,", RemotePage.GetHtmlByHttpWebRequest(ref url, "utf-8"));
			url = "http://s.click.taobao.com/click/1004";
			string page = RemotePage.GetHtmlByHttpWebRequest(ref url, "http://www.meilishuo.com/", "gbk");
			// The ref url comes back as the final address after the redirect, not the click link
			// that was requested.
			Assert.Equal("http://item.taobao.com/item.htm?id=21004&ali_trackid=1_76b6", url);
			Assert.Contains("<title>商品 ", page);
			url = "http://www.meilishuo.com/share/1001";
			Assert.StartsWith("<html><body><h1>纯棉短袖T恤</h1>", RemotePage.GetHtmlByHttpWebRequest(ref url, "utf-8"));
		}
		
		[Fact]
		public void PostSendsTheFormBodyAndReturnsEmptyOnFailure()
		{
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:18473/");
			listener.Start();
			string body = null;
			Thread server = new Thread(delegate()
			{
				HttpListenerContext context = listener.GetContext();
				body = new StreamReader(context.Request.InputStream).ReadToEnd();
				byte[] reply = Encoding.GetEncoding("gbk").GetBytes("收到 " + body);
				// The reply is deflate-compressed under that header, so a matching result shows
				// the body was inflated and read as GBK.
				context.Response.AddHeader("Content-Encoding", "deflate");
				using(Stream packed = new System.IO.Compression.DeflateStream(context.Response.OutputStream, System.IO.Compression.CompressionMode.Compress))
				{
					packed.Write(reply, 0, reply.Length);
				}
			});
			server.Start();
			try
			{
				Assert.Equal("收到 word=txu&page=1", RemotePage.PostHtmlByHttpWebRequest("http://127.0.0.1:18473/post", "word=txu&page=1", "gbk"));
				Assert.Equal("word=txu&page=1", body);
			}
			finally
			{
				listener.Stop();
			}
			// Once the listener has stopped, the POST cannot connect, and the helper returns an
			// empty string instead of throwing.
			Assert.Equal("", RemotePage.PostHtmlByHttpWebRequest("http://127.0.0.1:18473/post", "word=txu", "gbk"));
		}
	}
}

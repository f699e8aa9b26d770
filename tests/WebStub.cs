using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

[assembly: AssemblyFixture(typeof(SELNERIO.Tests.WebStub))]

namespace SELNERIO.Tests
{
	// Starts stubs/web/server.py on a free port for the test run and sends every request
	// through it, as http_proxy does for the program.
	public class WebStub : IDisposable
	{
		public static WebProxy Proxy;
		readonly Process server;
		
		public WebStub()
		{
			string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/web/server.py");
			ProcessStartInfo start = new ProcessStartInfo("python3", "\"" + script + "\" 0");
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			server = Process.Start(start);
			Proxy = new WebProxy("127.0.0.1", int.Parse(server.StandardOutput.ReadLine()));
			WebRequest.DefaultWebProxy = Proxy;
		}
		
		public void Dispose()
		{
			server.Kill();
		}
		
		// Sends requests to a listener on this machine that counts connections and answers each
		// with the given reply, or with nothing when it is null; the stand-in is restored after.
		public static int Through(string reply, Action run)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int count = 0;
			Thread accept = new Thread(delegate()
			{
				try
				{
					while(true)
					{
						Socket client = listener.AcceptSocket();
						Interlocked.Increment(ref count);
						if(reply == null) continue;
						client.Receive(new byte[4096]);
						client.Send(System.Text.Encoding.ASCII.GetBytes(reply));
						client.Close();
					}
				}
				catch(SocketException){}
			});
			accept.IsBackground = true;
			accept.Start();
			WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
			try
			{
				run();
			}
			finally
			{
				WebRequest.DefaultWebProxy = Proxy;
				listener.Stop();
			}
			return count;
		}
	}
}

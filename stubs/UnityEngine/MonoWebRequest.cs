// Stands in for Mono's HttpWebRequest as Unity 5 runs it: GetRequestStream connects to the server and throws there when
// it cannot (.NET's buffers the body and fails only in EndGetResponse); its request stream takes ReadTimeout and
// WriteTimeout (.NET's throws on them); everything else is .NET's own HttpWebRequest.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	sealed class MonoWebRequest : WebRequest, IWebRequestCreate
	{
		HttpWebRequest inner;

#pragma warning disable CA2255
		[ModuleInitializer]
		internal static void Register() { RegisterPrefix("http://", new MonoWebRequest()); }

		public WebRequest Create(Uri uri) { return new MonoWebRequest { inner = CreateHttp(uri) }; }
		public override string Method { get { return inner.Method; } set { inner.Method = value; } }
		public override string ContentType { get { return inner.ContentType; } set { inner.ContentType = value; } }
		public override long ContentLength { get { return inner.ContentLength; } set { inner.ContentLength = value; } }
		public override int Timeout { get { return inner.Timeout; } set { inner.Timeout = value; } }
		public override Stream GetRequestStream()
		{
			using (TcpClient client = new TcpClient())
			{
				// This probe connection is closed at once; the body then goes through .NET's
				// buffered stream, which sends it on a connection of its own.
				try { client.Connect(inner.RequestUri.Host, inner.RequestUri.Port); }
				catch (SocketException e) { throw new WebException(e.Message, e, WebExceptionStatus.ConnectFailure, null); }
			}
			return new RequestStream { inner = inner.GetRequestStream() };
		}
		public override WebResponse GetResponse() { return inner.GetResponse(); }
		public override IAsyncResult BeginGetResponse(AsyncCallback callback, object state) { return inner.BeginGetResponse(callback, state); }
		public override WebResponse EndGetResponse(IAsyncResult asyncResult) { return inner.EndGetResponse(asyncResult); }
		public override void Abort() { inner.Abort(); }

		sealed class RequestStream : Stream
		{
			internal Stream inner;
			/// <summary>
			/// These timeouts are only stored; no write reads them.
			/// </summary>
			public override int ReadTimeout { get; set; }
			public override int WriteTimeout { get; set; }
			public override bool CanRead { get { return false; } }
			public override bool CanSeek { get { return false; } }
			public override bool CanWrite { get { return true; } }
			public override long Length { get { throw new NotSupportedException(); } }
			public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
			public override void Flush() { inner.Flush(); }
			public override int Read(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
			public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
			public override void SetLength(long value) { throw new NotSupportedException(); }
			public override void Write(byte[] buffer, int offset, int count) { inner.Write(buffer, offset, count); }
			protected override void Dispose(bool disposing) { if (disposing) inner.Dispose(); base.Dispose(disposing); }
		}
	}
}

// Stand-in for UnityEngine's UnityWebRequest (UnityEngine.Networking): real HTTP through HttpClient.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public class UploadHandlerRaw
	{
		internal readonly byte[] data;
		public UploadHandlerRaw(byte[] data) { this.data = data; }
	}

	public class DownloadHandlerBuffer
	{
		internal byte[] data;
		public string text { get { return data == null ? null : Encoding.UTF8.GetString(data); } }
	}

	// Done when the HTTP exchange has finished. The player's frames run faster than real time, so a
	// look at isDone waits for the exchange: a run then repeats whatever the network's speed.
	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		internal Task task;
		public override bool isDone { get { task.Wait(); return true; } }
	}

	public class UnityWebRequest : IDisposable
	{
		/// <summary>
		/// Every request gives up after ten seconds, because the shared HttpClient has that fixed
		/// timeout; Unity's requests have no timeout unless their timeout property is set.
		/// </summary>
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		readonly string url, method;
		public UploadHandlerRaw uploadHandler;
		public DownloadHandlerBuffer downloadHandler;
		public long responseCode { get; private set; }
		public string error { get; private set; }
		public bool isNetworkError { get; private set; }
		public bool isHttpError { get { return responseCode >= 400; } }
		readonly Dictionary<string, string> headers = new Dictionary<string, string>();

		public UnityWebRequest(string url, string method)
		{
			this.url = url;
			this.method = method;
		}

		public void SetRequestHeader(string name, string value)
		{
			headers[name] = value;
		}

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			UnityWebRequestAsyncOperation op = new UnityWebRequestAsyncOperation();
			op.task = Task.Run(async () =>
			{
				try
				{
					HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(method), url);
					if (uploadHandler != null) message.Content = new ByteArrayContent(uploadHandler.data);
					foreach (KeyValuePair<string, string> h in headers)
						if (!message.Headers.TryAddWithoutValidation(h.Key, h.Value) && message.Content != null)
							message.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
					HttpResponseMessage response = await client.SendAsync(message);
					responseCode = (long)response.StatusCode;
					byte[] body = await response.Content.ReadAsByteArrayAsync();
					if (downloadHandler != null) downloadHandler.data = body;
					if (responseCode >= 400) error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
				}
				catch (Exception e)
				{
					isNetworkError = true;
					error = e.Message;
				}
			});
			return op;
		}

		/// <summary>
		/// Does nothing here; Unity's Dispose releases the request's native memory and its
		/// handlers.
		/// </summary>
		public void Dispose() { }
	}
}

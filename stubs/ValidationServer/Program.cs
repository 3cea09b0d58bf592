// Stand-in for the receipt-validation server the game posts purchase receipts to: it listens on 127.0.0.1 and refuses every receipt.
// Port: first command-line argument, else the VALIDATION_PORT environment variable, else 5099.
using System.Net;
using System.Text;

string setting = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("VALIDATION_PORT");
int port = string.IsNullOrEmpty(setting) ? 5099 : int.Parse(setting);

HttpListener listener = new HttpListener();
listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
listener.Start();
Console.WriteLine("[validation] listening on http://127.0.0.1:" + port + "/");

byte[] refusal = Encoding.UTF8.GetBytes("{\"status\":4000,\"message\":\"receipt refused\"}");
while (true)
{
	HttpListenerContext context = listener.GetContext();
	string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
	Console.WriteLine("[validation] " + context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + body);
	context.Response.ContentType = "application/json";
	context.Response.OutputStream.Write(refusal);
	context.Response.Close();
}

// The plain stand-in of the game's HTTP server: listens on 127.0.0.1 only. Each request (a JSON body,
// a form with the JSON in its "data" field, a GET query, or a multipart file upload) is answered with
// a JSON object: the request's fields echoed back, "ret_val" "0" (success), then the fields that
// replies.json holds for the request's "msg" and then for its "msg/cmd". It keeps no other state. A
// time written "{now}" or "{now+seconds}" / "{now-seconds}" there is made when the reply is, around today.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Web;

namespace GameServer
{
	public class Server
	{
		private readonly HttpListener listener = new HttpListener();
		private readonly JsonObject replies;

		public int Port { get; private set; }
		public string Url { get { return "http://127.0.0.1:" + Port + "/"; } }

		private Server(int port)
		{
			Port = port;
			string path = Path.Combine(AppContext.BaseDirectory, "replies.json");
			replies = File.Exists(path) ? (JsonObject)JsonNode.Parse(File.ReadAllText(path)) : new JsonObject();
		}

		/// <summary>Starts listening on 127.0.0.1:port (0 picks a free port) and answers on a background thread.</summary>
		public static Server Start(int port)
		{
			if (port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Server server = new Server(port);
			server.listener.Prefixes.Add(server.Url);
			server.listener.Start();
			new Thread(server.Loop) { IsBackground = true, Name = "GameServer" }.Start();
			return server;
		}

		public void Stop()
		{
			listener.Close();
		}

		private void Loop()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return; // stopped
				}
				try
				{
					try
					{
						byte[] body = Encoding.UTF8.GetBytes(Answer(context.Request).ToJsonString());
						context.Response.ContentType = "application/json; charset=utf-8";
						context.Response.ContentLength64 = body.Length;
						context.Response.OutputStream.Write(body, 0, body.Length);
					}
					catch (Exception e) when (!(e is ObjectDisposedException))
					{
						Console.Error.WriteLine("GameServer: " + e.Message);
						context.Response.StatusCode = 500;
					}
					context.Response.Close();
				}
				catch (Exception)
				{
					// Stopped (or the client gone) while answering: the thread ends with the listener.
					if (!listener.IsListening)
					{
						return;
					}
				}
			}
		}

		private JsonObject Answer(HttpListenerRequest request)
		{
			JsonObject reply = ReadRequest(request);
			reply["ret_val"] = "0";
			string msg = Text(reply["msg"]);
			string cmd = Text(reply["cmd"]);
			Merge(reply, replies[msg] as JsonObject);
			Merge(reply, replies[msg + "/" + cmd] as JsonObject);
			return reply;
		}

		private static JsonObject ReadRequest(HttpListenerRequest request)
		{
			JsonObject fields = new JsonObject();
			AddForm(fields, request.QueryString);
			string contentType = request.ContentType ?? string.Empty;
			if (contentType.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase))
			{
				ReadMultipart(fields, request, contentType);
				return fields;
			}
			string body;
			using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
			{
				body = reader.ReadToEnd();
			}
			// A JSON body is read as JSON whatever the content type says (curl -d sends it as a form).
			if (body.TrimStart().StartsWith("{"))
			{
				Merge(fields, JsonNode.Parse(body) as JsonObject);
			}
			else
			{
				AddForm(fields, HttpUtility.ParseQueryString(body));
			}
			return fields;
		}

		/// <summary>Form fields as strings; a "data" field holding a JSON object is merged in instead.</summary>
		private static void AddForm(JsonObject fields, NameValueCollection form)
		{
			foreach (string key in form.AllKeys)
			{
				if (key == null)
				{
					continue;
				}
				AddField(fields, key, form[key]);
			}
		}

		private static void AddField(JsonObject fields, string key, string value)
		{
			if (key == "data" && value.TrimStart().StartsWith("{"))
			{
				Merge(fields, JsonNode.Parse(value) as JsonObject);
			}
			else
			{
				fields[key] = value;
			}
		}

		/// <summary>Form parts become fields; an uploaded file is not kept, its name comes back as "url".</summary>
		private static void ReadMultipart(JsonObject fields, HttpListenerRequest request, string contentType)
		{
			string boundary = "--" + contentType.Substring(contentType.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase) + 9).Trim('"');
			string body;
			using (StreamReader reader = new StreamReader(request.InputStream, Encoding.Latin1))
			{
				body = reader.ReadToEnd();
			}
			foreach (string part in body.Split(boundary))
			{
				int split = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
				if (split < 0)
				{
					continue;
				}
				string headers = part.Substring(0, split);
				string value = part.Substring(split + 4);
				if (value.EndsWith("\r\n"))
				{
					value = value.Substring(0, value.Length - 2);
				}
				string name = HeaderValue(headers, "name");
				string fileName = HeaderValue(headers, "filename");
				if (fileName != null)
				{
					fields["url"] = fileName;
				}
				else if (name != null)
				{
					AddField(fields, name, Encoding.UTF8.GetString(Encoding.Latin1.GetBytes(value)));
				}
			}
		}

		private static string HeaderValue(string headers, string key)
		{
			string marker = " " + key + "=\"";
			int start = headers.IndexOf(marker, StringComparison.OrdinalIgnoreCase);
			if (start < 0)
			{
				marker = ";" + key + "=\"";
				start = headers.IndexOf(marker, StringComparison.OrdinalIgnoreCase);
			}
			if (start < 0)
			{
				return null;
			}
			start += marker.Length;
			return headers.Substring(start, headers.IndexOf('"', start) - start);
		}

		private static void Merge(JsonObject target, JsonObject source)
		{
			if (source == null)
			{
				return;
			}
			foreach (var entry in source)
			{
				target[entry.Key] = entry.Value == null ? null : Now(entry.Value.DeepClone());
			}
		}

		/// <summary>The node with each "{now±seconds}" in it made a time ("yyyy-MM-dd HH:mm:ss") from now.</summary>
		private static JsonNode Now(JsonNode node)
		{
			if (node is JsonObject obj)
			{
				foreach (string key in new System.Collections.Generic.List<string>(System.Linq.Enumerable.Select(obj, e => e.Key)))
				{
					obj[key] = obj[key] == null ? null : Now(obj[key].DeepClone());
				}
			}
			else if (node is JsonArray array)
			{
				for (int n = 0; n < array.Count; n++)
				{
					array[n] = array[n] == null ? null : Now(array[n].DeepClone());
				}
			}
			else if (node.GetValueKind() == System.Text.Json.JsonValueKind.String && Text(node).StartsWith("{now") && Text(node).EndsWith("}"))
			{
				string offset = Text(node).Substring(4).TrimEnd('}');
				return DateTime.Now.AddSeconds(offset.Length == 0 ? 0 : double.Parse(offset)).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
			}
			return node;
		}

		private static string Text(JsonNode node)
		{
			if (node == null)
			{
				return string.Empty;
			}
			return node.GetValueKind() == System.Text.Json.JsonValueKind.String ? node.GetValue<string>() : node.ToJsonString();
		}
	}
}

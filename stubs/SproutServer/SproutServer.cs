// Stands in for the game's account/feedback/analytics server (the user, message and stats servers of
// ServerProfile): answers every request of shared/reference/sprout-protocol.md from state kept in memory.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

namespace SproutStandIn
{
	public class SproutServer
	{
		public class Message { public string Author; public string Text; public DateTime Time; public bool Read; }
		public class MessageThread { public int Id; public string DeviceId; public string Subject; public List<Message> Messages = new List<Message>(); }

		private static readonly string[] analyticsCommands = { "new_session", "record_stat", "end_session" };

		private readonly object sync = new object();
		private readonly Dictionary<string, (int id, string pw)> users = new Dictionary<string, (int, string)>();
		private readonly List<MessageThread> threads = new List<MessageThread>();
		private readonly List<string> records = new List<string>();
		private HttpListener listener;
		private string saveRecordsFile;
		private int nextUserId = 1, nextThreadId = 1, nextSessionId = 1;

		public IReadOnlyList<string> Records { get { lock (sync) return records.ToArray(); } }

		public IReadOnlyList<MessageThread> Threads { get { lock (sync) return threads.ToArray(); } }

		public void Start(int port, string saveRecordsFile = null)
		{
			this.saveRecordsFile = saveRecordsFile;
			listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			new System.Threading.Thread(Serve) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			listener.Close();
		}

		public void AddAdminReply(int threadId, string author, string text)
		{
			lock (sync) threads.First(t => t.Id == threadId).Messages.Add(NewMessage(author, text, false));
		}

		private void Serve()
		{
			while (true)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch (Exception) { return; }

				string reply;
				if (context.Request.HttpMethod == "GET" && context.Request.Url.AbsolutePath == "/records")
				{
					reply = string.Concat(Records.Select(r => r + "\n"));
				}
				else
				{
					string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
					reply = Answer(HttpUtility.ParseQueryString(body));
				}

				byte[] data = Encoding.UTF8.GetBytes(reply);
				context.Response.StatusCode = 200;
				context.Response.ContentLength64 = data.Length;
				context.Response.OutputStream.Write(data, 0, data.Length);
				context.Response.Close();
			}
		}

		private string Answer(NameValueCollection form)
		{
			string[] words = (form["command"] ?? string.Empty).Split(' ');
			string device = form["device_id"];

			lock (sync)
			{
				switch (words[0])
				{
					case "test_connection":
						return "success";
					case "register":
						if (users.ContainsKey(form["username"])) return "Username already taken";
						users[form["username"]] = (nextUserId, form["pw"]);
						return "id " + nextUserId++;
					case "login":
						return users.TryGetValue(form["username"], out var user) && user.pw == form["pw"] ? user.id.ToString() : "-1";
					case "send_message":
						MessageThread thread = new MessageThread { Id = nextThreadId++, DeviceId = device, Subject = form["subject"] };
						thread.Messages.Add(NewMessage("me", form["message"], true));
						threads.Add(thread);
						return string.Empty;
					case "send_reply":
						threads.Find(t => t.Id.ToString() == form["thread_id"])?.Messages.Add(NewMessage("me", form["message"], true));
						return string.Empty;
					case "delete_thread":
						threads.RemoveAll(t => t.Id.ToString() == form["thread_id"] && t.DeviceId == device);
						return string.Empty;
					case "get_direct_messages":
						return Inbox(device);
					case "get_num_unread":
						return threads.Where(t => t.DeviceId == device).SelectMany(t => t.Messages).Count(m => !m.Read).ToString();
					case "recover_save":
						return RecoverSave(device);
					case "new_session":
					case "record_stat":
					case "end_session":
						return Analytics(words);
				}
				return string.Empty;
			}
		}

		private static Message NewMessage(string author, string text, bool read)
		{
			return new Message { Author = author, Text = text, Time = DateTime.Now, Read = read };
		}

		// The client has no "mark read" request: what the inbox has been sent counts as read from then on.
		private string Inbox(string device)
		{
			List<MessageThread> mine = threads.FindAll(t => t.DeviceId == device);
			StringBuilder reply = new StringBuilder(mine.Count.ToString());
			foreach (MessageThread thread in mine)
			{
				reply.Append(" thread ").Append(thread.Id).Append(' ').Append(Counted(thread.Subject)).Append(' ').Append(thread.Messages.Count);
				foreach (Message message in thread.Messages)
				{
					reply.Append(message.Read ? " READ " : " UNREAD ").Append(message.Time.ToString("yyyy-MM-dd HH:mm:ss"));
					reply.Append(' ').Append(message.Author).Append(' ').Append(Counted(message.Text));
					message.Read = true;
				}
			}
			return reply.ToString();
		}

		private static string Counted(string text)
		{
			return text.Split(' ').Length + " " + text;
		}

		// One batch holds one or more commands joined by spaces; each starts with its command word.
		private string Analytics(string[] words)
		{
			string reply = string.Empty;
			int start = 0;
			for (int i = 1; i <= words.Length; i++)
			{
				if (i < words.Length && !analyticsCommands.Contains(words[i])) continue;
				if (words[start] == "new_session") reply = "session_id " + nextSessionId++;
				records.Add(string.Join(" ", words, start, i - start));
				start = i;
			}
			return reply;
		}

		// Records file: one line per device, "<device_id> <save tokens ...>".
		private string RecoverSave(string device)
		{
			string save = saveRecordsFile == null || !File.Exists(saveRecordsFile) ? string.Empty
				: string.Join(" ", File.ReadLines(saveRecordsFile).Select(l => l.Split(' ', 2)).Where(p => p[0] == device && p.Length > 1).Select(p => p[1]));
			return save.Length > 0 ? save : " "; // a device without a record gets a save with no tokens: the client reads no body as null
		}
	}
}

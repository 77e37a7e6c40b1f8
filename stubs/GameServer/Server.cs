// Stand-in for the game's web server (GRead.regURL), the SMS gateways and the notice-image host: an HTTP proxy on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace GameServer
{
	public class User
	{
		public string userID, email, name, countrycode = "", mobile = "", dob, school, grade;
		public DateTime lastLogin;
		public List<string> devices = new List<string>();
		public List<string> attemptSnapshots = new List<string>(), treasureSnapshots = new List<string>();
		public Dictionary<string, string> chapterTimes = new Dictionary<string, string>();
		public Dictionary<int, int> watched = new Dictionary<int, int>();
		public List<Attempt> attempts = new List<Attempt>();
	}

	public class Attempt
	{
		public string id, kind, item;
		public List<Dictionary<string, string>> questions = new List<Dictionary<string, string>>();
		public Dictionary<string, string> finish;
	}

	public class Notice
	{
		public int notificationID, numtimes = 1;
		public string size = "", link = "", image = "";
	}

	public static class Server
	{
		public static string version, minVersion;
		public static List<Notice> notices;
		public static List<string> referralCodes;
		public static bool unreachable;
		public static List<(string url, Dictionary<string, string> fields)> requests = new List<(string, Dictionary<string, string>)>();
		public static Dictionary<string, User> users = new Dictionary<string, User>();
		public static Dictionary<string, Attempt> attempts = new Dictionary<string, Attempt>();
		public static Dictionary<string, Dictionary<string, string>> superBrain = new Dictionary<string, Dictionary<string, string>>();
		public static Dictionary<string, string> deviceOwners = new Dictionary<string, string>();
		public static List<(string email, string mobile)> leads = new List<(string, string)>();
		static int port;
		static TcpListener listener;
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		static Server()
		{
			Reset();
		}

		public static string ProxyUrl => "http://127.0.0.1:" + port;

		public static int Start()
		{
			if (listener != null)
				return port;
			listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			port = ((IPEndPoint)listener.LocalEndpoint).Port;
			TcpListener l = listener;
			Task.Run(async () => {
				while (true) {
					TcpClient c;
					try { c = await l.AcceptTcpClientAsync(); } catch { return; }
					_ = Task.Run(() => Serve(c));
				}
			});
			return port;
		}

		public static void Stop()
		{
			listener?.Stop();
			listener = null;
		}

		public static void Reset()
		{
			lock (requests) {
				version = "14.4";
				minVersion = "14.4";
				notices = new List<Notice>();
				referralCodes = new List<string>();
				unreachable = false;
				requests.Clear();
				users.Clear();
				attempts.Clear();
				superBrain.Clear();
				deviceOwners.Clear();
				leads.Clear();
			}
		}

		static void Serve(TcpClient client)
		{
			using (client)
			using (NetworkStream s = client.GetStream()) {
				List<byte> head = new List<byte>();
				while (head.Count < 4 || head[^1] != '\n' || head[^3] != '\n') {
					int b = s.ReadByte();
					if (b < 0)
						return;
					head.Add((byte)b);
				}
				string[] lines = Encoding.Latin1.GetString(head.ToArray()).Split("\r\n");
				string[] first = lines[0].Split(' ');
				Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				foreach (string line in lines.Skip(1).Where(x => x.Contains(':')))
					headers[line.Substring(0, line.IndexOf(':'))] = line.Substring(line.IndexOf(':') + 1).Trim();
				// Only a Content-Length body is read; a chunked body, which HTTP/1.1 allows, is
				// left unread and handled as empty.
				byte[] body = new byte[headers.TryGetValue("Content-Length", out string len) ? int.Parse(len) : 0];
				for (int read = 0; read < body.Length; ) {
					int n = s.Read(body, read, body.Length - read);
					if (n <= 0)
						return;
					read += n;
				}
				int status = 200;
				string type = "";
				byte[] answer;
				lock (requests)
					answer = Handle(first[1], headers, body, ref status, ref type);
				byte[] top = Encoding.Latin1.GetBytes("HTTP/1.1 " + status + (status == 200 ? " OK" : " Error") + "\r\nContent-Type: " + type +
					"\r\nContent-Length: " + answer.Length + "\r\nConnection: close\r\n\r\n");
				s.Write(top);
				s.Write(answer);
			}
		}

		static byte[] Handle(string target, Dictionary<string, string> headers, byte[] body, ref int status, ref string type)
		{
			type = "text/plain";
			if (unreachable) {
				status = 502;
				return Encoding.UTF8.GetBytes("Bad Gateway");
			}
			Uri uri = new Uri(target.StartsWith("http://") ? target : "http://" + headers["Host"] + target);
			Dictionary<string, string> f = new Dictionary<string, string>();
			ParseForm(uri.Query.TrimStart('?'), f);
			string text = Encoding.UTF8.GetString(body);
			string ctype = headers.TryGetValue("Content-Type", out string ct) ? ct : "";
			Match boundary = Regex.Match(ctype, "boundary=\"?([^\";]+)");
			if (ctype.StartsWith("application/x-www-form-urlencoded"))
				ParseForm(text, f);
			else if (boundary.Success)
				foreach (string part in text.Split("--" + boundary.Groups[1].Value)) {
					int i = part.IndexOf("\r\n\r\n");
					Match name = Regex.Match(part, "name=\"?([^\";\r\n]*)");
					if (i >= 0 && name.Success)
						f[name.Groups[1].Value] = part.Substring(i + 4, part.Length - i - 4 - (part.EndsWith("\r\n") ? 2 : 0));
				}
			else if (body.Length > 0)
				f["json"] = text;
			requests.Add((uri.AbsoluteUri, f));
			if (uri.AbsolutePath == "/product/functions.php") {
				type = "application/json";
				return Encoding.UTF8.GetBytes(JsonSerializer.Serialize(Answer(f.TryGetValue("action", out string a) ? a : "", f), options));
			}
			if (uri.AbsolutePath == "/sendsms/sendsms.php")
				return Encoding.UTF8.GetBytes("success");
			if (uri.Host == "api.learning-server.example") {
				type = "image/png";
				// Every path on this host gets the same small image built from zeroed pixel rows,
				// not the notice image that path names.
				return BlankPng(8, 8);
			}
			status = 404;
			return Encoding.UTF8.GetBytes("Not Found");
		}

		static void ParseForm(string s, Dictionary<string, string> f)
		{
			foreach (string pair in s.Split('&', StringSplitOptions.RemoveEmptyEntries)) {
				int i = pair.IndexOf('=');
				f[WebUtility.UrlDecode(i < 0 ? pair : pair.Substring(0, i))] = i < 0 ? "" : WebUtility.UrlDecode(pair.Substring(i + 1));
			}
		}

		static string Get(Dictionary<string, string> f, string key)
		{
			return f.TryGetValue(key, out string v) ? v : "";
		}

		static User GetUser(string id)
		{
			if (!users.TryGetValue(id, out User u))
				users[id] = u = new User { userID = id };
			return u;
		}

		static object Errors(string e)
		{
			return new { errors = new[] { e } };
		}

		static object Name(string name)
		{
			return new { data = new[] { new { name } } };
		}

		static object Answer(string action, Dictionary<string, string> f)
		{
			User u = f.ContainsKey("userID") ? GetUser(f["userID"]) : new User();
			switch (action) {
			case "login":
				bool newuser = u.lastLogin == default;
				int since = newuser ? 0 : (int)(DateTime.Now - u.lastLogin).TotalSeconds;
				u.email = Get(f, "email");
				u.name = Get(f, "name");
				u.lastLogin = DateTime.Now;
				if (Get(f, "deviceID") != "" && !u.devices.Contains(f["deviceID"]))
					u.devices.Add(f["deviceID"]);
				return new { newuser, time_since_last_login = since, u.name, u.countrycode, u.mobile, u.dob,
					school = u.school == null ? null : new { u.school, u.grade, section = "" }, device_registered = false };
			case "add_user_details":
			case "add_user_school_details":
				if (u.devices.Count > 1)
					return Errors("logged_in_elsewhere");
				if (action == "add_user_school_details") {
					u.school = Get(f, "school");
					u.grade = Get(f, "grade");
					return new { success = true };
				}
				if (!DateTime.TryParseExact(Get(f, "dob"), "yyyy-M-d", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime dob) || dob > DateTime.Now)
					return Errors("incorrect_dob");
				u.countrycode = Get(f, "countrycode");
				u.mobile = Get(f, "mobile");
				u.dob = dob.ToString("yyyy-MM-dd");
				return new { success = true };
			case "logout":
				u.devices.Remove(Get(f, "deviceID"));
				return new { success = true };
			case "use_serial_key":
				// Every serial key is refused here, so none can be redeemed.
				return Errors("invalid_serial_key");
			case "save_lead":
				leads.Add((Get(f, "emailID"), Get(f, "mobile")));
				return new { success = true };
			case "add_user_email":
				u.email = Get(f, "email");
				return new { success = true };
			case "get_version":
				return new { version, min_version_required = minVersion };
			case "get_notifications":
				return new { notifications = notices.Where(n => u.watched.GetValueOrDefault(n.notificationID) < n.numtimes).ToList() };
			case "watch_notification":
				int id = int.TryParse(Get(f, "notificationID"), out int nid) ? nid : 0;
				u.watched[id] = u.watched.GetValueOrDefault(id) + 1;
				return new { success = true };
			case "save_offline_skill_attempt_data":
			case "save_offline_treasure_attempt_data":
			case "save_chapter_times":
				JsonElement list;
				try { list = JsonDocument.Parse(Get(f, "json")).RootElement; } catch (JsonException) { return new { saved = false }; }
				if (list.ValueKind != JsonValueKind.Array)
					return new { saved = false };
				foreach (JsonElement e in list.EnumerateArray())
					if (action == "save_chapter_times")
						u.chapterTimes[e.GetProperty("chapterID").ToString()] = e.GetProperty("time").ToString();
					else
						(action == "save_offline_skill_attempt_data" ? u.attemptSnapshots : u.treasureSnapshots)
							.Add(e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText());
				return new { saved = true };
			case "attempt_skill":
			case "attempt_treasure_level":
				Attempt at = new Attempt { id = (attempts.Count + 1).ToString(), kind = action == "attempt_skill" ? "skill" : "treasure",
					item = Get(f, action == "attempt_skill" ? "skillID" : "chapterID") };
				attempts[at.id] = at;
				u.attempts.Add(at);
				return action == "attempt_skill" ? new { skillAttemptID = at.id } : (object)new { treasureAttemptID = at.id };
			case "attempt_question":
			case "finish_skill_attempt":
			case "attempt_treasure_question":
			case "finish_treasure_level_attempt":
				string kind = action.Contains("treasure") ? "treasure" : "skill";
				if (!attempts.TryGetValue(Get(f, kind + "AttemptID"), out Attempt open) || open.kind != kind || open.finish != null)
					return Errors("invalid_attempt");
				if (action.StartsWith("finish")) {
					open.finish = f;
					return new { finished = true };
				}
				open.questions.Add(f);
				return new { success = true };
			case "UpdateSuperBrain":
				superBrain[Get(f, "email_id")] = f;
				return Name("Success");
			case "getSuperBrain":
				if (!superBrain.TryGetValue(Get(f, "email_id"), out Dictionary<string, string> b) || Get(b, "appcode") != Get(f, "appcode"))
					return Name("Not Success");
				return new { data = new[] { new { emailid = b["email_id"], app_code = b["appcode"], c_lc = Get(b, "c_lc"), sword_deduction = Get(b, "sword_deduct"),
					t_lc = Get(b, "t_lc"), t_kc = Get(b, "t_kc"), superbrainiac = Get(b, "super_brainiac"), trasure_played = Get(b, "trasure_played"), cutoff_kc = Get(b, "cutoff_kc") } } };
			case "RegisterUser":
				return Name("2");
			case "updateCollectNew":
				return Name(referralCodes.Contains(Get(f, "usedcode")) ? "Success" : "Not Success");
			case "loginUser":
				string device = Get(f, "deviceid"), email = Get(f, "email");
				if (deviceOwners.TryGetValue(device, out string owner) && owner != email)
					return Name("9");
				deviceOwners[device] = email;
				return new { data = new[] { new { email } } };
			}
			return Errors("unknown_action");
		}

		static byte[] BlankPng(int w, int h)
		{
			MemoryStream z = new MemoryStream();
			using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true))
				zs.Write(new byte[(w * 4 + 1) * h]);
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk(png, "IHDR", BigEndian(w).Concat(BigEndian(h)).Concat(new byte[] { 8, 6, 0, 0, 0 }).ToArray());
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] td = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			uint crc = 0xFFFFFFFF;
			foreach (byte x in td) {
				crc ^= x;
				for (int k = 0; k < 8; k++)
					crc = (crc >> 1) ^ ((crc & 1) != 0 ? 0xEDB88320 : 0);
			}
			s.Write(BigEndian(data.Length));
			s.Write(td);
			s.Write(BigEndian((int)~crc));
		}

		static byte[] BigEndian(int v)
		{
			return new byte[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
		}
	}
}

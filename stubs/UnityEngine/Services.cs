// A plain stand-in for the Unity 3 engine API: Time, Debug, Screen, Application, device settings, PlayerPrefs, WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
		public static float time;
		public static int frameCount;
	}

	public static class Debug
	{
		public static void Log(object a_message) { Engine.Log.Add(a_message == null ? "Null" : a_message.ToString()); }
		public static void LogWarning(object a_message) { Log("Warning: " + a_message); }
		public static void LogError(object a_message) { Log("Error: " + a_message); }
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static bool showCursor = true;
	}

	public enum RuntimePlatform
	{
		OSXEditor,
		OSXPlayer,
		WindowsPlayer,
		OSXWebPlayer,
		OSXDashboardPlayer,
		WindowsWebPlayer,
		WindowsEditor,
		IPhonePlayer,
		Android
	}

	public static class Application
	{
		/// <summary>
		/// Fixed to IPhonePlayer unless the host assigns it; Unity reports the platform the game
		/// actually runs on.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.IPhonePlayer;
		public static string loadedLevelName = "";
		public static List<string> OpenedUrls = new List<string>();
		public static bool QuitRequested;

		// Within a frame it takes effect at the end of the frame.
		public static void LoadLevel(string a_name) { Engine.LoadLevel(a_name); }
		/// <summary>
		/// Only records the URL for the host to inspect; Unity opens it in the device's browser.
		/// </summary>
		public static void OpenURL(string a_url) { OpenedUrls.Add(a_url); }
		/// <summary>
		/// Only sets the flag; Unity closes the player, and ignores the call in the editor.
		/// </summary>
		public static void Quit() { QuitRequested = true; }
	}

	public static class Resources
	{
		// Nothing is loaded apart from what the scenes hold, so nothing to unload.
		public static void UnloadUnusedAssets()
		{
		}
	}

	public static class SystemInfo
	{
		public static string deviceModel = "iPhone3,1";
	}

	public enum iPhoneGeneration
	{
		Unknown,
		iPhone,
		iPhone3G,
		iPhone3GS,
		iPodTouch1Gen,
		iPodTouch2Gen,
		iPodTouch3Gen,
		iPad1Gen,
		iPhone4,
		iPodTouch4Gen,
		iPad2Gen
	}

	public enum iPhoneNetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaWiFiNetwork
	}

	public static class iPhoneSettings
	{
		public static iPhoneGeneration generation = iPhoneGeneration.iPhone4;
		public static iPhoneNetworkReachability internetReachability = iPhoneNetworkReachability.ReachableViaWiFiNetwork;
		static string s_id;

		// 40 hex digits from this machine's id, the same every run.
		public static string uniqueIdentifier
		{
			get
			{
				if (s_id == null)
				{
					string seed = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
					s_id = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(seed))).ToLowerInvariant();
				}
				return s_id;
			}
		}
	}

	// Kept in a text file, one key a line: key, type (i, f or s) and value, tab-separated and escaped.
	// Read when first used; every change writes the file.
	public static class PlayerPrefs
	{
		static string s_path = "PlayerPrefs.txt";
		static Dictionary<string, object> s_values;

		public static string FilePath
		{
			get { return s_path; }
			set
			{
				s_path = value;
				s_values = null;
			}
		}

		internal static void Forget()
		{
			s_values = null;
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (s_values == null)
				{
					s_values = new Dictionary<string, object>();
					if (File.Exists(s_path))
						foreach (string line in File.ReadAllLines(s_path))
						{
							string[] parts = line.Split('\t');
							if (parts.Length != 3)
								continue;
							string v = Unescape(parts[2]);
							if (parts[1] == "i")
								s_values[Unescape(parts[0])] = int.Parse(v);
							else if (parts[1] == "f")
								s_values[Unescape(parts[0])] = float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
							else
								s_values[Unescape(parts[0])] = v;
						}
				}
				return s_values;
			}
		}

		static void Write()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in Values)
			{
				string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				string v = pair.Value is float ? ((float)pair.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : pair.Value.ToString();
				sb.Append(Escape(pair.Key)).Append('\t').Append(type).Append('\t').Append(Escape(v)).Append('\n');
			}
			File.WriteAllText(s_path, sb.ToString());
		}

		static string Escape(string a_text)
		{
			return a_text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string a_text)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < a_text.Length; i++)
			{
				char c = a_text[i];
				if (c == '\\' && i + 1 < a_text.Length)
				{
					c = a_text[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				sb.Append(c);
			}
			return sb.ToString();
		}

		public static bool HasKey(string a_key) { return Values.ContainsKey(a_key); }

		public static int GetInt(string a_key) { return GetInt(a_key, 0); }
		public static int GetInt(string a_key, int a_default)
		{
			object v;
			return Values.TryGetValue(a_key, out v) && v is int ? (int)v : a_default;
		}

		public static float GetFloat(string a_key) { return GetFloat(a_key, 0f); }
		public static float GetFloat(string a_key, float a_default)
		{
			object v;
			return Values.TryGetValue(a_key, out v) && v is float ? (float)v : a_default;
		}

		public static string GetString(string a_key) { return GetString(a_key, ""); }
		public static string GetString(string a_key, string a_default)
		{
			object v;
			return Values.TryGetValue(a_key, out v) && v is string ? (string)v : a_default;
		}

		/// <summary>
		/// Writes the whole file on every change, whereas Unity holds changes in memory until Save
		/// is called or the application quits.
		/// </summary>
		public static void SetInt(string a_key, int a_value) { Values[a_key] = a_value; Write(); }
		public static void SetFloat(string a_key, float a_value) { Values[a_key] = a_value; Write(); }
		public static void SetString(string a_key, string a_value) { Values[a_key] = a_value; Write(); }
		public static void DeleteKey(string a_key) { Values.Remove(a_key); Write(); }
		public static void DeleteAll() { Values.Clear(); Write(); }
		public static void Save() { Write(); }
	}

	public sealed class WWWForm
	{
		internal List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();

		public void AddField(string a_name, string a_value) { m_fields.Add(new KeyValuePair<string, string>(a_name, a_value)); }
		public void AddField(string a_name, int a_value) { AddField(a_name, a_value.ToString()); }
	}

	// Fetches in the background: http(s) through HttpClient (a form is POSTed), file:// from disk.
	// A client a fetch, so each takes the proxy setting (HttpClient.DefaultProxy) in force when it starts.
	public sealed class WWW
	{
		Task m_task;
		byte[] m_bytes;
		string m_error;

		public string url;

		public WWW(string a_url) : this(a_url, null)
		{
		}

		public WWW(string a_url, WWWForm a_form)
		{
			url = a_url;
			m_task = Task.Run(async () =>
			{
				try
				{
					if (a_url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
					{
						m_bytes = File.ReadAllBytes(new Uri(a_url).LocalPath);
						return;
					}
					using HttpClient client = new HttpClient();
					HttpResponseMessage reply = a_form == null
						? await client.GetAsync(a_url)
						: await client.PostAsync(a_url, new FormUrlEncodedContent(a_form.m_fields));
					m_bytes = await reply.Content.ReadAsByteArrayAsync();
					if (!reply.IsSuccessStatusCode)
						m_error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
				}
				catch (Exception e)
				{
					m_error = e.InnerException != null ? e.InnerException.Message : e.Message;
				}
			});
		}

		public bool isDone { get { return m_task.IsCompleted; } }
		/// <summary>
		/// Jumps from 0 to 1 when the fetch ends, unlike Unity, which reports the fraction received
		/// so far.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }

		// Null until the fetch ends.
		public string error { get { return isDone ? m_error : null; } }
		public byte[] bytes { get { return isDone && m_bytes != null ? m_bytes : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		// Width and height from the PNG header; other data gives Unity's 8x8 error picture.
		public Texture2D texture
		{
			get
			{
				byte[] b = bytes;
				Texture2D tex = new Texture2D(8, 8);
				// Only the size is read and no pixels are decoded; JPEG data, which Unity decodes,
				// also gives the 8x8 picture here.
				if (b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G' && b[12] == 'I' && b[13] == 'H' && b[14] == 'D' && b[15] == 'R')
				{
					tex.width = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
					tex.height = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
				}
				tex.name = url;
				return tex;
			}
		}
	}
}

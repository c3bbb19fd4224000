// Stand-in for the rest of the engine the game touches: Debug (to the console), PlayerPrefs (in
// memory, or kept in the file that the host's part opens), AudioSource/AudioClip (volume and play
// state, no sound), Shader, Material, Collider, BoxCollider and the serialization attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message == null ? "Null" : message.ToString());
		}

		public static void LogWarning(object message)
		{
			Log("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Log("Error: " + message);
		}

		public static void LogException(Exception exception)
		{
			List<string> lines = new List<string>();
			foreach (string line in exception.ToString().Split(Environment.NewLine))
			{
				if (!line.Contains(" System.Reflection.") && !line.Contains(" System.RuntimeMethodHandle.")) lines.Add(line.Trim());
			}
			Log("Exception: " + string.Join(" | ", lines));
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_Values = new Dictionary<string, object>();
		internal static string s_File;

		// Reads the saves kept in a file ("key<TAB>type<TAB>value" a line) and keeps them there on Save.
		public static void Open(string file)
		{
			s_File = file;
			s_Values.Clear();
			if (!File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] fields = line.Split('\t', 3);
				if (fields.Length < 3) continue;
				if (fields[1] == "int") s_Values[fields[0]] = int.Parse(fields[2], CultureInfo.InvariantCulture);
				else if (fields[1] == "float") s_Values[fields[0]] = float.Parse(fields[2], CultureInfo.InvariantCulture);
				else s_Values[fields[0]] = fields[2];
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return s_Values.TryGetValue(key, out object value) && value is int found ? found : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return s_Values.TryGetValue(key, out object value) && value is float found ? found : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return s_Values.TryGetValue(key, out object value) && value is string found ? found : defaultValue;
		}

		public static void SetInt(string key, int value) { s_Values[key] = value; }
		public static void SetFloat(string key, float value) { s_Values[key] = value; }
		public static void SetString(string key, string value) { s_Values[key] = value; }
		public static bool HasKey(string key) { return s_Values.ContainsKey(key); }
		public static void DeleteKey(string key) { s_Values.Remove(key); }
		public static void DeleteAll() { s_Values.Clear(); }

		public static void Save()
		{
			if (s_File == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in s_Values)
			{
				string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
				lines.Add(pair.Key + "\t" + type + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
			}
			File.WriteAllLines(s_File, lines);
		}
	}

	// A blank clip has no sound, so its length is 0.
	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public AudioClip clip;
		public bool loop;

		private bool m_Playing;
		private float m_StartTime;

		// A clip that doesn't loop stops once its length has played.
		public bool isPlaying
		{
			get { return m_Playing && (loop || Time.time - m_StartTime < (clip != null ? clip.length : 0f)); }
		}

		public void Play()
		{
			m_Playing = true;
			m_StartTime = Time.time;
		}

		public void Stop()
		{
			m_Playing = false;
		}
	}

	public class Shader : Object
	{
	}

	public class Material : Object
	{
		public Shader shader;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}
}

namespace UnityEngine.SocialPlatforms
{
}

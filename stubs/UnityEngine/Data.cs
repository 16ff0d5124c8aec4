// Stand-in for Unity's data services (UnityEngine): Resources, TextAsset, JsonUtility (via Newtonsoft.Json), PlayerPrefs, Application.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public byte[] bytes { get; internal set; }
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		// the file path.* under Resources beside the program: a TextAsset, or a ScriptableObject filled from its JSON
		public static Object Load(string path, Type type)
		{
			string key = type.FullName + ":" + path;
			Object o;
			if (cache.TryGetValue(key, out o) && o) return o;
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(full), file = Path.GetFileName(full);
			string found = Directory.Exists(dir) ? Directory.GetFiles(dir, file + ".*").Where(f => Path.GetFileNameWithoutExtension(f) == file && !f.EndsWith(".meta")).OrderBy(f => f).FirstOrDefault() : null;
			if (found == null) return null;
			// Only TextAsset and concrete ScriptableObject types load in this stub; any other
			// type, such as a prefab or a texture, gives null, unlike Unity's Resources.Load,
			// which returns those assets too.
			if (type.IsAssignableFrom(typeof(TextAsset)))
				o = new TextAsset { text = File.ReadAllText(found), bytes = File.ReadAllBytes(found) };
			else if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract)
			{
				o = ScriptableObject.CreateInstance(type);
				JsonUtility.FromJsonOverwrite(File.ReadAllText(found), o);
			}
			else return null;
			o.name = file;
			cache[key] = o;
			return o;
		}
	}

	// Unity's JsonUtility rules: public fields and [SerializeField] private ones (no properties, no static/readonly/
	// [NonSerialized]), of serializable types; lists replaced; after loading no list, array or [Serializable]-class
	// field is null.
	public static class JsonUtility
	{
		class Resolver : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type t) { return Fields(t).Cast<MemberInfo>().ToList(); }
			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization ms)
			{
				JsonProperty p = base.CreateProperty(member, MemberSerialization.Fields);
				p.Readable = p.Writable = true;
				return p;
			}
			protected override JsonObjectContract CreateObjectContract(Type t)
			{
				JsonObjectContract c = base.CreateObjectContract(t);
				c.CreatorParameters.Clear();
				c.OverrideCreator = a => Make(t);
				return c;
			}
		}

		static readonly JsonSerializerSettings settings = new JsonSerializerSettings
		{
			ContractResolver = new Resolver(),
			ObjectCreationHandling = ObjectCreationHandling.Replace,
			MissingMemberHandling = MissingMemberHandling.Ignore,
			Culture = CultureInfo.InvariantCulture,
		};
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }
		static bool IsUnityStruct(Type t) { return t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Quaternion) || t == typeof(Color) || t == typeof(Rect); }
		static bool IsCustom(Type t) { return t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t) && !t.IsPrimitive && !t.IsEnum && t != typeof(string) && !IsUnityStruct(t) && !typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false); }
		static bool Serializable(Type t, bool element = false)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || IsUnityStruct(t)) return true;
			if (!element && t.IsArray && t.GetArrayRank() == 1) return Serializable(t.GetElementType(), true);
			if (!element && IsList(t)) return Serializable(t.GetGenericArguments()[0], true);
			return IsCustom(t);
		}
		static FieldInfo[] Fields(Type t)
		{
			FieldInfo[] fs;
			if (fieldCache.TryGetValue(t, out fs)) return fs;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type x = t; x != null && x != typeof(object) && x != typeof(Object) && x != typeof(ScriptableObject) && x != typeof(MonoBehaviour); x = x.BaseType)
				list.InsertRange(0, x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && Serializable(f.FieldType)));
			return fieldCache[t] = list.ToArray();
		}
		static object Make(Type t)
		{
			if (typeof(ScriptableObject).IsAssignableFrom(t)) return ScriptableObject.CreateInstance(t);
			return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
		}

		// fills null lists, arrays and serializable-class fields (and list elements), to Unity's depth limit
		static object Fill(object o, int depth)
		{
			if (o == null || depth > 10) return o;
			foreach (FieldInfo f in Fields(o.GetType()))
			{
				Type t = f.FieldType;
				if (t.IsPrimitive || t.IsEnum || t == typeof(string) || IsUnityStruct(t)) continue;
				object v = f.GetValue(o);
				if (v == null) v = t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : IsList(t) ? Activator.CreateInstance(t) : Make(t);
				if (v is IList)
				{
					IList l = (IList)v;
					Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
					if (IsCustom(et)) for (int i = 0; i < l.Count; i++) l[i] = Fill(l[i] ?? Make(et), depth + 1);
				}
				else v = Fill(v, depth + 1);
				f.SetValue(o, v);
			}
			return o;
		}

		public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json)) return null;
			// A ScriptableObject type is created and filled here as well, whereas Unity's FromJson
			// accepts only plain classes and structs and throws for types derived from
			// UnityEngine.Object, leaving those to FromJsonOverwrite.
			object o = Make(type);
			JsonConvert.PopulateObject(json, o, settings);
			return Fill(o, 0);
		}
		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			JsonConvert.PopulateObject(json, objectToOverwrite, settings);
			Fill(objectToOverwrite, 0);
		}
		public static string ToJson(object obj) { return ToJson(obj, false); }
		public static string ToJson(object obj, bool prettyPrint)
		{
			return obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
		}
	}

	// Kept in PlayerPrefs.json in Application.persistentDataPath, written at each change.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> data;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		static Dictionary<string, object> Data
		{
			get
			{
				if (data != null) return data;
				data = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (KeyValuePair<string, JToken> kv in JObject.Parse(File.ReadAllText(FilePath)))
						data[kv.Key] = kv.Value.Type == JTokenType.Integer ? (object)(int)kv.Value : kv.Value.Type == JTokenType.Float ? (object)(float)kv.Value : (string)kv.Value;
				return data;
			}
		}
		/// <summary>
		/// Each set writes the whole file at once, whereas Unity keeps changes in memory until
		/// PlayerPrefs.Save or application quit.
		/// </summary>
		static void Set(string key, object v) { Data[key] = v; Save(); }
		static T Get<T>(string key, T def) { object v; return Data.TryGetValue(key, out v) && v is T ? (T)v : def; }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void Save()
		{
			JObject o = new JObject();
			foreach (KeyValuePair<string, object> kv in Data) o[kv.Key] = new JValue(kv.Value);
			File.WriteAllText(FilePath, o.ToString());
		}
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian,
		Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish,
		Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hugarian = 18
	}

	public static class Application
	{
		static string dataPath;

		// env PERSISTENT_DATA_PATH, else ~/.dotsgame; created when first asked for
		public static string persistentDataPath
		{
			get
			{
				if (dataPath == null)
				{
					string env = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
					dataPath = string.IsNullOrEmpty(env) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".dotsgame") : env;
					Directory.CreateDirectory(dataPath);
				}
				return dataPath;
			}
		}

		// from the UI culture's English language name, e.g. "German (Germany)" -> German
		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo c = CultureInfo.CurrentUICulture;
				if (c.TwoLetterISOLanguageName == "zh") return c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
				if (c.TwoLetterISOLanguageName == "nb" || c.TwoLetterISOLanguageName == "nn") return SystemLanguage.Norwegian;
				SystemLanguage l;
				string word = c.EnglishName.Split(' ', '(')[0];
				return word.Length > 0 && Enum.TryParse(word, false, out l) ? l : SystemLanguage.Unknown;
			}
		}

		/// <summary>
		/// In this stub this only sets Engine.QuitRequested and returns, whereas Unity's Quit shuts
		/// the running player down.
		/// </summary>
		public static void Quit() { Engine.QuitRequested = true; }
	}
}

// A small working replacement for the level serializer library that SaveAndLoad and MySpawner
// use: the scene's objects, transforms, components and public fields to JSON and back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class LevelSerializer
{
	public static bool IsDeserializing { get; private set; }

	public static string SerializeLevel()
	{
		byte[] json = Encoding.UTF8.GetBytes(Save().ToString());
		var output = new MemoryStream();
		using (var deflate = new DeflateStream(output, CompressionLevel.Optimal))
			deflate.Write(json, 0, json.Length);
		return Convert.ToBase64String(output.ToArray());
	}

	public static void LoadNow(byte[] data) => Load(JObject.Parse(Encoding.UTF8.GetString(data)));

	/// <summary>Each scene object's place: names from the root, told apart by their count among same-named siblings.</summary>
	static Dictionary<GameObject, string> Paths()
	{
		var paths = new Dictionary<GameObject, string>();
		AddPaths(EngineHost.objects.Where(g => g.transform.parent == null), "", paths);
		return paths;
	}

	static void AddPaths(IEnumerable<GameObject> siblings, string prefix, Dictionary<GameObject, string> paths)
	{
		var seen = new Dictionary<string, int>();
		foreach (GameObject go in siblings.ToArray())
		{
			seen.TryGetValue(go.name, out int count);
			seen[go.name] = count + 1;
			paths[go] = prefix + go.name + "#" + count;
			AddPaths(go.transform.children.Select(c => c.gameObject), paths[go] + "/", paths);
		}
	}

	static IEnumerable<FieldInfo> Fields(Type type) => type.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => !f.IsDefined(typeof(DoNotSerialize), true));
	static Type Find(string typeName) => typeof(LevelSerializer).Assembly.GetType(typeName);

	internal static JObject Save()
	{
		Dictionary<GameObject, string> paths = Paths();
		var objects = new JArray();
		foreach (var pair in paths)
		{
			var components = new JArray();
			foreach (Component c in pair.Key.components.Skip(1))
				components.Add(new JObject
				{
					["type"] = c.GetType().FullName,
					["enabled"] = !(c is Behaviour b) || b.enabled,
					["fields"] = new JObject(Fields(c.GetType()).Select(f => new JProperty(f.Name, Write(f.GetValue(c), paths))))
				});
			objects.Add(new JObject
			{
				["path"] = pair.Value,
				["active"] = pair.Key.activeSelf,
				["prefab"] = pair.Key.prefab == null ? null : pair.Key.prefab.name,
				["position"] = Write(pair.Key.transform.localPosition, paths),
				["rotation"] = Write(pair.Key.transform.localRotation, paths),
				["components"] = components
			});
		}
		return new JObject { ["objects"] = objects };
	}

	static JToken Write(object value, Dictionary<GameObject, string> paths)
	{
		if (value == null || (value is Object o && o == null))
			return JValue.CreateNull();
		if (value is Object unityObject)
		{
			GameObject go = unityObject as GameObject ?? (unityObject as Component)?.gameObject;
			if (go == null || !paths.TryGetValue(go, out string path))
				return new JObject { ["asset"] = true };
			if (!(unityObject is Component c))
				return new JObject { ["ref"] = path };
			return new JObject { ["ref"] = path, ["type"] = c.GetType().FullName, ["index"] = go.components.Where(x => x.GetType() == c.GetType()).ToList().IndexOf(c) };
		}
		Type type = value.GetType();
		if (type.IsEnum)
			return new JValue(Convert.ToInt64(value));
		if (type.IsPrimitive || value is string)
			return new JValue(value);
		if (value is IDictionary dictionary)
			return new JArray(dictionary.Keys.Cast<object>().Select(k => new JArray(Write(k, paths), Write(dictionary[k], paths))));
		if (value is IEnumerable items)
			return new JArray(items.Cast<object>().Select(x => Write(x, paths)));
		return new JObject(type.GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => new JProperty(f.Name, Write(f.GetValue(value), paths))));
	}

	static object Read(JToken token, Type type, object current, Dictionary<string, GameObject> objects)
	{
		if (token.Type == JTokenType.Null)
			return null;
		if (typeof(Object).IsAssignableFrom(type))
		{
			if (token["asset"] != null)
				return current;
			objects.TryGetValue((string)token["ref"], out GameObject go);
			if (go == null || token["type"] == null)
				return go;
			Type componentType = Find((string)token["type"]);
			return go.components.Where(c => c.GetType() == componentType).ElementAtOrDefault((int)token["index"]);
		}
		if (type.IsEnum)
			return Enum.ToObject(type, (long)token);
		if (type.IsPrimitive || type == typeof(string))
			return token.ToObject(type);
		if (typeof(IDictionary).IsAssignableFrom(type))
		{
			var dictionary = (IDictionary)Activator.CreateInstance(type);
			Type[] args = type.GetGenericArguments();
			foreach (JToken pair in token)
				dictionary[Read(pair[0], args[0], null, objects)] = Read(pair[1], args[1], null, objects);
			return dictionary;
		}
		if (typeof(IList).IsAssignableFrom(type))
		{
			Type itemType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
			var old = current as IList;
			var items = token.Select((t, i) => Read(t, itemType, old != null && i < old.Count ? old[i] : null, objects)).ToList();
			IList list = type.IsArray ? Array.CreateInstance(itemType, items.Count) : (IList)Activator.CreateInstance(type);
			for (int i = 0; i < items.Count; i++)
				if (type.IsArray)
					list[i] = items[i];
				else
					list.Add(items[i]);
			return list;
		}
		object value = Activator.CreateInstance(type);
		foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (token[f.Name] != null)
				f.SetValue(value, Read(token[f.Name], f.FieldType, null, objects));
		return value;
	}

	/// <summary>Puts the scene back as saved: objects made since are removed, removed ones made again, then fields, transforms and states written back.</summary>
	internal static void Load(JObject level)
	{
		IsDeserializing = true;
		try
		{
			List<JObject> saved = level["objects"].Cast<JObject>().ToList();
			var savedPaths = new HashSet<string>(saved.Select(o => (string)o["path"]));
			foreach (var pair in Paths())
				if (!savedPaths.Contains(pair.Value))
					Object.DestroyImmediate(pair.Key);
			Dictionary<string, GameObject> objects = Paths().ToDictionary(p => p.Value, p => p.Key);
			foreach (JObject o in saved)
			{
				string path = (string)o["path"];
				if (objects.ContainsKey(path))
					continue;
				int slash = path.LastIndexOf('/');
				objects.TryGetValue(slash < 0 ? "" : path.Substring(0, slash), out GameObject parent);
				string name = path.Substring(slash + 1, path.LastIndexOf('#') - slash - 1);
				GameObject go;
				if (o["prefab"].Type != JTokenType.Null && EngineHost.prefabs.TryGetValue((string)o["prefab"], out GameObject prefab))
					go = Object.Instantiate(prefab);
				else
				{
					go = new GameObject(name);
					go.SetActive(false);
				}
				go.name = name;
				go.transform.SetParent(parent == null ? null : parent.transform, false);
				objects = Paths().ToDictionary(p => p.Value, p => p.Key);
			}
			var components = new Dictionary<JToken, Component>();
			foreach (JObject o in saved)
			{
				GameObject go = objects[(string)o["path"]];
				var counts = new Dictionary<Type, int>();
				foreach (JToken c in o["components"])
				{
					Type type = Find((string)c["type"]);
					counts.TryGetValue(type, out int index);
					counts[type] = index + 1;
					components[c] = go.components.Where(x => x.GetType() == type).ElementAtOrDefault(index) ?? go.AddComponent(type);
				}
			}
			foreach (JObject o in saved)
			{
				GameObject go = objects[(string)o["path"]];
				go.transform.localPosition = (Vector3)Read(o["position"], typeof(Vector3), null, objects);
				go.transform.localRotation = (Quaternion)Read(o["rotation"], typeof(Quaternion), null, objects);
				foreach (JToken c in o["components"])
				{
					Component component = components[c];
					Type type = component.GetType();
					foreach (JProperty f in c["fields"])
					{
						FieldInfo field = type.GetField(f.Name);
						field.SetValue(component, Read(f.Value, field.FieldType, field.GetValue(component), objects));
					}
					if (component is Behaviour b)
						b.enabled = (bool)c["enabled"];
				}
			}
			foreach (JObject o in saved)
				objects[(string)o["path"]].SetActive((bool)o["active"]);
		}
		finally
		{
			IsDeserializing = false;
		}
	}
}

public static class JSONLevelSerializer
{
	public static void SerializeLevelToFile(string fileName)
	{
		File.WriteAllText(Path.Combine(Application.persistentDataPath, fileName), LevelSerializer.Save().ToString());
	}

	public static void LoadNow(string json) => LevelSerializer.Load(JObject.Parse(json));
}

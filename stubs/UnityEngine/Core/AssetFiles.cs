// Part of the engine stand-in: turns the project's asset files into assets (text, prefab descriptions, .asset JSON, blank art).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using UnityEngine.UI;

namespace UnityEngine
{
    internal static class AssetFiles
    {
        private static readonly string[] TextExtensions = { ".txt", ".json", ".csv", ".bytes", ".xml", ".html", ".htm", ".yaml", ".md" };
        private static readonly Type[] ArtTypes = { typeof(Sprite), typeof(Texture), typeof(AudioClip), typeof(Material), typeof(Font), typeof(Shader), typeof(RuntimeAnimatorController) };
        private static readonly Dictionary<string, Type> ArtByExtension = new Dictionary<string, Type>
        {
            { ".png", typeof(Texture2D) }, { ".jpg", typeof(Texture2D) }, { ".psd", typeof(Texture2D) }, { ".tga", typeof(Texture2D) },
            { ".wav", typeof(AudioClip) }, { ".ogg", typeof(AudioClip) }, { ".mp3", typeof(AudioClip) },
            { ".mat", typeof(Material) }, { ".ttf", typeof(Font) }, { ".otf", typeof(Font) }
        };
        private static readonly Dictionary<string, Object> Cache = new Dictionary<string, Object>();

        internal static Object Load(string folder, string path, Type type)
        {
            string key = folder + "|" + path + "|" + type.FullName;
            if (Cache.TryGetValue(key, out Object cached) && cached != null)
            {
                return cached;
            }
            Object asset = Read(folder, path, type);
            if (asset != null)
            {
                asset.name = Path.GetFileNameWithoutExtension(path);
                Cache[key] = asset;
            }
            return asset;
        }

        private static Object Read(string folder, string path, Type type)
        {
            string file = FindFile(folder, path);
            if (file != null)
            {
                string extension = Path.GetExtension(file).ToLowerInvariant();
                if (extension == ".prefab" && type.IsAssignableFrom(typeof(GameObject)))
                {
                    return BuildPrefab(Path.GetFileNameWithoutExtension(file), File.ReadAllLines(file));
                }
                if (extension == ".prefab" && typeof(Component).IsAssignableFrom(type))
                {
                    return BuildPrefab(Path.GetFileNameWithoutExtension(file), File.ReadAllLines(file)).GetComponent(type);
                }
                if (extension == ".asset" || extension == ".controller")
                {
                    return ReadAsset(JObject.Parse(File.ReadAllText(file)), type);
                }
                if (TextExtensions.Contains(extension) && type.IsAssignableFrom(typeof(TextAsset)))
                {
                    return new TextAsset(File.ReadAllBytes(file));
                }
            }
            // An art type, or any concrete type with Font in its name, loads as a new instance
            // even when no file matches, where Unity gives null for a missing asset.
            if (ArtTypes.Any(a => a.IsAssignableFrom(type)) && !type.IsAbstract || type.Name.Contains("Font") && !type.IsAbstract)
            {
                return Blank(type);
            }
            if (file != null && type == typeof(Object) && ArtByExtension.TryGetValue(Path.GetExtension(file).ToLowerInvariant(), out Type art))
            {
                return Blank(art);
            }
            return null;
        }

        private static string FindFile(string folder, string path)
        {
            string full = Path.Combine(folder, path.Replace('\\', '/'));
            if (File.Exists(full))
            {
                return full;
            }
            string directory = Path.GetDirectoryName(full);
            if (directory == null || !Directory.Exists(directory))
            {
                return null;
            }
            string fileName = Path.GetFileName(full);
            // A path without extension matches any file of that name; with several, the first in
            // sorted order wins, so Icon finds Icon.png before Icon.psd whatever type is asked.
            return Directory.GetFiles(directory).Where(f => Path.GetFileNameWithoutExtension(f) == fileName).OrderBy(f => f).FirstOrDefault();
        }

        internal static Object Blank(Type type)
        {
            try
            {
                return (Object)Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                // With no usable constructor the object is made without running one, so its field
                // initializers do not run either.
                return (Object)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(type);
            }
        }

        internal static Type FindType(string fullName)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName)).FirstOrDefault(t => t != null);
        }

        private static GameObject BuildPrefab(string name, IEnumerable<string> lines)
        {
            GameObject root = new GameObject(name, true);
            Dictionary<string, Type[]> fieldParts = new Dictionary<string, Type[]>();
            Dictionary<string, string> prefabFields = new Dictionary<string, string>();
            Dictionary<string, int> entryCounts = new Dictionary<string, int>();
            Dictionary<string, JToken> values = new Dictionary<string, JToken>();
            Dictionary<string, string> clicks = new Dictionary<string, string>();
            Dictionary<string, string> sameAs = new Dictionary<string, string>();
            foreach (string line in lines.Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
            {
                int colon = line.IndexOf(':');
                int equals = line.IndexOf(" = ", StringComparison.Ordinal);
                int arrow = line.IndexOf(" -> ", StringComparison.Ordinal);
                if (arrow > 0)
                {
                    // A line "Field.Button -> Method" wires the button's click to the method of the button field's owner, as the art does.
                    clicks[line.Substring(0, arrow).Trim()] = line.Substring(arrow + 4).Trim();
                    continue;
                }
                // An equals sign before any colon marks a value line, so in speed = {"a":1} the
                // JSON's colons do not matter.
                if (equals > 0 && (colon < 0 || equals < colon))
                {
                    // A line "Field = JSON" sets a serialized value field of the root's components, as an .asset file does.
                    values[line.Substring(0, equals).Trim()] = JToken.Parse(line.Substring(equals + 3));
                    continue;
                }
                string key = colon > 0 ? line.Substring(0, colon).Trim() : null;
                if (key != null && key.EndsWith("]"))
                {
                    // A line "Field[N]: Type1 Type2" fills the list or array field Field with N placeholder entries.
                    entryCounts[key.Substring(0, key.IndexOf('['))] = int.Parse(key.Substring(key.IndexOf('[') + 1).TrimEnd(']'));
                    key = key.Substring(0, key.IndexOf('['));
                }
                if (colon > 0 && line.Substring(colon + 1).Trim().StartsWith("@"))
                {
                    // A line "Field: @Other.Inner" points the field at the object that field path holds (a scroll view's content).
                    sameAs[key] = line.Substring(colon + 1).Trim().Substring(1);
                }
                else if (colon > 0 && line.Substring(colon + 1).Contains("/"))
                {
                    // A value with a slash is an asset path.
                    prefabFields[key] = line.Substring(colon + 1).Trim();
                }
                else if (colon > 0)
                {
                    fieldParts[key] = line.Substring(colon + 1).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(t => PrefabType(name, t)).ToArray();
                }
                else
                {
                    // A line with no colon adds the component type it names to the root.
                    root.AddComponentWithoutMessages(PrefabType(name, line));
                }
            }
            // Each serialized field takes a value line, else an asset path, else an @ reference
            // set below, else a placeholder: where Unity would leave an unnamed reference null, a
            // GameObject, concrete component or list field gets a placeholder (a list with no [N]
            // gets no entries).
            foreach (Component component in root.components.ToList())
            {
                foreach (FieldInfo field in Cloner.SerializedFields(component.GetType()))
                {
                    if (values.TryGetValue(field.Name, out JToken value))
                    {
                        field.SetValue(component, value.ToObject(field.FieldType, Serializer()));
                        continue;
                    }
                    if (prefabFields.TryGetValue(field.Name, out string prefabPath))
                    {
                        PointAt(name, component, field, prefabPath);
                        continue;
                    }
                    if (sameAs.ContainsKey(field.Name))
                    {
                        continue;
                    }
                    fieldParts.TryGetValue(field.Name, out Type[] parts);
                    entryCounts.TryGetValue(field.Name, out int count);
                    FillPlaceholder(root, component, field, parts, count);
                }
            }
            // A line "Field.Inner: Type1 Type2" gives the placeholder of Field (each entry of a list Field) a placeholder child for its field Inner (paths go deeper the same way);
            // "Field.Inner: Path" points that field (of the placeholder's component that has it) at an asset.
            foreach (KeyValuePair<string, Type[]> nested in fieldParts.Where(p => p.Key.Contains('.')).OrderBy(p => p.Key.Count(c => c == '.')))
            {
                foreach (object entry in Entries(Owner(root, nested.Key)))
                {
                    (Component component, FieldInfo field) = Field(name, entry, nested.Key);
                    entryCounts.TryGetValue(nested.Key, out int count);
                    FillPlaceholder(component.gameObject, component, field, nested.Value, count);
                }
            }
            foreach (KeyValuePair<string, string> nested in prefabFields.Where(p => p.Key.Contains('.')))
            {
                foreach (object entry in Entries(Owner(root, nested.Key)))
                {
                    (Component component, FieldInfo field) = Field(name, entry, nested.Key);
                    PointAt(name, component, field, nested.Value);
                }
            }
            // References run after every placeholder exists, so the field they copy already holds
            // its object.
            foreach (KeyValuePair<string, string> same in sameAs)
            {
                (Component component, FieldInfo field) = Field(name, Owner(root, same.Key), same.Key);
                (Component holder, FieldInfo held) = Field(name, Owner(root, same.Value), same.Value);
                field.SetValue(component, held.GetValue(holder));
            }
            foreach (KeyValuePair<string, string> click in clicks)
            {
                (Component owner, FieldInfo field) = Field(name, Owner(root, click.Key), click.Key);
                ((Button)field.GetValue(owner)).onClick.AddPersistentListener(owner, click.Value);
            }
            return root;
        }

        // The object holding the last field of a path of serialized fields from the root's components.
        private static object Owner(GameObject root, string fieldPath)
        {
            string[] path = fieldPath.Split('.');
            object owner = ComponentWithField(root, path[0]);
            for (int i = 0; owner != null && i < path.Length - 1; i++)
            {
                owner = Cloner.SerializedFields(owner.GetType()).FirstOrDefault(f => f.Name == path[i])?.GetValue(owner);
                // A GameObject placeholder's fields are those of its components.
                owner = owner is GameObject holder ? ComponentWithField(holder, path[i + 1]) : owner;
            }
            return owner;
        }

        // The first of the object's components that has a serialized field of that name.
        private static Component ComponentWithField(GameObject go, string name)
        {
            return go.components.FirstOrDefault(c => Cloner.SerializedFields(c.GetType()).Any(f => f.Name == name));
        }

        private static IEnumerable<object> Entries(object owner)
        {
            return owner is IList entries ? entries.Cast<object>() : new[] { owner };
        }

        private static (Component, FieldInfo) Field(string prefab, object owner, string fieldPath)
        {
            string last = fieldPath.Substring(fieldPath.LastIndexOf('.') + 1);
            FieldInfo field = owner == null ? null : Cloner.SerializedFields(owner.GetType()).FirstOrDefault(f => f.Name == last);
            if (field == null && owner is Component placeholder)
            {
                // The field of another component on the placeholder's object (its animator's controller).
                owner = ComponentWithField(placeholder.gameObject, last);
                field = owner == null ? null : Cloner.SerializedFields(owner.GetType()).First(f => f.Name == last);
            }
            return owner is Component component && field != null ? (component, field) : throw new UnityException("Prefab " + prefab + " names an unknown field path " + fieldPath);
        }

        // A field that points at another prefab holds that prefab (its root, or the root's component of the field's type); any other
        // field holds the asset at that path (an animator's m_Controller its .controller, a ScriptableObject its .asset).
        private static void PointAt(string prefab, Component component, FieldInfo field, string path)
        {
            bool toPrefab = field.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(field.FieldType);
            Object asset = Resources.Load(path, toPrefab ? typeof(GameObject) : field.FieldType) ?? throw new UnityException("Prefab " + prefab + " points at a missing asset " + path);
            field.SetValue(component, !toPrefab || field.FieldType == typeof(GameObject) ? (object)asset : ((GameObject)asset).GetComponent(field.FieldType));
        }

        private static Type PrefabType(string prefab, string name)
        {
            return FindType(name) ?? throw new UnityException("Prefab " + prefab + " names an unknown component type " + name);
        }

        private static void FillPlaceholder(GameObject root, Component component, FieldInfo field, Type[] parts, int count)
        {
            Type type = field.FieldType;
            // A field its component already set, such as a list initialized in code, keeps that
            // value and gets no entries.
            if (field.GetValue(component) != null)
            {
                return;
            }
            if (type.IsArray || typeof(IList).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface)
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                IList list = type.IsArray ? Array.CreateInstance(element, count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < count; i++)
                {
                    object entry = Placeholder(root, field.Name, element, parts);
                    if (type.IsArray)
                    {
                        list[i] = entry;
                    }
                    else
                    {
                        list.Add(entry);
                    }
                }
                field.SetValue(component, list);
            }
            else if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) && (!type.IsAbstract || parts != null))
            {
                field.SetValue(component, Placeholder(root, field.Name, type, parts));
            }
        }

        private static object Placeholder(GameObject root, string name, Type type, Type[] parts)
        {
            GameObject child = new GameObject(name, true);
            child.transform.SetParent(root.transform, false);
            Component first = null;
            // With no part types the placeholder carries one component of the field's own type, or
            // none for a GameObject field.
            foreach (Type part in parts ?? (type == typeof(GameObject) ? new Type[0] : new[] { type }))
            {
                Component added = child.AddComponentWithoutMessages(part);
                first = first ?? added;
            }
            return type == typeof(GameObject) ? (object)child : first;
        }

        internal static Object ReadAsset(JObject data, Type type)
        {
            string scriptType = (string)data["m_Script"];
            if (scriptType != null)
            {
                // A type named by m_Script overrides the requested one; an abstract type or bare
                // Object then reads as null.
                type = FindType(scriptType) ?? type;
            }
            if (type.IsAbstract || type == typeof(Object))
            {
                return null;
            }
            Object asset = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : Blank(type);
            using (JsonReader reader = data.CreateReader())
            {
                Serializer().Populate(reader, asset);
            }
            return asset;
        }

        private static JsonSerializer Serializer()
        {
            return JsonSerializer.Create(new JsonSerializerSettings { ContractResolver = new FieldResolver(), Converters = { new ScriptableObjectConverter(), new PrefabConverter() } });
        }

        // A ScriptableObject held in a field or list is of the type its own "m_Script" names, as a sub-asset is.
        private sealed class ScriptableObjectConverter : JsonConverter
        {
            public override bool CanWrite => false;

            public override bool CanConvert(Type objectType)
            {
                return typeof(ScriptableObject).IsAssignableFrom(objectType);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                return reader.TokenType == JsonToken.Null ? null : ReadAsset(JObject.Load(reader), objectType);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }
        }

        // A GameObject or component field holds the prefab its path names (its root, or the root's component of the field's type).
        private sealed class PrefabConverter : JsonConverter
        {
            public override bool CanWrite => false;

            public override bool CanConvert(Type objectType)
            {
                return objectType == typeof(GameObject) || typeof(Component).IsAssignableFrom(objectType);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                // A string is a Resources path; a JSON null or a missing prefab leaves the field
                // null.
                GameObject prefab = reader.TokenType == JsonToken.Null ? null : Resources.Load<GameObject>((string)reader.Value);
                return objectType == typeof(GameObject) || prefab == null ? (object)prefab : prefab.GetComponent(objectType);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Json.NET reads and writes only the fields Cloner.SerializedFields gives, forced readable
        /// and writable.
        /// </summary>
        private sealed class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return Cloner.SerializedFields(objectType).Cast<MemberInfo>().ToList();
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                return property;
            }
        }
    }
}

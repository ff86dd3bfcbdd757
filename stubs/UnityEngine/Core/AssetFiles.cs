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
            foreach (string line in lines.Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
            {
                int colon = line.IndexOf(':');
                if (colon > 0 && line.Substring(colon + 1).Contains("/"))
                {
                    prefabFields[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                }
                else if (colon > 0)
                {
                    fieldParts[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(t => PrefabType(name, t)).ToArray();
                }
                else
                {
                    root.AddComponentWithoutMessages(PrefabType(name, line));
                }
            }
            foreach (Component component in root.components.ToList())
            {
                foreach (FieldInfo field in Cloner.SerializedFields(component.GetType()))
                {
                    if (prefabFields.TryGetValue(field.Name, out string prefabPath))
                    {
                        PointAt(name, component, field, prefabPath);
                        continue;
                    }
                    fieldParts.TryGetValue(field.Name, out Type[] parts);
                    FillPlaceholder(root, component, field, parts);
                }
            }
            // A line "Field.Inner: Type1 Type2" gives the placeholder of Field a placeholder child for its field Inner (paths go deeper the same way);
            // "Field.Inner: Path" points that field (of the placeholder's component that has it) at an asset.
            foreach (KeyValuePair<string, Type[]> nested in fieldParts.Where(p => p.Key.Contains('.')).OrderBy(p => p.Key.Count(c => c == '.')))
            {
                (Component component, FieldInfo field) = FieldOnPath(name, root, nested.Key);
                FillPlaceholder(component.gameObject, component, field, nested.Value);
            }
            foreach (KeyValuePair<string, string> nested in prefabFields.Where(p => p.Key.Contains('.')))
            {
                (Component component, FieldInfo field) = FieldOnPath(name, root, nested.Key);
                PointAt(name, component, field, nested.Value);
            }
            return root;
        }

        private static (Component, FieldInfo) FieldOnPath(string prefab, GameObject root, string fieldPath)
        {
            string[] path = fieldPath.Split('.');
            object owner = root.components.FirstOrDefault(c => Cloner.SerializedFields(c.GetType()).Any(f => f.Name == path[0]));
            for (int i = 0; owner != null && i < path.Length - 1; i++)
            {
                owner = Cloner.SerializedFields(owner.GetType()).FirstOrDefault(f => f.Name == path[i])?.GetValue(owner);
            }
            string last = path[path.Length - 1];
            FieldInfo field = owner == null ? null : Cloner.SerializedFields(owner.GetType()).FirstOrDefault(f => f.Name == last);
            if (field == null && owner is Component placeholder)
            {
                // The field of another component on the placeholder's object (its animator's controller).
                owner = placeholder.gameObject.components.FirstOrDefault(c => Cloner.SerializedFields(c.GetType()).Any(f => f.Name == last));
                field = owner == null ? null : Cloner.SerializedFields(owner.GetType()).First(f => f.Name == last);
            }
            if (!(owner is Component component) || field == null)
            {
                throw new UnityException("Prefab " + prefab + " names an unknown field path " + fieldPath);
            }
            return (component, field);
        }

        // A field that points at another prefab holds that prefab (its root, or the root's component of the field's type); any other
        // field holds the asset at that path (an animator's m_Controller its .controller).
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

        private static void FillPlaceholder(GameObject root, Component component, FieldInfo field, Type[] parts)
        {
            Type type = field.FieldType;
            if (field.GetValue(component) != null)
            {
                return;
            }
            if (type.IsArray)
            {
                field.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
            }
            else if (typeof(IList).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface)
            {
                field.SetValue(component, Activator.CreateInstance(type));
            }
            else if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) && (!type.IsAbstract || parts != null))
            {
                GameObject child = new GameObject(field.Name, true);
                child.transform.SetParent(root.transform, false);
                Component first = null;
                foreach (Type part in parts ?? (type == typeof(GameObject) ? new Type[0] : new[] { type }))
                {
                    Component added = child.AddComponentWithoutMessages(part);
                    first = first ?? added;
                }
                field.SetValue(component, type == typeof(GameObject) ? (object)child : first);
            }
        }

        internal static Object ReadAsset(JObject data, Type type)
        {
            string scriptType = (string)data["m_Script"];
            if (scriptType != null)
            {
                type = FindType(scriptType) ?? type;
            }
            if (type.IsAbstract || type == typeof(Object))
            {
                return null;
            }
            Object asset = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : Blank(type);
            JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings { ContractResolver = new FieldResolver(), Converters = { new ScriptableObjectConverter() } });
            using (JsonReader reader = data.CreateReader())
            {
                serializer.Populate(reader, asset);
            }
            return asset;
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

// Stand-in for the Unity engine (not rebuilt): the scenes and prefabs are not written; one plain
// text file lists what the code needs of them. Its lines:
//   scene NAME                      the root objects below belong to scene NAME
//   object NAME [tag=TAG] [: Script, Script]
//   prefab NAME : Script, Script    the root scripts of a prefab that no code looks up
//   field Class.member = n1 n2 ...  names of the objects made for that field (an array: one each);
//                                   "A/n1" puts it inside the component's child A (made or found);
//                                   ".." is the parent ("../.." the object two levels up)
//   field Class.member count N      an array or list field made with N objects
//   field PREFAB:Class.member ...   the same, for that field on prefab PREFAB's root only
//   clip NAME NAME ...              these assets are audio clips (what an untyped load gives)
//   empty Class.member              the field stays empty (code sets it or tests it for null)
//   inactive Class.member           the object made for the field starts inactive
//   sprite Class.member NAME        the sprite made for the field starts with that sprite name
// '#' starts a comment.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    internal class FieldRule
    {
        public string[] names;
        public int count;
        public bool empty, inactive;
        public string sprite;
    }

    internal class SceneList
    {
        internal class Entry
        {
            public string name, tag;
            public List<string> components = new List<string>();
        }

        readonly Dictionary<string, List<Entry>> scenes = new Dictionary<string, List<Entry>>();
        readonly Dictionary<string, List<string>> prefabs = new Dictionary<string, List<string>>();
        readonly Dictionary<string, FieldRule> rules = new Dictionary<string, FieldRule>();
        readonly HashSet<string> clips = new HashSet<string>();

        internal static SceneList Read(string path)
        {
            SceneList list = new SceneList();
            if (!File.Exists(path)) throw new UnityException("The scenes/prefabs list is missing: " + path);
            List<Entry> scene = null;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Split('#')[0].Trim();
                if (line.Length == 0) continue;
                int space = line.IndexOf(' ');
                string word = space < 0 ? line : line.Substring(0, space);
                string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
                switch (word)
                {
                    case "scene":
                        scene = new List<Entry>();
                        list.scenes[rest] = scene;
                        break;
                    case "object":
                        scene.Add(ParseEntry(rest));
                        break;
                    case "prefab":
                        Entry p = ParseEntry(rest);
                        list.prefabs[p.name] = p.components;
                        break;
                    case "clip":
                        foreach (string c in rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) list.clips.Add(c);
                        break;
                    case "field":
                    case "empty":
                    case "inactive":
                    case "sprite":
                        string[] parts = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        FieldRule rule;
                        if (!list.rules.TryGetValue(parts[0], out rule)) list.rules[parts[0]] = rule = new FieldRule();
                        if (word == "empty") rule.empty = true;
                        else if (word == "inactive") rule.inactive = true;
                        else if (word == "sprite") rule.sprite = parts[1];
                        else if (parts[1] == "count") rule.count = int.Parse(parts[2]);
                        else { rule.names = new string[parts.Length - 2]; Array.Copy(parts, 2, rule.names, 0, rule.names.Length); }
                        break;
                    default:
                        throw new UnityException("Unknown line in " + path + ": " + raw);
                }
            }
            return list;
        }

        static Entry ParseEntry(string text)
        {
            Entry e = new Entry();
            string[] halves = text.Split(':');
            foreach (string word in halves[0].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (word.StartsWith("tag=")) e.tag = word.Substring(4);
                else e.name = e.name == null ? word : e.name + " " + word;
            }
            if (halves.Length > 1)
                foreach (string c in halves[1].Split(','))
                    if (c.Trim().Length > 0) e.components.Add(c.Trim());
            return e;
        }

        internal IEnumerable<Entry> Scene(string name)
        {
            List<Entry> list;
            if (!scenes.TryGetValue(name, out list)) throw new UnityException("Scene '" + name + "' is not in the scenes/prefabs list");
            return list;
        }

        internal IEnumerable<string> Prefab(string name)
        {
            List<string> list;
            return prefabs.TryGetValue(name, out list) ? list : new List<string>();
        }

        internal bool IsClip(string name) { return clips.Contains(name); }

        /// <summary>The rule of a field; one given for the prefab (owner, its root's name) comes first.</summary>
        internal FieldRule Rule(Type type, string field, string owner = null)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldRule r;
                if (owner != null && rules.TryGetValue(owner + ":" + t.Name + "." + field, out r)) return r;
                if (rules.TryGetValue(t.Name + "." + field, out r)) return r;
            }
            return null;
        }
    }
}

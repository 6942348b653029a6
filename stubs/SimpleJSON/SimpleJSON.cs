// Small replacement for SimpleJSON, the outside one-file JSON library (no registry here serves it), written from
// its callers: JSON.Parse, node["key"], node[index], Count, implicit string and int, ToString() as JSON text.
// A missing key or index gives an empty node.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SimpleJSON
{
    public class JSONNode
    {
        string value;
        bool quoted;
        List<string> keys;
        List<JSONNode> items;

        public int Count { get { return items == null ? 0 : items.Count; } }

        public JSONNode this[int index]
        {
            get { return index >= 0 && index < Count ? items[index] : new JSONNode(); }
        }

        public JSONNode this[string key]
        {
            get { return keys != null && keys.Contains(key) ? items[keys.IndexOf(key)] : new JSONNode(); }
        }

        public static implicit operator string(JSONNode node)
        {
            return node == null ? null : node.value ?? "";
        }

        public static implicit operator int(JSONNode node)
        {
            double number;
            return double.TryParse(node.value, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? (int)number : 0;
        }

        public override string ToString()
        {
            if (items == null)
            {
                return quoted ? Quote(value) : value ?? "";
            }
            if (keys == null)
            {
                return "[" + string.Join(",", items) + "]";
            }
            return "{" + string.Join(",", keys.Select((k, i) => Quote(k) + ":" + items[i])) + "}";
        }

        static string Quote(string text)
        {
            return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n") + "\"";
        }

        internal static JSONNode Read(string json, ref int at)
        {
            while (at < json.Length && char.IsWhiteSpace(json[at]))
            {
                at++;
            }
            var node = new JSONNode();
            if (at >= json.Length)
            {
                return node;
            }
            char c = json[at];
            if (c == '{' || c == '[')
            {
                node.items = new List<JSONNode>();
                node.keys = c == '{' ? new List<string>() : null;
                at++;
                while (true)
                {
                    var item = Read(json, ref at);
                    if (item.value == null && item.items == null)
                    {
                        at++;
                        return node;
                    }
                    if (node.keys != null)
                    {
                        at = json.IndexOf(':', at) + 1;
                        node.keys.Add(item.value);
                        item = Read(json, ref at);
                    }
                    node.items.Add(item);
                    while (json[at] != ',' && json[at] != '}' && json[at] != ']')
                    {
                        at++;
                    }
                    if (json[at++] != ',')
                    {
                        return node;
                    }
                }
            }
            if (c == '}' || c == ']')
            {
                return node;
            }
            if (c == '"')
            {
                var text = new StringBuilder();
                for (at++; json[at] != '"'; at++)
                {
                    if (json[at] == '\\')
                    {
                        c = json[++at];
                        if (c == 'u')
                        {
                            text.Append((char)int.Parse(json.Substring(at + 1, 4), NumberStyles.HexNumber));
                            at += 4;
                        }
                        else
                        {
                            text.Append(c == 'n' ? '\n' : c == 't' ? '\t' : c == 'r' ? '\r' : c == 'b' ? '\b' : c == 'f' ? '\f' : c);
                        }
                    }
                    else
                    {
                        text.Append(json[at]);
                    }
                }
                at++;
                node.value = text.ToString();
                node.quoted = true;
                return node;
            }
            int start = at;
            while (at < json.Length && ",:}] \t\r\n".IndexOf(json[at]) < 0)
            {
                at++;
            }
            node.value = json.Substring(start, at - start);
            return node;
        }
    }

    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            int at = 0;
            return JSONNode.Read(aJSON ?? "", ref at);
        }
    }
}

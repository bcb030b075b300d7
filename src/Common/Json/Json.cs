/*
 * Turns JSON text into plain objects, turns those into typed instances, and writes objects back as
 * JSON or as C# initializer text. Deserialize runs JsonTokenizer over the whole string into a
 * token array. JsonParser then walks that array with one shared position, yielding
 * Dictionary<string, object> for objects, object[] for arrays, and string, bool, long, ulong,
 * float or null for values. Map hands such a tree to a fresh ObjectMapper, which creates the
 * target type and fills its public fields and properties recursively. Serialize writes public
 * instance fields plus a "$type" entry, which the mapper reads back to choose a subclass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Common.Json
{
public class JSON
{
    /// <summary>
    /// The mapper records many mismatches instead of throwing. This cast throws if the result is
    /// not a T, for example when an enum name matched no member and the string came back unchanged.
    /// </summary>
    public static T Map<T>(object json, bool verbose = false)
    {
        ObjectMapper mapper = new ObjectMapper();
        mapper.verbose = verbose;
        object o = mapper.toType(json, typeof(T));
        return (T) o;
    }

    /// <summary>
    /// Empty or whitespace-only text yields no tokens and so null. Only the first top-level value
    /// is parsed, and text from the first unreadable character onward is dropped.
    /// </summary>
    public static object Deserialize(string json)
    {
        JsonTokenizer tokenizer = new JsonTokenizer(json);
        JsonToken[] tokens = tokenizer.tokenize();
        JsonParser parser = new JsonParser(tokens);
        return parser.parse();
    }

    public static string Serialize(object o)
    {
        // Uses a newline and tab layout starting at level 0.
        return Serialize(o, "\n", "\t", 0);
    }

    /// <summary>
    /// Each nested value is written by a recursive call one level deeper, and level only sets how
    /// many indents follow each newline, so new[] {1, 2} gives "[\n\t1, \n\t2]".
    /// </summary>
    static string Serialize(object o, string newline, string indent, int level)
    {
        if (o == null)
            return "null";

        StringBuilder sb = new StringBuilder();
        Type type = o.GetType();

        // Enums become their quoted member name, the form ObjectMapper looks up with
        // Enum.GetNames.
        if (o is Enum)
        {
            sb.AppendFormat("\"{0}\"", o);
        }
        else if (o is string)
        {
            // Quotes and backslashes are escaped, as readText reads them back.
            sb.AppendFormat("\"{0}\"", ((string) o).Replace("\\", "\\\\").Replace("\"", "\\\""));
        }
        else if (o is bool)
        {
            // Written lowercase as JSON expects. Bool is also primitive, so this test must stay
            // ahead of IsPrimitive, which would print True or False.
            sb.Append(((bool) o) ? "true" : "false");
        }
        else if (o.GetType().IsPrimitive)
        {
            // Numbers are written with a decimal point whatever the current culture.
            sb.AppendFormat(CultureInfo.InvariantCulture, "{0}", o);
        }
        else if (o is Array)
        {
            // Separators go before every element but the first.
            bool written = false;
            sb.Append("[");
            level++;
            sb.Append(newline);
            int l = level;
            while (l-- > 0)
                sb.Append(indent);
            // Each element is serialized at the raised level, so nested arrays and objects indent
            // one step further.
            foreach (object value in (Array) o)
            {
                if (written)
                {
                    sb.Append(", ");
                    sb.Append(newline);
                    int j = level;
                    while (j-- > 0)
                        sb.Append(indent);
                }
                written = true;
                sb.Append(Serialize(value, newline, indent, level));
            }
            level--;
            sb.Append("]");
        }
        else
        {
            // Every other value, structs and collections included, is written as an object of its
            // public instance fields only; properties are not written.
            sb.Append("{");
            level++;
            sb.Append(newline);
            int k = level;
            while (k-- > 0)
                sb.Append(indent);
            bool written = false;
            FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance);
            foreach (FieldInfo field in fields)
            {
                if (written)
                {
                    sb.Append(",");
                    sb.Append(newline);
                    int j = level;
                    while (j-- > 0)
                        sb.Append(indent);
                }
                written = true;
                sb.AppendFormat("\"{0}\" : ", field.Name);
                sb.Append(Serialize(field.GetValue(o), newline, indent, level));
            }
            // The closing "$type" entry holds the runtime type's full name, letting ObjectMapper
            // recreate a subclass where a base type is declared.
            sb.Append(",");
            sb.Append(newline);
            int j2 = level;
            while (j2-- > 0)
                sb.Append(indent);
            sb.AppendFormat("\"$type\" : \"{0}\"", type.FullName);
            level--;
            sb.Append("}");
        }
        return sb.ToString();
    }


    /// <summary>
    /// Writes C# source instead of JSON: enums as Type.Member, arrays as new T[] {...} and objects
    /// as initializers such as new Foo {\n\tbar = 1f}. It uses short type names without namespaces
    /// and writes no $type entry.
    /// </summary>
    public static string SerializeCSharp(object o, string newline, string indent, int level)
    {
        if (o == null)
            return "null";

        StringBuilder sb = new StringBuilder();
        Type type = o.GetType();

        if (o is Enum)
        {
            sb.AppendFormat("{0}.{1}", o.GetType().Name, o);
        }
        else if (o is string)
        {
            sb.AppendFormat("\"{0}\"", ((string)o).Replace("\\", "\\\\").Replace("\"", "\\\""));
        }
        else if (o is bool)
        {
            sb.Append(((bool)o) ? "true" : "false");
        }
        else if (o is int || o is float)
        {
            // A float literal needs its f suffix and a decimal point.
            sb.AppendFormat(CultureInfo.InvariantCulture, o is float ? "{0}f" : "{0}", o);
        }
        else if (o is Array)
        {
            bool written = false;
            Type elementType = o.GetType().GetElementType();
            string typeName = elementType.Name;
            // int, string and bool use their C# keywords; other element types keep their
            // Type.Name, so a float[] opens as new Single[] {.
            if (elementType == typeof(int))
                typeName = "int";
            else if (elementType == typeof(string))
                typeName = "string";
            else if (elementType == typeof(bool))
                typeName = "bool";
            sb.AppendFormat("new {0}[] {{", typeName);
            level++;
            sb.Append(newline);
            int l = level;
            while (l-- > 0)
                sb.Append(indent);
            foreach (object value in (Array)o)
            {
                if (written)
                {
                    sb.Append(", ");
                    sb.Append(newline);
                    int j = level;
                    while (j-- > 0)
                        sb.Append(indent);
                }
                written = true;
                sb.Append(SerializeCSharp(value, newline, indent, level));
            }
            level--;
            sb.Append("}");
        }
        else
        {
            sb.AppendFormat("new {0} {{", type.Name);
            level++;
            sb.Append(newline);
            int k = level;
            while (k-- > 0)
                sb.Append(indent);
            bool written = false;
            FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance);
            foreach (FieldInfo field in fields)
            {
                if (written)
                {
                    sb.Append(",");
                    sb.Append(newline);
                    int j = level;
                    while (j-- > 0)
                        sb.Append(indent);
                }
                written = true;
                sb.AppendFormat("{0} = ", field.Name);
                sb.Append(SerializeCSharp(field.GetValue(o), newline, indent, level));
            }
            level--;
            sb.Append("}");
        }
        return sb.ToString();
    }

}

/// <summary>
/// Recursive-descent parser over the token array. Its only moving state is pos, and each call that
/// reads a value leaves pos just past it.
/// </summary>
class JsonParser
{
    JsonToken[] tokens;
    int pos;
    /// <summary>
    /// Token kinds that form a complete value on their own; the token's value object is returned as
    /// is.
    /// </summary>
    JsonTokenType[] valueTypes = new JsonTokenType[]
    {
        JsonTokenType.Null, JsonTokenType.Bool, JsonTokenType.Integer, JsonTokenType.Unsigned, JsonTokenType.Number, JsonTokenType.Text,
    };

    public JsonParser(JsonToken[] tokens)
    {
        this.tokens = tokens;
    }

    public object parse()
    {
        return parseExpression();
    }

    private object parseExpression()
    {
        // At end of input nothing is consumed and null is returned. Callers compare pos before and
        // after to tell this apart from a JSON null, as for {"a": at the end of the text.
        if (pos >= tokens.Length)
            return null;

        if (tokens[pos].type == JsonTokenType.ArrayOpen)
        {
            List<object> elements = new List<object>();
            pos++;
            // Separators are skipped wherever they occur, so [1,,2] and [1 2] both give {1, 2}.
            while (pos < tokens.Length)
            {
                if (tokens[pos].type == JsonTokenType.ArrayClose)
                {
                    pos++;
                    return elements.ToArray();
                }
                else if (tokens[pos].type == JsonTokenType.ListSeparator)
                {
                    pos++;
                }
                else
                {
                    int start = pos;
                    object element = parseExpression();
                    if (pos > start)
                    {
                        elements.Add(element);
                    }
                    else
                    {
                        return reportError("expected expression in array at index {0}", elements.Count);
                    }
                }
            }
            return reportError("unexpected end of file in list at index {0}", elements.Count);
        }
        else if (tokens[pos].type == JsonTokenType.GroupOpen)
        {
            Dictionary<string, object> obj = new Dictionary<string, object>();
            pos++;
            // Separators are skipped as in arrays. Keys must be quoted text, and a key not
            // followed by a colon is dropped, so {"a" "b": 1} yields only b.
            while (pos < tokens.Length)
            {
                if (tokens[pos].type == JsonTokenType.GroupClose)
                {
                    pos++;
                    return obj;
                }
                else if (tokens[pos].type == JsonTokenType.ListSeparator)
                {
                    pos++;
                }
                else if (tokens[pos].type == JsonTokenType.Text)
                {
                    string key = (string)tokens[pos].value;
                    pos++;
                    if (pos < tokens.Length && tokens[pos].type == JsonTokenType.Colon)
                    {
                        pos++;
                        int start = pos;
                        object value = parseExpression();
                        if (pos > start)
                        {
                            // A repeated key is an error rather than last-wins.
                            if (!obj.ContainsKey(key))
                            {
                                obj[key] = value;
                            }
                            else
                            {
                                return reportError("duplicate key {0} in dict", key);
                            }
                        }
                        else
                        {
                            return reportError("expected expression in object as value for {0}", key);
                        }
                    }
                }
                else
                {
                    return reportError("expected key in object");
                }
            }
            return reportError("unexpected end of file in object");
        }
        else if (Array.IndexOf(valueTypes, tokens[pos].type) >= 0)
        {
            // The literal parsed by the tokenizer: null, a boxed bool, long, ulong, float or
            // string.
            return tokens[pos++].value;
        }
        return reportError("expected expression");
    }

    /// <summary>
    /// Always throws; the object return type only lets callers write "return reportError(...)". At
    /// end of input the token is shown as "end of file".
    /// </summary>
    private object reportError(string format, params object[] args)
    {
        throw new Exception(string.Format("Parse error on token {0} ({1}): {2}", pos, pos < tokens.Length ? (object)tokens[pos] : "end of file", string.Format(format, args)));
    }
}

/// <summary>
/// One lexical unit. Its value is null for punctuation and for Null, and holds the parsed literal
/// otherwise.
/// </summary>
class JsonToken
{
    public JsonTokenType type;
    public object value;

    public JsonToken()
    {
    }

    /// <summary>
    /// Used in parse error messages: the literal when there is one, else the kind name such as
    /// GroupOpen.
    /// </summary>
    public override string ToString()
    {
        if (value == null)
            return type.ToString();
        return value.ToString();
    }
}

/// <summary>
/// Scans the text left to right into JsonTokens. Both ',' and ';' separate items, and strings may
/// open with either quote character.
/// </summary>
class JsonTokenizer
{
    const string listseparators = ",;";
    const string whitespace = " \t\r\n";
    const string quotes = "\"'";

    private string json;
    private List<JsonToken> tokens;

    public JsonTokenizer(string json)
    {
        this.json = json;
    }

    public JsonToken[] tokenize()
    {
        // Reset on each call, so tokenize may be called again on the same text.
        tokens = new List<JsonToken>();
        tokenize(0);
        return tokens.ToArray();
    }

    /// <summary>
    /// Each branch consumes at least one character or stops the loop. A character that no branch
    /// accepts ends the scan quietly, keeping the tokens read before it.
    /// </summary>
    private void tokenize(int pos)
    {
        while (pos < json.Length)
        {
            if (json[pos] == '{')
            {
                tokens.Add(new JsonToken { type = JsonTokenType.GroupOpen });
                pos++;
            }
            else if (json[pos] == '}')
            {
                tokens.Add(new JsonToken { type = JsonTokenType.GroupClose });
                pos++;
            }
            else if (json[pos] == '[')
            {
                tokens.Add(new JsonToken { type = JsonTokenType.ArrayOpen });
                pos++;
            }
            else if (json[pos] == ']')
            {
                tokens.Add(new JsonToken { type = JsonTokenType.ArrayClose });
                pos++;
            }
            else if (json[pos] == ':')
            {
                tokens.Add(new JsonToken { type = JsonTokenType.Colon });
                pos++;
            }
            else if (listseparators.IndexOf(json[pos]) >= 0)
            {
                tokens.Add(new JsonToken { type = JsonTokenType.ListSeparator });
                pos++;
            }
            else if (whitespace.IndexOf(json[pos]) >= 0)
            {
                pos++;
            }
            else if (found(ref pos, readText(pos)))
            {
            }
            else if (found(ref pos, readNumber(pos)))
            {
            }
            else if (json[pos] == '.' || json[pos] >= '0' && json[pos] <= '9')
            {
                // readNumber has already failed here (a lone "."): stop, as at any unreadable character.
                if (!found(ref pos, readNumber(pos))) break;
            }
            else if (string.Compare(json, pos, "null", 0, 4, StringComparison.OrdinalIgnoreCase) == 0)
            {
                // Keywords match without regard to case, so NULL and True are read. Only the
                // keyword's letters are consumed, so nullx gives a Null token and then stops at x.
                tokens.Add(new JsonToken { type = JsonTokenType.Null });
                pos += 4;
            }
            else if (string.Compare(json, pos, "true", 0, 4, StringComparison.OrdinalIgnoreCase) == 0)
            {
                tokens.Add(new JsonToken { type = JsonTokenType.Bool, value = true });
                pos += 4;
            }
            else if (string.Compare(json, pos, "false", 0, 5, StringComparison.OrdinalIgnoreCase) == 0)
            {
                tokens.Add(new JsonToken { type = JsonTokenType.Bool, value = false });
                pos += 5;
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// Readers return 0 on failure, which is never past the current position, so this comparison
    /// alone tells success.
    /// </summary>
    private bool found(ref int pos, int newpos)
    {
        if (newpos > pos)
        {
            pos = newpos;
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Adds a token and returns the index after the number, or 0 if none was read; a number may run
    /// to the end of input.
    /// </summary>
    private int readNumber(int pos)
    {
        StringBuilder digits = new StringBuilder();
        bool foundPoint = false;
        bool foundSign = false;

        // The loop admits pos equal to json.Length so that a number at the very end still reaches
        // the emitting branch; that is why each character test checks pos first.
        while (pos <= json.Length)
        {
            if (pos < json.Length && json[pos] >= '0' && json[pos] <= '9')
            {
                digits.Append(json[pos++]);
            }
            else if (!foundPoint && pos < json.Length && json[pos] == '.')
            {
                digits.Append(json[pos++]);
                foundPoint = true;
            }
            else if (!foundSign && pos < json.Length && json[pos] == '-' && digits.Length == 0)
            {
                digits.Append(json[pos++]);
                foundSign = true;
            }
            else if (digits.Length > 0)
            {
                // Without a point, a signed number gives a long and an unsigned one a ulong: -7 is
                // Integer -7L and 42 is Unsigned 42UL, and digits beyond those ranges make Parse
                // throw OverflowException. With a point, anything longer than one character is a
                // float, so 3.5 and .5 parse, while a lone minus or point returns 0.
                if (!foundPoint && digits.Length > (foundSign ? 1 : 0))
                {
                    if (foundSign)
                    {
                        tokens.Add(new JsonToken { type = JsonTokenType.Integer, value = long.Parse(digits.ToString()) });
                    }
                    else
                    {
                        tokens.Add(new JsonToken { type = JsonTokenType.Unsigned, value = ulong.Parse(digits.ToString()) });
                    }
                }
                else if (digits.Length > 1)
                {
                    // Parsed with a decimal point whatever the current culture.
                    tokens.Add(new JsonToken { type = JsonTokenType.Number, value = float.Parse(digits.ToString(), CultureInfo.InvariantCulture) });
                }
                else
                {
                    return 0;
                }
                return pos;
            }
            else
            {
                return 0;
            }
        }
        return 0;
    }

    /// <summary>
    /// Reads from an opening ' or " to the same quote, so the other quote may appear unescaped
    /// inside. It returns the index after the closing quote, or 0 for unterminated text, which then
    /// ends the scan.
    /// </summary>
    private int readText(int pos)
    {

        char quote = json[pos];

        if (quotes.IndexOf(quote) < 0)
            return 0;

        StringBuilder text = new StringBuilder();
        bool escaped = false;

        pos++;
        while (pos < json.Length)
        {
            if (escaped)
            {
                switch (json[pos])
                {
                    case 'r':
                        text.Append('\r');
                        pos++;
                        break;
                    case 'n':
                        text.Append('\n');
                        pos++;
                        break;
                    case 't':
                        text.Append('\t');
                        pos++;
                        break;
                    case 'b':
                        text.Append('\b');
                        pos++;
                        break;
                    case 'f':
                        text.Append('\f');
                        pos++;
                        break;
                    case 'u':
                        string hex = json.Substring(pos + 1, 4);
                        int unicode = Convert.ToInt32(hex, 16);
                        text.Append((char)unicode);
                        pos += 5;
                        break;
                    // Any other escaped character is kept as is, so an escaped quote, backslash or
                    // slash gives that character.
                    default:
                        text.Append(json[pos]);
                        pos++;
                        break;
                }
                escaped = false;
            }
            else if (json[pos] == quote)
            {
                tokens.Add(new JsonToken { type = JsonTokenType.Text, value = text.ToString() });
                return pos + 1;
            }
            else if (json[pos] == '\\')
            {
                escaped = true;
                pos++;
            }
            else
            {
                text.Append(json[pos++]);
            }
        }
        return 0;
    }
}

/// <summary>
/// One recorded mapping problem: the JSON value, the type it should have become and the formatted
/// message.
/// </summary>
class ObjectMapperError
{
    public Type expectedType;
    public object suppliedValue;
    public string message;

    public ObjectMapperError(object o, Type type, string format, params object[] args)
    {
        suppliedValue = o;
        expectedType = type;
        message = string.Format(format, args);
    }

}

/// <summary>
/// One frame of the verbose trace. ToString gives the target type name, plus the value for scalars
/// or a dictionary's string name entry, as in Int32:5 or Door:front.
/// </summary>
class ObjectMapperCall
{
    public object o;
    public Type type;

    public ObjectMapperCall()
    {
    }

    public override string ToString()
    {
        Dictionary<string, object> dict = o as Dictionary<string, object>;
        if (o is string || o is Enum || o != null && o.GetType().IsPrimitive)
            return string.Format("{0}:{1}", type.Name, o);
        if (dict != null && dict.ContainsKey("name") && dict["name"] is string)
            return string.Format("{0}:{1}", type.Name, dict["name"]);
        return string.Format("{0}", type.Name);
    }
}

/// <summary>
/// Maps parsed JSON into a requested Type through recursive toType calls. The errors list
/// accumulates over the whole tree, and callStack is touched only when verbose is set.
/// </summary>
class ObjectMapper
{

    public bool verbose;
    public List<ObjectMapperError> errors = new List<ObjectMapperError>();
    Stack<ObjectMapperCall> callStack = new Stack<ObjectMapperCall>();

    public ObjectMapper()
    {
    }

    public object toType(object o, Type type)
    {

        // Stack.ToArray lists the newest frame first, so walking it backwards builds the path from
        // the root, such as /Foo/Int32:5. The frame pushed here is popped before toType returns.
        if (verbose)
        {
            callStack.Push(new ObjectMapperCall { o = o, type = type });
            ObjectMapperCall[] calls = callStack.ToArray();
            StringBuilder path = new StringBuilder();
            int i = calls.Length;
            while (i-- > 0)
            {
                path.Append("/");
                path.Append(calls[i].ToString());
            }
        }

        object mapped = o;

        Dictionary<string, object> jsonobj = o as Dictionary<string, object>;
        object[] jsonarr = o as object[];

        // The value must be a string equal to a member name, case included. GetNames and GetValues
        // share one order, so the index carries over. On a miss the error is recorded and the
        // original value is returned.
        if (type.IsEnum)
        {
            int index = Array.IndexOf(Enum.GetNames(type), o);
            if (index < 0)
            {
                errors.Add(new ObjectMapperError(o, type, "{0} is not a valid value of enum", o));
            }
            else
            {
                mapped = Enum.GetValues(type).GetValue(index);
            }
        }
        else if (jsonobj != null)
        {
            // Arrays, strings and value types cannot be built from a dictionary, so this case is
            // recorded as an error.
            if (type.IsArray || type == typeof(string) || !type.IsClass)
            {
                errors.Add(new ObjectMapperError(o, type, "Received unexpected Dictionary"));
            }
            else if (jsonobj.ContainsKey("$type"))
            {
                // The full name alone: any loaded assembly may hold the subclass.
                Type newType = Type.GetType((string)jsonobj["$type"]) ?? AppDomain.CurrentDomain.GetAssemblies()
                    .Select(a => a.GetType((string)jsonobj["$type"])).FirstOrDefault(t => t != null);
                // An unknown name, or a type outside the declared type's hierarchy, is recorded
                // and the declared type is kept.
                if(newType == null)
                {
                    errors.Add(new ObjectMapperError(o, type, "Specified type {0} not found", jsonobj["$type"]));
                }
                else if (newType != type && !newType.IsSubclassOf(type))
                {
                    errors.Add(new ObjectMapperError(o,type,"Specified type {0} cannot be mapped to expected type {1}. Ignoring $type.", jsonobj["$type"], type));
                } else {
                    type = newType;
                }
            }

            // CreateInstance needs a parameterless constructor; fields and properties with no key
            // in the dictionary keep the values it set.
            object mappedAsClass = Activator.CreateInstance(type);
            // Type.GetFields() also returns public static fields, so a matching key sets those as
            // well.
            FieldInfo[] fields = type.GetFields();
            foreach (FieldInfo field in fields)
            {
                if (jsonobj.ContainsKey(field.Name))
                {
                    object jsonvalue = jsonobj[field.Name];
                    // A JSON null leaves the field as constructed, while properties below are
                    // given null.
                    if (jsonvalue != null)
                    {
                        object value = toType(jsonvalue, field.FieldType);
                        // A value of an exact or assignable type is stored as is, and a string
                        // field takes ToString() of anything else. Other mismatches are recorded
                        // and set anyway, with a second error if SetValue throws.
                        if (value.GetType() == field.FieldType)
                        {
                            field.SetValue(mappedAsClass, value);
                        }
                        else if (field.FieldType.IsAssignableFrom(value.GetType()))
                        {
                            field.SetValue(mappedAsClass, value);
                        }
                        else if (field.FieldType == typeof(string))
                        {
                            field.SetValue(mappedAsClass, value.ToString());
                        }
                        else
                        {
                            errors.Add(new ObjectMapperError(o, type, "Value was mapped to {0} when {1} was intended", value.GetType(), field.FieldType));
                            try
                            {
                                field.SetValue(mappedAsClass, value);
                            }
                            catch (Exception)
                            {
                                errors.Add(new ObjectMapperError(o, type, "{0} cannot be set", value));
                            }
                        }
                    }
                }
            }
            // Properties are filled after fields, so a setter sees the mapped fields, and a key
            // naming both a field and a property sets both.
            PropertyInfo[] properties = type.GetProperties();
            foreach (PropertyInfo property in properties)
            {
                if (jsonobj.ContainsKey(property.Name))
                {
                    object jsonvalue = jsonobj[property.Name];
                    object value = toType(jsonvalue, property.PropertyType);
                    property.SetValue(mappedAsClass, value, null);
                }
            }
            mapped = mappedAsClass;
        }
        else if (jsonarr != null)
        {
            // Only array targets accept a JSON array. Any other target, a List<T> included, gets
            // an error and the object[] is returned unchanged.
            if (!type.IsArray)
            {
                errors.Add(new ObjectMapperError(o, type, "Received unexpected Array", o.GetType().FullName, type.FullName));
            }
            else
            {
                Type elementType = type.GetElementType();
                Array array = Array.CreateInstance(elementType, jsonarr.Length);
                // A failed SetValue is ignored and leaves the slot at its default. For example, an
                // unknown name in an enum array stays a string, cannot be stored, and leaves value
                // 0.
                for (int i = 0; i < jsonarr.Length; i++)
                {
                    object element = toType(jsonarr[i], elementType);
                    try
                    {
                        array.SetValue(element, i);
                    }
                    catch (Exception)
                    {
                    }
                }
                mapped = array;
            }
        }
        else
        {
            // Scalars rely on ChangeType, which throws on impossible conversions such as text to a
            // number; null stays null, so a value type is left at its default.
            mapped = mapped == null ? null : System.Convert.ChangeType(mapped, type);
        }

        if (verbose)
        {
            callStack.Pop();
        }

        return mapped;
    }
}

/// <summary>
/// Punctuation kinds come first and carry no value. The rest are literals: Integer holds a
/// minus-signed whole number as long, and Unsigned holds an unsigned one as ulong.
/// </summary>
enum JsonTokenType
{
    GroupOpen,
    GroupClose,
    ArrayOpen,
    ArrayClose,
    ListSeparator,
    Colon,

    Text,
    Number,
    Integer,
    Unsigned,
    Bool,
    Null,
}

}

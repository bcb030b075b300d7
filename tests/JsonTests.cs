/*
 * Checks Common.Json's reader, writer and mapper. Deserialize turns text into plain values:
 * string-keyed dictionaries, object arrays, ulong or long integers, floats and strings. Map turns
 * those values into typed objects, and Serialize or SerializeCSharp writes objects back as text.
 * The round-trip tests pass Serialize output straight to Deserialize and Map, so they rely on the
 * writer's "$type" entry, which lets Map pick a subclass. One test switches the current culture
 * and restores it in finally, so later code on the thread sees the original culture.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Common.Json;
using Xunit;

// J19: Common.Json as DataService uses it.
public class JsonTests
{
    [Fact]
    public void ReplyMapsOntoLoginAndErrorResults()
    {
        // Reply keys map onto the result fields by name; perspective arrives as a JSON integer,
        // while progress stays one comma-separated string.
        var login = JSON.Map<LoginResult>(JSON.Deserialize(
            "{\"token\":\"t1\",\"email\":\"ann@example.org\",\"name\":\"Ann\",\"perspective\":1,\"progress\":\"3,0,1,0,0,0\"}"));
        Assert.Equal(("t1", "ann@example.org", "Ann", 1, "3,0,1,0,0,0"),
            (login.token, login.email, login.name, login.perspective, login.progress));

        var error = JSON.Map<ErrorResult>(JSON.Deserialize("{\"result\":false,\"error\":\"INVALID_CREDENTIALS\"}"));
        Assert.False(error.result);
        Assert.Equal("INVALID_CREDENTIALS", error.error);
    }

    [Fact]
    public void NumbersAtTheEndAndEscapesAreRead()
    {
        // Integers without a sign come back as ulong and signed ones as long; the expected values
        // carry UL and L because Assert.Equal compares the boxed types as well as the numbers.
        Assert.Equal(5UL, JSON.Deserialize("5"));
        Assert.Equal(-5L, JSON.Deserialize("-5"));
        Assert.Equal(new object[] { 1UL, 2UL }, JSON.Deserialize("[1,2]"));
        // A number with a point is read as float, not double.
        Assert.Equal(2.5f, JSON.Deserialize("2.5"));
        Assert.Equal("a\bb", JSON.Deserialize("\"a\\bb\""));
        Assert.Equal("x\U0001F600", JSON.Deserialize("\"x\\uD83D\\uDE00\""));
        // Empty input gives null instead of an exception.
        Assert.Null(JSON.Deserialize(""));
        // Unreadable input ends the scan: a lone dot, minus or short word.
        foreach (var text in new[] { ".", "-", "nu", "[1]x" })
            Assert.True(Task.Run(() => JSON.Deserialize(text)).Wait(5000), text);
        // The scan stops after the closing bracket, so trailing text is ignored and the list is
        // still returned.
        Assert.Equal(new object[] { 1UL }, JSON.Deserialize("[1]x"));
    }

    [Fact]
    public void NumbersKeepTheirPointInADecimalCommaCulture()
    {
        // nl-NL writes 1.5 as "1,5", so any parse or format that followed the current culture
        // would misread or miswrite the numbers below.
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("nl-NL");
        try
        {
            Assert.Equal(new object[] { 1.5f, 2UL }, JSON.Deserialize("[1.5,2]"));
            var back = JSON.Map<Boxed>(JSON.Deserialize(JSON.Serialize(new Boxed { ratio = 2.25f, count = 3 })));
            Assert.Equal((2.25f, 3), (back.ratio, back.count));
            // SerializeCSharp writes a C# object initializer: floats keep a point and get an f
            // suffix, and the quote inside name is escaped.
            Assert.Equal("new Boxed {ratio = 2.25f,count = 3,name = \"a\\\"b\"}", JSON.SerializeCSharp(new Boxed { ratio = 2.25f, count = 3, name = "a\"b" }, "", "", 0));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void MappingTakesNullsAndSubclassesFromAnyAssembly()
    {
        // With the second argument true, a JSON null overwrites the initial values: Size 9 becomes
        // 0 and Label "x" becomes null, while count is set to 4.
        var box = JSON.Map<Boxed>(JSON.Deserialize("{\"Size\":null,\"Label\":null,\"count\":4}"), true);
        Assert.Equal((0, null, 4), (box.Size, box.Label, box.count));
        // The serialized text names BigBox as its type, so Map<Boxed> builds a BigBox, and depth
        // survives the round trip.
        var back = JSON.Map<Boxed>(JSON.Deserialize(JSON.Serialize(new BigBox { count = 5, depth = 7 })));
        Assert.Equal((5, 7), (back.count, Assert.IsType<BigBox>(back).depth));
    }

    [Fact]
    public void MalformedInputThrows()
    {
        // A key repeated in one object is an error, not a last-one-wins overwrite.
        Assert.ThrowsAny<System.Exception>(() => JSON.Deserialize("{\"a\":1,\"a\":2}"));
        Assert.Contains("(end of file): unexpected end of file in list", Assert.ThrowsAny<System.Exception>(() => JSON.Deserialize("[1,2")).Message);
    }

    [Fact]
    public void SerializedObjectReadsBack()
    {
        // The name holds a quote and a backslash so that the writer's escaping is exercised in the
        // round trip.
        var user = new User { email = "e", token = "t", name = "say \"hi\" c:\\x", perspective = UserPerspective.AlloCentric, blockProgress = new[] { 1, 2, 3, 0, 0, 0 } };
        var text = JSON.Serialize(user);
        Assert.Contains("\"$type\" : \"User\"", text);

        var back = JSON.Map<User>(JSON.Deserialize(text));
        Assert.Equal(("e", "t", user.name, UserPerspective.AlloCentric), (back.email, back.token, back.name, back.perspective));
        Assert.Equal(user.blockProgress, back.blockProgress);
        // Without Map, Deserialize returns an object as a string-keyed dictionary.
        Assert.IsType<Dictionary<string, object>>(JSON.Deserialize(text));
    }
}

/// <summary>
/// Mixes fields with properties whose initial values are not the defaults, so a mapped null can be
/// told apart from a member left untouched.
/// </summary>
public class Boxed
{
    public float ratio;
    public int count;
    public string name;
    public int Size { get; set; } = 9;
    public string Label { get; set; } = "x";
}

/// <summary>
/// Subclass used to check that Map restores the runtime type named in the serialized text.
/// </summary>
public class BigBox : Boxed
{
    public int depth;
}

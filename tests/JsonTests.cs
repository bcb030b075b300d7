using System.Collections.Generic;
using Common.Json;
using Xunit;

// J19: Common.Json as DataService uses it.
public class JsonTests
{
    [Fact]
    public void ReplyMapsOntoLoginAndErrorResults()
    {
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
        Assert.Equal(5UL, JSON.Deserialize("5"));
        Assert.Equal(-5L, JSON.Deserialize("-5"));
        Assert.Equal(new object[] { 1UL, 2UL }, JSON.Deserialize("[1,2]"));
        Assert.Equal(2.5f, JSON.Deserialize("2.5"));
        Assert.Equal("a\bb", JSON.Deserialize("\"a\\bb\""));
        Assert.Equal("x\U0001F600", JSON.Deserialize("\"x\\uD83D\\uDE00\""));
        Assert.Null(JSON.Deserialize(""));
    }

    [Fact]
    public void MalformedInputThrows()
    {
        Assert.ThrowsAny<System.Exception>(() => JSON.Deserialize("{\"a\":1,\"a\":2}"));
        Assert.ThrowsAny<System.Exception>(() => JSON.Deserialize("[1,2"));
    }

    [Fact]
    public void SerializedObjectReadsBack()
    {
        var user = new User { email = "e", token = "t", name = "n", perspective = UserPerspective.AlloCentric, blockProgress = new[] { 1, 2, 3, 0, 0, 0 } };
        var text = JSON.Serialize(user);
        Assert.Contains("\"$type\" : \"User\"", text);

        var back = JSON.Map<User>(JSON.Deserialize(text));
        Assert.Equal(("e", "t", "n", UserPerspective.AlloCentric), (back.email, back.token, back.name, back.perspective));
        Assert.Equal(user.blockProgress, back.blockProgress);
        Assert.IsType<Dictionary<string, object>>(JSON.Deserialize(text));
    }
}

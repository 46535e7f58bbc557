using System;
using UnityEngine;
using Xunit;

public class JsonTests : EngineTest
{
    [Fact]
    public void ParsesEditsAndWritesBackBothForms()
    {
        JSONObject o = new JSONObject();
        o.FromString("{\"a\":1,\"b\":-2.5,\"c\":true,\"d\":\"x y\",\"e\":[1,[2,3],{\"f\":4}],\"g\":{\"h\":{}}}");
        Assert.Equal(1, (int)o.GetInt("a"));
        Assert.Equal(-2.5f, (float)o.GetFloat("b"));
        Assert.True(o.GetBool("c"));
        Assert.Equal("x y", (string)o.GetString("d"));
        JSONArray e = o.GetArray("e");
        Assert.Equal(3, e.GetArray(1).GetInt(1));
        Assert.Equal(4, e.GetObj(2).GetInt("f"));
        Assert.True(o.GetObj("g").HasKey("h"));

        o.Set("a", 5);
        o.Set("d", new JSONArray("d", new JSONString("s")));
        o.Add("i", false);
        o.Remove("c");
        e.Add(6);
        Assert.False(o.HasKey("c"));
        string text = "{\"a\":5,\"b\":-2.5,\"d\":[\"s\"],\"e\":[1,[2,3],{\"f\":4},6],\"g\":{\"h\":{}},\"i\":False}";
        Assert.Equal(text, o.ToString());

        foreach (string written in new[] { o.ToString(), o.ToFormatString() })
        {
            JSONObject back = new JSONObject();
            back.FromString(written);
            Assert.Equal(text, back.ToString());
        }
    }

    [Fact]
    public void ParsesAResourceAndTheSamplePrintsFourOks()
    {
        JSONObject map = Resource.JSON.Map.LoadTestMap.Parse();
        Assert.Equal(8, map.GetInt("width"));
        Assert.Equal("CollisionTile", map.GetArray("tilesets").GetObj(0).GetString("name"));

        GameObject g = new GameObject();
        Component sample = g.AddComponent(typeof(JSONObject).Assembly.GetType("JSONSample"));
        sample.GetType().GetField("jsonText").SetValue(sample, Resources.Load<TextAsset>("Map/LoadTestMap"));
        string log = DebugTests.Logged(() => Engine.Step());
        Assert.Equal(4, log.Split("...OK").Length - 1);
        Assert.DoesNotContain("...NG", log);
    }
}

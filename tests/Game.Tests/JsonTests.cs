/*
 * Checks the JSON classes: parsing into typed getters, editing, and writing back in compact and
 * formatted forms. It also covers quoted strings and nulls under a comma-decimal culture, loading
 * a map resource, and running the JSONSample component.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class JsonTests : EngineTest
{
    // Runs the action under a culture that writes decimals with a comma, as German does.
    internal static void WithCommaDecimals(Action action)
    {
        // A clone of the invariant culture is changed so that only the separators differ, and the
        // previous culture is restored even if the action throws.
        CultureInfo culture = (CultureInfo)CultureInfo.InvariantCulture.Clone(), was = CultureInfo.CurrentCulture;
        culture.NumberFormat.NumberDecimalSeparator = ",";
        culture.NumberFormat.NumberGroupSeparator = ".";
        CultureInfo.CurrentCulture = culture;
        try
        {
            action();
        }
        finally
        {
            CultureInfo.CurrentCulture = was;
        }
    }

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
        // Edits keep key order: a key that is set stays in its place, added keys go at the end,
        // and a removed key leaves no gap.
        string text = "{\"a\":5,\"b\":-2.5,\"d\":[\"s\"],\"e\":[1,[2,3],{\"f\":4},6],\"g\":{\"h\":{}},\"i\":False}";
        Assert.Equal(text, o.ToString());

        // Both written forms must parse back to the same compact text.
        foreach (string written in new[] { o.ToString(), o.ToFormatString() })
        {
            JSONObject back = new JSONObject();
            back.FromString(written);
            Assert.Equal(text, back.ToString());
        }
    }

    [Fact]
    public void StringsWithQuotesCommasAndBracketsNullsAndDecimalsUnderAnyCultureReadBack()
    {
        // Single quotes become double quotes, so the text holds escaped quotes, brackets inside a
        // string, an escaped backslash and nulls.
        string text = "{'s':'say \\'hi\\', {[x]} \\\\ ok','e':['}',null],'n':null,'f':-2.5}".Replace('\'', '"');
        WithCommaDecimals(() =>
        {
            JSONObject o = new JSONObject();
            o.FromString(text);
            Assert.Equal("say \"hi\", {[x]} \\ ok", (string)o.GetString("s"));
            Assert.Equal("}", (string)o.GetArray("e").GetString(0));
            Assert.Equal(2, o.GetArray("e").length);
            // Under the comma culture, -2.5 still reads and writes with a dot.
            Assert.Equal(-2.5f, (float)o.GetFloat("f"));
            Assert.Equal(text, o.ToString());
            JSONObject back = new JSONObject();
            back.FromString(o.ToFormatString());
            Assert.Equal(text, back.ToString());
        });
    }

    [Fact]
    public void ParsesAResourceAndTheSamplePrintsFourOks()
    {
        JSONObject map = Resource.JSON.Map.LoadTestMap.Parse();
        Assert.Equal(8, map.GetInt("width"));
        Assert.Equal("CollisionTile", map.GetArray("tilesets").GetObj(0).GetString("name"));

        GameObject g = new GameObject();
        // JSONSample is found by name in the JSONObject assembly, and its jsonText field is set by
        // reflection before the first frame runs it.
        Component sample = g.AddComponent(typeof(JSONObject).Assembly.GetType("JSONSample"));
        sample.GetType().GetField("jsonText").SetValue(sample, Resources.Load<TextAsset>("Map/LoadTestMap"));
        string log = DebugTests.Logged(() => Engine.Step());
        // Splitting on "...OK" gives one more piece than there are matches.
        Assert.Equal(4, log.Split("...OK").Length - 1);
        Assert.DoesNotContain("...NG", log);
    }
}

/*
 * xUnit tests that check SAFParams through its ISAFParams interface. Names match in any case, and
 * the empty name addresses the node's own Value. ToString and ToBoolean treat '.' and '!' alike as
 * path separators, and they store when given a value.
 */
using System;
using System.Collections;
using System.Linq;
using Mellaria.SAF.SAFParams;
using Mellaria.SAF.SAFParamsTypeLib;
using Xunit;

public class SAFParamsTests
{
    [Fact]
    public void NamedEntriesAreSetAndReadInAnyCase()
    {
        ISAFParams p = new SAFParams();
        p["Host"] = "db";
        p.let_Item("PORT", 5432);
        Assert.Equal("db", ((ISAFParams)p["host"]).Value);
        Assert.Equal(5432, ((ISAFParams)p["Port"]).Value);
        Assert.Equal("Host", ((ISAFParams)p["HOST"]).Name);
        Assert.Equal(2, p.Count());
    }

    [Fact]
    public void EmptyNameIsTheNodesOwnValue()
    {
        ISAFParams p = new SAFParams();
        // The empty name stands for the node itself, so this sets p.Value and adds no child, as
        // the zero Count below confirms.
        p[""] = 7;
        Assert.Equal(7, p.Value);
        p.Value = "x";
        Assert.Equal("x", p[""]);
        Assert.Equal(0, p.Count());
    }

    [Fact]
    public void ToStringStoresAndReadsByPath()
    {
        ISAFParams p = new SAFParams();
        // Given a value, ToString stores it at the path and returns it as a string, so the int 5
        // comes back as "5".
        Assert.Equal("5", p.ToString("a.b!c", 5));
        Assert.Equal("5", p.ToString("a.b!c"));
    }

    [Fact]
    public void ToBooleanStoresAndReadsByPath()
    {
        ISAFParams p = new SAFParams();
        Assert.True(p.ToBoolean("f.on", true));
        Assert.True(p.ToBoolean("f!on"));
        Assert.False(p.ToBoolean("f.f", "False"));
        Assert.True(p.ToBoolean("f.n", 1));
        // A value such as "yes" is expected to give false, so only values that convert to true
        // count as true.
        Assert.False(p.ToBoolean("f.yes", "yes"));
    }

    [Fact]
    public void EntriesAreCountedCheckedRemovedAndCleared()
    {
        ISAFParams p = new SAFParams();
        p["a"] = 1;
        p["b"] = 2;
        Assert.True(p.Exists("A"));
        p.Remove("A");
        Assert.False(p.Exists("a"));
        Assert.Equal(1, p.Count());
        p.Clear();
        Assert.Equal(0, p.Count());
    }

    [Fact]
    public void ChildrenAreEnumerated()
    {
        var p = new SAFParams();
        p["a"] = 1;
        p["b"] = 2;
        Assert.Equal(new[] { "a=1", "b=2" }, p.Cast<ISAFParams>().Select(c => c.Name + "=" + c.Value));
        IEnumerator e = ((ISAFParams)p).NewEnum();
        Assert.True(e.MoveNext());
        Assert.Equal("a", ((ISAFParams)e.Current).Name);
    }

    [Fact]
    public void ReadingCreatesAndSettingKeepsChildren()
    {
        ISAFParams p = new SAFParams();
        // Reading a missing name creates an empty child, which is why Exists and Count see it
        // afterwards.
        var m = (ISAFParams)p["m"];
        Assert.Null(m.Value);
        Assert.True(p.Exists("m"));
        Assert.Equal(1, p.Count());
        m["child"] = 1;
        p["M"] = 2;
        Assert.Same(m, p["m"]);
        Assert.Equal(2, m.Value);
        Assert.True(m.Exists("child"));
    }

    [Fact]
    public void PathLevelsAreCreatedAndAValuelessNodeThrows()
    {
        ISAFParams p = new SAFParams();
        p.ToString("a!b", "x");
        var a = (ISAFParams)p["A"];
        Assert.Equal("x", ((ISAFParams)a["b"]).Value);
        // Reading a path whose last node has no value throws, yet level "c" is still created.
        Assert.Throws<NullReferenceException>(() => p.ToString("a.c"));
        Assert.True(a.Exists("c"));
    }
}

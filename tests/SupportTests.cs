/*
 * Exercises static helpers by what they do: CCustomParam hands its gathered parameters to one
 * GetParam call and then reads as empty, while CSingle keeps one shared instance per short type
 * name and a false flag yields a new object. Module1.MyGetType resolves full type names. Tests
 * show a reset by comparing instances across Clear or ClearAll.
 */
using System;
using Xunit;

public class SupportTests
{
    /// <summary>
    /// These nested types give CSingle short names to resolve, each with its own cache entry.
    /// </summary>
    public class SingleTarget { }
    public class OtherTarget { }

    [Fact]
    public void CustomParamHandsItsParametersOverOnce()
    {
        CCustomParam.AddParam(1);
        CCustomParam.AddParam("b");
        Assert.Equal(new object[] { 1, "b" }, CCustomParam.GetParam());
        // A second read returns null, so GetParam empties the store it hands over.
        Assert.Null(CCustomParam.GetParam());
        CCustomParam.AddParam(2);
        CCustomParam.Clear();
        Assert.Null(CCustomParam.GetParam());
    }

    [Fact]
    public void SingleSharesInstancesByShortName()
    {
        object shared = CSingle.GetInstance("SingleTarget", true);
        Assert.IsType<SingleTarget>(shared);
        Assert.Same(shared, CSingle.GetInstance("SingleTarget", true));
        // False skips the cache and builds a new object.
        Assert.NotSame(shared, CSingle.GetInstance("SingleTarget", false));
        Assert.Equal(typeof(SingleTarget), CSingle.GetTypeByName("SingleTarget"));

        CSingle.Clear("SingleTarget");
        Assert.NotSame(shared, CSingle.GetInstance("SingleTarget", true));
    }

    [Fact]
    public void SingleKeepsWhatWasSetFirstUntilCleared()
    {
        var first = new OtherTarget();
        CSingle.SetInstance("OtherTarget", first);
        // The second SetInstance leaves the first object in place.
        CSingle.SetInstance("OtherTarget", new OtherTarget());
        Assert.Same(first, CSingle.GetInstance("OtherTarget", true));
        CSingle.ClearAll();
        Assert.NotSame(first, CSingle.GetInstance("OtherTarget", true));

        CSingle.SetTypeByName("alias", typeof(OtherTarget));
        // Aliases follow the same first-wins rule.
        CSingle.SetTypeByName("alias", typeof(SingleTarget));
        Assert.Equal(typeof(OtherTarget), CSingle.GetTypeByName("alias"));
    }

    [Fact]
    public unsafe void SingleTakesAnsiNames()
    {
        // The explicit terminator lets the pointer overloads read a zero-ended name.
        fixed (byte* name = "SingleTarget\0"u8)
        {
            object shared = CSingle.GetInstance((sbyte*)name, true);
            Assert.Same(shared, CSingle.GetInstance("SingleTarget", true));
            Assert.Equal(typeof(SingleTarget), CSingle.GetTypeByName((sbyte*)name));
            CSingle.Clear((sbyte*)name);
            Assert.NotSame(shared, CSingle.GetInstance("SingleTarget", true));
        }
    }

    [Fact]
    public void UnknownTypeNamesGiveNull()
    {
        Assert.Null(Module1.MyGetType("NoSuchTypeAnywhere"));
        Assert.Null(CSingle.GetInstance("NoSuchTypeAnywhere", false));
        Assert.Equal(typeof(OtherTarget), Module1.MyGetType(typeof(OtherTarget).FullName));
    }
}

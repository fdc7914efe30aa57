/*
 * Tests expression nodes: arithmetic and comparisons resolved by C#'s rules, short-circuit logic,
 * the conditional and negation. Further tests cover compound assignment written back to fields and
 * list elements, is and cast conversions, and the trace function's log line. xUnit builds a new
 * instance for each test, so each test gets a fresh Script and Target.
 */
using System;
using System.Collections.Generic;
using WelvoVia;
using Xunit;
using static Script;

public class ExpressionTests
{
    Script script = new Script();

    /// <summary>
    /// Both operands are constants, so their runtime types pick the comparison.
    /// </summary>
    object Compared(_oKut op, object left, object right) => script.Value(Compare(op, Lit(left), Lit(right)));

    [Fact]
    public void ArithmeticFollowsCSharpRules()
    {
        var sum = script.Run(Math('+', Lit(2), Lit(3)));
        Assert.Equal(5, sum._ccbA);
        Assert.Equal(typeof(int), (Type)sum._dOjn);
        var mixed = script.Run(Math('+', Lit(2), Lit(0.5)));
        Assert.Equal(2.5, mixed._ccbA);
        Assert.Equal(typeof(double), (Type)mixed._dOjn);
        Assert.Equal("a1", script.Value(Math('+', Lit("a"), Lit(1))));
        // _xlL7 with one child negates it, taking 3 to -3.
        Assert.Equal(-3, script.Value(Node(new _xlL7(0, 0, 0, 0), Lit(3))));
        Assert.Throws<NotSupportedException>(() => script.Run(Math('^', Lit(1), Lit(2))));
    }

    [Fact]
    public void AndOrSkipTheirRightSide()
    {
        // Opens a scope by hand: a declaration writes to the innermost scope, and a fresh
        // interpreter has none.
        script.Interpreter._oPQd();
        script.Run(Decl("n", typeof(int), Lit(0)));
        // The right side increments n before testing it, so n counts how often the right side ran.
        _xlO0 Logic(char op, bool left) => Node(new _xlO0(0, 0, 0, 0) { _xlwW = op }, Lit(left), Compare(_oKut._gTn3, Step("n"), Lit(0)));

        Assert.Equal(false, script.Value(Logic('&', false)));
        Assert.Equal(true, script.Value(Logic('|', true)));
        // After false & … and true | …, n is still 0, so the right side was skipped.
        Assert.Equal(0, script.Interpreter._DjHk("n")._ccbA);
        Assert.Equal(true, script.Value(Logic('&', true)));
        Assert.Equal(true, script.Value(Logic('|', false)));
        // The other two cases each ran the right side once, giving 2.
        Assert.Equal(2, script.Interpreter._DjHk("n")._ccbA);
    }

    [Fact]
    public void ComparisonsOfNumbersAndStrings()
    {
        // Int 2 equals double 2.0 after promotion.
        Assert.Equal(true, Compared(_oKut._qUgX, 2, 2.0));
        Assert.Equal(true, Compared(_oKut._kUyZ, 2, 3));
        Assert.Equal(true, Compared(_oKut._lTn1, 2, 3));
        Assert.Equal(true, Compared(_oKut._lEq2, 3, 3));
        Assert.Equal(false, Compared(_oKut._gTn3, 2, 3));
        Assert.Equal(true, Compared(_oKut._gEq4, "b", "a"));
    }

    [Fact]
    public void ComparisonsOfNullAndBools()
    {
        Assert.Equal(false, Compared(_oKut._qUgX, null, 5));
        Assert.Equal(true, Compared(_oKut._kUyZ, 5, null));
        Assert.Equal(true, Compared(_oKut._qUgX, true, true));
        Assert.Equal(true, Compared(_oKut._kUyZ, true, false));
        // Ordering two bools is rejected with err:021, while == and != on bools succeed.
        Assert.Equal("err:021", Assert.Throws<Exception>(() => Compared(_oKut._lTn1, true, false)).Message);
    }

    [Fact]
    public void TernaryNeedsABoolAndNotNegates()
    {
        Assert.Equal("yes", script.Value(Node(new _lOi2(0, 0, 0, 0), Lit(true), Lit("yes"), Lit("no"))));
        Assert.Equal("no", script.Value(Node(new _lOi2(0, 0, 0, 0), Lit(false), Lit("yes"), Lit("no"))));
        // A non-bool condition such as 1 throws err:022 instead of being read as true.
        Assert.Equal("err:022", Assert.Throws<Exception>(() => script.Run(Node(new _lOi2(0, 0, 0, 0), Lit(1), Lit("yes"), Lit("no")))).Message);
        Assert.Equal(false, script.Value(Node(new _lxO2(0, 0, 0, 0), Lit(true))));
    }

    [Fact]
    public void CompoundAssignmentWritesMembersAndElementsBack()
    {
        script.Run(Assign('-', Member("Total"), Lit(2)));
        script.Run(Assign('*', Element(Member("Items"), 2), Lit(5)));
        // Trace: Total 0 - 2 = -2, and Items[2] 3 * 5 = 15 is stored back into the list.
        Assert.Equal(-2, script.This.Total);
        Assert.Equal(new List<int> { 1, 2, 15 }, script.This.Items);
    }

    [Fact]
    public void IsAndCastConvertWhatTheyCan()
    {
        _UyKX Is(object value) => Node(new _UyKX(0, 0, 0, 0) { _eoUx = typeof(int) }, Lit(value));
        _lVPo Cast(object value) => Node(new _lVPo(0, 0, 0, 0) { _eVO2 = typeof(int) }, Lit(value));

        Assert.Equal(true, script.Value(Is(5)));
        // "5" converts to int, so the is test is true; "x" fails conversion, and null returns
        // null, so both are false.
        Assert.Equal(true, script.Value(Is("5")));
        Assert.Equal(false, script.Value(Is("x")));
        Assert.Equal(false, script.Value(Is(null)));
        var cast = script.Run(Cast(5.0));
        Assert.Equal(5, cast._ccbA);
        Assert.Equal(typeof(int), (Type)cast._dOjn);
        // An object with no conversion to int casts to null instead of throwing.
        Assert.Null(script.Value(Cast(new object())));
    }

    [Fact]
    public void TraceLogsItsArguments()
    {
        new _kcUe()._wJkw(script.Interpreter, new List<_xOtR._OP2K> { script.Run(Lit(1)), script.Run(Lit(null)), script.Run(Lit("a")) });
        // Arguments follow "t:" joined by commas, and a null argument prints as null.
        Assert.Equal("t:1,null,a" + Environment.NewLine, script.Log.ToString());
    }
}

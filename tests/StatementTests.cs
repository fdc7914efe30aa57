/*
 * Tests statement nodes: block scopes and step expressions, the while, do-while, for and foreach
 * loops, if with and without else, try with catch clauses, and the run stack. A recurring check is
 * that a return, code 10, leaves any nesting of loops, blocks and try with its value, and that
 * nodes after it do not run.
 */
using System;
using System.Collections.Generic;
using WelvoVia;
using Xunit;
using static Script;

public class StatementTests
{
    // The try body, then a declaration and a body for each catch clause.
    static _ScJ0 Try(params _oIeW[] children) => Node(new _ScJ0(0, 0, 0, 0), children);

    [Fact]
    public void BlockVariablesStepAndEndWithTheBlock()
    {
        var script = new Script();
        // Opens a scope so the bare declaration has one to write into; the blocks below open their
        // own.
        script.Interpreter._oPQd();
        script.Run(Decl("empty", typeof(int)));
        // An int declared without an initializer holds null, not 0.
        Assert.Null(script.Interpreter._DjHk("empty")._ccbA);

        // 10 * (++x) + (--x) is 65 only when each step returns the new value.
        var result = script.Run(Block(Decl("x", typeof(int), Lit(5)),
            Return(Math('+', Math('*', Lit(10), Step("x")), Step("x", '-')))));
        // Trace: x is 5, ++x gives 6, and times 10 is 60; --x then gives 5, and 60 + 5 = 65.
        Assert.Equal(65, result._ccbA);
        // The block passes the return's code 10 outward unchanged.
        Assert.Equal(10, result._lJk1);
        // -(++y) + (++y) is 1 only when a step's result is a value and not the variable itself.
        Assert.Equal(1, script.Value(Block(Decl("y", typeof(int), Lit(1)),
            Return(Math('+', Node(new _xlL7(0, 0, 0, 0), Step("y")), Step("y"))))));
        // x lived in the block's scope, which closed with the block, so the lookup through every
        // remaining scope fails with err:024.
        Assert.Equal("err:024", Assert.Throws<Exception>(() => script.Interpreter._DjHk("x")).Message);
    }

    [Fact]
    public void WhileTestsFirstAndReturnsOut()
    {
        var script = new Script();
        // With a false condition the body never runs.
        script.Run(Node(new _xAk7(0, 0, 0, 0), Lit(false), AddToTotal(1)));
        Assert.Equal(0, script.This.Total);

        var result = script.Run(Node(new _xAk7(0, 0, 0, 0), Lit(true),
            Block(AddToTotal(1), If(Compare(_oKut._qUgX, Member("Total"), Lit(3)), Return(Lit("done"))))));
        Assert.Equal("done", result._ccbA);
        // The return on the third pass, when Total reaches 3, ends the loop, and its value becomes
        // the loop's result.
        Assert.Equal(3, script.This.Total);
    }

    [Fact]
    public void DoWhileRunsOnceAndReturnsOut()
    {
        var script = new Script();
        // The body runs before the false condition is tested, so Total is 1.
        script.Run(Node(new _CoTr(0, 0, 0, 0), AddToTotal(1), Lit(false)));
        Assert.Equal(1, script.This.Total);
        Assert.Equal(7, script.Value(Node(new _CoTr(0, 0, 0, 0), Block(Return(Lit(7))), Lit(true))));
    }

    [Fact]
    public void ForRunsInitConditionStepAndReturnsOut()
    {
        var script = new Script();
        script.Run(Node(new _clCW(0, 0, 0, 0), Decl("i", typeof(int), Lit(0)),
            Compare(_oKut._lTn1, Member("Total"), Lit(3)), AddToTotal(1),
            Block(Assign('+', Element(Member("Items"), 0), Step("i")))));
        Assert.Equal(3, script.This.Total);
        // Trace: the condition on Total allows three passes, which add ++i = 1, 2, 3 to Items[0],
        // starting at 1, for 1 + 1 + 2 + 3 = 7.
        Assert.Equal(1 + 1 + 2 + 3, script.This.Items[0]);

        var result = script.Run(Node(new _clCW(0, 0, 0, 0), Decl("i", typeof(int), Lit(0)), null, null,
            Block(If(Compare(_oKut._qUgX, Step("i"), Lit(3)), Return(Step("i"))))));
        // With no condition or step the loop runs until the return. The test's ++i reaches 3 on
        // the third pass, and Return(Step(i)) steps again, returning 4.
        Assert.Equal(4, result._ccbA);
    }

    [Fact]
    public void ForeachGoesOverAListAndReturnsOut()
    {
        var script = new Script();
        script.Run(Node(new _2Cdy(0, 0, 0, 0), Decl("x", typeof(int)), Lit(new List<int> { 1, 2, 3 }),
            Assign('+', Member("Total"), Step("x"))));
        // Each element goes into x and the body adds ++x, so the sum is 2 + 3 + 4 = 9.
        Assert.Equal(2 + 3 + 4, script.This.Total);
        // The first element 5 is stepped to 6 and returned, ending the loop at once.
        Assert.Equal(6, script.Value(Node(new _2Cdy(0, 0, 0, 0), Decl("x", typeof(int)), Lit(new List<int> { 5, 6 }),
            Block(Return(Step("x"))))));
    }

    [Fact]
    public void IfRunsOneBranchAndReturnLeavesNestedLoops()
    {
        var script = new Script();
        // An if whose condition is false and which has no else returns null.
        Assert.Null(script.Run(If(Lit(false), AddToTotal(1))));
        script.Run(If(Lit(true), AddToTotal(1)));
        script.Run(If(Lit(false), AddToTotal(10), AddToTotal(100)));
        // Only the else branch ran, so the total is 1 + 100.
        Assert.Equal(101, script.This.Total);

        var result = script.Run(Node(new _xAk7(0, 0, 0, 0), Lit(true),
            Node(new _clCW(0, 0, 0, 0), null, null, null,
                Block(Node(new _2Cdy(0, 0, 0, 0), Decl("x", typeof(int)), Lit(new[] { 1, 2 }), Return(Lit("out")))))));
        Assert.Equal("out", result._ccbA);
        // A return from a foreach inside a for inside a while comes out with code 10, and no loop
        // absorbs it.
        Assert.Equal(10, result._lJk1);
    }

    [Fact]
    public void CatchTakesTheFirstMatchingClauseAndItsException()
    {
        var script = new Script();
        object caught = null;
        var divide = Math('/', Lit(1), Lit(0));
        // 1 / 0 throws DivideByZeroException. The first clause whose type matches,
        // ArithmeticException, runs with e holding the exception, and the Exception clause after
        // it is skipped.
        script.Run(Try(divide,
            Decl("e", typeof(ArithmeticException)), Block(AddToTotal(1), new Probe(i => { caught = i._DjHk("e")._ccbA; return null; })),
            Decl("e", typeof(Exception)), AddToTotal(10)));
        Assert.Equal(1, script.This.Total);
        Assert.IsType<DivideByZeroException>(caught);

        // When no clause matches, the original exception escapes unchanged.
        Assert.Throws<DivideByZeroException>(() => script.Run(Try(divide, Decl("e", typeof(FormatException)), AddToTotal(1))));
        Assert.Equal(1, script.This.Total);
    }

    [Fact]
    public void ReturnInsideTryReachesTheCaller()
    {
        var script = new Script();
        var result = script.Run(Block(Try(Block(Return(Lit("from try"))), Decl("e", typeof(Exception)), AddToTotal(1)),
            AddToTotal(10)));
        Assert.Equal("from try", result._ccbA);
        // The return inside the try skips both the catch body and the AddToTotal(10) that follows
        // the try.
        Assert.Equal(0, script.This.Total);
    }

    [Fact]
    public void RunStackKeepsTheFailingNode()
    {
        var script = new Script();
        script.Run(Block(If(Lit(true), AddToTotal(1))));
        // After a normal run every node has popped itself.
        Assert.Empty(script.Interpreter._zKs4);

        var failing = Node(new _lOi2(3, 4, 3, 12), Lit(1), Lit("a"), Lit("b"));
        Assert.Throws<Exception>(() => script.Run(Block(If(Lit(true), Block(Return(failing))))));
        // After the exception the failing conditional is still last on the run stack, above the
        // nodes that enclosed it.
        Assert.Same(failing, script.Interpreter._zKs4[script.Interpreter._zKs4.Count - 1]);
    }
}

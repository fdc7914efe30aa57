/*
 * Tests how a script assignment with += or -= on an event or delegate member of the current object
 * attaches and detaches handlers. A handler is either an element of a document or a script
 * function. Each handler counts its runs: an element handler in its own Target's Total, a function
 * handler in the first item of seen, which its body reaches through a literal list. The last tests
 * check what a failing handler logs and throws.
 */
using System;
using System.Collections.Generic;
using WelvoVia;
using Xunit;
using static Script;

public class EventTests
{
    Script script = new Script();
    Target elementObject = new Target();
    /// <summary>
    /// Starts with one item so that Element(Lit(seen), 0) has an index 0 to add to.
    /// </summary>
    List<int> seen = new List<int> { 0 };

    // An element whose event script runs against its own object.
    _XbmM ElementHandler(_oIeW body)
    {
        var document = new _wiV8();
        document._elVO.Add(new _wiV8._xlI3());
        document._elVO.Add(new _wiV8._xlI3 { _Eovk = body });
        // _ack9 is 1, the index where the body sits; element 0 has no script.
        return new _XbmM { _Cajd = document, _ack9 = 1, _ckkU = elementObject };
    }

    // A script function whose body counts its calls in an element of a literal list.
    _alPP Function(_oIeW body = null) => new _alPP { _talC = script.Host, _zzKa = body ?? Assign('+', Element(Lit(seen), 0), Lit(1)) };

    /// <summary>
    /// Runs Member(name) op= handler, for example Changed += handler.
    /// </summary>
    void Attach(string name, char op, object handler) => script.Run(Assign(op, Member(name), Lit(handler)));

    [Fact]
    public void ElementHandlerRunsAgainstItsOwnObjectUntilDetached()
    {
        var handler = ElementHandler(Block(AddToTotal(1)));
        Attach("Changed", '+', handler);
        script.This.Raise();
        Assert.Equal(1, elementObject.Total);
        // The element's script ran against elementObject, so the script's own Target stays at 0.
        Assert.Equal(0, script.This.Total);

        Attach("Changed", '-', handler);
        script.This.Raise();
        // Detaching the same handler object removes it, so a second raise adds nothing.
        Assert.Equal(1, elementObject.Total);
    }

    [Fact]
    public void FunctionHandlerRunsOnTheSharedInterpreterUntilDetached()
    {
        var function = Function();
        Attach("Changed", '+', function);
        script.This.Raise();
        Assert.Equal(1, seen[0]);

        Attach("Changed", '-', function);
        script.This.Raise();
        Assert.Equal(1, seen[0]);
    }

    [Fact]
    public void HandlersFitAnEventOfTheCallersOwnDelegateType()
    {
        // Pinged uses the custom Ping delegate rather than Action.
        Attach("Pinged", '+', ElementHandler(AddToTotal(5)));
        Attach("Pinged", '+', Function());
        script.This.Raise();
        Assert.Equal(5, elementObject.Total);
        Assert.Equal(1, seen[0]);
    }

    [Fact]
    public void DelegateValuesCombineAndRemove()
    {
        var function = Function();
        Attach("Callback", '+', function);
        script.This.Callback();
        Assert.Equal(1, seen[0]);

        Attach("Callback", '-', function);
        // Removing the only delegate from a field leaves it null, as Delegate.Remove does.
        Assert.Null(script.This.Callback);
    }

    [Fact]
    public void FailingHandlersLogAndRethrow()
    {
        var failing = Node(new _lOi2(0, 0, 0, 0), Lit(1), Lit(1), Lit(2));
        Attach("Changed", '+', ElementHandler(failing));
        // The conditional with an int condition throws err:022 through the event. An element
        // handler logs err:105, and a function run on another script's host logs err:104.
        Assert.Equal("err:022", Assert.Throws<Exception>(() => script.This.Raise()).Message);
        Assert.Equal("err:105" + Environment.NewLine, script.Log.ToString());

        var other = new Script();
        other.Run(Assign('+', Member("Changed"), Lit(new _alPP { _talC = other.Host, _zzKa = failing })));
        Assert.Equal("err:022", Assert.Throws<Exception>(() => other.This.Raise()).Message);
        Assert.Equal("err:104" + Environment.NewLine, other.Log.ToString());
    }

    [Fact]
    public void UnsupportedOperatorThrows()
    {
        // Only + and - attach or detach; '*' throws NotSupportedException.
        Assert.Throws<NotSupportedException>(() => Attach("Changed", '*', Function()));
    }
}

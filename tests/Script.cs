/*
 * Gives the tests a Target to serve as the current object, holding an int field, a list, a
 * delegate field and two events of different delegate types. A Script bundles a host, an
 * interpreter and such a Target. Its static helpers return nodes whose positions are all zero.
 * Probe lets a test place arbitrary code where a node goes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WelvoVia;

// Builds scripts from the interpreter's node classes and runs them on a host that logs to a
// StringWriter, with a Target as the current object.
public class Target
{
    public int Total;
    public List<int> Items = new List<int> { 1, 2, 3 };
    public Action Callback;
    public event Action Changed;
    public event Ping Pinged;

    /// <summary>
    /// Changed is raised before Pinged, and either may have no handlers.
    /// </summary>
    public void Raise()
    {
        Changed?.Invoke();
        Pinged?.Invoke();
    }
}

public delegate void Ping();

public class Script
{
    /// <summary>
    /// The host writes its log here, and tests compare ToString with the expected lines.
    /// </summary>
    public StringWriter Log = new StringWriter();
    public _xiYk Host;
    public _xOtR Interpreter;
    public Target This = new Target();

    public Script()
    {
        Host = new _xiYk(Log);
        Interpreter = new _xOtR(Host, false);
        // Member nodes resolve names against This.
        Interpreter._lOiU = This;
    }

    /// <summary>
    /// No scope is opened here, so a top-level declaration needs one opened first.
    /// </summary>
    public _xOtR._OP2K Run(_oIeW root) => root._dOqw(Interpreter);

    /// <summary>
    /// The root must return a result; a declaration returns null, and reading _ccbA from it would
    /// throw.
    /// </summary>
    public object Value(_oIeW root) => Run(root)._ccbA;

    public static T Node<T>(T node, params _oIeW[] children) where T : _oIeW
    {
        node._o86H.AddRange(children);
        return node;
    }

    public static _EXY2 Block(params _oIeW[] children) => Node(new _EXY2(0, 0, 0, 0), children);
    public static _zyIU Lit(object value) => new _zyIU(0, 0, 0, 0) { _xoiU = value };
    public static _JgF2 Decl(string name, Type type, params _oIeW[] init) => Node(new _JgF2(0, 0, 0, 0) { _xlOE = name, _woUe = type }, init);
    /// <summary>
    /// With '+' this is ++name and with '-' it is --name; the tests rely on each returning the new
    /// value.
    /// </summary>
    public static _UiXx Step(string name, char op = '+') => new _UiXx(0, 0, 0, 0) { _xPwl = name, _xoIT = op };
    public static _LLoL Member(string name) => new _LLoL(0, 0, 0, 0) { _clU2 = name };
    /// <summary>
    /// The index is a constant on the node, and the collection is its only child.
    /// </summary>
    public static _alOO Element(_oIeW collection, object index) => Node(new _alOO(0, 0, 0, 0) { _Cakk = index }, collection);
    public static _xkkA Math(char op, _oIeW left, _oIeW right) => Node(new _xkkA(0, 0, 0, 0) { _xlPe = op }, left, right);
    public static _xZZ8 Compare(_oKut op, _oIeW left, _oIeW right) => Node(new _xZZ8(0, 0, 0, 0) { _lKj2 = op }, left, right);
    public static _xlWE Assign(char op, _oIeW left, _oIeW right) => Node(new _xlWE(0, 0, 0, 0) { _xlIE = op }, left, right);
    public static _Oic6 Return(params _oIeW[] value) => Node(new _Oic6(0, 0, 0, 0), value);
    public static _ccEE If(params _oIeW[] children) => Node(new _ccEE(0, 0, 0, 0), children);
    public static _xlWE AddToTotal(int value) => Assign('+', Member("Total"), Lit(value));
}

// Runs a piece of test code as a node: reads a variable or throws, which no script node does.
public class Probe : _oIeW
{
    Func<_xOtR, _xOtR._OP2K> run;

    public Probe(Func<_xOtR, _xOtR._OP2K> run)
    {
        this.run = run;
    }

    public _xOtR._OP2K _dOqw(_xOtR interpreter) => run(interpreter);
    /// <summary>
    /// Has no child list, so Node cannot add children to a Probe.
    /// </summary>
    public List<_oIeW> _o86H => null;
    public int _zOij => 0;
    public int _zoKH => 0;
    public int _zOj7 => 0;
    public int _zpHi => 0;
}

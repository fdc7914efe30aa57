/*
 * A Counter instance becomes the interpreter's current object, so every member node reads and
 * writes its public fields by reflection. The tree is built by hand from constructors, each given
 * four position numbers. An outer block wraps the loop, and its result is discarded. The two trace
 * arguments are evaluated after the loop has run.
 */
using System;
using System.Collections.Generic;
using WelvoVia;

// Builds and runs, from the interpreter's own nodes, the script
//   for (int i = 0; ++i <= Limit; ) { if (Total < 6) Total += 2 * 2; else Items[1] += 10; }
// then traces Total and Items[1] with the function t.
class Program
{
    public class Counter
    {
        public int Limit = 4;
        public int Total = 0;
        public List<int> Items = new List<int> { 1, 2, 3 };
    }

    /// <summary>
    /// Appends the children in the given order and returns the same node, so trees can be written
    /// as nested calls.
    /// </summary>
    static T Node<T>(T node, params _oIeW[] children) where T : _oIeW
    {
        node._o86H.AddRange(children);
        return node;
    }

    static _zyIU Literal(object value) => new _zyIU(0, 0, 0, 0) { _xoiU = value };
    static _LLoL Member(string name) => new _LLoL(0, 0, 0, 0) { _clU2 = name };
    /// <summary>
    /// The index is a constant stored on the node; the only child is the member read that yields
    /// the collection.
    /// </summary>
    static _alOO Element(string name, int index) => Node(new _alOO(0, 0, 0, 0) { _Cakk = index }, Member(name));

    static void Main()
    {
        var host = new _xiYk(Console.Out);
        var interpreter = new _xOtR(host, false);
        interpreter._lOiU = new Counter();

        // Trace: ++i gives i the values 1 to 4, so there are four passes. Total goes 0, 4, 8, and
        // then the else branch takes Items[1] from 2 to 12 and then 22.
        var loop = Node(new _clCW(1, 0, 1, 60),
            Node(new _JgF2(1, 5, 1, 14) { _xlOE = "i", _woUe = typeof(int) }, Literal(0)),
            Node(new _xZZ8(1, 16, 1, 28) { _lKj2 = _oKut._lEq2 }, new _UiXx(1, 16, 1, 19) { _xPwl = "i", _xoIT = '+' }, Member("Limit")),
            null,
            Node(new _EXY2(1, 32, 1, 60),
                Node(new _ccEE(1, 34, 1, 58),
                    Node(new _xZZ8(1, 38, 1, 46) { _lKj2 = _oKut._lTn1 }, Member("Total"), Literal(6)),
                    Node(new _xlWE(1, 48, 1, 62) { _xlIE = '+' }, Member("Total"),
                        Node(new _xkkA(1, 57, 1, 61) { _xlPe = '*' }, Literal(2), Literal(2))),
                    Node(new _xlWE(1, 68, 1, 82) { _xlIE = '+' }, Element("Items", 1), Literal(10)))));
        Node(new _EXY2(1, 0, 1, 90), loop)._dOqw(interpreter);

        // The trace receives the values after the loop, so the log line holds 8 and 22.
        new _kcUe()._wJkw(interpreter, new List<_xOtR._OP2K> { Member("Total")._dOqw(interpreter), Element("Items", 1)._dOqw(interpreter) });
    }
}

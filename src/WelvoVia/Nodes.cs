/*
 * Five node kinds run against an interpreter: a block, a variable declaration, a constant, an
 * indexed element read and a member read of the current object. Each _dOqw pushes its node onto
 * the interpreter's run stack first and pops it with _ackV only on a normal exit. If an exception
 * escapes, the node stays on the stack and marks where the script failed. Results travel upward as
 * _OP2K values carrying a type, a value and a code. Element and member reads go through the
 * handler that the host's _xoUt builds for a type.
 */
using System.Collections.Generic;

namespace WelvoVia
{
    public class _EXY2 : _oIeW
    {
        /// <summary>
        /// The four numbers are only stored for the position properties; nothing in evaluation
        /// reads them.
        /// </summary>
        public _EXY2(int a, int b, int c, int d)
        {
            // Children start empty and are added afterwards through the list, because its setter
            // is private.
            _o86H = new List<_oIeW>();
            _zOij = a;
            _zoKH = b;
            _zOj7 = c;
            _zpHi = d;
        }
        public int _zOj7
        {
            get;
            private set;
        }

        public int _zpHi
        {
            get; private set;
        }

        public List<_oIeW> _o86H
        {
            get;
            private set;
        }

        public int _zOij
        {
            get;
            private set;
        }

        public int _zoKH
        {
            get; private set;
        }

        public _xOtR._OP2K _dOqw(_xOtR interpreter)
        {
            interpreter._uH9I(this);
            // The block has its own scope, so the names it declares are gone after it.
            interpreter._oPQd();
            _xOtR._OP2K returnValue = null;
            foreach (var node in _o86H)
            {
                var result = node._dOqw(interpreter);
                // A continue, break or return ends the block and is passed outward.
                if (result != null && result._lJk1 > 0)
                {
                    returnValue = result;
                    break;
                }
            }
            // These two calls run only on a normal exit. An exception skips them and leaves the
            // scope open for _eRw6 and the node on the run stack.
            interpreter._xkQj();
            interpreter._ackV(this);
            return returnValue;
        }
        public override string ToString()
        {
            return "b|";
        }
    }

    /// <summary>
    /// Declares a variable in the innermost open scope, taking an optional first child as its
    /// initial value.
    /// </summary>
    public class _JgF2 : _oIeW
    {
        public string _xlOE;
        public _nVqx _woUe;
        public _JgF2(int a, int b, int c, int d)
        {
            _o86H = new List<_oIeW>();
            _zOij = a;
            _zoKH = b;
            _zOj7 = c;
            _zpHi = d;
        }
        public int _zOj7
        {
            get;
            private set;
        }

        public int _zpHi
        {
            get; private set;
        }

        public List<_oIeW> _o86H
        {
            get;
            private set;
        }

        public int _zOij
        {
            get;
            private set;
        }

        public int _zoKH
        {
            get; private set;
        }

        public _xOtR._OP2K _dOqw(_xOtR interpreter)
        {
            interpreter._uH9I(this);
            object value = null;
            if (_o86H.Count > 0)
            {
                // Only the first child is read. With no child the variable holds null, even when
                // its declared type is int.
                value = _o86H[0]._dOqw(interpreter)._ccbA;
            }
            // _FdJ3 replaces a same-named variable of the innermost scope and stores the type
            // unchecked. It throws if no scope is open, because it indexes the last scope.
            interpreter._FdJ3(_xlOE, _woUe, value);
            interpreter._ackV(this);
            return null;
        }
        public override string ToString()
        {
            return "v|" + _xlOE;
        }
    }

    public class _zyIU : _oIeW
    {
        public object _xoiU;
        public _zyIU(int a, int b, int c, int d)
        {
            _o86H = new List<_oIeW>();
            _zOij = a;
            _zoKH = b;
            _zOj7 = c;
            _zpHi = d;
        }
        public int _zOj7
        {
            get;
            private set;
        }

        public int _zpHi
        {
            get; private set;
        }

        public List<_oIeW> _o86H
        {
            get;
            private set;
        }

        public int _zOij
        {
            get;
            private set;
        }

        public int _zoKH
        {
            get; private set;
        }

        public _xOtR._OP2K _dOqw(_xOtR interpreter)
        {
            interpreter._uH9I(this);
            _xOtR._OP2K ret = new _xOtR._OP2K();
            // The type is the value's runtime type, so 2 gives int and 0.5 gives double. A null
            // constant has a null type, which _xoUt turns into object.
            ret._dOjn = _xoiU == null ? null : _xoiU.GetType();
            ret._ccbA = _xoiU;
            interpreter._ackV(this);
            return ret;
        }
        public override string ToString()
        {
            return "k|";
        }
    }

    public class _alOO : _oIeW
    {
        public object _Cakk;
        public _alOO(int a, int b, int c, int d)
        {
            _o86H = new List<_oIeW>();
            _zOij = a;
            _zoKH = b;
            _zOj7 = c;
            _zpHi = d;
        }
        public int _zOj7
        {
            get;
            private set;
        }

        public int _zpHi
        {
            get; private set;
        }

        public List<_oIeW> _o86H
        {
            get;
            private set;
        }

        public int _zOij
        {
            get;
            private set;
        }

        public int _zoKH
        {
            get; private set;
        }

        public _xOtR._OP2K _dOqw(_xOtR interpreter)
        {
            interpreter._uH9I(this);
            var collection = _o86H[0]._dOqw(interpreter);
            // The handler is picked by the type in the collection's result; for a member read of
            // Items this is the field type List<int>. _djE1 then does the indexing.
            var ret = interpreter._xOQQ._xoUt(collection._dOjn)._lJYw._djE1(interpreter, collection._ccbA, _Cakk);
            interpreter._ackV(this);
            return ret;
        }
        public override string ToString()
        {
            return "ix|";
        }
    }

    /// <summary>
    /// Reads a named public property, field or event of the interpreter's current object.
    /// </summary>
    public class _LLoL : _oIeW
    {
        public object _clU2;
        public _UjI5 _lCk2;
        public _LLoL(int a, int b, int c, int d)
        {
            _o86H = new List<_oIeW>();
            _zOij = a;
            _zoKH = b;
            _zOj7 = c;
            _zpHi = d;
        }
        public int _zOj7
        {
            get;
            private set;
        }

        public int _zpHi
        {
            get; private set;
        }

        public List<_oIeW> _o86H
        {
            get;
            private set;
        }

        public int _zOij
        {
            get;
            private set;
        }

        public int _zoKH
        {
            get; private set;
        }

        public _xOtR._OP2K _dOqw(_xOtR interpreter)
        {
            interpreter._uH9I(this);
            // The handler is kept so that _xlWE writes the member back through the same one.
            _lCk2 = interpreter._xOQQ._xoUt(interpreter._lOiU.GetType());
            // _djM2 tries a property, then a field, then an event, and throws err:024 when none
            // matches.
            var ret = _lCk2._lJYw._djM2(interpreter, _clU2);
            interpreter._ackV(this);
            return ret;
        }
        public override string ToString()
        {
            return "m|" + _clU2;
        }
    }
}

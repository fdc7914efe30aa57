using System;
using System.Collections.Generic;

namespace WelvoVia
{
    /// <summary>
    /// A node of a script: it runs against an interpreter and returns its result, and keeps the
    /// four position numbers it was built with.
    /// </summary>
    public interface _oIeW
    {
        _xOtR._OP2K _dOqw(_xOtR interpreter);
        List<_oIeW> _o86H { get; }
        int _zOij { get; }
        int _zoKH { get; }
        int _zOj7 { get; }
        int _zpHi { get; }
    }

    /// <summary>
    /// A type as the script sees it; null converts to null both ways.
    /// </summary>
    public class _nVqx
    {
        Type _tYp0;

        public string _dkwW
        {
            get { return _tYp0.Name; }
        }

        public static implicit operator _nVqx(Type type)
        {
            return type == null ? null : new _nVqx { _tYp0 = type };
        }

        public static explicit operator Type(_nVqx type)
        {
            return type == null ? null : type._tYp0;
        }
    }

    /// <summary>
    /// The interpreter: a stack of variable scopes, the run stack of nodes, and the context of the
    /// running script.
    /// </summary>
    public class _xOtR
    {
        /// <summary>
        /// A value with its type and a code: 0 a plain value, 1 continue, 2 break, 10 return.
        /// </summary>
        public class _OP2K
        {
            public _nVqx _dOjn;
            public object _ccbA;
            public int _lJk1;

            public static readonly _OP2K _cNJj = new _OP2K { _dOjn = typeof(void) };
            public static readonly _OP2K _lOIj = new _OP2K { _dOjn = typeof(int), _ccbA = 1 };
            public static readonly _OP2K _Hg0J = new _OP2K { _dOjn = typeof(int), _ccbA = -1 };
        }

        public _xOtR(_xiYk host, bool b)
        {
            _xOQQ = host;
        }

        public _xiYk _xOQQ;
        public object _lOiU;
        public _wiV8 _jHl1;
        public int _xKj9;

        // The nodes now running, innermost last; a node left here after an exception is where
        // the script failed.
        public List<_oIeW> _zKs4 = new List<_oIeW>();

        List<Dictionary<string, _OP2K>> _aQs2 = new List<Dictionary<string, _OP2K>>();

        public void _uH9I(_oIeW node)
        {
            _zKs4.Add(node);
        }

        public void _ackV(_oIeW node)
        {
            int index = _zKs4.LastIndexOf(node);
            if (index >= 0)
            {
                _zKs4.RemoveRange(index, _zKs4.Count - index);
            }
        }

        public void _oPQd()
        {
            _aQs2.Add(new Dictionary<string, _OP2K>());
        }

        public void _xkQj()
        {
            _aQs2.RemoveAt(_aQs2.Count - 1);
        }

        // The number of open scopes; _eRw6 closes those above a number taken earlier, which an
        // exception left open when it skipped their _xkQj.
        public int _sCt4
        {
            get { return _aQs2.Count; }
        }

        public void _eRw6(int count)
        {
            _aQs2.RemoveRange(count, _aQs2.Count - count);
        }

        public void _FdJ3(string name, _nVqx type, object value)
        {
            _aQs2[_aQs2.Count - 1][name] = new _OP2K { _dOjn = type, _ccbA = value };
        }

        public _OP2K _DjHk(string name)
        {
            for (int i = _aQs2.Count - 1; i >= 0; i--)
            {
                _OP2K variable;
                if (_aQs2[i].TryGetValue(name, out variable))
                {
                    return variable;
                }
            }
            throw new Exception("err:024");
        }

        public void _wWj8(string name, object value)
        {
            _DjHk(name)._ccbA = value;
        }
    }
}

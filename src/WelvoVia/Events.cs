using System;
using System.Collections.Generic;
using System.Reflection;

namespace WelvoVia
{
    /// <summary>
    /// A function a script can call by name.
    /// </summary>
    public interface _wYg6
    {
        string _oOuV { get; }
        _xOtR._OP2K _wJkw(_xOtR interpreter, IList<_xOtR._OP2K> arguments);
    }

    public interface _kBn0
    {
    }

    /// <summary>
    /// An event of an object, as a member read gives it.
    /// </summary>
    public class _cLi0
    {
        public EventInfo _acKK;
        public object _chKl;
    }

    /// <summary>
    /// A document of elements, each with its event script.
    /// </summary>
    public class _wiV8
    {
        public List<_xlI3> _elVO = new List<_xlI3>();

        public class _xlI3
        {
            public _oIeW _Eovk;
        }
    }

    /// <summary>
    /// Keeps one delegate per key, so the handler built for a key is found again.
    /// </summary>
    public class _dLg7
    {
        Dictionary<object, Delegate> _dL5s = new Dictionary<object, Delegate>();

        public Delegate _alcj(object key, Delegate value)
        {
            if (value == null)
            {
                _dL5s.TryGetValue(key, out value);
                return value;
            }
            _dL5s[key] = value;
            return value;
        }
    }

    /// <summary>
    /// An element of a document used as an event handler.
    /// </summary>
    public class _XbmM : _dLg7
    {
        public _wiV8 _Cajd;
        public int _ack9;
        public object _ckkU;
    }

    /// <summary>
    /// A script function as a value: its body and the host whose shared interpreter runs it.
    /// </summary>
    public class _alPP : _dLg7
    {
        public _xiYk _talC;
        public _oIeW _zzKa;
    }
}

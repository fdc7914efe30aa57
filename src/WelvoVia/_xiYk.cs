/*
 * The host owns a log and one lazily created interpreter, and it builds a type handler on request.
 * The handler for ordinary types evaluates arithmetic and comparisons through dynamic, so C#'s own
 * overloads and numeric promotions decide each result. Its _aCc3 reads and writes list elements,
 * dictionary entries and members of the interpreter's current object by reflection. Nodes reach
 * all of this through interpreter._xOQQ._xoUt(type).
 */
using System;
using System.Collections;
using System.IO;
using BratavanCommon;

namespace WelvoVia
{
    /// <summary>
    /// The host of the scripts: its log, the handler of each type, and one shared interpreter.
    /// </summary>
    public class _xiYk
    {
        /// <summary>
        /// The writer is wrapped in _lG0w, which writes one line per call; the tests read it back
        /// from a StringWriter.
        /// </summary>
        public _xiYk(TextWriter writer)
        {
            _zPoO = new _lG0w(writer);
        }

        public _lG0w _zPoO;

        /// <summary>
        /// Created on the first _OKjj call and then reused; it is separate from any interpreter a
        /// caller builds with this host.
        /// </summary>
        _xOtR _sHr6;

        public _xOtR _OKjj()
        {
            if (_sHr6 == null)
            {
                _sHr6 = new _xOtR(this, false);
            }
            return _sHr6;
        }

        /// <summary>
        /// A null type falls back to object. Delegate types get _odiE and every other type gets
        /// _xkeU. A new handler is built on each call, so nothing stored on one is seen by the next
        /// lookup.
        /// </summary>
        public _UjI5 _xoUt(_nVqx type)
        {
            Type handled = (Type)type ?? typeof(object);
            if (typeof(Delegate).IsAssignableFrom(handled))
            {
                return new _odiE(handled, handled.Name);
            }
            return new _xkeU(handled, handled.Name, false);
        }
    }

    /// <summary>
    /// Comparison operators in the order ==, !=, &lt;, &lt;=, &gt;, &gt;=, as the switch in _lUtv
    /// maps them.
    /// </summary>
    public enum _oKut
    {
        _qUgX,
        _kUyZ,
        _lTn1,
        _lEq2,
        _gTn3,
        _gEq4
    }

    /// <summary>
    /// The operators, conversions, comparisons and member access of one type.
    /// </summary>
    public interface _UjI5
    {
        object _GfK5(_xOtR interpreter, char op, object left, _xOtR._OP2K right, out _nVqx resultType);
        object _kwUO(_xOtR interpreter, object value, _nVqx type);
        bool _lUtv(_xOtR interpreter, _oKut op, object left, _xOtR._OP2K right);
        _aCc3 _lJYw { get; }
    }

    /// <summary>
    /// The handler of ordinary CLR types; the operators follow C#'s own rules through dynamic.
    /// </summary>
    public class _xkeU : _UjI5
    {
        public _xkeU(Type type, string name, bool b)
        {
            _wkCB = type;
            _eiXY = name;
        }

        public _nVqx _wkCB;
        public string _eiXY;

        public _aCc3 _lJYw { get; } = new _aCc3();

        /// <summary>
        /// Dynamic binding picks the operator at run time. For example, 2 + 3 is int 5, 2 + 0.5
        /// promotes to double 2.5, and "a" + 1 concatenates to "a1". Integer 1 / 0 throws
        /// DivideByZeroException, and an operator char outside + - * / %, such as '^', throws
        /// NotSupportedException.
        /// </summary>
        public virtual object _GfK5(_xOtR interpreter, char op, object left, _xOtR._OP2K right, out _nVqx resultType)
        {
            dynamic a = left;
            dynamic b = right._ccbA;
            object result;
            switch (op)
            {
                case '+': result = a + b; break;
                case '-': result = a - b; break;
                case '*': result = a * b; break;
                case '/': result = a / b; break;
                case '%': result = a % b; break;
                default: throw new NotSupportedException();
            }
            resultType = result == null ? null : result.GetType();
            return result;
        }

        /// <summary>
        /// Used for casts and is tests. A null value, or one already of the target type, comes back
        /// unchanged. For example, 5.0 to int gives 5 and "5" to int gives 5, while "x" raises
        /// FormatException, which is caught.
        /// </summary>
        public object _kwUO(_xOtR interpreter, object value, _nVqx type)
        {
            Type target = (Type)type ?? typeof(object);
            if (value == null || target.IsInstanceOfType(value))
            {
                return value;
            }
            // Only primitive targets and string are attempted; any other target type falls through
            // to null. Convert.ChangeType rounds to the nearest even value, so 2.5 to int gives 2.
            if (value is IConvertible && (target.IsPrimitive || target == typeof(string)))
            {
                try
                {
                    return Convert.ChangeType(value, target);
                }
                catch (Exception)
                {
                }
            }
            // A value that cannot become the type gives null, which "is" reads as false.
            return null;
        }

        /// <summary>
        /// Strings are compared by CompareOrdinal against 0, so "b" &gt;= "a" holds because the
        /// ordinal difference is positive. Other values compare through dynamic, where 2 == 2.0 is
        /// true by numeric promotion and null == 5 is false.
        /// </summary>
        public bool _lUtv(_xOtR interpreter, _oKut op, object left, _xOtR._OP2K right)
        {
            dynamic a = left;
            dynamic b = right._ccbA;
            if (left is string)
            {
                a = string.CompareOrdinal((string)left, (string)b);
                b = 0;
            }
            switch (op)
            {
                case _oKut._qUgX: return a == b;
                case _oKut._kUyZ: return a != b;
                case _oKut._lTn1: return a < b;
                case _oKut._lEq2: return a <= b;
                case _oKut._gTn3: return a > b;
                // The default case covers _gEq4.
                default: return a >= b;
            }
        }
    }

    /// <summary>
    /// Reads and writes elements of collections and members of the current object by reflection.
    /// </summary>
    public class _aCc3
    {
        /// <summary>
        /// An IList target needs a boxed int index, because the index is unboxed with (int). Any
        /// other target is cast to IDictionary and looked up by the index object itself.
        /// </summary>
        public _xOtR._OP2K _djE1(_xOtR interpreter, object target, object index)
        {
            object value = target is IList ? ((IList)target)[(int)index] : ((IDictionary)target)[index];
            // The reported type is the element's runtime type, or null for a null element.
            return new _xOtR._OP2K { _dOjn = value == null ? null : value.GetType(), _ccbA = value };
        }

        public void _djwn(_xOtR interpreter, object target, object index, object value)
        {
            if (target is IList)
            {
                ((IList)target)[(int)index] = value;
            }
            else
            {
                ((IDictionary)target)[index] = value;
            }
        }

        /// <summary>
        /// GetProperty, GetField and GetEvent with only a name find public instance or static
        /// members only.
        /// </summary>
        public _xOtR._OP2K _djM2(_xOtR interpreter, object member)
        {
            object target = interpreter._lOiU;
            Type type = target.GetType();
            var property = type.GetProperty((string)member);
            if (property != null)
            {
                return new _xOtR._OP2K { _dOjn = property.PropertyType, _ccbA = property.GetValue(target) };
            }
            var field = type.GetField((string)member);
            if (field != null)
            {
                return new _xOtR._OP2K { _dOjn = field.FieldType, _ccbA = field.GetValue(target) };
            }
            var info = type.GetEvent((string)member);
            if (info != null)
            {
                // An event is returned as an _cLi0 pairing the EventInfo with the object that owns
                // it.
                return new _xOtR._OP2K { _dOjn = info.EventHandlerType, _ccbA = new _cLi0 { _acKK = info, _chKl = target } };
            }
            throw new Exception("err:024");
        }

        /// <summary>
        /// Writes a property first, otherwise a field. A name matching neither, an event included,
        /// is ignored without error.
        /// </summary>
        public void _djQ5(_xOtR interpreter, object member, object value)
        {
            object target = interpreter._lOiU;
            var property = target.GetType().GetProperty((string)member);
            if (property != null)
            {
                property.SetValue(target, value);
                return;
            }
            var field = target.GetType().GetField((string)member);
            if (field != null)
            {
                field.SetValue(target, value);
            }
        }
    }
}

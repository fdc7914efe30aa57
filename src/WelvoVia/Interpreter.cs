/*
 * Runs statement and expression nodes of a script tree against a shared _xOtR: loops, branches,
 * try/catch, returns, operators, comparisons and conversions, plus a callable that writes a line
 * and a handler that turns script nodes and functions into .NET delegates for events. On normal
 * completion each node's _dOqw calls interpreter._uH9I(this) first and interpreter._ackV(this)
 * last, and each _oPQd that opens a scope is matched by a _xkQj that closes it, so a node leaves
 * the scope depth as it found it. Results travel as _xOtR._OP2K objects: _ccbA holds the value,
 * _dOjn its type and _lJk1 a control code. Loops stop on a code above 1 and hand a code above 2 up
 * to their caller, which is how the code 10 set by _Oic6 gets out of nested loops. Operators and
 * conversions go to the per-type handler that interpreter._xOQQ._xoUt returns for a value's type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BratavanCommon;



namespace WelvoVia
{
    /// <summary>
    /// Do-while loop node: when a body is present it runs before the condition is evaluated for the
    /// first time, and the condition is then tested after every pass.
    /// </summary>
    public class _CoTr : _oIeW
    {
        /// <summary>
        /// The four numbers are stored as given, with no checks; in this class _zoKH and _zpHi stay
        /// publicly settable after construction, while _zOij and _zOj7 are fixed.
        /// </summary>
        public _CoTr(int a, int b, int c, int d)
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
            get; set;
        }
        
        /// <summary>
        /// The list starts empty and cannot be replaced, only filled; _dOqw reads indexes 0 and 1
        /// directly, so both entries must be present before it runs, or the indexing throws.
        /// </summary>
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
            get; set;
        }

        /// <summary>
        /// One scope is opened for the whole loop and closed at its end. Each non-_EXY2 body run
        /// gets a further scope, so names declared in one pass are gone before the condition is
        /// tested and before the next pass begins.
        /// </summary>
        public _xOtR._OP2K _dOqw(_xOtR interpreter)
        {
            interpreter._uH9I(this);
            interpreter._oPQd();

            //do-whileの場合 block,cond   index:[0],[1]
            _oIeW condition = _o86H[1];
            _oIeW block = _o86H[0];
            _xOtR._OP2K returnValue = null;

            do
            {
                if (block != null)
                {
                    // An _EXY2 body is run without an extra scope. A null result or a code of 1 or
                    // less leads to the condition test, because continue in a do-while jumps to
                    // the while clause. A code of 2 ends the loop and is dropped there. A code
                    // above 2, such as 10, ends the loop and is kept as the loop's own result.
                    if (block is _EXY2)
                    {
                        var result = block._dOqw(interpreter);
                        if (result == null)
                        {
                            continue;
                        }
                        if (result._lJk1 > 2)
                        {
                            returnValue = result;
                        }
                        if (result._lJk1 > 1)
                        {
                            break;
                        }                    
                        continue;
                    }

                    interpreter._oPQd();
                    // The break is deferred through stop so that _xkQj still closes this pass's
                    // scope before the loop is left; breaking at once would leave that scope open.
                    bool stop = false;
                    var blockResult = block._dOqw(interpreter);
                    if (blockResult != null)
                    {
                        if (blockResult._lJk1 > 2)
                        {
                            returnValue = blockResult;
                        }
                        if (blockResult._lJk1 > 1)
                        {
                            stop = true;
                        }
                    }
                    interpreter._xkQj();

                    if (stop)
                    {
                        break;
                    }
                }
            }
            while ((bool)condition._dOqw(interpreter)._ccbA);
            // This closes the loop scope opened at the start. returnValue stays null unless some
            // body produced a code above 2.
            interpreter._xkQj();
            interpreter._ackV(this);

            return returnValue;
        }
        /// <summary>
        /// This is a short tag for the node kind; every other node here returns a tag in the same
        /// style.
        /// </summary>
        public override string ToString()
        {
            return "dw|";
        }
    }
    
    /// <summary>
    /// For loop node: the initializer runs once, inside the loop's scope, so a variable it declares
    /// lives for the whole loop and goes away with that scope.
    /// </summary>
    public class _clCW : _oIeW
    {
        public _clCW(int a, int b, int c, int d)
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
            get; set;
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
            get; set;
        }

        /// <summary>
        /// Children are read at fixed indexes, so the list needs four entries. Any of the
        /// initializer, condition, increment or body may be null. A null condition never stops the
        /// loop, so only a body result with a code above 1 can end it.
        /// </summary>
        public _xOtR._OP2K _dOqw(_xOtR interpreter)
        {
            interpreter._uH9I(this);
            interpreter._oPQd();

            //forの場合 i,cond,inc,block   index:[0],[1],[2],[3]
            _oIeW initial = _o86H[0];
            if (initial != null)
            {
                initial._dOqw(interpreter);
            }
            _oIeW condition = _o86H[1];
            _oIeW inc = _o86H[2];
            _oIeW block = _o86H[3];

            _xOtR._OP2K returnValue = null;

            while (true)
            {
                // The condition is tested before each pass, the first one included, so a condition
                // that is false on entry skips both the body and the increment.
                if (condition != null && !(bool)condition._dOqw(interpreter)._ccbA)
                {
                    break;
                }

                if (block != null)
                {
                    // Unlike the other loops, a null or low-code result from an _EXY2 body falls
                    // through to the increment here instead of using continue, which has the same
                    // effect in this loop.
                    if (block is _EXY2)
                    {
                        var result = block._dOqw(interpreter);
                        if (result != null)
                        {
                            if (result._lJk1 > 2)
                            {
                                returnValue = result;
                            }
                            if (result._lJk1 > 1)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        interpreter._oPQd();
                        bool stop = false;
                        var blockResult = block._dOqw(interpreter);
                        if (blockResult != null)
                        {
                            if (blockResult._lJk1 > 2)
                            {
                                returnValue = blockResult;
                            }
                            if (blockResult._lJk1 > 1)
                            {
                                stop = true;
                            }
                        }
                        interpreter._xkQj();

                        // Leaving by break skips the increment, so after a stop the loop variable
                        // keeps the value the last pass saw.
                        if (stop)
                        {
                            break;
                        }
                    }
                }

                // The increment runs after every pass that did not stop and before the next
                // condition test. For example, with initializer i=0, condition i<2 and increment
                // i++, the body runs for i=0 and i=1, the increment raises i to 2, and the test
                // then ends the loop.
                if (inc != null)
                {
                    inc._dOqw(interpreter);
                }
            }
            interpreter._xkQj();
            interpreter._ackV(this);

            return returnValue;
        }
        public override string ToString()
        {
            return "f|";
        }
    }
    
    /// <summary>
    /// Foreach node: child 0 declares the loop variable, child 1 gives the collection and child 2
    /// is the body.
    /// </summary>
    public class _2Cdy : _oIeW
    {        
        public _2Cdy(int a,int b,int c,int d)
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
            get; set;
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
            get; set;
        }
        
        /// <summary>
        /// The loop variable is declared once, in the loop's scope, and each item is written into
        /// that same name through _wWj8. The body therefore sees the current item, and the name
        /// goes away with the loop's scope.
        /// </summary>
        public _xOtR._OP2K _dOqw(_xOtR interpreter)
        {
            interpreter._uH9I(this);
            interpreter._oPQd();

            //foreachの場合 var,enumerator,block   index:[0],[1],[2]
            _JgF2 variable = _o86H[0] as _JgF2;
            
            variable._dOqw(interpreter);
            
            // The collection's value must implement IEnumerable for GetEnumerator below to be
            // reachable; the as cast turns any other value into null.
            var collection = (_o86H[1]._dOqw(interpreter)._ccbA) as IEnumerable;            
            _oIeW block = _o86H[2];  
            
            //Iterator
            var enumerator = collection.GetEnumerator();
            _xOtR._OP2K returnValue = null;

            // Items are taken one MoveNext per pass, and a continue in the _EXY2 branch goes
            // straight to the next MoveNext.
            while (enumerator.MoveNext())
            {
                interpreter._wWj8(variable._xlOE, enumerator.Current);

                if (block != null)
                {
                    // The codes work as in the other loops: a code of 2 stops the loop and is
                    // dropped, and a code above 2 stops it and is passed up.
                    if (block is _EXY2)
                    {
                        var result = block._dOqw(interpreter);
                        if (result == null)
                        {
                            continue;
                        }
                        if (result._lJk1 > 2)
                        {
                            returnValue = result;
                        }
                        if (result._lJk1 > 1)
                        {
                            break;
                        }
                        continue;
                    }
                    interpreter._oPQd();
                    bool stop = false;
                    var blockResult = block._dOqw(interpreter);
                    if (blockResult != null)
                    {
                        if (blockResult._lJk1 > 2)
                        {
                            returnValue = blockResult;
                        }
                        if (blockResult._lJk1 > 1)
                        {
                            stop = true;
                        }
                    }
                    interpreter._xkQj();
                    if (stop)
                    {
                        break;
                    }
                }
            }

            interpreter._xkQj();
            interpreter._ackV(this);

            return returnValue;
        }
        public override string ToString()
        {
            return "fe|";
        }
    }
    

    
    /// <summary>
    /// If node: child 0 is the condition, child 1 the then branch and an optional child 2 the else
    /// branch.
    /// </summary>
    public class _ccEE : _oIeW
    {
        public _ccEE(int a, int b, int c, int d)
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
            get; set;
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
            get; set;
        }

        /// <summary>
        /// No scope is opened for the if itself; only a non-_EXY2 branch gets one. The chosen
        /// branch's result is returned unchanged, so a return or break inside either branch reaches
        /// the enclosing loop or function.
        /// </summary>
        public _xOtR._OP2K _dOqw(_xOtR interpreter)
        {
            interpreter._uH9I(this);
            
            // The condition is evaluated exactly once, before either branch is chosen, and its
            // value must be a bool.
            bool judge = (bool)_o86H[0]._dOqw(interpreter)._ccbA;
            _oIeW blockTrue = _o86H[1];
            _oIeW blockFalse = null;
            // The else branch exists only when there is a third child. With two children, a false
            // condition runs nothing and the node yields null.
            if (_o86H.Count > 2)
            {
                blockFalse = _o86H[2];
            }
            

            _xOtR._OP2K returnValue = null;

            if (judge && blockTrue != null)
            {
                if (blockTrue is _EXY2)
                {
                    returnValue = blockTrue._dOqw(interpreter);
                }
                else
                {
                    interpreter._oPQd();
                    returnValue = blockTrue._dOqw(interpreter);
                    interpreter._xkQj();
                }
            }
            else if (!judge && blockFalse != null)
            {
                if (blockFalse is _EXY2)
                {
                    returnValue = blockFalse._dOqw(interpreter);
                }
                else
                {
                    interpreter._oPQd();
                    returnValue = blockFalse._dOqw(interpreter);
                    interpreter._xkQj();
                }
            }

            interpreter._ackV(this);

            return returnValue;
        }
        public override string ToString()
        {
            return "i|";
        }
    }
    
    /// <summary>
    /// Return node: its result carries code 10, which is above both loop thresholds, so each
    /// enclosing loop stops and passes the result on.
    /// </summary>
    public class _Oic6 : _oIeW
    {
        public _Oic6(int a, int b, int c,int d)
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
            ret._lJk1 = 10;
            // An optional value expression at child 0 supplies the value and type. Without one,
            // the type is set to void, which keeps a bare return apart from one whose value has a
            // null type.
            if (_o86H.Count > 0 && _o86H[0]!=null)
            {
                var value = _o86H[0]._dOqw(interpreter);
                // Only the value and the type are copied, not the expression's own code, so the 10
                // set above is what travels up.
                ret._dOjn = value._dOjn;
                ret._ccbA = value._ccbA;
            }
            else
            {
                ret._dOjn = typeof(void);
            }
            interpreter._ackV(this);
            return ret;            
        }
        public override string ToString()
        {
            return "r|";
        }
    }
    
    /// <summary>
    /// Try/catch node: child 0 is the protected body, and after it come pairs of catch variable and
    /// catch body.
    /// </summary>
    public class _ScJ0 : _oIeW
    {
        public _ScJ0(int a, int b, int c, int d)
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
            get; set;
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
            get; set;
        }

        public _xOtR._OP2K _dOqw(_xOtR interpreter)
        {
            interpreter._uH9I(this);

            _xOtR._OP2K returnValue = null;
            // The scope depth is recorded before the body runs, so a failure partway through can
            // be unwound to this depth.
            int scopes = interpreter._sCt4;
            try
            {
                
                _oIeW block = _o86H[0];//_o86H[0]  は　tryブロック
                if (block is _EXY2)
                {
                    returnValue = block._dOqw(interpreter);
                }
                else
                {
                    interpreter._oPQd();
                    returnValue = block._dOqw(interpreter);
                    interpreter._xkQj();
                }
            }
            catch (Exception e)
            {
                // The scopes that the failed body opened and left open are closed first.
                interpreter._eRw6(scopes);
                bool judge = false;
                //catch処理
                for (int i = 1; i < _o86H.Count; i += 2)
                {
                    //例外の種類が、指定した型の場合
                    _JgF2 variable = _o86H[i] as _JgF2;
                    // _woUe is cast to Type, so every catch variable must carry a .NET type.
                    if (e.GetType() == (Type)variable._woUe || e.GetType().IsSubclassOf((Type)variable._woUe))
                    {
                        // The exception is bound to the catch variable in a new scope around the
                        // catch body, so the name is visible only while that body runs.
                        interpreter._oPQd();
                        //変数を定義する
                        interpreter._FdJ3(variable._xlOE, variable._woUe, e);
                        //実行
                        returnValue = _o86H[i + 1]._dOqw(interpreter);
                        interpreter._xkQj();
                        judge = true;
                        break;
                    }
                }
                // When no pair matches, the exception goes on to the caller after the scopes have
                // been unwound, and _ackV is not reached.
                if (!judge)
                {
                    throw e;
                }
            }

            interpreter._ackV(this);
            // The result of the body that ran is passed up unchanged, so a return or break inside
            // the try or catch body reaches the enclosing loop or function.
            return returnValue;
        }
        public override string ToString()
        {
            return "t|";
        }
    }
    

    /// <summary>
    /// While node: child 0 is the condition, tested before every pass, and child 1 is the body.
    /// </summary>
    public class _xAk7 : _oIeW
    {
        public _xAk7(int a, int b, int c, int d)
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
            get; set;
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
            get; set;
        }

        public _xOtR._OP2K _dOqw(_xOtR interpreter)
        {
            interpreter._uH9I(this);
            interpreter._oPQd();
            
            _oIeW condition = _o86H[0];
            _oIeW block = _o86H[1];
            _xOtR._OP2K returnValue = null;
            // A condition that is false on entry means the body never runs and the node yields
            // null. Inside the loop, continue goes back to this test, so a null or low-code result
            // from an _EXY2 body simply starts the next pass.
            while ((bool)condition._dOqw(interpreter)._ccbA)
            {
                if (block != null)
                {
                    if (block is _EXY2)
                    {
                        var result = block._dOqw(interpreter);
                        if (result == null)
                        {
                            continue;
                        }
                        if (result._lJk1 > 2)
                        {
                            returnValue = result;
                        }
                        if (result._lJk1 > 1)
                        {
                            break;
                        }                        
                        continue;
                    }

                    interpreter._oPQd();
                    bool stop = false;
                    var blockResult = block._dOqw(interpreter);
                    if (blockResult != null)
                    {
                        if (blockResult._lJk1 > 2)
                        {
                            returnValue = blockResult;
                        }
                        if (blockResult._lJk1 > 1)
                        {
                            stop = true;
                        }
                    }
                    interpreter._xkQj();
                    if (stop)
                    {
                        break;
                    }
                }
            }
            // This closes the loop scope opened at the start, after any per-pass scope has already
            // been closed.
            interpreter._xkQj();
            interpreter._ackV(this);

            return returnValue;
        }

        public override string ToString()
        {
            return "w|";
        }
    }
    

    /// <summary>
    /// Binary operator node: both operands are always evaluated, left then right, and the operator
    /// character _xlPe is handed to the handler for the left operand's type.
    /// </summary>
    public class _xkkA : _oIeW
    {
        public char _xlPe;
        public _xkkA(int a, int b, int c, int d)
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
            var left = _o86H[0]._dOqw(interpreter);
            var right = _o86H[1]._dOqw(interpreter);
            // The handler produces the value and writes the result type straight into ret._dOjn
            // through the out parameter. The right operand is passed as a whole result, type
            // included.
            ret._ccbA = interpreter._xOQQ._xoUt(left._dOjn)._GfK5(interpreter, _xlPe, left._ccbA, right, out ret._dOjn);
                        
            interpreter._ackV(this);
            return ret;
        }
        public override string ToString()
        {
            return "mv|a" + _xlPe.ToString() + "b";
        }
    }
    
    /// <summary>
    /// Short-circuit logical node for '&amp;' and '|': the right operand runs only when the left
    /// one does not already decide the result.
    /// </summary>
    public class _xlO0 : _oIeW
    {
        public char _xlwW;
        public _xlO0(int a, int b, int c, int d)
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

            bool left = false;
            bool right = false;

            // A _zyIU operand is read from _xoiU without being run; any other operand is
            // evaluated, and its value must be a bool.
            if (_o86H[0] is _zyIU)
            {
                left = (bool)((_zyIU)_o86H[0])._xoiU;
            }
            else
            {
                left = (bool)_o86H[0]._dOqw(interpreter)._ccbA;
            }

            ret._dOjn = typeof(bool);

            // For example, with '&' and a false left side the result is false and child 1 is never
            // touched; with '|' and a true left side the result is true in the same way.
            if (_xlwW == '&')
            {
                if (!left)
                {
                    ret._ccbA = false;
                }
                else
                {
                    if (_o86H[1] is _zyIU)
                    {
                        right = (bool)((_zyIU)_o86H[1])._xoiU;
                    }
                    else
                    {
                        right = (bool)_o86H[1]._dOqw(interpreter)._ccbA;
                    }
                    ret._ccbA = left & right;
                }
            }

            if (_xlwW == '|')
            {
                if (left)
                {
                    ret._ccbA = true;
                }
                else
                {
                    if (_o86H[1] is _zyIU)
                    {
                        right = (bool)((_zyIU)_o86H[1])._xoiU;
                    }
                    else
                    {
                        right = (bool)_o86H[1]._dOqw(interpreter)._ccbA;
                    }
                    ret._ccbA = left | right;
                }
            }
            
            interpreter._ackV(this);
            return ret;
        }
        public override string ToString()
        {
            return "ar|a" + _xlwW.ToString() + "b";
        }
    }
    
    /// <summary>
    /// Comparison node: _lKj2 selects the comparison, and the result is always typed bool.
    /// </summary>
    public class _xZZ8 : _oIeW
    {
        public _oKut _lKj2;
        public _xZZ8(int a, int b, int c, int d)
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

            ret._dOjn = typeof(bool);
            var left = _o86H[0]._dOqw(interpreter);
            var right = _o86H[1]._dOqw(interpreter);

            // When either side has no type, the values are compared with object ==, which is
            // reference equality for boxed values. Two null values therefore compare equal, and a
            // null against a non-null value compares unequal.
            if (left._dOjn == null || right._dOjn == null)
            {
                //null == null
                if (_lKj2 == _oKut._qUgX)
                {
                    ret._ccbA = (left._ccbA == right._ccbA);
                }
                //null != null
                if (_lKj2 == _oKut._kUyZ)
                {
                    ret._ccbA = !(left._ccbA == right._ccbA);
                }
            }
            else if ((Type)left._dOjn == typeof(Boolean) && (Type)right._dOjn == typeof(Boolean))
            {
                if (_lKj2 == _oKut._qUgX)
                {
                    ret._ccbA = (Boolean)left._ccbA == (Boolean)right._ccbA;
                }
                else if (_lKj2 == _oKut._kUyZ)
                {
                    ret._ccbA = !((Boolean)left._ccbA == (Boolean)right._ccbA);
                }
                else
                {
                    throw new Exception("err:021");
                }
            }
            else
            {
                // All other pairs go to the left operand's type handler, which receives the whole
                // right result to compare against.
                ret._ccbA = interpreter._xOQQ._xoUt(left._dOjn)._lUtv(interpreter, _lKj2, left._ccbA, right);
            }

            interpreter._ackV(this);
            return ret;
        }
        public override string ToString()
        {
            return "l|a" + _lKj2.ToString() + "b";
        }
    }
    
    /// <summary>
    /// Conditional node: child 0 must yield a value typed Boolean, or err:022 is thrown, and only
    /// the chosen one of child 1 or child 2 is evaluated.
    /// </summary>
    public class _lOi2 : _oIeW
    {
        public _lOi2(int a, int b, int c, int d)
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

        public int _zOij
        {
            get;
            private set;
        }

        public int _zoKH
        {
            get; private set;
        }

        public List<_oIeW> _o86H
        {
            get;
            private set;
        }

        public _xOtR._OP2K _dOqw(_xOtR interpreter)
        {
            interpreter._uH9I(this);

            _xOtR._OP2K ret;
            var left = _o86H[0]._dOqw(interpreter);
            if ((Type)left._dOjn != typeof(Boolean))
            {
                throw new Exception("err:022");
            }
            if ((bool)left._ccbA)
            {
                // The chosen branch's result object is returned as it is, not copied, so its type
                // and code pass through unchanged.
                ret = _o86H[1]._dOqw(interpreter);
            }
            else
            {
                ret = _o86H[2]._dOqw(interpreter);
            }

            interpreter._ackV(this);

            return ret;
        }
        public override string ToString()
        {
            return "m3|a?b:c";
        }
    }
    
    /// <summary>
    /// Logical-not node: it keeps the operand's type and control code and inverts only the value,
    /// which must be a bool.
    /// </summary>
    public class _lxO2 : _oIeW
    {        
        public _lxO2(int a, int b, int c, int d)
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

            var value = _o86H[0]._dOqw(interpreter);
            _xOtR._OP2K ret = new _xOtR._OP2K();
            ret._dOjn = value._dOjn;
            ret._lJk1 = value._lJk1;
            ret._ccbA = !(bool)value._ccbA;

            interpreter._ackV(this);
            return ret;
        }
        public override string ToString()
        {
            return "!|";
        }
    }

    public class _xlL7 : _oIeW
    {        
        public _xlL7(int a, int b, int c, int d)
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
            // The operand's own result object is changed in place and returned. Its value and type
            // are replaced by the handler's '*' result against _xOtR._OP2K._Hg0J.
            var value = _o86H[0]._dOqw(interpreter);
            _UjI5 handler = interpreter._xOQQ._xoUt(value._dOjn);
            value._ccbA = handler._GfK5(interpreter, '*', value._ccbA, _xOtR._OP2K._Hg0J, out value._dOjn);

            interpreter._ackV(this);
            return value;
        }
        public override string ToString()
        {
            return "-|";
        }
    }
    
    /// <summary>
    /// Step node on a named variable: it has no children, so _o86H always returns null.
    /// </summary>
    public class _UiXx : _oIeW
    {        
        /// <summary>
        /// This is the variable identifier, used both to read the current value and to write back
        /// the new one.
        /// </summary>
        public string _xPwl;
        /// <summary>
        /// This is the operator character handed to the variable type's handler.
        /// </summary>
        public char _xoIT;

        public _UiXx(int a,int b,int c,int d)
        {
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
            get
            {
                return null;
            }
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
            
            var variable = interpreter._DjHk(_xPwl);
            _UjI5 handler=interpreter._xOQQ._xoUt(variable._dOjn);
            _nVqx resultType;
            // The step applies _xoIT with _xOtR._OP2K._lOIj as the right operand, and the
            // handler's result type is discarded. _kwUO then converts the value back to the
            // variable's type, so the variable keeps its type even when the operator yields
            // another one.
            var ret=handler._GfK5(interpreter, _xoIT, variable._ccbA, _xOtR._OP2K._lOIj, out resultType);
            ret = handler._kwUO(interpreter, ret, variable._dOjn);

            interpreter._wWj8(_xPwl, ret);

            interpreter._ackV(this);
            // The value after the step is returned as a result of its own, not as the variable, so
            // a later step or a node that changes its operand's result leaves the variable alone.
            return new _xOtR._OP2K { _dOjn = variable._dOjn, _ccbA = ret };
        }

        public override string ToString()
        {
            return "s|" + _xPwl + _xoIT.ToString();
        }
    }
    
    /// <summary>
    /// Compound assignment node: child 0 is the target, child 1 the right operand, and _xlIE the
    /// operator applied between them.
    /// </summary>
    public class _xlWE : _oIeW
    {        
        public char _xlIE;
        public _xlWE(int a, int b, int c, int d)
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
            
            var left = _o86H[0]._dOqw(interpreter);
            var right = _o86H[1]._dOqw(interpreter);
            var handler = interpreter._xOQQ._xoUt(left._dOjn);
            _nVqx resultType;
            var value = handler._GfK5(interpreter, _xlIE, left._ccbA, right, out resultType);
            // As in _UiXx, the result is converted back to the target's type before it is stored.
            value = handler._kwUO(interpreter, value, left._dOjn);
            // The target's result object receives the new value. For an _alOO or _LLoL target, the
            // value is also written through a type handler's _lJYw setter below.
            left._ccbA = value;

            if (_o86H[0] is _alOO)
            {
                var indexer = _o86H[0] as _alOO;
                // For an indexer target, the key comes from the indexer's first child. The write
                // goes through the handler chosen by the key's type, together with the indexer's
                // _Cakk and the new value.
                var key = indexer._o86H[0]._dOqw(interpreter);
                if (key == null)
                {
                    throw new Exception("err:023");
                }
                interpreter._xOQQ._xoUt(key._dOjn)._lJYw._djwn(interpreter, key._ccbA, indexer._Cakk, value);
            }

            if (_o86H[0] is _LLoL)
            {                
                var member = _o86H[0] as _LLoL;
                // For a member target, the member's own _lCk2 handler writes the value under
                // _clU2.
                member._lCk2._lJYw._djQ5(interpreter, member._clU2, value);
            }
            interpreter._ackV(this);
            // The node yields null, which a loop treats the same as a result with no control code.
            return null;
        }
        public override string ToString()
        {
            return "so|" + _xlIE.ToString();
        }
    }
    
    /// <summary>
    /// Type-test node: the result is true when the operand's type handler can convert the value to
    /// _eoUx, judged by _kwUO returning non-null.
    /// </summary>
    public class _UyKX : _oIeW
    {
        public _nVqx _eoUx;
        public _UyKX(int a, int b, int c, int d)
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
            
            var value = _o86H[0]._dOqw(interpreter);
            _UjI5 handler = interpreter._xOQQ._xoUt(value._dOjn);
            _xOtR._OP2K ret = new _xOtR._OP2K();
            ret._dOjn = typeof(bool);
            ret._ccbA = handler._kwUO(interpreter, value._ccbA, _eoUx)!=null;

            interpreter._ackV(this);
            return ret;
        }

        public _nVqx _Euyd
        {
            get { return null; }
        }

        public override string ToString()
        {
            return "c<" + _eoUx._dkwW + ">";
        }
    }
    
    /// <summary>
    /// Conversion node: the operand's value is converted by its own type's handler into _eVO2, and
    /// the result is labelled with that type, whatever _kwUO returns.
    /// </summary>
    public class _lVPo : _oIeW
    {
        public _nVqx _eVO2;
        public _lVPo(int a, int b, int c, int d)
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
            
            var value = _o86H[0]._dOqw(interpreter);
            _UjI5 handler = interpreter._xOQQ._xoUt(value._dOjn);
            _xOtR._OP2K ret = new _xOtR._OP2K();
            ret._dOjn = _eVO2;
            ret._ccbA = handler._kwUO(interpreter, value._ccbA, _eVO2);

            interpreter._ackV(this);
            return ret;
        }

        public _nVqx _eOVl
        {
            get { return null; }
        }

        public override string ToString()
        {
            return "c<" + _eVO2._dkwW + ">";
        }
    }


    /// <summary>
    /// Callable whose _oOuV is "t": it writes its arguments as one line through the host's
    /// _zPoO._lOjk.
    /// </summary>
    public class _kcUe : _wYg6
    {
        public string _oOuV
        {
            get
            {
                return "t";
            }
        }

        public _xOtR._OP2K _wJkw(_xOtR interpreter, IList<_xOtR._OP2K> arguments)
        {
            string line = "t:";
            bool first = true;
            // Arguments are joined with commas after the prefix, and null values are shown as
            // null. For example, arguments 1, null and "a" give t:1,null,a, and no arguments give
            // just t:.
            foreach (var argument in arguments)
            {
                if (first)
                    first = false;
                else
                    line += ",";
                if (argument._ccbA == null)
                {
                    line += "null";
                }
                else
                {
                    line += argument._ccbA.ToString();
                }
            }
            interpreter._xOQQ._zPoO._lOjk(line);

            return _xOtR._OP2K._cNJj;
        }
    }
    
    /// <summary>
    /// Type handler for delegate types, built with the base flag set to true. Its operator method
    /// supports only '+' and '-', applied to an event or to a delegate value.
    /// </summary>
    public class _odiE : _xkeU, _kBn0, _UjI5
    {
        public _odiE(Type type, string name)
            : base(type, name, true)
        {
        }
        
        /// <summary>
        /// Script nodes and functions on the right are turned into delegates by _lOUp. A right
        /// value of any other kind gives a null handler.
        /// </summary>
        public override object _GfK5(_xOtR interpreter, char op, object left, _xOtR._OP2K right, out _nVqx resultType)
        {
            resultType = null;

            // An event on the left is subscribed or unsubscribed through reflection's
            // AddEventHandler and RemoveEventHandler on the target _chKl. The event itself is then
            // returned, so the left side keeps its value.
            if (left is _cLi0)
            {
                _cLi0 eventInfo = left as _cLi0;
                Delegate handler = null;

                object value = right._ccbA;
                if (value is _XbmM)
                {
                    // Both operators build the delegate the same way. Because _lOUp returns the
                    // delegate already stored for _eiXY, '-' hands RemoveEventHandler the same
                    // delegate that '+' added, so the removal finds it.
                    if (op == '+')
                    {
                        handler = _lOUp(interpreter._xOQQ, value as _XbmM);
                    }
                    else if (op == '-')
                    {
                        handler = _lOUp(interpreter._xOQQ, value as _XbmM);
                    }
                }
                else if (value is _alPP)
                {
                    if (op == '+')
                    {
                        handler = _lOUp(interpreter._xOQQ, value as _alPP);
                    }
                    else if (op == '-')
                    {
                        handler = _lOUp(interpreter._xOQQ, value as _alPP);
                    }
                }
                else if (value is Delegate)
                {
                    handler = value as Delegate;
                }

                if (op == '+')
                {
                    eventInfo._acKK.AddEventHandler(eventInfo._chKl, handler);
                    return eventInfo;
                }
                else if (op == '-')
                {
                    eventInfo._acKK.RemoveEventHandler(eventInfo._chKl, handler);
                    return eventInfo;
                }
            }
            else if (left is Delegate || left==null)
            {
                // A delegate or null on the left is combined with, or removed from, the right
                // delegate. Delegate.Combine with a null current returns the other delegate alone,
                // and Delegate.Remove returns null once its last entry is gone.
                Delegate current = left as Delegate;

                Delegate other = null;
                if (right._ccbA is _XbmM)
                {
                    other = _lOUp(interpreter._xOQQ, right._ccbA as _XbmM);
                }
                else if (right._ccbA is _alPP)
                {
                    other = _lOUp(interpreter._xOQQ, right._ccbA as _alPP);
                }
                else if (right._ccbA is Delegate)
                {
                    other = right._ccbA as Delegate;
                }
                
                
                if (op == '+')
                {                    
                    return Delegate.Combine(current, other);
                }
                else if (op == '-')
                {
                    return Delegate.Remove(current, other);
                }
            }

            // An unsupported operator or left type throws, so it never reaches the caller as a
            // value.
            throw new NotSupportedException();
        }
        
        /// <summary>
        /// Builds or fetches the delegate for a script node: a delegate already stored on the node
        /// for _eiXY is reused, and otherwise a new one is made and stored.
        /// </summary>
        public Delegate _lOUp(_xiYk host, _XbmM node)
        {
            Delegate d = node._alcj(_eiXY, null);
            if (d != null)
                return d;

            Action action = () =>
            {
                // The properties are looked up when the handler fires, not when it is created, so
                // a later change to the entry at node._ack9 is picked up by a handler that is
                // already attached.
                _wiV8._xlI3 properties = node._Cajd._elVO[node._ack9];
                // When _Eovk is null, the handler does nothing when it fires.
                if (properties._Eovk != null)
                {
                    // Each firing gets a new interpreter on the host, so scopes from one firing
                    // are not carried into the next. The node's _ckkU, _Cajd and _ack9 are set as
                    // its context before _Eovk runs, and a failure is logged as err:105 before it
                    // is rethrown.
                    _xOtR interpreter = new _xOtR(host, true);
                    try
                    {
                        interpreter._oPQd();

                        interpreter._lOiU = node._ckkU;
                        interpreter._jHl1 = node._Cajd;
                        interpreter._xKj9 = node._ack9;
                        properties._Eovk._dOqw(interpreter);

                        interpreter._xkQj();
                    }
                    catch (Exception e)
                    {
                        host._zPoO._lOjk("err:105");
                        throw e;
                    }
                }
            };
            // CreateDelegate binds the lambda's method to its closure object, so the delegate type
            // in _wkCB must take no parameters and return void. An Action type is used directly.
            if ((Type)_wkCB != typeof(Action))
            {
                d = Delegate.CreateDelegate((Type)_wkCB, action.Target, action.Method);
            }
            else
            {
                d = action;
            }

            // The new delegate is stored on the node through _alcj, and that call's result is what
            // is returned.
            return node._alcj(_eiXY, d);
        }

        /// <summary>
        /// Uses the same caching and conversion as the node overload, but for a script function.
        /// Its body runs on the one interpreter that function._talC._OKjj() returns when the
        /// delegate is built, and every firing reuses that interpreter.
        /// </summary>
        public Delegate _lOUp(_xiYk host, _alPP function)
        {
            Delegate d = function._alcj(_eiXY, null);
            if (d != null)
                return d;

            _xOtR interpreter = function._talC._OKjj();
            _oIeW body = function._zzKa;

            Action action = () =>
            {
                // A function without a body produces a delegate that does nothing when fired.
                if (body != null)
                {
                    int scopes = interpreter._sCt4;
                    try
                    {
                        interpreter._oPQd();

                        body._dOqw(interpreter);

                        interpreter._xkQj();
                    }
                    catch (Exception e)
                    {
                        // The error is written to the host's log before being rethrown, so the
                        // script-side failure is recorded even if the event raiser swallows the
                        // exception. The scopes the failed body left open on the shared
                        // interpreter are closed, so the next call starts as this one did.
                        interpreter._eRw6(scopes);
                        host._zPoO._lOjk("err:104");
                        throw e;
                    }
                }
            };
            // As in the node overload, the delegate is stored on the function for _eiXY, so a '-'
            // with the same function passes the delegate that '+' attached.
            if ((Type)_wkCB != typeof(Action))
            {
                d = Delegate.CreateDelegate((Type)_wkCB, action.Target, action.Method);
            }
            else
            {
                d = action;
            }

            return function._alcj(_eiXY, d);
        }
    }

}

using System.IO;

namespace BratavanCommon
{
    /// <summary>
    /// The host's log: each line goes to the writer the host was given.
    /// </summary>
    public class _lG0w
    {
        TextWriter _wRt1;

        public _lG0w(TextWriter writer)
        {
            _wRt1 = writer;
        }

        public void _lOjk(string line)
        {
            _wRt1.WriteLine(line);
        }
    }
}

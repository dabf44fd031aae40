// Stand-in for the Facebook SDK's results: the answer of log in, a Graph API call or an app
// request, as raw JSON text and as a dictionary. None holds an error or is cancelled.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult { }

    public interface IGraphResult : IResult { }

    public interface IAppRequestResult : IResult { }

    internal class Result : ILoginResult, IGraphResult, IAppRequestResult
    {
        public Result(string raw, IDictionary<string, object> values)
        {
            RawResult = raw;
            ResultDictionary = values;
        }

        public string Error { get { return null; } }
        public bool Cancelled { get { return false; } }
        public string RawResult { get; private set; }
        public IDictionary<string, object> ResultDictionary { get; private set; }
    }
}

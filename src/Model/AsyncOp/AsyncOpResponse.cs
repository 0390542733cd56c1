using System.Collections.Generic;

namespace Model.AsyncOp
{
    /// <summary>
    /// The answer to an async backend operation: whether it went through, and its data (null on failure).
    /// </summary>
    public class AsyncOpResponse
    {
        public readonly bool ok;
        public readonly object result;

        public AsyncOpResponse(bool ok, bool cached, int errorCode, Dictionary<string, object> result)
        {
            this.ok = ok;
            this.result = result;
        }
    }
}

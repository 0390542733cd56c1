/*
 * Sends an asynchronous "UniversalCounterOp" request for an event ID and turns the reply into an
 * AsyncOpResponse for the caller. A reply without an error entry yields its status and response
 * data. A reply with an error logs a warning and yields a failed response. A null reply never
 * invokes the callback.
 */
namespace Model.AsyncOp
{
    using System;
    using System.Collections.Generic;
    using gs.data;
    public class UniversalCounterOp
    {
        public const string AMOUNT = "a";
        const string ID = "id";
        const string STATUS = "status";
        const string ERROR = "_error";
        const string RESPONSE_DATA = "r";
        const string UNIVERSAL_COUNTER_OP = "UniversalCounterOp";
        const string ERROR_MESSAGE = "{0} error from universal counter async call using parameters {1}";

        public static void Update(string eventID, long amount, Action<AsyncOpResponse> callback)
        {
            var data = new Dictionary<string, object>{{ID, eventID}};
            // An amount of zero or less leaves the "a" key out, so Update("x", 0, cb) sends only
            // {id: "x"}.
            if (amount > 0)
            {
                data[AMOUNT] = amount;
            }
            gs.GS.Api.AsyncOp(UNIVERSAL_COUNTER_OP, data, (response) => {
                if (response != null)
                {
                    IDictionary<string, object> error = Data.Opt(response, ERROR, (IDictionary<string, object>) null);
                    if (error == null)
                    {
                        // Status defaults to false when the reply has no status entry.
                        callback.Invoke(new AsyncOpResponse(Data.Opt(response, STATUS, false), false, 0, Data.Get<Dictionary<string,object>>(response, RESPONSE_DATA)));
                    }
                    else
                    {
                        var logger = GlobalState.GetLogger(typeof(UniversalCounterOp));
                        logger.Warn(ERROR_MESSAGE, JSON.Stringify(error), JSON.Stringify(data));
                        callback.Invoke(new AsyncOpResponse(false, false, 0, null));
                    }
                }
            });
        }
    }
}

/*
 * Batches server calls and routes each reply back to its caller. Authenticated queries wait in a
 * shared queue, and a ticker callback flushes them once the earliest fire time passes. No-auth
 * queries are sent at once as one-item batches. Each sent call carries a numeric id so replies can
 * be matched back to their queries, while replies with id 0 are handled as server-pushed events.
 * SyncQueries holds a per-method lock that lets sync queries refuse repeats until their reply or
 * error arrives.
 */
using System;
using System.Collections.Generic;
using system.localization;
using system.network.manager;
using system.network.retry;
using system.network.task;
using system.stat;
using ui.managers;
using ui.scene.splashLoader;
using UnityEngine;
using utils.lang;
using utils.SimpleJSON;
using Debug = UnityEngine.Debug;

namespace api
{
    public static class Phoenix
    {
        /// <summary>
        /// Pending authenticated queries; FlushBatch empties it into one outgoing batch.
        /// </summary>
        private static readonly List<Query> _batchQueue;
        /// <summary>
        /// Earliest FireTime among queued queries, or double.MaxValue when nothing is pending so
        /// the tick check never passes.
        /// </summary>
        private static double _fireTime;
        private static int _requestId;
        /// <summary>
        /// Method name to lock flag; true from a sync query's prepare step until that query's
        /// handler or error handler runs.
        /// </summary>
        private static readonly Dictionary<string,bool> SyncQueries;
        
        static Phoenix()
        {
            _batchQueue = new List<Query>();
            _fireTime = double.MaxValue;
            _requestId = 0;
            SyncQueries = new Dictionary<string, bool>();
            
            // For example, queries queued at time 10 with wait 2 and at 11 with wait 0 give a fire
            // time of 11, so the first tick after 11 sends both.
            ui.scene.Ticker.OnTick += () =>
            {
                if (_fireTime < Time.time)
                {
                    FlushBatch();
                }
            };
        }
        
        public static void AddAuthQuery<T>(
            JSONNode args, string method, 
            Func<JSONNode, T> respMapper, Action<T> handler, 
            Action<RpcError> errorHandler, double waitSeconds = 0
            )
        {
            AddQuery(args, method, false, respMapper, handler, errorHandler, waitSeconds);
        }
          
        /// <summary>
        /// Passing the prepare handler is what locks the method name against further calls until
        /// this one completes.
        /// </summary>
        public static void AddSyncQuery<T>(
            JSONNode args, string method, 
            Func<JSONNode, T> respMapper, Action<T> handler, 
            Action<RpcError> errorHandler, Action prepareHandler,
            double waitSeconds = 0)
        {
            AddQuery(args, method, false, respMapper, handler, errorHandler, waitSeconds, prepareHandler);
        }
        
        public static void AddQuery<T>(
            JSONNode args, string method, bool noAuth,
            Func<JSONNode, T> respMapper, Action<T> handler, 
            Action<RpcError> errorHandler, double waitSeconds = 0, Action prepareHandlerr = null)
        {
            // A locked method drops the new query entirely, and neither of its handlers is ever
            // called.
            bool isLocked = SyncQueries.GetOrDefault(method, false);
            if (isLocked)
            {
                Debug.Log("Locked query");
                return;
            }

            if (prepareHandlerr != null)
            {
                // The lock is only taken when a prepare handler is given, but every query of that
                // method is blocked while it is held.
                SyncQueries[method] = true;
                prepareHandlerr();
            }
            
            Query query;
            if (noAuth)
            {
                query = new Query(args, method, n =>
                {
                    // The lock is cleared before the mapper and handler run, so it is released
                    // even if either throws.
                    SyncQueries[method] = false;
                    handler(respMapper(n));
                }, err =>
                {
                    SyncQueries[method] = false;
                    errorHandler(err);
                }, waitSeconds);

                // No-auth queries skip the queue and go out immediately as their own batch.
                SendBatch(new List<Query>
                {
                    query
                }, true);
            }
            else
            {
                query = new Query(args, method, n =>
                {
                    SyncQueries[method] = false;
                    handler(respMapper(n));
                }, err =>
                {
                    SyncQueries[method] = false;
                    errorHandler(err);
                }, waitSeconds);
                
                _batchQueue.Add(query);
                // The fire time only ever decreases, so a later query with a long wait cannot
                // delay queries already queued.
                _fireTime = Math.Min(_fireTime, query.FireTime);
            }
        }

        private static void FlushBatch()
        {
            if (_batchQueue.Count == 0)
            {
                return;
            }

            // The copy keeps the list captured by the response callback intact after the shared
            // queue is cleared for new queries.
            var batch = new List<Query>();
            _batchQueue.ForEach(query =>
            {
                batch.Add(query);
            });
            
            _batchQueue.Clear();
            SendBatch(batch, false);
            _fireTime = double.MaxValue;
        }

        private static void SendBatch(List<Query> queries, bool noAuth)
        {
            var batch = new JSONArray();
            var payload = new JSONObject {["calls"] = batch};
            for (var i = 0; i < queries.Count; i++)
            {
                var node = queries[i].Payload;
                // Ids start at 7 in list order, so the third query gets id 9 and HandleResponse
                // maps it back to index 2.
                node.Add("id", new JSONNumber(i + 7));
                batch.Add(node);
            }

            var request = payload.ToString();
            
            Debug.Log("Send " + request);

            NetworkManager.AddTask(
                new PhoenixTask(request, system.Settings.Rpc.CurrentRpcUrl,30, noAuth, (code, resp) =>
                {
                    HandleResponse(code, resp, queries);
                }, _requestId++, RetryPolicy.Default()));
        }
        
        private static void HandleResponse(int code, string resp, List<Query> queries)
        {
            // The status code picks a GameInit error state and message, and every query in the
            // batch then gets the same error.
            if (code != 200)
            {
                var aloc = L.Error.Msg.Something_went_wrong;
                var gi = GameInit.Instance;
                // If startup has finished, 426 opens the update window; otherwise it is reported
                // through GameInit.
                if (code == 426)
                {
                    if (gi.InitCompleted)
                    {
                        CallUpgradeRequired();
                    }
                    else
                    {
                        gi.Error(GameInit.ErrorStateType.UpdateRequired);
                    }
                }else if (code == 0)
                {
                    gi.Error(GameInit.ErrorStateType.Network);
                    aloc = L.Error.Msg.Network;
                }else if (code >= 500)
                {
                    gi.Error(GameInit.ErrorStateType.Maintence);
                    aloc = L.Error.Msg.Maintence;
                }
                else
                {
                    gi.Error(GameInit.ErrorStateType.SomethingWentWrong);
                }

                CallError(queries, new RpcError
                {
                    Code = code, Message = aloc.Translation,
                    MsgErrorKey = aloc.Key, Error = resp
                });

                return;
            }
            
            try
            {
                Debug.Log("resp: " + resp + "/" + code);
                var root = JSON.Parse(resp);
            
                var success = root["success"].AsBool;
                var error = root["error"];
                if (!success)
                {
                    CallError(queries, new RpcError
                    {
                        Code = 3, Message = L.Error.Msg.Something_went_wrong.Translation, 
                        MsgErrorKey = L.Error.Msg.Something_went_wrong.Key
                    });
                    return;
                }
            
                var answer = new JSONNode[queries.Count];
                var async = new List<JSONNode>();
                var results = root["result"].AsArray;
                foreach (var result in results)
                {
                    var id = result["id"].AsInt;
                    // Id 0 marks a pushed entry with no matching query, and these entries are
                    // passed to CallAsync.
                    if (id == 0)
                    {
                        async.Add(result);
                    }
                    else
                    {
                        // An id outside 7 to 6 plus the query count makes this index throw, and
                        // the outer catch turns that into a code 2 error for the whole batch.
                        answer[id - 7] = result["response"];
                    }
                }
            
                // Every answer must be present before any handler runs, so one missing reply fails
                // the whole batch with code 4.
                for (var i = 0; i < queries.Count; i++)
                {
                    if (answer[i] != null)
                    {           
                        continue;
                    }
                
                    CallError(queries, new RpcError
                    {
                        Code = 4, Message = "Answer " + (i + 7) + " not found"
                    });
                    return;
                }
            
                // Pushed events are applied first, so handlers run after any stateChanged update.
                async.ForEach(CallAsync);
            
                for (var i = 0; i < queries.Count; i++)
                {
                    // Each handler is isolated so that one that throws does not stop later queries
                    // from getting their answers.
                    try
                    {
                        queries[i].Handler(answer[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogError("Cannot handle handler " + i);
                        Debug.LogException(e);
                    }
                }            
            }
            catch (Exception e)
            {
                // Parse and indexing failures end here, and the stack trace is reported as the
                // message.
                CallError(queries, new RpcError
                {
                    Code = 2,
                    Message = e.StackTrace
                });
            }
        }

        private static void CallAsync(JSONNode jsonNode)
        {
            var method = jsonNode["name"];
            if (method == "stateChanged")
                state.GameState.UpdateState(jsonNode["response"]);
        }

        private static void CallUpgradeRequired()
        {
            try
            {
                StatEvents.Error("RpcError_426", "UpgradeRequired");
                MWindow.UpdateWindow();
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }
        
        /// <summary>
        /// A throwing error handler is logged, and only that query's StatEvents record is skipped.
        /// </summary>
        private static void CallError(List<Query> q, RpcError error)
        {
            foreach (var query in q)
            {
                try
                {
                    query.ErrorHandler(error);
                    StatEvents.Error("RpcError_" + error .Code, error.Message);
                }
                catch (Exception e)
                {
                    Debug.LogError(e.ToString());
                }
            }
        }

        private struct Query
        {
            public readonly double FireTime;
            public readonly JSONNode Payload;
            public readonly Action<JSONNode> Handler;
            public readonly Action<RpcError> ErrorHandler;

            public Query(JSONNode args, string method, Action<JSONNode> handler, 
                Action<RpcError> errorHandler, double maxDelay)
            {
                FireTime = Time.time + maxDelay;
                // SendBatch adds the id to this node when it builds the batch.
                Payload = new JSONObject {["name"] = method, ["arguments"] = args};
                Handler = handler;
                ErrorHandler = errorHandler;
            }
        }
    }
}

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using system.network.task;
using UnityEngine;
using TaskStatus = system.network.task.TaskStatus;
using Debug = UnityEngine.Debug;

namespace system.network.manager
{
    /// <summary>
    /// Sends PhoenixTasks as HTTP POSTs in the background. Everything else happens on the game's
    /// frame loop (Ticker.OnTick calls Update once per frame): a network failure is sent again
    /// after the task's policy delay, and the final code and body go to the task's handler, never
    /// on a network thread.
    /// </summary>
    public static class NetworkManager
    {
        private static readonly HttpClient Client = new HttpClient
        {
            Timeout = System.Threading.Timeout.InfiniteTimeSpan
        };

        private static readonly ConcurrentQueue<PhoenixTask> Finished = new ConcurrentQueue<PhoenixTask>();
        private static readonly List<KeyValuePair<double, PhoenixTask>> Waiting = new List<KeyValuePair<double, PhoenixTask>>();

        static NetworkManager()
        {
            ui.scene.Ticker.OnTick += Update;
        }

        public static void AddTask(PhoenixTask task)
        {
            Start(task);
        }

        /// <summary>
        /// Resends the tasks whose retry time has come, then handles the tasks whose send has
        /// finished since the last call.
        /// </summary>
        public static void Update()
        {
            var now = Time.unscaledTime;
            for (var i = Waiting.Count - 1; i >= 0; i--)
            {
                if (Waiting[i].Key > now)
                {
                    continue;
                }

                var task = Waiting[i].Value;
                Waiting.RemoveAt(i);
                Start(task);
            }

            while (Finished.TryDequeue(out var task))
            {
                if (task.Policy.ShouldRetry(task.Attempts, task.Code))
                {
                    task.Status = TaskStatus.RETRY;
                    Waiting.Add(new KeyValuePair<double, PhoenixTask>(now + task.Policy.DelaySeconds(task.Attempts), task));
                    continue;
                }

                task.Status = task.Code == 200 ? TaskStatus.OK : TaskStatus.ERROR;
                try
                {
                    task.Complete();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        private static void Start(PhoenixTask task)
        {
            task.Attempts++;
            Task.Run(async () =>
            {
                await Send(task);
                Finished.Enqueue(task);
            });
        }

        /// <summary>
        /// Sets Code and Response: the HTTP status and body, or code 0 and the failure's message
        /// when no reply came within the timeout.
        /// </summary>
        private static async Task Send(PhoenixTask task)
        {
            try
            {
                using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(task.Timeout)))
                using (var message = new HttpRequestMessage(HttpMethod.Post, task.Url))
                {
                    message.Content = new StringContent(task.Request, Encoding.UTF8, "application/json");
                    foreach (var header in task.Headers)
                    {
                        message.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    }

                    using (var response = await Client.SendAsync(message, cts.Token))
                    {
                        task.Response = await response.Content.ReadAsStringAsync(cts.Token);
                        task.Code = (int) response.StatusCode;
                    }
                }
            }
            catch (Exception e)
            {
                task.Code = 0;
                task.Response = e.Message;
            }
        }
    }
}

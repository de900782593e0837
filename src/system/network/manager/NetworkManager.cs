using System;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using system.network.task;
using TaskStatus = system.network.task.TaskStatus;
using Debug = UnityEngine.Debug;

namespace system.network.manager
{
    /// <summary>
    /// Sends PhoenixTasks as HTTP POSTs in the background, retrying network failures by each
    /// task's policy. Finished tasks wait in a queue until the next frame tick, so their handlers
    /// run on the game's frame loop and never on a network thread.
    /// </summary>
    public static class NetworkManager
    {
        private static readonly HttpClient Client = new HttpClient
        {
            Timeout = System.Threading.Timeout.InfiniteTimeSpan
        };

        private static readonly ConcurrentQueue<PhoenixTask> Finished = new ConcurrentQueue<PhoenixTask>();

        static NetworkManager()
        {
            ui.scene.Ticker.OnTick += Update;
        }

        public static void AddTask(PhoenixTask task)
        {
            Task.Run(() => Run(task));
        }

        /// <summary>
        /// Runs the handlers of the tasks finished since the last call. Ticker.OnTick calls it once
        /// per frame.
        /// </summary>
        public static void Update()
        {
            while (Finished.TryDequeue(out var task))
            {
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

        private static async Task Run(PhoenixTask task)
        {
            while (true)
            {
                task.Attempts++;
                await Send(task);
                if (!task.Policy.ShouldRetry(task.Attempts, task.Code))
                {
                    break;
                }

                task.Status = TaskStatus.RETRY;
                await Task.Delay(TimeSpan.FromSeconds(task.Policy.DelaySeconds(task.Attempts)));
            }

            task.Status = task.Code == 200 ? TaskStatus.OK : TaskStatus.ERROR;
            Finished.Enqueue(task);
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

namespace system.network.retry
{
    /// <summary>
    /// How often and after what pause a failed request is sent again. Only network failures
    /// (code 0: no reply at all) are retried; any reply from the server is final.
    /// </summary>
    public class RetryPolicy
    {
        public readonly int MaxRetries;
        public readonly double FirstDelaySeconds;
        public readonly double DelayFactor;

        public RetryPolicy(int maxRetries, double firstDelaySeconds, double delayFactor)
        {
            MaxRetries = maxRetries;
            FirstDelaySeconds = firstDelaySeconds;
            DelayFactor = delayFactor;
        }

        /// <summary>
        /// Two retries, after 1 and 2 seconds.
        /// </summary>
        public static RetryPolicy Default()
        {
            return new RetryPolicy(2, 1, 2);
        }

        /// <summary>
        /// attempt counts the sends already made, starting at 1.
        /// </summary>
        public bool ShouldRetry(int attempt, int code)
        {
            return code == 0 && attempt <= MaxRetries;
        }

        /// <summary>
        /// The pause before the next send; attempt 1 waits FirstDelaySeconds, each later one
        /// DelayFactor times longer.
        /// </summary>
        public double DelaySeconds(int attempt)
        {
            var delay = FirstDelaySeconds;
            for (var i = 1; i < attempt; i++)
            {
                delay *= DelayFactor;
            }
            return delay;
        }
    }
}

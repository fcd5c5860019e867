/*
 * Spaces out calls so that successive Throttle calls are at least a minimum interval apart, using
 * one lazily created shared instance. Throttle takes the same static lock as Instance and polls
 * the clock every 50 ms, so concurrent callers queue one at a time.
 */
using System;
using System.Threading;

namespace RateLimiting
{
    internal sealed class RequestThrottle
    {
        private static volatile RequestThrottle instance;
        private static readonly object syncRoot = new object();
        private DateTime lastRequest;
        private readonly int minimumIntervalMs;

        public static RequestThrottle Instance()
        {
            if (instance != null)
                return instance;

            lock (syncRoot)
            {
                if (instance != null)
                    return instance;

                instance = new RequestThrottle();
            }

            return instance;
        }

        public RequestThrottle(int i = 0)
        {
            // Zero or a negative value becomes 350 ms, so Instance, which passes nothing, always
            // gets 350.
            this.minimumIntervalMs = i <= 0 ? 350 : i;
        }

        public void Throttle()
        {
            lock (syncRoot)
            {
                // The first call never waits, since lastRequest starts at DateTime.MinValue. UTC
                // does not step back when daylight saving time ends.
                while (ElapsedSinceLastRequest() < minimumIntervalMs)
                    Thread.Sleep(50);

                // The time is recorded after the wait, so the next interval counts from this
                // call's release.
                this.lastRequest = DateTime.UtcNow;
            }
        }

        private double ElapsedSinceLastRequest()
        {
            return (DateTime.UtcNow - lastRequest).TotalMilliseconds;
        }
    }
}

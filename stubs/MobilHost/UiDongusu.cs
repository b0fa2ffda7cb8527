// Stand-in for the phone's main thread (part of the phone stand-in): one thread with its own
// SynchronizationContext that runs every posted piece of work, timer and await continuation in
// turn, so that .Result on it behaves as on a phone.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace MobilHost
{
    public sealed class UiDongusu : SynchronizationContext
    {
        readonly BlockingCollection<Action> _kuyruk = new BlockingCollection<Action>();
        int _bekleyen;
        int _zamanlayicilar;
        long _sonIs = Stopwatch.GetTimestamp();

        public UiDongusu()
        {
            Thread = new Thread(Calis) { IsBackground = true, Name = "UI" };
            Thread.Start();
        }

        public Thread Thread { get; }

        /// <summary>
        /// Exceptions no code on the UI thread caught; a phone would crash on them.
        /// </summary>
        public List<Exception> Hatalar { get; } = new List<Exception>();

        void Calis()
        {
            SetSynchronizationContext(this);
            foreach (var adim in _kuyruk.GetConsumingEnumerable())
            {
                try
                {
                    adim();
                }
                catch (Exception e)
                {
                    Hatalar.Add(e);
                    Console.WriteLine("ui error: " + e.GetBaseException().Message);
                }
                finally
                {
                    Interlocked.Exchange(ref _sonIs, Stopwatch.GetTimestamp());
                    Interlocked.Decrement(ref _bekleyen);
                }
            }
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            Interlocked.Increment(ref _bekleyen);
            _kuyruk.Add(() => d(state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Thread.CurrentThread == Thread)
            {
                d(state);
                return;
            }
            Exception hata = null;
            using (var bitti = new ManualResetEventSlim())
            {
                Post(_ =>
                {
                    try { d(state); }
                    catch (Exception e) { hata = e; }
                    finally { bitti.Set(); }
                }, null);
                bitti.Wait();
            }
            if (hata != null)
                ExceptionDispatchInfo.Capture(hata).Throw();
        }

        public override SynchronizationContext CreateCopy() => this;

        public T Calistir<T>(Func<T> islem)
        {
            T sonuc = default;
            Send(_ => sonuc = islem(), null);
            return sonuc;
        }

        /// <summary>
        /// Runs the callback on this thread after each interval for as long as it returns true.
        /// </summary>
        public void Zamanlayici(TimeSpan aralik, Func<bool> geriCagir)
        {
            Interlocked.Increment(ref _zamanlayicilar);
            Timer zaman = null;
            zaman = new Timer(_ => Post(__ =>
            {
                var devam = false;
                try { devam = geriCagir(); }
                finally
                {
                    if (devam)
                        zaman.Change(aralik, Timeout.InfiniteTimeSpan);
                    else
                    {
                        zaman.Dispose();
                        Interlocked.Decrement(ref _zamanlayicilar);
                    }
                }
            }, null), null, aralik, Timeout.InfiniteTimeSpan);
        }

        /// <summary>
        /// Waits until nothing is queued or running, no timer is pending and the thread has been
        /// idle for the given time; a timer that never stops is waited for at most the limit.
        /// </summary>
        public void Sessizlik(TimeSpan sure, TimeSpan sinir)
        {
            var basla = Stopwatch.StartNew();
            while (true)
            {
                var bos = Volatile.Read(ref _bekleyen) == 0 && (Volatile.Read(ref _zamanlayicilar) == 0 || basla.Elapsed > sinir);
                if (bos && (Stopwatch.GetElapsedTime(Interlocked.Read(ref _sonIs)) >= sure || basla.Elapsed > sinir))
                    return;
                Thread.Sleep(20);
            }
        }
    }
}

/*
 * Buffers items in a bounded concurrent queue and passes each one to the WorkMethod event on a
 * thread-pool worker. EnqueueItem drops the oldest item once the count exceeds MaxCount, then
 * starts one worker loop if none is running. The worker drains the queue and sleeps 10 ms whenever
 * it is empty, until Dispose sets the exit flag. IsMultiThread decides whether handlers run inline
 * on that worker or each on its own pool work item, and any exception a handler throws is
 * swallowed.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Monitor.Common
{
    public class CycleQueue<T> : IDisposable
    {
        /// <summary>
        /// 工作事件
        /// </summary>
        public event Action<T> WorkMethod;
        /// <summary>
        /// 队列中最多缓存的数目
        /// </summary>
        private int _maxCount = 500;
        private bool _isWorking;
        private ConcurrentQueue<T> _queue;
        private bool _isExit;
        /// <summary>
        /// 是否队列为空
        /// </summary>
        public bool IsEmpty
        {
            get { return _queue.IsEmpty; }
        }

        /// <summary>
        /// 获取队列中缓存的数目
        /// </summary>
        public int Count
        {
            get
            {
                return _queue.Count;
            }
        }

        /// <summary>
        /// 队列中最多缓存的数目
        /// </summary>
        public int MaxCount
        {
            get { return _maxCount; }
            set { _maxCount = value; }
        }

        private object workLocker = new object();
        private bool _multiThread = true;
        public bool IsMultiThread
        {
            get { return _multiThread; }
            set { _multiThread = value; }
        }

        public CycleQueue()
        {
            _queue = new ConcurrentQueue<T>();
        }

        /// <summary>
        /// 向队列中缓存数据
        /// </summary>
        /// <param name="item"></param>
        public void EnqueueItem(T item)
        {
            // The check happens before adding, so the queue can reach MaxCount + 1 items: with
            // MaxCount 500 and 501 queued, one item is dropped and the new one brings the count
            // back to 501.
            if (_queue.Count > _maxCount)
            {
                T delItem = default(T);
                _queue.TryDequeue(out delItem);
            }
            _queue.Enqueue(item);

            // The flags are checked again under workLocker so that concurrent callers start at
            // most one worker loop; the outer test avoids taking the lock while a worker is
            // already running.
            if (!_isWorking && !_isExit)
            {
                lock (workLocker)
                {
                    if (!_isWorking && !_isExit)
                    {
                        _isWorking = true;
                        ThreadPool.QueueUserWorkItem(WorkHandle);
                    }
                }
            }
        }

        private void WorkHandle(object e)
        {
            try
            {
                T item = default(T);
                // The loop does not end when the queue is empty; it keeps polling until _isExit is
                // set.
                while (!_isExit)
                {
                    if (_queue.Count > 0)
                    {
                        // Null items are dequeued and thrown away without calling the handler.
                        if (_queue.TryDequeue(out item) && item != null)
                        {
                            // When true, the handler runs on this worker thread, one item at a
                            // time in queue order; otherwise each item is posted to its own pool
                            // work item and may run concurrently and out of order.
                            if (_multiThread)
                            {
                                try
                                {
                                    WorkMethod?.Invoke(item);
                                }
                                catch {
                                }
                            }
                            else
                            {
                                ThreadPool.QueueUserWorkItem((obj) =>
                                {
                                    try
                                    {
                                        WorkMethod?.Invoke((T)obj);
                                    }
                                    catch
                                    {
                                    }
                                }, item);
                            }
                            continue;
                        }
                    }
                    else
                    {
                        Thread.Sleep(10);
                    }
                }
            }
            finally
            {
                // Clearing the flag lets a later EnqueueItem start a new worker, but only while
                // _isExit is still false.
                lock (workLocker)
                {
                    _isWorking = false;
                }
            }
        }

        public void Dispose()
        {
            // After this, the loop stops after its current item, and EnqueueItem still queues
            // items but never starts a worker.
            _isExit = true;
            lock (workLocker)
            {
                _isWorking = false;
            }
        }

    }
}

/*
 * Provides a named exclusive lock that the owning thread can re-enter; read and write requests
 * take the same single ownership, marked by the two flags and the recorded owning thread. The
 * blocking calls poll under innerLocker with a growing sleep, and they take over when the recorded
 * owner has stopped or aborted. When the thread stored in MainThread must wait, a helper thread
 * watches for about ten seconds, frees a lock whose owner has died, and reports a hang through
 * ErrorCatcher if the wait is still open. Done frees the lock, and the Try methods never wait.
 */
using Jallalin.ZalnoZa.Feedback;

using System;
using System.Diagnostics;
using System.Threading;

namespace Jallalin.ZalnoZa.ThreadSafety
{
    /// <summary>
    /// Snapshot handed to the hang checker: it holds the previous holder's thread name and stack,
    /// the waiter's stack, and Waiting, which the waiter clears once it owns the lock.
    /// </summary>
    class MainStatus
    {
        public string LockerName { get; set; }
        public Boolean Waiting { get; set; }
        public string LastThread { get; set; }
        public string LastStack { get; set; }
        public string MainStack { get; set; }
    }

    class ReadWriteResourceLock
    {
        /// <summary>
        /// Guards the flags and lastThread while a caller checks and claims ownership.
        /// </summary>
        private object innerLocker = new object();
        private string lastLockerThreadName = "";
        private string lastLockerThreadStack = "";
        private Boolean read;
        private Boolean write;
        /// <summary>
        /// Recorded owner; it is kept after Done, so the next call from that thread takes the
        /// re-entry path even when the lock is free.
        /// </summary>
        private Thread lastThread;

        public static Thread MainThread { get; set; }

        public string Name { get; set; }

        public ReadWriteResourceLock(string name)
        {
            this.Name = name;
        }

        /// <summary>
        /// Runs on its own thread for ten one-second checks, and each time it finds the lock held
        /// by a thread that is no longer alive, it frees the lock so the waiting main thread can
        /// proceed. Waiting is read only after the last check, so only a wait still open at that
        /// point is reported, and it is reported once.
        /// </summary>
        private void checkMainHang(object mainStatus)
        {
            MainStatus ms = (MainStatus)mainStatus;
            for (int i = 0; i < 10; i++)
            {
                Thread.Sleep(1000);
                lock (innerLocker)
                {
                    // The short-circuit means lastThread is read only while the lock is held,
                    // which is when it has been set.
                    if (!CurrentlyFree() && !lastThread.IsAlive)
                    {
                        Done();
                    }
                }
            }
            if (ms.Waiting)
                ErrorCatcher.FeedBackHang(ms);
        }

        /// <summary>
        /// Starts the checker only when the lock is already taken and the caller is MainThread;
        /// other threads wait without one. An error while starting it is reported as non-fatal, and
        /// the wait goes on.
        /// </summary>
        private void debugWait(MainStatus mainStatus)
        {
            try
            {
                if (!CurrentlyFree() && Thread.CurrentThread == MainThread)
                {
                    Thread checkHangThread = new Thread(checkMainHang) { Name = "Check hang thread" };
                    checkHangThread.Start(mainStatus);
                }
            }
            catch (Exception e)
            {
                ErrorCatcher.FeedBackException(e, null, false);
            }
        }
        public void WaitToRead()
        {
            lock (innerLocker)
            {
                // Re-entry by the recorded owner returns at once, with no snapshot, no hang check
                // and no waiting.
                if (lastThread == Thread.CurrentThread)
                {
                    read = true;
                    return;
                }
            }
            // The snapshot is taken before waiting, so it names the last acquirer as seen at this
            // moment.
            MainStatus stat = new MainStatus();
            stat.LockerName = Name;
            stat.Waiting = true;
            stat.LastThread = lastLockerThreadName;
            stat.LastStack = lastLockerThreadStack;
            stat.MainStack = Environment.StackTrace;
            debugWait(stat);

            // The sleep doubles from 1 ms while it is below 1000, giving 1, 2, 4 … 512, then 1024
            // ms for every later round.
            int timeToWait = 1;
            while (true)
            {
                lock (innerLocker)
                {
                    if (!write && !read)
                    {
                        write = true;
                        read = true;
                        lastThread = Thread.CurrentThread;
                        break;
                    }
                    // A holder that stopped or aborted without calling Done is replaced, so a dead
                    // thread cannot keep this lock.
                    if (lastThread.ThreadState == System.Threading.ThreadState.Stopped || lastThread.ThreadState == System.Threading.ThreadState.Aborted)
                    {
                        write = true;
                        read = true;
                        lastThread = Thread.CurrentThread;
                        break;
                    }
                }
                Thread.Sleep(timeToWait);
                if (timeToWait < 1000)
                    timeToWait *= 2;
            }
            // The name and stack fields are written outside innerLocker, after the owner has
            // already been set.
            lastLockerThreadName = Thread.CurrentThread.Name;
            lastLockerThreadStack = Environment.StackTrace;

            // Clearing Waiting tells a running hang checker that this wait ended, so no hang is
            // reported for it.
            stat.Waiting = false;
        }

        /// <summary>
        /// Follows the same protocol as WaitToRead; only the re-entry path differs, setting both
        /// flags instead of read alone.
        /// </summary>
        public void WaitToWrite()
        {
            lock (innerLocker)
            {
                if (lastThread == Thread.CurrentThread)
                {
                    write = true;
                    read = true;
                    return;
                }
            }
            MainStatus stat = new MainStatus();
            stat.LockerName = Name;
            stat.Waiting = true;
            stat.LastThread = lastLockerThreadName;
            stat.LastStack = lastLockerThreadStack;
            stat.MainStack = Environment.StackTrace;
            debugWait(stat);

            int timeToWait = 1;
            while (true)
            {
                lock (innerLocker)
                {
                    if (!write && !read)
                    {
                        write = true;
                        read = true;
                        lastThread = Thread.CurrentThread;
                        break;
                    }
                    if (lastThread.ThreadState == System.Threading.ThreadState.Stopped || lastThread.ThreadState == System.Threading.ThreadState.Aborted)
                    {
                        write = true;
                        read = true;
                        lastThread = Thread.CurrentThread;
                        break;
                    }
                }
                Thread.Sleep(timeToWait);
                if (timeToWait < 1000)
                    timeToWait *= 2;
            }
            lastLockerThreadName = Thread.CurrentThread.Name;
            lastLockerThreadStack = Environment.StackTrace;

            stat.Waiting = false;
        }

        /// <summary>
        /// Non-blocking: returns false when the lock is held by another thread, without dead-owner
        /// takeover or a hang check. Both re-entry and a fresh acquire set both flags.
        /// </summary>
        public Boolean TryWaitToRead()
        {
            // The owner check here is made inside innerLocker, as in the waiting versions.
            lock (innerLocker)
            {
                if (lastThread == Thread.CurrentThread)
                {
                    write = true;
                    read = true;
                    return true;
                }
                if (!write && !read)
                {
                    write = true;
                    read = true;
                }
                else
                    return false;
                lastThread = Thread.CurrentThread;
                lastLockerThreadName = Thread.CurrentThread.Name;
                lastLockerThreadStack = Environment.StackTrace;
            }
            return true;
        }

        /// <summary>
        /// Identical to TryWaitToRead, so a true result grants the same exclusive hold.
        /// </summary>
        public Boolean TryWaitToWrite()
        {
            lock (innerLocker)
            {
                if (lastThread == Thread.CurrentThread)
                {
                    write = true;
                    read = true;
                    return true;
                }
                if (!write && !read)
                {
                    write = true;
                    read = true;
                }
                else
                    return false;
                lastThread = Thread.CurrentThread;
                lastLockerThreadName = Thread.CurrentThread.Name;
                lastLockerThreadStack = Environment.StackTrace;
            }
            return true;
        }

        /// <summary>
        /// Clears both flags whichever thread calls it, and leaves lastThread and the stored name
        /// and stack in place; checkMainHang also calls it to free a lock whose owner has died.
        /// </summary>
        public void Done()
        {
            write = false;
            read = false;
        }

        /// <summary>
        /// True only when neither flag is set; it does not consider which thread last held the
        /// lock.
        /// </summary>
        public Boolean CurrentlyFree()
        {
            return (!read && !write);
        }
    }

}

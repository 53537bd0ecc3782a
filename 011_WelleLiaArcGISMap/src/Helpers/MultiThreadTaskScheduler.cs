using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace WelleLia.ArcGISMap.Helpers
{
	// https://stackoverflow.com/questions/42785349/is-there-a-custom-taskscheduler-i-can-use-to-force-all-tasks-onto-the-main-thre
	/// <summary>
	/// runs tasks on a dedicated thread(s) while taking advantage of TPL important features like continuations, et al by extending TaskScheduler
	/// </summary>
	public class MultiThreadTaskScheduler : TaskScheduler, IDisposable
	{
		/// <summary>
		/// apartment state of the dedicated thread(s). initialized to ApartmentState.STA
		/// </summary>
		public ApartmentState ApartmentState { get; private set; }
		/// <summary>
		/// Shared queue; every dedicated thread takes tasks from it, so the order of execution
		/// across threads is not fixed.
		/// </summary>
		private readonly BlockingCollection<Task> _tasks = new BlockingCollection<Task>();
		private readonly Thread[] _threads;
		private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

		/// <summary>
		/// instantiate MultiThreadTaskScheduler class with one dedicated STA thread per processor
		/// </summary>
		public MultiThreadTaskScheduler()
		{
			// One thread per processor, e.g. 8 threads on an 8-core machine, all created and
			// started up front.
			_threads = new Thread[Environment.ProcessorCount];
			ApartmentState = ApartmentState.STA;

			for (int i = 0; i < _threads.Length; i++)
			{
				// Background threads so that a scheduler left undisposed does not keep the process
				// alive.
				_threads[i] = new Thread(ThreadMethod) { IsBackground = true };
				// TrySetApartmentState is used because setting the state must happen before Start
				// and may not take effect on every platform.
				_threads[i].TrySetApartmentState(ApartmentState);
				_threads[i].Start();
			}
		}

		private void ThreadMethod()
		{
			var cancellationToken = _cancellationTokenSource.Token;
			// Ends once CompleteAdding has been called and the queue is drained, or throws
			// when the token is cancelled.
			foreach (var task in _tasks.GetConsumingEnumerable(cancellationToken))
				TryExecuteTask(task);
		}

		/// <summary>
		/// Used by debuggers only; returns a snapshot of the tasks still queued.
		/// </summary>
		protected override IEnumerable<Task> GetScheduledTasks() => _tasks.ToArray();

		protected override void QueueTask(Task task) => _tasks.Add(task, _cancellationTokenSource.Token);

		protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
		{
			// Inline execution is allowed only on one of this scheduler's own threads, so work
			// never leaks onto callers' threads.
			if (!_threads.Contains(Thread.CurrentThread))
				return false;

			if (_cancellationTokenSource.Token.IsCancellationRequested)
				return false;

			TryExecuteTask(task);
			return true;
		}

		public void Wait()
		{
			if (_cancellationTokenSource.IsCancellationRequested)
				throw new TaskSchedulerException("Cannot wait after disposal.");

			// Dispose drains the queue and joins every thread before the token is cancelled, so
			// queued tasks finish first.
			Dispose();
			_cancellationTokenSource.Cancel();
		}

		private void VerifyNotDisposed()
		{
			if (_cancellationTokenSource.IsCancellationRequested)
				throw new ObjectDisposedException(typeof(MultiThreadTaskScheduler).Name);
		}

		/// <summary>
		/// dispose the MultiThreadTaskScheduler
		/// </summary>
		public void Dispose()
		{
			// The cancelled token serves as the disposed flag, which makes a second Dispose a
			// no-op.
			if (_cancellationTokenSource.IsCancellationRequested)
				return;

			_tasks.CompleteAdding();
			// Join blocks until every queued task has run; calling this from a scheduler thread
			// would wait on itself.
			foreach (var thread in _threads) thread.Join();
			_cancellationTokenSource.Cancel();
			_tasks.Dispose();
		}
	}
}

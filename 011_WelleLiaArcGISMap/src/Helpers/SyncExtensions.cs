using System;
using System.Threading;
using System.Threading.Tasks;

namespace WelleLia.ArcGISMap.Helpers
{
	public static class SyncExtensions
	{
		/// <summary>
		/// Runs an action on the given task scheduler.
		/// </summary>
		/// <returns>A task to execute.</returns>
		public static Task Run(this TaskScheduler taskScheduler, Action action)
		{
			// The scheduler is passed explicitly so the action runs on it rather than on the
			// ambient scheduler.
			return Task.Factory.StartNew(action, CancellationToken.None, TaskCreationOptions.None, taskScheduler);
		}

		public static void SafeRelease(this SemaphoreSlim semaphoreSlim)
		{
			// Releases only when the count is zero, which keeps a single-slot semaphore from
			// exceeding one slot.
			if (semaphoreSlim.CurrentCount == 0)
				semaphoreSlim.Release();
		}

		public static async Task ReleaseAndWaitAsync(this SemaphoreSlim semaphore)
		{
			semaphore.SafeRelease();
			// Lets another waiter proceed, then queues behind it to take the slot again.
			await semaphore.WaitAsync();
		}
	}
}

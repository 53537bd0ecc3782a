using System;
using Microsoft.Rest;

namespace WelleLia.CoreApiClient
{
	using System.Threading;
	using System.Threading.Tasks;
	using Models;

	/// <summary>
	/// Extension methods for Contact.
	/// </summary>
	public static partial class ContactExtensions
	{
		/// <summary>
		/// Send sales contact information
		/// </summary>
		/// <remarks>
		/// Sends sales contact information via email
		/// </remarks>
		/// <param name='operations'>
		/// The operations group for this extension method.
		/// </param>
		/// <param name='version'>
		/// </param>
		/// <param name='value'>
		/// </param>
		public static void PostSales(this IContact operations, string version, SalesContactInputViewModel value = default(SalesContactInputViewModel))
		{
			// Blocks the caller until the async call finishes, so an exception from the request is
			// rethrown here directly rather than wrapped in an AggregateException. Because the
			// async path uses ConfigureAwait(false), its continuation does not need the caller's
			// synchronization context, which keeps this blocking call from deadlocking on a UI or
			// single-threaded context. No cancellation token can be passed from here.
			operations.PostSalesAsync(version, value).GetAwaiter().GetResult();
		}

		/// <summary>
		/// Send sales contact information
		/// </summary>
		/// <remarks>
		/// Sends sales contact information via email
		/// </remarks>
		/// <param name='operations'>
		/// The operations group for this extension method.
		/// </param>
		/// <param name='version'>
		/// </param>
		/// <param name='value'>
		/// </param>
		/// <param name='cancellationToken'>
		/// The cancellation token.
		/// </param>
		public static async Task PostSalesAsync(this IContact operations, string version, SalesContactInputViewModel value = default(SalesContactInputViewModel), CancellationToken cancellationToken = default(CancellationToken))
		{
			(await operations.PostSalesWithHttpMessagesAsync(version, value, null, cancellationToken).ConfigureAwait(false)).Dispose();
		}

		/// <summary>
		/// Send support contact information
		/// </summary>
		/// <remarks>
		/// Sends support contact information via email.
		/// On the receiving end we have Zendesk installed
		/// </remarks>
		/// <param name='operations'>
		/// The operations group for this extension method.
		/// </param>
		/// <param name='version'>
		/// </param>
		/// <param name='value'>
		/// </param>
		public static void PostSupport(this IContact operations, string version, SupportContactInputViewModel value = default(SupportContactInputViewModel))
		{
			// Same blocking pattern as PostSales: the request's exceptions surface unwrapped, and
			// the caller waits with no way to cancel. The response returned by
			// PostSupportWithHttpMessagesAsync is disposed inside PostSupportAsync and never
			// reaches this caller, so only success or an exception is observable here.
			operations.PostSupportAsync(version, value).GetAwaiter().GetResult();
		}

		/// <summary>
		/// Send support contact information
		/// </summary>
		/// <remarks>
		/// Sends support contact information via email.
		/// On the receiving end we have Zendesk installed
		/// </remarks>
		/// <param name='operations'>
		/// The operations group for this extension method.
		/// </param>
		/// <param name='version'>
		/// </param>
		/// <param name='value'>
		/// </param>
		/// <param name='cancellationToken'>
		/// The cancellation token.
		/// </param>
		public static async Task PostSupportAsync(this IContact operations, string version, SupportContactInputViewModel value = default(SupportContactInputViewModel), CancellationToken cancellationToken = default(CancellationToken))
		{
			(await operations.PostSupportWithHttpMessagesAsync(version, value, null, cancellationToken).ConfigureAwait(false)).Dispose();
		}

	}
}

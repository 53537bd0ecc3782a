/*
 * Map and feature-layer helpers for ArcGIS Runtime: TryLoadAsync loads with a bounded number of
 * retries, and the LayerCollection helpers move layers between collections, place a layer by a
 * dotted numeric sort key taken from the layer names, and hide all layers.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Esri.ArcGISRuntime.Mapping;

namespace WelleLia.ArcGISMap.Helpers
{
	public static class Maps
	{
		const int LOADING_RETRIES = 3;
		const int RETRY_INTERVAL_SECONDS = 1;

		/// <summary>
		/// Makes up to retries + 1 attempts with a pause after each failure, e.g. the defaults give
		/// four attempts one second apart, and the last failure is rethrown. A status other than
		/// Loaded or FailedToLoad neither returns nor uses up a retry, so the load is tried again
		/// at once.
		/// </summary>
		public static async Task TryLoadAsync(this Map map, int retries = LOADING_RETRIES, int retryIntervalSeconds = RETRY_INTERVAL_SECONDS)
		{
			if (retries < 0)
				throw new ArgumentOutOfRangeException($"{nameof(retries)} must be positive number.");
			if (retryIntervalSeconds < 0)
				throw new ArgumentOutOfRangeException($"{nameof(retryIntervalSeconds)} must be positive number.");

			do
			{
				try
				{
					await LoadAsync(map);
					switch (map.LoadStatus)
					{
						case Esri.ArcGISRuntime.LoadStatus.Loaded:
							return;
						case Esri.ArcGISRuntime.LoadStatus.FailedToLoad:
							throw map.LoadError;
					}
				}
				catch (Exception)
				{
					if (retries == 0)
						throw;

					await Task.Delay(TimeSpan.FromSeconds(retryIntervalSeconds));
					retries--;
				}
			} while (retries >= 0);
		}

		public static async Task TryLoadAsync(this FeatureLayer layer, int retries = LOADING_RETRIES, int retryIntervalSeconds = RETRY_INTERVAL_SECONDS)
		{
			if (retries < 0)
				throw new ArgumentOutOfRangeException($"{nameof(retries)} must be positive number.");
			if (retryIntervalSeconds < 0)
				throw new ArgumentOutOfRangeException($"{nameof(retryIntervalSeconds)} must be positive number.");

			do
			{
				try
				{
					await LoadAsync(layer);
					switch (layer.LoadStatus)
					{
						case Esri.ArcGISRuntime.LoadStatus.Loaded:
							return;
						case Esri.ArcGISRuntime.LoadStatus.FailedToLoad:
							throw layer.LoadError;
					}
				}
				catch (Exception)
				{
					if (retries == 0)
						throw;

					await Task.Delay(TimeSpan.FromSeconds(retryIntervalSeconds));
					retries--;
				}
			} while (retries >= 0);
		}

		/// <summary>
		/// Once a load error is recorded, RetryLoadAsync is used because ArcGIS Runtime's LoadAsync
		/// does not reload an item that has already failed.
		/// </summary>
		static async Task LoadAsync(Map map)
		{
			if (map.LoadError != null)
				await map.RetryLoadAsync();
			else
				await map.LoadAsync();
		}

		static async Task LoadAsync(FeatureLayer layer)
		{
			if (layer.LoadError != null)
				await layer.RetryLoadAsync();
			else
				await layer.LoadAsync();
		}


		/// <summary>
		/// Moves the layers rather than copying them: each is removed from the source before being
		/// placed, walking backwards so removal does not shift the indexes still to visit.
		/// </summary>
		public static void Append(this LayerCollection operationalLayers, LayerCollection layersToAppend)
		{
			if (layersToAppend == null || layersToAppend.Count == 0)
				return;

			for (var i = layersToAppend.Count - 1; i >= 0; i--)
			{
				var layer = layersToAppend[i];
				layersToAppend.Remove(layer);
				operationalLayers.Append(layer);
			}
		}

		public static void Append(this LayerCollection operationalLayers, Layer layer, string layerSortOrder = null)
		{
			// Sort keys are dotted integers such as "2.1", taken from layerSortOrder or else the
			// layer name; any non-numeric part makes int.Parse throw.
			var toggledLayerSortOrder = (layerSortOrder ?? layer.Name).Split('.').Select(int.Parse).ToArray();
			var addedDueToLayerBeingAlreadyInList = operationalLayers.Any(l => l.Id.Equals(layer.Id, StringComparison.InvariantCultureIgnoreCase));

			for (var i = 0; !addedDueToLayerBeingAlreadyInList && i < operationalLayers.Count; i++)
			{
				// A layer already in the list is neither inserted nor added again.
				addedDueToLayerBeingAlreadyInList = operationalLayers[i].Id.Equals(layer.Id, StringComparison.InvariantCultureIgnoreCase);
				if (!addedDueToLayerBeingAlreadyInList)
				{
					var existingLayerSortOrder = operationalLayers[i].Name.Split('.').Select(int.Parse).ToArray();
					// Parts are compared pairwise up to the shorter key and the first unequal part
					// decides, so with existing names "3.0" then "1.5" a key of "2.1" passes the
					// first and is inserted before the second, keeping larger keys first.
					foreach (var difference in toggledLayerSortOrder.Zip(existingLayerSortOrder, (toggled, existing) => toggled.CompareTo(existing)))
					{
						if (difference < 0)
							break; // no more sorting needed as this  layer already falls in the right spot because the toggled layer has a lower number then this layer
						else if (difference > 0)
						{
							operationalLayers.Insert(i, layer); // toggled layer should go before this as its sort number is bigger than this layer
							return;
						}
					}
				}
			}

			// just put them at the end
			if (!addedDueToLayerBeingAlreadyInList)
				operationalLayers.Add(layer);
		}

		public static void Deactivate(this LayerCollection operationalLayers)
		{
			// Hides each layer but leaves it in the collection.
			foreach (var layer in operationalLayers)
				layer.IsVisible = false;
		}
	}
}

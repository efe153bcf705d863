/*
 * Clicking opens the app's store page, using the store identifier from the native plugin settings.
 */
using UnityEngine;

using VoxelBusters.NativePlugins;

public class ReviewTest : MonoBehaviour {

	void OnClick () {

        NPBinding.Utility.OpenStoreLink(NPSettings.Application.StoreIdentifier);
	}
}

using UnityEngine;

/// <summary>
/// <see cref="PWorldMapUIManager"/>
/// </summary>
public class PUIWorldMapHelp : PUIBase
{
	// == Inspector Data ==
	// == Private Data ==
	// Life Cycl...
#region Private Methods...
	// Event Functon...
	public void OnTweenEndAnimation()
    {	
		// Called when the tween ends. It destroys the object, so the help cannot be shown again
		// from this instance.
		Destroy(gameObject);
    }
#endregion Private Methods...
}

using UnityEngine;

/// <summary>
/// The full-frame ad over the game-over and level-complete screens: isShowingFrameAdd is true while
/// one covers the screen. With no ad network none does.
/// </summary>
public class AddFullFrame : MonoBehaviour
{
	public bool isShowingFrameAdd = false;
}

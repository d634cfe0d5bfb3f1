using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Taping Button component. This is the shared variable to check for taping action in other scripts to call _player jump_ code.
/// </summary>
public class TapingButton : MonoBehaviour, IPointerDownHandler {
	/// <summary>
	/// The bool value to check for user is taping the screen or not.
	/// </summary>
	public bool IsPressing;

	/// <summary>
	/// Raises the pointer down event on this button component.
	/// </summary>
	/// <param name="ped">Ped.</param>
	public virtual void OnPointerDown(PointerEventData ped){
		//Assign the state for checking having taped action
		IsPressing = true;
	}
}

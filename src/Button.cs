using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Button component check for user is pressing the button or not.
/// </summary>
public class Button : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	//Scale for pressing transition
	private Vector3 oldScale;

	//Scale to increase toward when the button is been pressed.
	public Vector3 addingScale = new Vector3(0.2f, 0.2f);

	/// <summary>
	/// Awake is called when the script instance is being loaded.
	/// </summary>
	void Awake(){
		// The resting scale is captured once in Awake, and every release snaps back to it.
		oldScale = transform.localScale;
	}

	/// <summary>
	/// Raises the pointer down event when user taps this button.
	/// </summary>
	/// <param name="ped">Ped.</param>
	public virtual void OnPointerDown(PointerEventData ped){
		Animator anim = GetComponent<Animator> ();
		// With an Animator, a press only enables it. Without one, the button grows by addingScale,
		// e.g. (1,1,1) becomes (1.2,1.2,1), because z of addingScale is 0.
		if (anim != null) {
			GetComponent<Animator> ().enabled = true;
		}
		else
			transform.localScale = oldScale + addingScale;
	}

	/// <summary>
	/// Raises the pointer up event when user stop taping this button.
	/// </summary>
	/// <param name="ped">Ped.</param>
	public virtual void OnPointerUp(PointerEventData ped){
		transform.localScale = oldScale;
	}
}

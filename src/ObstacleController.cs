using UnityEngine;

/// <summary>
/// This component is attached to any circles of the game
/// </summary>
public class ObstacleController : MonoBehaviour {
    /// <summary>
    /// This method is sent to animation event, so that when animation runs to ending, trigger this method to destroy the animation's gameObject. 
    /// </summary>
    public void Destroy(){
        // The call is qualified as GameObject.Destroy because this method is itself named Destroy.
        GameObject.Destroy (this.gameObject);
    }
}

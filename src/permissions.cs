using UnityEngine;

//this script should be attached to an empty gameObject called "player_permissions"
public class permissions : MonoBehaviour
{
    public CharacterController playerController;
    public MouseLook mouseLookScript;
    public footstep footstepScript;
    
    //enabling player
    public void enablePlayer()
    {
        playerController.enabled = true;
        mouseLookScript.playerCanLookAround = true;
        footstepScript.footstepsEnabled = true;
    }
    //disabling player
    public void disablePlayer()
    {
        playerController.enabled = false;
        mouseLookScript.playerCanLookAround = false;
        footstepScript.footstepsEnabled = false;
    }
    //enabling player except for character controller
    public void enablePlayerExceptController()
    {
        // Looking and footsteps stay on while the CharacterController is disabled, so the player
        // can turn the view but not move.
        playerController.enabled = false;
        mouseLookScript.playerCanLookAround = true;
        footstepScript.footstepsEnabled = true;
    }
}

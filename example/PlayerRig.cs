// The player's rig, shared by main and outside: the player, its camera, permissions, settings.
using UnityEngine;

public static partial class Scenes
{
    static GameObject PlayerRig(Vector3 at)
    {
        GameObject player = Obj("player", at);
        CharacterController controller = Add<CharacterController>(player);
        controller.size = new Vector3(0.5f, 2f, 0.5f);
        Add<PlayerMovement>(player).speed = 2;
        Add<footstep>(player);
        // The camera sits 0.6 m above the player's origin, so a player at y 1 sees from y 1.6;
        // MouseLook turns the player's body.
        GameObject camera = Obj("Main Camera", new Vector3(0, 0.6f, 0), player);
        Add<Camera>(camera);
        Add<MouseLook>(camera).playerBody = player.transform;
        Add<permissions>(Obj("permissions")).playerController = controller;
        Add<optionsHost>(Obj("optionsHost"));
        Add<globalVariables>(Obj("globalVariables")).interactionDistance = 3;
        // Every scene that has the rig also gets the fade object.
        Transition();
        return player;
    }
}
